#region namespace

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ServoWaveformCurve.Definition;
using Utility;
using Utility.ServoDataStructure;
using Action = Utility.Action;
using ServoDataStructure = Utility.ServoDataStructure;

#endregion

namespace ServoWaveformCurve.CurveAcquisition
{
    public class ParaConfig : UserControl
    {
        private static List<Color> _colors = new List<Color>()
        {
            Color.Red, Color.Black, Color.Blue, Color.Green,
            Color.Red, Color.Black, Color.Blue, Color.Green,
            Color.Red, Color.Black, Color.Blue, Color.Green,
            Color.Red, Color.Black, Color.Blue, Color.Green
        };

        /// <summary>
        /// 是否需要改变
        /// </summary>
        private readonly List<bool> _isNeedChange = new List<bool>();

        // ReSharper disable CollectionNeverUpdated.Local
        private readonly ColorDialog _colorDialog = new ColorDialog();
        // ReSharper restore CollectionNeverUpdated.Local

        private List<ComboBox> _channelSet;
        private List<Button> _colorBtn;
        private List<CheckBox> _showChk;
        private List<ComboBox> _stationNo;
        private ComboBox _fre;
        private List<Button> _enableButtons;
        private CurveData.TriggerValType _triggerValType;
        private SampleConfig _sampleConfig;

        /// <summary>
        /// 通道配置改变时，界面显示的命令
        /// </summary>
        public event EventHandler GetSampleConfigAndData;

        public event EventHandler ReadSampleData;

        /// <summary>
        /// 界面上颜色改变时触发此事件
        /// </summary>
        public event EventHandler ChangeCurveColor;

        public event EventHandler ChangeCurveVisible;

        public event EventHandler ChangeTabPage;

        private List<byte> SlaveAdds
        {
            get { return InteractiveInterface.GetAxisList(); }
        }

        public ParaConfig()
        {
            InitializeComponent();
        }

        #region 初始化方法  Methods

        /// <summary>
        /// 初始化从文件中读取的配置信息
        /// </summary>
        /// <param name="data"></param>
        internal void InitAllConfigWithFile(SampConfigAndData data)
        {
            ServoWaveformCurve.InitControl.InitAllComboBox(_channelSet);
            var channelVal = new List<short>();
            data.ChannelConfig.ForEach(item => item.ForEach(v => channelVal.Add((short)v)));
            CurveUtility.ResetChannel(_channelSet, channelVal);
            
            _sampleConfig.SaveConfig = data.TranToConfig(_sampleConfig.SaveConfig);
            if (InteractiveInterface.IsSerialPortOpen != null && InteractiveInterface.IsSerialPortOpen())
            {
                _sampleConfig.WriteSample(SlaveAdds, _sampleConfig.SaveConfig);
            }

            CurveUtility.SetComboBoxText(cbxSampleAxis, (short)data.SampAxis);
            CurveUtility.SetComboBoxText(cbxSampleMode, (short)data.SampMode);
            cbxFrequency.Text = data.SampFreq;
            cbxRadio.Text = (100 - int.Parse(data.SampRatio)).ToString();
            txtNum.Text = data.SampTimes;
            CurveUtility.SetComboBoxText(cbxTriggerChannel, data.TrigChannel);
            tbxTriggerThreshold.Text = data.TrigThreshold;
            cbxTriggerCondition.Text = Util.GetComboBoxItemName(cbxTriggerCondition, data.TrigCondition);
            for (var i = 0; i < 16; i++)
            {
                var channelValue = data.ChannelConfig[i / 4].Count > i % 4 ? data.ChannelConfig[i / 4][i % 4] : 0;

                var index = i;
                CurveUtility.SetComboBoxText(_channelSet[i], (short)channelValue, () => { data.ChannelConfig[index / 4][index % 4] = 0;});
                _colorBtn[i].BackColor = data.ChannelColor[i / 4].Count > i % 4 ? ColorTranslator.FromHtml(data.ChannelColor[i / 4][i % 4]) : _colorBtn[i].BackColor;
                if (data.StationNo.Count != 0)
                {
                    var stationNo = data.StationNo[i / 4].Count <= i % 4 ? 0 : data.StationNo[i / 4][i % 4];
                    if (_stationNo[i].Items.Count <= stationNo) { stationNo = 0; }
                    Util.SetUIControl(_stationNo[i], stationNo);
                }
                else
                {
                    Util.SetUIControl(_stationNo[i], 0);
                }
            }
        }

        /// <summary>
        /// 初始化界面数据显示
        /// </summary>
        internal void InitParaConfig(SampleConfig sampleConfig)
        {
            // 通道使能
            InitEnableSetting();
            _sampleConfig = sampleConfig;
            ServoWaveformCurve.InitControl.InitSampleMode(cbxSampleMode);
            // 轴号
            ServoWaveformCurve.InitControl.InitStationNo(new List<ComboBox>() { cbxSampleAxis });
            // 通道
            ServoWaveformCurve.InitControl.InitAllComboBox(_channelSet);
            ServoWaveformCurve.InitControl.InitAllComboBox(new List<ComboBox> { cbxTriggerChannel });
            // 通道轴号
            ServoWaveformCurve.InitControl.InitStationNo(_stationNo);
            // 存储控制
            ServoWaveformCurve.InitControl.InitSaveConfig(cbxSave);
            ServoWaveformCurve.InitControl.InitSampleFre(cbxFrequency);
            // 曲线颜色
            ServoWaveformCurve.InitControl.InitColor(_colorBtn, _colors);
            ServoWaveformCurve.InitControl.InitTriggerConditions(cbxTriggerCondition);
            // 3220以上版本的伺服没有采样比例、自动采样时间为直接输入的采样点数
            if (InteractiveInterface.IsLaterVersion("3220"))
            {
                label4.Visible = false;
                cbxRadio.Visible = false;
            }

            // 判断是否为初始化
            if (_sampleConfig.InitSampConfig || _sampleConfig.SaveConfig.SamplingChannal.Count == 0 || _sampleConfig.SaveConfig.ChannelConfig.Count == 0)
            {
                UiToData(_sampleConfig.SaveConfig);
                var config = SampleConfigInfo();
                InitSampleConfig(config);

            }
            else
            {
                DataToUi(_sampleConfig.SaveConfig);
            }

            if ((InteractiveInterface.IsSerialPortOpen != null) && (InteractiveInterface.IsSerialPortOpen()))
            {
                _sampleConfig.WriteSample(SlaveAdds, _sampleConfig.SaveConfig);
                InteractiveInterface.Notify();
            }
            InitTriggerSet();

            _sampleConfig.InitSampConfig = false;
        }

        private void InitTriggerSet()
        {
            var isTrigger = _sampleConfig.SaveConfig.SamplingMode == (int)SampleMode.Trigger;

            lblTriggerChannel.Visible = isTrigger;
            lblTriggerCondition.Visible = isTrigger;
            lblTriggerThreshold.Visible = isTrigger;
            cbxTriggerChannel.Visible = isTrigger;
            cbxTriggerCondition.Visible = isTrigger;
            tbxTriggerThreshold.Visible = isTrigger;
            if (!cbxTriggerChannel.IsDisposed)
            {
                cbxTriggerChannel.Select(0, 0);
            }
        }


        /// <summary>
        /// 读取波形采样初始配置
        /// </summary>
        /// <param name="data"></param>
        private void InitSampleConfig(Config data)
        {
            if (data == null || !InteractiveInterface.IsSerialPortOpen())
            {
                return;
            }

            _sampleConfig.SaveConfig.SamplingMode = data.SamplingMode;
            _sampleConfig.SaveConfig.SampleAxis = data.SampleAxis;
            _sampleConfig.SaveConfig.SamplingNum = data.SamplingNum;
            _sampleConfig.SaveConfig.SamplingRatio = data.SamplingRatio;
            _sampleConfig.SaveConfig.SamplingFre = data.SamplingFre;
            _sampleConfig.SaveConfig.TriggerChannel = data.TriggerChannel;
            _sampleConfig.SaveConfig.TriggerThreshold = data.TriggerThreshold;
            _sampleConfig.SaveConfig.TriggerCondition = data.TriggerCondition;
            _sampleConfig.SaveConfig.ChannelConfig = data.ChannelConfig;

            for (var i = 0; i < _channelSet.Count; i++)
            {
                _sampleConfig.RefreshChannelInfo(_channelSet[i], _sampleConfig.SaveConfig.ChannelConfig[i], i);
            }

            _sampleConfig.SaveConfig.ChannelConfig = data.ChannelConfig;
            _sampleConfig.SaveConfig.ChannelStationNo = data.ChannelStationNo;

            var maxTime = CurveUtility.MaxTimesByChannel(SlaveAdds, data.SamplingNum);
            if (maxTime.ToString() != _sampleConfig.SaveConfig.SamplingNum)
            {
                CurveUtility.SamplingNumber(SlaveAdds, maxTime);
            }
            else
            {
                DataToUi(_sampleConfig.SaveConfig);
            }
        }

        /// <summary>
        /// 保存界面上的通道颜色
        /// </summary>
        internal void InitSaveColorList()
        {
            if ((_colorBtn == null) || (_colorBtn.Count != 16))
            {
                return;
            }
            _colors = _colorBtn.ConvertAll(btn => btn.BackColor);
        }

        /// <summary>
        /// 初始化使能组设置界面
        /// </summary>
        private void InitEnableSetting()
        {
            _enableButtons = new List<Button>();
            gbxEnable.Controls.Cast<Control>().ToList().ForEach(control => control.Dispose());
            gbxEnable.Controls.Clear();

            var slaveAdds = InteractiveInterface.GetAxisList();
            var tmpPanel = new TableLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Dock = DockStyle.Left,
                ColumnCount = slaveAdds.Count%2 + slaveAdds.Count,
                RowCount = 2
            };
            tmpPanel.Refresh();
            for (var i = 0; i < tmpPanel.ColumnStyles.Count; i++)
            {
                tmpPanel.ColumnStyles[i].SizeType = SizeType.AutoSize;
            }
            for (var i = 0; i < tmpPanel.RowStyles.Count; i++)
            {
                tmpPanel.RowStyles[i].SizeType = SizeType.AutoSize;
            }
            float dpiY;
            using (var graphics = CreateGraphics())
            {
                dpiY = graphics.DpiY;
            }
            slaveAdds.ForEach(slaveAddr =>
            {
                var i = slaveAdds.IndexOf(slaveAddr);
                var label = new Label
                {
                    AutoSize = true,
                    Text = string.Format("Axis-{0}：", i + 1),
                    Dock = DockStyle.None,
                    Anchor = AnchorStyles.Left
                };
                var enableButton = new Button
                {
                    Text = ServoDataStructure.Lang.Nation == ServoDataStructure.Lang.N_ZH ? "软件使能" : "Software Enable",
                    Tag = slaveAddr,
                    Dock = DockStyle.None,
                    Enabled = false,
                    Anchor = AnchorStyles.Left,
                    Margin = new Padding(1),
                    BackColor = SystemColors.Control,
                    Size = new Size((int)(78 * dpiY / 96), (int)(23 * dpiY / 96)),
                    AutoSize = ServoDataStructure.Lang.Nation == ServoDataStructure.Lang.N_EN
                };
                enableButton.Click += btnEnable_Click;
                _enableButtons.Add(enableButton);
                var index = i % 2;
                var columnIndex = (i / 2) * 2;
                tmpPanel.Controls.Add(label, columnIndex, index);
                tmpPanel.Controls.Add(enableButton, columnIndex + 1, index);
            });

            gbxEnable.Controls.Clear();
            gbxEnable.Controls.Add(tmpPanel);
        }
    
        /// <summary>
        /// 初始界面控件数组
        /// </summary>
        private void InitControl()
        {
            _channelSet = new List<ComboBox>
            {
                channelOne,
                channelTwo,
                channelThree,
                channelFour,
                channelFive,
                channelSix,
                channelSeven,
                channelEight,
                channelNine,
                channelTen,
                channelEleven,
                channelTwelve,
                channelThirteen,
                channelFourteen,
                channelFifteen,
                channelSixteen
            };

            _colorBtn = new List<Button>
            {
                ch1Color,
                ch2Color,
                ch3Color,
                ch4Color,
                ch5Color,
                ch6Color,
                ch7Color,
                ch8Color,
                ch9Color,
                ch10Color,
                ch11Color,
                ch12Color,
                ch13Color,
                ch14Color,
                ch15Color,
                ch16Color
            };

            _showChk = new List<CheckBox>
            {
                checkBox1,
                checkBox2,
                checkBox3,
                checkBox4,
                checkBox5,
                checkBox6,
                checkBox7,
                checkBox8,
                checkBox9,
                checkBox10,
                checkBox11,
                checkBox12,
                checkBox13,
                checkBox14,
                checkBox15,
                checkBox16
            };

            _stationNo = new List<ComboBox>
            {
                comboBox1,
                comboBox2,
                comboBox3,
                comboBox4,
                comboBox5,
                comboBox6,
                comboBox7,
                comboBox8,
                comboBox9,
                comboBox10,
                comboBox11,
                comboBox12,
                comboBox13,
                comboBox14,
                comboBox15,
                comboBox16
            };

            _fre = cbxFrequency;

            txtNum.Focus();

            btnReset.Focus();
        }

        #endregion

        #region 事件  Event

        private void ParaConfig_Load(object sender, EventArgs e)
        {
            InitControl();
            if (WaveformCurveComm.AddNotifyManager != null)
                WaveformCurveComm.AddNotifyManager();
            timer1.Enabled = true;
        }
        private void ParaConfig_Resize(object sender, EventArgs e)
        {
            ChangeComboboxSelectionLength();
        }
        /// <summary>
        /// 存储通道配置
        /// </summary>
        private void cbxSave_SelectedIndexChanged(object sender, EventArgs e)
        {
            var di = WaveformCurveComm.GetDeviceInfo();
            var servoType = di.Servotype;
            if ((di.Servoseries == (int)DeviceInfo.ServoModel.DS3E_L) && (di.SerialNo == (int)DeviceInfo.SerialType.Normal))
            {
                servoType = "DS3E_L";
            }
            if ((di.Servoseries == (int)DeviceInfo.ServoModel.DS3) && (di.SerialNo == (int)DeviceInfo.SerialType.Normal))
            {
                servoType = "DS3";
            }
            var file = string.Format("{0}/{1}_{2}_Config.xml", Application.StartupPath, servoType, di.Firmversion);

            object obj = new SaveParaConfig();
            XMLFile.Read(ref obj, file);
            var save = obj as SaveParaConfig;
            if (save == null) { return; }

            var index = save.SaveConfig.FindIndex(item => item.Name == cbxSave.Text);
            if (index == -1) { return; }

            CurveUtility.ResetChannel(_channelSet, save.SaveConfig[index].ChannelConfig);
            _sampleConfig.WriteSample(SlaveAdds, save.SaveConfig[index]);
            InteractiveInterface.Notify();
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            var dialog = new SaveConfiguration();
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            var configurationName = dialog.TextBoxVal;
            _sampleConfig.SaveConfig.Name = configurationName;
            var di = WaveformCurveComm.GetDeviceInfo();
            var servoType = di.Servotype;
            if ((di.Servoseries == (int)DeviceInfo.ServoModel.DS3E_L) && (di.SerialNo == (int)DeviceInfo.SerialType.Normal))
            {
                servoType = "DS3E_L";
            }
            if ((di.Servoseries == (int)DeviceInfo.ServoModel.DS3) && (di.SerialNo == (int)DeviceInfo.SerialType.Normal))
            {
                servoType = "DS3";
            }
            var file = string.Format("{0}/{1}_{2}_Config.xml", Application.StartupPath,
                servoType, di.Firmversion);
            _sampleConfig.SaveToFile(file);

            var itemstruct = new ItemStruct { Name = configurationName };
            CurveUtility.InsertIfNewName(cbxSave, itemstruct);

            if (cbxSave.Items.Count <= 20)
            {
                return;
            }
            cbxSave.Items.RemoveAt(cbxSave.Items.Count - 1);
        }

        /// <summary>
        /// 使能伺服
        /// </summary>
        private void btnEnable_Click(object sender, EventArgs e)
        {
            var index = _enableButtons.IndexOf((Button)sender);
            if (index == -1)
            {
                return;
            }
            CurveUtility.SoftEnable(SlaveAdds[index]);
        }

        private int CurrentSampleAxis
        {
            get
            {
                var stationNo = Util.GetComboBoxItemValue(cbxSampleAxis);
                if (stationNo == -1)
                {
                    return 0;
                }
                return Util.GetComboBoxItemValue(cbxSampleAxis, cbxSampleAxis.Text);
            }
        }

        /// <summary>
        /// 复位设置
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            CurveUtility.SampleReset(SlaveAdds, CurrentSampleAxis);
        }

        /// <summary>
        /// 手动触发模式
        /// </summary>
        private void btnManual_Click(object sender, EventArgs e)
        {
            CurveUtility.TrigManualMode();
        }

        /// <summary>
        /// 采样数据读取
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            if (InteractiveInterface.BlankingLabel != null)
            {
                InteractiveInterface.BlankingLabel(sender, e);
            }
            // 关闭系统定时器
            InteractiveInterface.CloseTimer();
            InteractiveInterface.LogReset("Read the waveform curve sampling data\r\n");
            CurveCollection.Instance.CoordinateChanged = false;
            btnRead.Enabled = false;
            btnManual.Enabled = false;
            try
            {
                if (ReadSampleData != null)
                {
                    if (ChannelAssignment().Count == 0)
                    {
                        Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("没有配置通道！请配置通道."));
                        return;
                    }

                    if (ReadSampleData != null)
                    {
                        ReadSampleData(sender, e);
                    }
                    CurveUtility.SampleReset(SlaveAdds, CurrentSampleAxis);
                }

                if (GetSampleConfigAndData == null)
                {
                    return; 
                }

                var data = new SampConfigAndData
                {
                    SampMode = Util.GetComboBoxItemValue(cbxSampleMode, cbxSampleMode.Text),
                    SampAxis = Util.GetComboBoxItemValue(cbxSampleAxis, cbxSampleAxis.Text),
                    SampFreq = (WaveformCurveComm.GetDeviceInfo().NaturalFrequency / InteractiveInterface.GetParamVal(SlaveAdds[0], "P8-17").Value).ToString(),
                    SampTimes = txtNum.Text,
                    SampRatio = (100 - int.Parse(cbxRadio.Text)).ToString(),
                    TrigChannel = SampleConfig.GetChannelVal(cbxTriggerChannel),
                    TrigThreshold = tbxTriggerThreshold.Text,
                    TrigCondition = string.IsNullOrEmpty(cbxTriggerCondition.Text) ? InteractiveInterface.GetParamVal(SlaveAdds[0], "P8-22").Value : SampleConfig.GetChannelVal(cbxTriggerCondition)
                };
                
                for (var j = 0; j < 16; j++)
                {
                    CurveUtility.JudgeSave(data.ChannelConfig, data.ChannelState, data.ChannelColor, data.DisplayAxis, data.StationNo,
                        j, _channelSet[j], _colorBtn[j], _showChk[j], _stationNo[j]);
                }
                
                data.SampData = _sampleConfig.DataSampled;

                GetSampleConfigAndData(this, data);
            }
            finally
            {
                timer1.Enabled = true;

                InteractiveInterface.OpenTimer();
                if (Util.GetComboBoxItemValue(cbxSampleMode, cbxSampleMode.Text) == (int)SampleMode.Manual)
                {
                    btnManual.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 改变采样模式
        /// </summary>
        private void cbxSampleMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(cbxSampleMode.Text))
            {
                return;
            }
            var mode = Util.GetComboBoxItemValue(cbxSampleMode, cbxSampleMode.Text);

            btnManual.Enabled = mode == (int)SampleMode.Manual;
            cbxSampleAxis.Enabled = !(mode == (int)SampleMode.Manual);

            if (_sampleConfig.SaveConfig.SamplingMode == mode && _sampleConfig.SaveConfig.SampleAxis == CurrentSampleAxis)
            {
                return;
            }
            if (InteractiveInterface.GetAxisList == null)
            {
                return;
            }
            CurveUtility.SamplingMode(InteractiveInterface.GetAxisList(), cbxSampleMode, mode == (int) SampleMode.Manual ? 1 : CurrentSampleAxis);
        }

        /// <summary>
        /// 采样轴号
        /// </summary>
        private void cbxSampleAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbxSampleMode_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// 采样次数
        /// </summary>
        private void txtNum_Validating(object sender, CancelEventArgs e)
        {
            // Mono validates on the Focus calls of Load, before InitParaConfig has given the config
            if (_sampleConfig == null) return;
            WriteSampleTime(false);
        }

        private void txtNum_KeyDown(object sender, KeyEventArgs e)
        {
            txtBox_KeyEnter(sender, e);
        }

        /// <summary>
        /// 采样比例
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxRadio_SelectedIndexChanged(object sender, EventArgs e)
        {
            WriteRatio();
            tabControl1.Focus();
        }

        private void txtBox_KeyEnter(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                return;
            }
            var tb = (TextBox)sender;
            CheckNumValue(tb);
            tabControl1.Focus();
        }

        #region 通道配置  Configuration

        /// <summary>
        /// 修改通道
        /// </summary>
        private void chColor_Click(object sender, EventArgs e)
        {
            var index = _colorBtn.IndexOf((Button)sender);
            // ReSharper disable PossibleLossOfFraction
            SetColor((Button)sender, index, index / 4 + 1);
            // ReSharper restore PossibleLossOfFraction

            _sampleConfig.SaveConfig.ChannelColor[index] = ColorTranslator.ToHtml(((Button)sender).BackColor);
        }

        private void checkBox_CheckStateChanged(object sender, EventArgs e)
        {
            var index = _showChk.IndexOf((CheckBox)sender);
            // ReSharper disable PossibleLossOfFraction
            SetShowState((CheckBox)sender, index, index / 4 + 1);
            // ReSharper restore PossibleLossOfFraction
        }

        /// <summary>
        /// 修改通道的站号
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cbx = (ComboBox)sender;
            var index = _stationNo.IndexOf(cbx);
            if (index == -1)
            {
                return;
            }
            if (_sampleConfig.SaveConfig.ChannelStationNo.Count - 1 < index)
            {
                return;
            }
            if (int.Parse(Util.GetUIControl(cbx)) == _sampleConfig.SaveConfig.ChannelStationNo[index])
            {
                return;
            }
            ManualConfiguration(_channelSet[index]);

            tabControl1.Focus();
        }

        private void channel_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = (e.KeyChar < 'a' || e.KeyChar > 'f')
                        && (e.KeyChar < 'A' || e.KeyChar > 'F')
                        && !char.IsNumber(e.KeyChar)
                        && (e.KeyChar != (char)Keys.Back);
        }

        private void channel_SelectedIndexChanged(object sender, EventArgs e)
        {
            tabControl1.Focus();
        }


        private void channel_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                return;
            }
            tabControl1.Focus();
        }

        /// <summary>
        /// 修改通道
        /// </summary>
        private void channel_Leave(object sender, EventArgs e)
        {
            ManualConfiguration((ComboBox)sender);
        }

        #endregion

        #region  基本设置  Basic Setting

        /// <summary>
        /// 采样频率
        /// </summary>
        private void cbxFrequency_SelectedIndexChanged(object sender, EventArgs e)
        {
            tabControl1.Focus();
        }

        private void cbxFrequency_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsNumber(e.KeyChar);
            if (e.KeyChar == (char)Keys.Back)
            {
                e.Handled = false;
            }
        }

        private void cbxFrequency_Leave(object sender, EventArgs e)
        {
            if (!InteractiveInterface.IsSerialPortOpen())
            {
                return;
            }
            cbxFrequency.Text = CurveUtility.CheckFre(cbxFrequency.Text);
            if (_sampleConfig.SaveConfig.SamplingFre == cbxFrequency.Text)
            {
                return;
            }

            var item = InteractiveInterface.GetParamInfo("P8-17");
            if (string.IsNullOrEmpty(cbxFrequency.Text))
            {
                Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("采样频率不能为空"));
                cbxFrequency.Text = _sampleConfig.SaveConfig.SamplingFre;
                return;
            }
            var f = WaveformCurveComm.GetDeviceInfo().NaturalFrequency / int.Parse(cbxFrequency.Text);
            if (f > item.Max || f < item.Min)
            {
                Util.ShowErrMsg(ServoDataStructure.Lang.Tr("设置值超出范围！！！"));
                cbxFrequency.Text = _sampleConfig.SaveConfig.SamplingFre;
                return;
            }
            CurveUtility.SamplingFrequency(SlaveAdds, cbxFrequency.Text);
        }

        private void cbxFrequency_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                return;
            }
            tabControl1.Focus();
        }

        #endregion

        #region 触发设置  Trigger Setting

        /// <summary>
        /// 改变触发通道
        /// </summary>
        private void cbxTriggerChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!InteractiveInterface.IsSerialPortOpen())
            {
                return;
            }

            var channelVal = SampleConfig.GetChannelVal(cbxTriggerChannel);
            if (channelVal == _sampleConfig.SaveConfig.TriggerChannel)
            {
                return;
            }
            // 此处的触发值必须在轴子更新完之后执行
            // 因为此处的条件需要用到轴子信息
            var item = InteractiveInterface.GetParamInfo("P8-19");
            var sampleChannel = _sampleConfig.SamplingChannel(SlaveAdds, channelVal, CurrentSampleAxis, item);
            CurveUtility.TriggerThreshold(SlaveAdds, sampleChannel, tbxTriggerThreshold.Text);
        }

        private void cbxTriggerChannel_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(cbxTriggerChannel.Text))
            {
                CurveUtility.SetComboBoxText(cbxTriggerChannel, _sampleConfig.SaveConfig.TriggerChannel);
                return;
            }
            _sampleConfig.SetTriggerChannel(SlaveAdds, cbxTriggerChannel, CurrentSampleAxis);
        }

        /// <summary>
        /// 改变触发条件
        /// </summary>
        private void cbxTriggerCondition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!InteractiveInterface.IsSerialPortOpen() || cbxTriggerCondition.SelectedIndex < 0)
            {
                return;
            }

            var condition = Util.GetComboBoxItemValue(cbxTriggerCondition, cbxTriggerCondition.Text);
            if (condition == _sampleConfig.SaveConfig.TriggerCondition)
            {
                return;
            }
            CurveUtility.TriggeringConditions(SlaveAdds, condition);
        }

        /// <summary>
        /// 设置触发阈值
        /// </summary>
        private void tbxTriggerThreshold_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0') || (e.KeyChar > '9'))
            {
                if ((e.KeyChar != (char)Keys.Back) && (e.KeyChar != '.') && (e.KeyChar != '-'))
                {
                    e.Handled = true;
                }
            }
            if ((_triggerValType == CurveData.TriggerValType.Int) || (_triggerValType == CurveData.TriggerValType.Uint))
            {
                if (e.KeyChar == '.')
                {
                    e.Handled = true;
                }
            }
            if ((_triggerValType == CurveData.TriggerValType.Uint) && (e.KeyChar == '-'))
            {
                e.Handled = true;
            }
            if ((e.KeyChar == '-') && (((TextBox)sender).Text != ""))
            {
                e.Handled = true;
            }
            if ((((TextBox)sender).Text == "-") && (e.KeyChar == '.'))
            {
                e.Handled = true;
            }
            if (e.KeyChar == '-')
            {
                if ((((TextBox)sender).SelectionStart != 0) || (((TextBox)sender).Text.IndexOf("-", StringComparison.Ordinal) >= 0))
                {
                    e.Handled = true;
                }
            }
            if ((e.KeyChar == '.') && (((TextBox)sender).Text == ""))
            {
                e.Handled = true;
            }
            if ((e.KeyChar == '.') && (((TextBox)sender).Text.IndexOf('.') != -1))
            {
                e.Handled = true;
            }
            if ((e.KeyChar != (char)Keys.Back) && ((((TextBox)sender).SelectionStart > (((TextBox)sender).Text.LastIndexOf('.') + 3)) && (((TextBox)sender).Text.IndexOf(".", StringComparison.Ordinal) >= 0)))
            {
                e.Handled = true;
            }
            if ((e.KeyChar != (char)Keys.Back) &&
                ((((TextBox)sender).SelectionStart >= (((TextBox)sender).Text.LastIndexOf('.'))) && (((TextBox)sender).Text.IndexOf(".", StringComparison.Ordinal) >= 0)))
            {
                if (((((TextBox)sender).SelectionStart == (((TextBox)sender).Text.LastIndexOf('.') + 1)) ||
                    (((TextBox)sender).SelectionStart == (((TextBox)sender).Text.LastIndexOf('.') + 2))) ||
                    (((TextBox)sender).SelectionStart == (((TextBox)sender).Text.LastIndexOf('.') + 3)))
                {
                    if ((((TextBox)sender).Text.Length == (((TextBox)sender).Text.IndexOf(".", StringComparison.Ordinal) + 4)) &&
                        (((TextBox)sender).SelectionLength == 0))
                    {
                        e.Handled = true;
                    }
                }
            }

            if ((_triggerValType == default(CurveData.TriggerValType)) && (e.KeyChar != '.') && (e.KeyChar != (char)Keys.Back) && ((((TextBox)sender).Text == "0") && (((TextBox)sender).SelectionLength != ((TextBox)sender).TextLength)))
            {
                e.Handled = true;
            }
        }

        private void tbxTriggerThreshold_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                return;
            }
            tabControl1.Focus();
        }

        private void tbxTriggerThreshold_Validating(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(tbxTriggerThreshold.Text))
            {
                return;
            }
            CurveUtility.TriggerThreshold(SlaveAdds, _sampleConfig.SaveConfig.TriggerChannel, tbxTriggerThreshold.Text);
        }

        #endregion
        #endregion

        #region 周期性任务  Task

        /// <summary>
        /// 切换选项卡
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ChangeTabPage != null)
            {
                var d = new TabIndex { Tabindex = tabControl1.SelectedIndex };
                ChangeTabPage(this, d);
            }
            ChangeComboboxSelectionLength();
        }

        /// <summary>
        /// 周期性更新界面显示
        /// 1、使能状态
        /// 2、采样状态
        /// 3、采样配置状态
        /// </summary>

        private void timer1_Tick(object sender, EventArgs e)
        {

            try
            {
                SetSize();
                if (!string.IsNullOrEmpty(cbxFrequency.Text) && !string.IsNullOrEmpty(txtNum.Text))
                {
                    var frequency = int.Parse(cbxFrequency.Text);
                    var num = int.Parse(txtNum.Text);
                    txtSampleTime.Text = Math.Round(num / (double)frequency * 1000, 4).ToString(CultureInfo.InvariantCulture);
                }
                #region 界面更新     Page Update

                if (!CurveCollection.Instance.Enabled)
                {
                    return;
                }

                groupBox2.Enabled = InteractiveInterface.IsSerialPortOpen();
                // 更新使能按钮
                ServoWaveformCurve.InitControl.InitSampleMode(cbxSampleMode);
                _enableButtons.ForEach(button =>
                {
                    var axisNo = (byte)button.Tag;
                    button.Enabled = InteractiveInterface.IsSerialPortOpen != null && InteractiveInterface.IsSerialPortOpen();
                    button.BackColor = InteractiveInterface.IsEnable != null && InteractiveInterface.IsEnable(axisNo) ?
                        Color.Green : SystemColors.Control;
                });
                // 更新读取按钮状态
                if (InteractiveInterface.IsSerialPortOpen())
                {
                    btnRead.Enabled = SlaveAdds.TrueForAll(slaveAdd => (CurveData.GetStat(slaveAdd) == SampleStat.DONE));

                    if (_sampleConfig.InitSampConfig && _initCount == 0)
                    {
                        _sampleConfig.InitSampConfig = false;
                        InitParaConfig(CurveCollection.Instance.Config);
                        _initCount++;
                    }
                }
                else
                {
                    _initCount = 0;
                }

                #endregion
            }
            catch (IllegalException)
            {
                throw;
            }
            catch (Exception)
            {
            }
        }
        int _initCount = 0;
        #endregion

        #region 公有属性  Properties

        /// <summary>
        /// 获取当前配置成功的通道
        /// </summary>
        internal List<short> ChannelAssignment()
        {
            var cf = _channelSet.ConvertAll(CurveUtility.GetChannelConfigVal);
            return cf.FindAll(item => item > 0);
        }

        /// <summary>
        /// 获取当前通道关联的轴
        /// </summary>
        internal List<int> AxisAssignment()
        {
            var list = new List<int>();
            for (var i = 0; i < _channelSet.Count; i++)
            {
                var cbx = _channelSet[i];
                var channelVal = CurveUtility.GetChannelConfigVal(cbx);
                if (channelVal <= 0)
                {
                    continue;
                }
                var stationNo = Util.GetComboBoxItemValue(_stationNo[i], _stationNo[i].Text);
                list.Add(stationNo);
            }
            return list;
        }
        #endregion

        #region 保护方法  Methods

        /// <summary>
        /// 手动修改通道配置后自动检测采样数据
        /// </summary>
        /// <param name="cbx"></param>
        private void ManualConfiguration(ComboBox cbx)
        {
            if (InteractiveInterface.GetAxisList == null)
            {
                return;
            }
            var cbxIndex = _channelSet.IndexOf(cbx);
            var hasItem = CurveUtility.IsExistNameInComboBox(_stationNo[cbxIndex]);

            var stationNo = hasItem ? Util.GetComboBoxItemValue(_stationNo[cbxIndex], _stationNo[cbxIndex].Text) : 0;

            _sampleConfig.SetChannel(InteractiveInterface.GetAxisList(), cbx, stationNo, cbxIndex);
            WriteSampleTime(true);
        }
        #endregion

        #region 私有方法  Methods

        private void DataToUi(Config config)
        {
            CurveUtility.SetComboBoxText(cbxSampleAxis, (short)config.SampleAxis);
            CurveUtility.SetComboBoxText(cbxSampleMode, (short)config.SamplingMode);
            cbxFrequency.Text = config.SamplingFre;
            cbxRadio.Text = (100 - int.Parse(config.SamplingRatio)).ToString();
            txtNum.Text = config.SamplingNum;
            CurveUtility.SetComboBoxText(cbxTriggerChannel, config.TriggerChannel);
            tbxTriggerThreshold.Text = config.TriggerThreshold;
            var item = Util.GetComboBoxItemName(cbxTriggerCondition, config.TriggerCondition);
            if (string.IsNullOrEmpty(item))
            {
                cbxTriggerCondition.SelectedIndex = -1;
            }
            cbxTriggerCondition.Text = item;

            CurveUtility.ResetChannel(_channelSet, config.ChannelConfig);
            
                for (var i = 0; i < 16; i++)
                {
                    var index = i;
                    CurveUtility.SetComboBoxText(_channelSet[i], config.ChannelConfig[i], () => { config.ChannelConfig[index] = 0; });
                    _colorBtn[i].BackColor = ColorTranslator.FromHtml(config.ChannelColor[i]);
                }
          
           
            for (var i = 0; i < config.ChannelStationNo.Count; i++)
            {
                var stationNo = config.ChannelStationNo[i];
                if (_stationNo[i].Items.Count <= stationNo) { stationNo = 0; }
                Util.SetUIControl(_stationNo[i], stationNo);
            }
        }

        private void UiToData(Config config)
        {
            config.SamplingChannal.Clear();
            config.ChannelColor.Clear();
            config.ChannelStationNo.Clear();
            config.ChannelConfig.Clear();
            _channelSet.ForEach(item =>
            {
                config.ChannelConfig.Add(CurveUtility.GetChannelConfigVal(item));
                config.SamplingChannal.Add(item.Text);
            });

            _colorBtn.ForEach(item => config.ChannelColor.Add(ColorTranslator.ToHtml(item.BackColor)));


            _stationNo.ForEach(item =>
            {
                if (string.IsNullOrEmpty(item.Text))
                {
                    config.ChannelStationNo.Add(0);
                }
                else
                {
                    config.ChannelStationNo.Add((short)Util.GetComboBoxItemValue(item, item.Text));
                }
            });

            config.TriggerChannel = 0;
            config.TriggerThreshold = tbxTriggerThreshold.Text;
            config.TriggerCondition = 0;
            config.SamplingFre = cbxFrequency.Text;
            config.SamplingMode = 0;
            config.SampleAxis = 0;
            config.SamplingRatio = "";
            config.SamplingNum = txtNum.Text;
        }

        /// <summary>
        /// 设置界面通道的颜色
        /// </summary>
        private void SetColor(Control button, int curveIndex, int panelIndex)
        {
            if (_colorDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            button.BackColor = _colorDialog.Color;
            _isNeedChange.Clear();

            var colorChange = new CurveAttribute
            {
                CurveIndex = GetChangeChannelIndex(_channelSet.GetRange(0, curveIndex + 1)),
                PaneIndex = panelIndex
            };

            if (!_isNeedChange[_isNeedChange.Count - 1])
            {
                return;
            }
            colorChange.CurveColor = button.BackColor;

            if (ChangeCurveColor != null)
            {
                ChangeCurveColor(this, colorChange);
            }
        }

        private void SetShowState(CheckBox checkBox, int curveIndex, int panelIndex)
        {
            _isNeedChange.Clear();
            var showChange = new CurveAttribute
            {
                CurveIndex = GetChangeChannelIndex(_channelSet.GetRange(0, curveIndex + 1)),
                PaneIndex = panelIndex
            };

            if (!_isNeedChange[_isNeedChange.Count - 1])
            {
                return;
            }
            showChange.ShowState = checkBox.Checked;

            if (ChangeCurveVisible != null)
            {
                ChangeCurveVisible(this, showChange);
            }
        }

        /// <summary>
        /// 获取显示轴集合
        /// </summary>
        internal List<List<int>> GetDisplayAxis()
        {
            var displayAxis = new List<List<int>>();
            for (var i = 0; i < 4; i++)
            {
                displayAxis.Add(new List<int>());
            }
            for (var i = 0; i < 16; i++)
            {
                var j = i / 4;
                displayAxis[j].Add(i % 4);
            }
            return displayAxis;
        }

        /// <summary>
        /// 获取显示状态
        /// </summary>
        internal List<List<bool>> GetShowStatus()
        {
            var showState = new List<List<bool>>();
            for (var i = 0; i < 4; i++)
            {
                showState.Add(new List<bool>());
            }
            for (var i = 0; i < _showChk.Count; i++)
            {
                var j = i / 4;
                showState[j].Add(_showChk[i].Checked);
            }
            return showState;
        }

        internal List<List<short>> GetAxis()
        {
            var axis = new List<List<short>>();
            for (var i = 0; i < 4; i++)
            {
                axis.Add(new List<short>());
            }
            for (var i = 0; i < 16; i++)
            {
                var j = i / 4;
                axis[j].Add(0);
            }
            return axis;
        }

        /// <summary>
        /// 获取发生配置更新改变的通道索引
        /// </summary>
        private int GetChangeChannelIndex(List<ComboBox> channels)
        {
            channels.ForEach(item =>
            {
                var hasItem = CurveUtility.IsExistNameInComboBox(item);
                var isNeedChange = (hasItem && (Util.GetComboBoxItemValue(item, item.Text) != 0)) ||
                                   (!hasItem && (item.Text != "0") && (item.Text != ""));

                _isNeedChange.Add(isNeedChange);
            });
            return _isNeedChange.FindAll(obj => obj).Count;
        }

        /// <summary>
        /// 根据用户返回的结果集更新界面显示
        /// </summary>
        internal void ModbusRead_OnEvent(object sender, EventArgs e)
        {
            if (_sampleConfig.SaveConfig.ChannelStationNo.Count != 16)
            {
                _sampleConfig.SaveConfig.ChannelStationNo = new List<short>();
                for (short i = 0; i < 16; i++)
                {
                    _sampleConfig.SaveConfig.ChannelStationNo.Add(i);
                }
            }

            for (var i = 0; i < 16; i++)
            {
                if (_sampleConfig.SaveConfig.ChannelConfig[i] < 0)
                {
                    continue;
                }
                // 获取P8-00 到 P8-15全部数据
                var values = SlaveAdds.ConvertAll(slaveAdd => InteractiveInterface.GetParamVal(slaveAdd, string.Format("P8-{0:D2}", i)));

                // 判断是否该参数所有的轴都是000
                var index = values.FindIndex(v => v.Value > 0);
                if (index != -1)
                {
                    _sampleConfig.SaveConfig.ChannelConfig[i] = (short)values[index].Value;
                    _sampleConfig.SaveConfig.ChannelStationNo[i] = (short)index;
                }
                else
                {
                    _sampleConfig.SaveConfig.ChannelConfig[i] = 0;
                }
            }

            _sampleConfig.RefreshSaveConfig(SlaveAdds, _channelSet);
            RefreshTriggerValType(_sampleConfig.SaveConfig.TriggerChannel);
            DataToUi(_sampleConfig.SaveConfig);

            if (WaveformCurveComm.IsReSet != null && WaveformCurveComm.IsReSet())
            {
                if (WaveformCurveComm.SetReSet != null)
                    WaveformCurveComm.SetReSet();

                _sampleConfig.WriteSample(SlaveAdds, _sampleConfig.SaveConfig);
            }
            InitTriggerSet();

            this.Invalidate();
        }

        /// <summary>
        ///  页面尺寸改变之后需要重新设置comboBox的可选项
        /// </summary>
        private void ChangeComboboxSelectionLength()
        {
            if ((_channelSet == null) || (_stationNo == null))
            {
                return;
            }
            if (_fre.IsDisposed || _channelSet.Exists(item => item.IsDisposed) || _stationNo.Exists(item => item.IsDisposed) || cbxRadio.IsDisposed)
            {
                return;
            }
            _channelSet.ForEach(item => item.Select(0, 0));
            _stationNo.ForEach(item => item.Select(0, 0));
            _fre.Select(0, 0);
            cbxRadio.Select(0, 0);
        }

        private void RefreshTriggerValType(short val)
        {
            var dataType = CurveData.GetDataTypeByChannelType(val);
            switch (dataType)
            {
                case SampleDataType.FLOAT:
                case SampleDataType.IQ31:
                case SampleDataType.IQ24:
                case SampleDataType.IQ16:
                    _triggerValType = CurveData.TriggerValType.Float;
                    break;
                case SampleDataType.INT32:
                    _triggerValType = CurveData.TriggerValType.Int;
                    break;
                case SampleDataType.UINT32:
                    _triggerValType = CurveData.TriggerValType.Uint;
                    break;
            }
        }

        private void CheckNumValue(Control tb)
        {
            if (tb.Name == cbxRadio.Name) { WriteRatio(); }

            if (tb.Name == txtNum.Name) { WriteSampleTime(false); }
        }

        private void WriteRatio()
        {
            if (InteractiveInterface.IsLaterVersion("3220"))
            {
                return;
            }
            int v;
            if (!int.TryParse(_sampleConfig.SaveConfig.SamplingRatio, out v))
            {
                return;
            }
            if (string.IsNullOrEmpty(cbxRadio.Text) || Convert.ToInt32(cbxRadio.Text) > 100 || cbxRadio.Text == (100 - v).ToString())
            {
                cbxRadio.Text = (100 - v).ToString();
                return;
            }
            CurveUtility.SamplingRatio(SlaveAdds, 100 - Convert.ToInt32(cbxRadio.Text));
        }

        private void ReCalFreqMax(bool isNeedMax)
        {
            var maxTimes = CurveUtility.MaxTimesByChannel(SlaveAdds, txtNum.Text);
            if (isNeedMax)
            {
                txtNum.Text = maxTimes.ToString();
                return;
            }
            if (Convert.ToInt32(txtNum.Text) < maxTimes)
            {
                return;
            }
            txtNum.Text = maxTimes.ToString();
        }

        private void WriteSampleTime(bool isNeedMax)
        {
            int number;
            if (!int.TryParse(txtNum.Text.Trim(), out number))
            {
                txtNum.Text = _sampleConfig.SaveConfig.SamplingNum;
                return;
            }
            ReCalFreqMax(isNeedMax);
            if (_sampleConfig.SaveConfig.SamplingNum == txtNum.Text)
            {
                return;
            }
            CurveUtility.SamplingNumber(SlaveAdds, Convert.ToInt32(txtNum.Text));
        }

        private Config SampleConfigInfo()
        {
            if (!(InteractiveInterface.IsSerialPortOpen()))
            {
                return new Config();
            }
            return ReadSampleInfo();
        }

        private Config ReadSampleInfo()
        {
            var sampleInfo = new Config
            {
                SamplingMode = (int)SampleMode.Normal,
                SampleAxis = 0,
                SamplingNum = "",
                SamplingRatio = "",
                SamplingFre = "",
            };

            for (var i = 0; i < 16; i++)
            {
                sampleInfo.ChannelConfig.Add(0);
                sampleInfo.ChannelStationNo.Add(0);
            }
            var deviceInfo = WaveformCurveComm.GetDeviceInfo();
            SlaveAdds.ForEach(slaveAddress =>
            {
                var values = InteractiveInterface.ReadHoldingRegisters(slaveAddress, 0x0800, 24);
                // 采样轴号
                if ((values[16] != 1) || (slaveAddress == 0))
                {
                    sampleInfo.SamplingMode = values[16];
                    sampleInfo.SampleAxis = SlaveAdds.IndexOf(slaveAddress);
                    sampleInfo.SamplingNum = values[18].ToString();
                    sampleInfo.SamplingRatio = values[23].ToString();
                    sampleInfo.SamplingFre = (deviceInfo.NaturalFrequency / values[17]).ToString();
                    sampleInfo.TriggerChannel = values[19];
                    sampleInfo.TriggerThreshold = CurveUtility.GetTriggerThreshold(values[19], values[20], values[21]);
                    sampleInfo.TriggerCondition = (ushort)values[22];
                }

                // 通道配置
                for (var i = 0; i < 16; i++)
                {
                    if (values[i] == 0)
                    {
                        continue;
                    }
                    if (sampleInfo.ChannelConfig[i] != 0)
                    {
                        continue;
                    }
                    sampleInfo.ChannelConfig[i] = values[i];
                    sampleInfo.ChannelStationNo[i] = (short)SlaveAdds.IndexOf(slaveAddress);
                }
            });
            return sampleInfo;
        }

        private void SetSize()
        {
            float dpiY;
            using (var graphics = CreateGraphics())
            {
                dpiY = graphics.DpiY;
            }
            if (NativeMethods.IsHorizontalScrollBarVisible(panel1))
            {
                Height = (int)(95 * dpiY / 96);
            }
            if (!NativeMethods.IsHorizontalScrollBarVisible(panel1))
            {
                Height = (int)(77 * dpiY / 96);
            }
        }
        #endregion

        private void cbxRadio_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < ' ')
            {
                return;
            }
            e.Handled = true;
        }

        #region Designer

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ParaConfig));
            this.groupBox2 = new GroupBox();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.label9 = new Label();
            this.btnSave = new Button();
            this.btnManual = new Button();
            this.cbxSave = new ComboBox();
            this.btnReset = new Button();
            this.btnRead = new Button();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.tbxTriggerThreshold = new TextBox();
            this.cbxTriggerChannel = new ComboBox();
            this.lblTriggerChannel = new Label();
            this.lblTriggerThreshold = new Label();
            this.cbxSampleMode = new ComboBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.cbxFrequency = new ComboBox();
            this.lblTriggerCondition = new Label();
            this.cbxTriggerCondition = new ComboBox();
            this.cbxRadio = new ComboBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label22 = new Label();
            this.cbxSampleAxis = new ComboBox();
            this.txtNum = new TextBox();
            this.label23 = new Label();
            this.txtSampleTime = new TextBox();
            this.tabPage2 = new TabPage();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.tableLayoutPanel11 = new TableLayoutPanel();
            this.label8 = new Label();
            this.channelFour = new ComboBox();
            this.ch4Color = new Button();
            this.comboBox4 = new ComboBox();
            this.checkBox4 = new CheckBox();
            this.tableLayoutPanel10 = new TableLayoutPanel();
            this.label7 = new Label();
            this.ch3Color = new Button();
            this.checkBox3 = new CheckBox();
            this.comboBox3 = new ComboBox();
            this.channelThree = new ComboBox();
            this.tableLayoutPanel9 = new TableLayoutPanel();
            this.label6 = new Label();
            this.channelTwo = new ComboBox();
            this.ch2Color = new Button();
            this.checkBox2 = new CheckBox();
            this.comboBox2 = new ComboBox();
            this.tableLayoutPanel8 = new TableLayoutPanel();
            this.channelOne = new ComboBox();
            this.label5 = new Label();
            this.ch1Color = new Button();
            this.checkBox1 = new CheckBox();
            this.comboBox1 = new ComboBox();
            this.tabPage3 = new TabPage();
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.tableLayoutPanel14 = new TableLayoutPanel();
            this.label11 = new Label();
            this.channelSeven = new ComboBox();
            this.ch7Color = new Button();
            this.checkBox7 = new CheckBox();
            this.comboBox7 = new ComboBox();
            this.tableLayoutPanel13 = new TableLayoutPanel();
            this.label10 = new Label();
            this.channelSix = new ComboBox();
            this.ch6Color = new Button();
            this.checkBox6 = new CheckBox();
            this.comboBox6 = new ComboBox();
            this.tableLayoutPanel12 = new TableLayoutPanel();
            this.label13 = new Label();
            this.channelFive = new ComboBox();
            this.ch5Color = new Button();
            this.checkBox5 = new CheckBox();
            this.comboBox5 = new ComboBox();
            this.tableLayoutPanel15 = new TableLayoutPanel();
            this.label12 = new Label();
            this.channelEight = new ComboBox();
            this.ch8Color = new Button();
            this.comboBox8 = new ComboBox();
            this.checkBox8 = new CheckBox();
            this.tabPage4 = new TabPage();
            this.tableLayoutPanel6 = new TableLayoutPanel();
            this.tableLayoutPanel19 = new TableLayoutPanel();
            this.channelTwelve = new ComboBox();
            this.label16 = new Label();
            this.checkBox12 = new CheckBox();
            this.ch12Color = new Button();
            this.comboBox12 = new ComboBox();
            this.tableLayoutPanel18 = new TableLayoutPanel();
            this.label15 = new Label();
            this.channelEleven = new ComboBox();
            this.ch11Color = new Button();
            this.checkBox11 = new CheckBox();
            this.comboBox11 = new ComboBox();
            this.tableLayoutPanel17 = new TableLayoutPanel();
            this.label17 = new Label();
            this.channelNine = new ComboBox();
            this.ch9Color = new Button();
            this.checkBox9 = new CheckBox();
            this.comboBox9 = new ComboBox();
            this.tableLayoutPanel16 = new TableLayoutPanel();
            this.label14 = new Label();
            this.channelTen = new ComboBox();
            this.ch10Color = new Button();
            this.checkBox10 = new CheckBox();
            this.comboBox10 = new ComboBox();
            this.tabPage5 = new TabPage();
            this.tableLayoutPanel7 = new TableLayoutPanel();
            this.tableLayoutPanel22 = new TableLayoutPanel();
            this.comboBox16 = new ComboBox();
            this.checkBox16 = new CheckBox();
            this.label20 = new Label();
            this.ch16Color = new Button();
            this.channelSixteen = new ComboBox();
            this.tableLayoutPanel23 = new TableLayoutPanel();
            this.label19 = new Label();
            this.channelFifteen = new ComboBox();
            this.checkBox15 = new CheckBox();
            this.ch15Color = new Button();
            this.comboBox15 = new ComboBox();
            this.tableLayoutPanel21 = new TableLayoutPanel();
            this.label18 = new Label();
            this.channelFourteen = new ComboBox();
            this.ch14Color = new Button();
            this.checkBox14 = new CheckBox();
            this.comboBox14 = new ComboBox();
            this.tableLayoutPanel20 = new TableLayoutPanel();
            this.label21 = new Label();
            this.channelThirteen = new ComboBox();
            this.comboBox13 = new ComboBox();
            this.checkBox13 = new CheckBox();
            this.ch13Color = new Button();
            this.components = new Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.gbxEnable = new GroupBox();
            this.panel1 = new Panel();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel14.SuspendLayout();
            this.tableLayoutPanel13.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            this.tableLayoutPanel15.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel19.SuspendLayout();
            this.tableLayoutPanel18.SuspendLayout();
            this.tableLayoutPanel17.SuspendLayout();
            this.tableLayoutPanel16.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tableLayoutPanel22.SuspendLayout();
            this.tableLayoutPanel23.SuspendLayout();
            this.tableLayoutPanel21.SuspendLayout();
            this.tableLayoutPanel20.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.tableLayoutPanel3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label9, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnSave, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnManual, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.cbxSave, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnReset, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.btnRead, 3, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnManual
            // 
            resources.ApplyResources(this.btnManual, "btnManual");
            this.btnManual.Name = "btnManual";
            this.btnManual.UseVisualStyleBackColor = true;
            this.btnManual.Click += new EventHandler(this.btnManual_Click);
            // 
            // cbxSave
            // 
            resources.ApplyResources(this.cbxSave, "cbxSave");
            this.tableLayoutPanel3.SetColumnSpan(this.cbxSave, 2);
            this.cbxSave.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxSave.FormattingEnabled = true;
            this.cbxSave.Name = "cbxSave";
            this.cbxSave.SelectedIndexChanged += new EventHandler(this.cbxSave_SelectedIndexChanged);
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.tableLayoutPanel3.SetColumnSpan(this.btnReset, 2);
            this.btnReset.Name = "btnReset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            // 
            // btnRead
            // 
            resources.ApplyResources(this.btnRead, "btnRead");
            this.btnRead.Name = "btnRead";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new EventHandler(this.btnRead_Click);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.tableLayoutPanel2);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tbxTriggerThreshold, 5, 1);
            this.tableLayoutPanel2.Controls.Add(this.cbxTriggerChannel, 7, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblTriggerChannel, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblTriggerThreshold, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.cbxSampleMode, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.cbxFrequency, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblTriggerCondition, 6, 1);
            this.tableLayoutPanel2.Controls.Add(this.cbxTriggerCondition, 7, 1);
            this.tableLayoutPanel2.Controls.Add(this.cbxRadio, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.label3, 8, 0);
            this.tableLayoutPanel2.Controls.Add(this.label4, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.label22, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.cbxSampleAxis, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtNum, 8, 1);
            this.tableLayoutPanel2.Controls.Add(this.label23, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtSampleTime, 3, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tbxTriggerThreshold
            // 
            resources.ApplyResources(this.tbxTriggerThreshold, "tbxTriggerThreshold");
            this.tbxTriggerThreshold.Name = "tbxTriggerThreshold";
            this.tbxTriggerThreshold.KeyDown += new KeyEventHandler(this.tbxTriggerThreshold_KeyDown);
            this.tbxTriggerThreshold.KeyPress += new KeyPressEventHandler(this.tbxTriggerThreshold_KeyPress);
            this.tbxTriggerThreshold.Validating += new CancelEventHandler(this.tbxTriggerThreshold_Validating);
            // 
            // cbxTriggerChannel
            // 
            resources.ApplyResources(this.cbxTriggerChannel, "cbxTriggerChannel");
            this.cbxTriggerChannel.FormattingEnabled = true;
            this.cbxTriggerChannel.Name = "cbxTriggerChannel";
            this.cbxTriggerChannel.SelectedIndexChanged += new EventHandler(this.cbxTriggerChannel_SelectedIndexChanged);
            this.cbxTriggerChannel.Leave += new EventHandler(this.cbxTriggerChannel_Leave);
            // 
            // lblTriggerChannel
            // 
            resources.ApplyResources(this.lblTriggerChannel, "lblTriggerChannel");
            this.lblTriggerChannel.Name = "lblTriggerChannel";
            // 
            // lblTriggerThreshold
            // 
            resources.ApplyResources(this.lblTriggerThreshold, "lblTriggerThreshold");
            this.lblTriggerThreshold.Name = "lblTriggerThreshold";
            // 
            // cbxSampleMode
            // 
            resources.ApplyResources(this.cbxSampleMode, "cbxSampleMode");
            this.cbxSampleMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxSampleMode.FormattingEnabled = true;
            this.cbxSampleMode.Name = "cbxSampleMode";
            this.cbxSampleMode.SelectedIndexChanged += new EventHandler(this.cbxSampleMode_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbxFrequency
            // 
            resources.ApplyResources(this.cbxFrequency, "cbxFrequency");
            this.cbxFrequency.FormattingEnabled = true;
            this.cbxFrequency.Name = "cbxFrequency";
            this.cbxFrequency.SelectedIndexChanged += new EventHandler(this.cbxFrequency_SelectedIndexChanged);
            this.cbxFrequency.KeyPress += new KeyPressEventHandler(this.cbxFrequency_KeyPress);
            this.cbxFrequency.KeyUp += new KeyEventHandler(this.cbxFrequency_KeyUp);
            this.cbxFrequency.Leave += new EventHandler(this.cbxFrequency_Leave);
            // 
            // lblTriggerCondition
            // 
            resources.ApplyResources(this.lblTriggerCondition, "lblTriggerCondition");
            this.lblTriggerCondition.Name = "lblTriggerCondition";
            // 
            // cbxTriggerCondition
            // 
            resources.ApplyResources(this.cbxTriggerCondition, "cbxTriggerCondition");
            this.cbxTriggerCondition.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxTriggerCondition.FormattingEnabled = true;
            this.cbxTriggerCondition.Name = "cbxTriggerCondition";
            this.cbxTriggerCondition.SelectedIndexChanged += new EventHandler(this.cbxTriggerCondition_SelectedIndexChanged);
            // 
            // cbxRadio
            // 
            resources.ApplyResources(this.cbxRadio, "cbxRadio");
            this.cbxRadio.Items.AddRange(new object[] {
            resources.GetString("cbxRadio.Items"),
            resources.GetString("cbxRadio.Items1"),
            resources.GetString("cbxRadio.Items2"),
            resources.GetString("cbxRadio.Items3"),
            resources.GetString("cbxRadio.Items4"),
            resources.GetString("cbxRadio.Items5")});
            this.cbxRadio.Name = "cbxRadio";
            this.cbxRadio.SelectedIndexChanged += new EventHandler(this.cbxRadio_SelectedIndexChanged);
            this.cbxRadio.KeyPress += new KeyPressEventHandler(this.cbxRadio_KeyPress);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // cbxSampleAxis
            // 
            resources.ApplyResources(this.cbxSampleAxis, "cbxSampleAxis");
            this.cbxSampleAxis.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxSampleAxis.FormattingEnabled = true;
            this.cbxSampleAxis.Name = "cbxSampleAxis";
            this.cbxSampleAxis.SelectedIndexChanged += new EventHandler(this.cbxSampleAxis_SelectedIndexChanged);
            // 
            // txtNum
            // 
            resources.ApplyResources(this.txtNum, "txtNum");
            this.txtNum.Name = "txtNum";
            this.txtNum.ShortcutsEnabled = false;
            this.txtNum.KeyDown += new KeyEventHandler(this.txtNum_KeyDown);
            this.txtNum.Validating += new CancelEventHandler(this.txtNum_Validating);
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // txtSampleTime
            // 
            resources.ApplyResources(this.txtSampleTime, "txtSampleTime");
            this.txtSampleTime.BackColor = Color.White;
            this.txtSampleTime.Name = "txtSampleTime";
            this.txtSampleTime.ReadOnly = true;
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.tableLayoutPanel4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel11, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel10, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel9, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel8, 0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // tableLayoutPanel11
            // 
            resources.ApplyResources(this.tableLayoutPanel11, "tableLayoutPanel11");
            this.tableLayoutPanel11.Controls.Add(this.label8, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.channelFour, 0, 1);
            this.tableLayoutPanel11.Controls.Add(this.ch4Color, 3, 0);
            this.tableLayoutPanel11.Controls.Add(this.comboBox4, 1, 0);
            this.tableLayoutPanel11.Controls.Add(this.checkBox4, 2, 0);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // channelFour
            // 
            resources.ApplyResources(this.channelFour, "channelFour");
            this.tableLayoutPanel11.SetColumnSpan(this.channelFour, 4);
            this.channelFour.FormattingEnabled = true;
            this.channelFour.Name = "channelFour";
            this.channelFour.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelFour.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelFour.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelFour.Leave += new EventHandler(this.channel_Leave);
            // 
            // ch4Color
            // 
            resources.ApplyResources(this.ch4Color, "ch4Color");
            this.ch4Color.Name = "ch4Color";
            this.ch4Color.UseVisualStyleBackColor = false;
            this.ch4Color.Click += new EventHandler(this.chColor_Click);
            // 
            // comboBox4
            // 
            resources.ApplyResources(this.comboBox4, "comboBox4");
            this.comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // checkBox4
            // 
            resources.ApplyResources(this.checkBox4, "checkBox4");
            this.checkBox4.Checked = true;
            this.checkBox4.CheckState = CheckState.Checked;
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // tableLayoutPanel10
            // 
            resources.ApplyResources(this.tableLayoutPanel10, "tableLayoutPanel10");
            this.tableLayoutPanel10.Controls.Add(this.label7, 0, 0);
            this.tableLayoutPanel10.Controls.Add(this.ch3Color, 3, 0);
            this.tableLayoutPanel10.Controls.Add(this.checkBox3, 2, 0);
            this.tableLayoutPanel10.Controls.Add(this.comboBox3, 1, 0);
            this.tableLayoutPanel10.Controls.Add(this.channelThree, 0, 1);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // ch3Color
            // 
            resources.ApplyResources(this.ch3Color, "ch3Color");
            this.ch3Color.Name = "ch3Color";
            this.ch3Color.UseVisualStyleBackColor = false;
            this.ch3Color.Click += new EventHandler(this.chColor_Click);
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Checked = true;
            this.checkBox3.CheckState = CheckState.Checked;
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // comboBox3
            // 
            resources.ApplyResources(this.comboBox3, "comboBox3");
            this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // channelThree
            // 
            resources.ApplyResources(this.channelThree, "channelThree");
            this.tableLayoutPanel10.SetColumnSpan(this.channelThree, 4);
            this.channelThree.FormattingEnabled = true;
            this.channelThree.Name = "channelThree";
            this.channelThree.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelThree.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelThree.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelThree.Leave += new EventHandler(this.channel_Leave);
            // 
            // tableLayoutPanel9
            // 
            resources.ApplyResources(this.tableLayoutPanel9, "tableLayoutPanel9");
            this.tableLayoutPanel9.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.channelTwo, 0, 1);
            this.tableLayoutPanel9.Controls.Add(this.ch2Color, 3, 0);
            this.tableLayoutPanel9.Controls.Add(this.checkBox2, 2, 0);
            this.tableLayoutPanel9.Controls.Add(this.comboBox2, 1, 0);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // channelTwo
            // 
            resources.ApplyResources(this.channelTwo, "channelTwo");
            this.tableLayoutPanel9.SetColumnSpan(this.channelTwo, 4);
            this.channelTwo.FormattingEnabled = true;
            this.channelTwo.Name = "channelTwo";
            this.channelTwo.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelTwo.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelTwo.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelTwo.Leave += new EventHandler(this.channel_Leave);
            // 
            // ch2Color
            // 
            resources.ApplyResources(this.ch2Color, "ch2Color");
            this.ch2Color.BackColor = Color.Transparent;
            this.ch2Color.Name = "ch2Color";
            this.ch2Color.UseVisualStyleBackColor = false;
            this.ch2Color.Click += new EventHandler(this.chColor_Click);
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = CheckState.Checked;
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // comboBox2
            // 
            resources.ApplyResources(this.comboBox2, "comboBox2");
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // tableLayoutPanel8
            // 
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Controls.Add(this.channelOne, 0, 1);
            this.tableLayoutPanel8.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.ch1Color, 3, 0);
            this.tableLayoutPanel8.Controls.Add(this.checkBox1, 2, 0);
            this.tableLayoutPanel8.Controls.Add(this.comboBox1, 1, 0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // channelOne
            // 
            resources.ApplyResources(this.channelOne, "channelOne");
            this.tableLayoutPanel8.SetColumnSpan(this.channelOne, 4);
            this.channelOne.FormattingEnabled = true;
            this.channelOne.Name = "channelOne";
            this.channelOne.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelOne.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelOne.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelOne.Leave += new EventHandler(this.channel_Leave);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // ch1Color
            // 
            resources.ApplyResources(this.ch1Color, "ch1Color");
            this.ch1Color.Name = "ch1Color";
            this.ch1Color.UseVisualStyleBackColor = false;
            this.ch1Color.Click += new EventHandler(this.chColor_Click);
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = CheckState.Checked;
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // comboBox1
            // 
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Controls.Add(this.tableLayoutPanel5);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel14, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel13, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel12, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel15, 3, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // tableLayoutPanel14
            // 
            resources.ApplyResources(this.tableLayoutPanel14, "tableLayoutPanel14");
            this.tableLayoutPanel14.Controls.Add(this.label11, 0, 0);
            this.tableLayoutPanel14.Controls.Add(this.channelSeven, 0, 1);
            this.tableLayoutPanel14.Controls.Add(this.ch7Color, 3, 0);
            this.tableLayoutPanel14.Controls.Add(this.checkBox7, 2, 0);
            this.tableLayoutPanel14.Controls.Add(this.comboBox7, 1, 0);
            this.tableLayoutPanel14.Name = "tableLayoutPanel14";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // channelSeven
            // 
            resources.ApplyResources(this.channelSeven, "channelSeven");
            this.tableLayoutPanel14.SetColumnSpan(this.channelSeven, 4);
            this.channelSeven.FormattingEnabled = true;
            this.channelSeven.Name = "channelSeven";
            this.channelSeven.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelSeven.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelSeven.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelSeven.Leave += new EventHandler(this.channel_Leave);
            // 
            // ch7Color
            // 
            resources.ApplyResources(this.ch7Color, "ch7Color");
            this.ch7Color.Name = "ch7Color";
            this.ch7Color.UseVisualStyleBackColor = false;
            this.ch7Color.Click += new EventHandler(this.chColor_Click);
            // 
            // checkBox7
            // 
            resources.ApplyResources(this.checkBox7, "checkBox7");
            this.checkBox7.Checked = true;
            this.checkBox7.CheckState = CheckState.Checked;
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.UseVisualStyleBackColor = true;
            this.checkBox7.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // comboBox7
            // 
            resources.ApplyResources(this.comboBox7, "comboBox7");
            this.comboBox7.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox7.FormattingEnabled = true;
            this.comboBox7.Name = "comboBox7";
            this.comboBox7.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // tableLayoutPanel13
            // 
            resources.ApplyResources(this.tableLayoutPanel13, "tableLayoutPanel13");
            this.tableLayoutPanel13.Controls.Add(this.label10, 0, 0);
            this.tableLayoutPanel13.Controls.Add(this.channelSix, 0, 1);
            this.tableLayoutPanel13.Controls.Add(this.ch6Color, 3, 0);
            this.tableLayoutPanel13.Controls.Add(this.checkBox6, 2, 0);
            this.tableLayoutPanel13.Controls.Add(this.comboBox6, 1, 0);
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // channelSix
            // 
            resources.ApplyResources(this.channelSix, "channelSix");
            this.tableLayoutPanel13.SetColumnSpan(this.channelSix, 4);
            this.channelSix.FormattingEnabled = true;
            this.channelSix.Name = "channelSix";
            this.channelSix.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelSix.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelSix.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelSix.Leave += new EventHandler(this.channel_Leave);
            // 
            // ch6Color
            // 
            resources.ApplyResources(this.ch6Color, "ch6Color");
            this.ch6Color.Name = "ch6Color";
            this.ch6Color.UseVisualStyleBackColor = false;
            this.ch6Color.Click += new EventHandler(this.chColor_Click);
            // 
            // checkBox6
            // 
            resources.ApplyResources(this.checkBox6, "checkBox6");
            this.checkBox6.Checked = true;
            this.checkBox6.CheckState = CheckState.Checked;
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.UseVisualStyleBackColor = true;
            this.checkBox6.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // comboBox6
            // 
            resources.ApplyResources(this.comboBox6, "comboBox6");
            this.comboBox6.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox6.FormattingEnabled = true;
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // tableLayoutPanel12
            // 
            resources.ApplyResources(this.tableLayoutPanel12, "tableLayoutPanel12");
            this.tableLayoutPanel12.Controls.Add(this.label13, 0, 0);
            this.tableLayoutPanel12.Controls.Add(this.channelFive, 0, 1);
            this.tableLayoutPanel12.Controls.Add(this.ch5Color, 3, 0);
            this.tableLayoutPanel12.Controls.Add(this.checkBox5, 2, 0);
            this.tableLayoutPanel12.Controls.Add(this.comboBox5, 1, 0);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // channelFive
            // 
            resources.ApplyResources(this.channelFive, "channelFive");
            this.tableLayoutPanel12.SetColumnSpan(this.channelFive, 4);
            this.channelFive.FormattingEnabled = true;
            this.channelFive.Name = "channelFive";
            this.channelFive.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelFive.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelFive.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelFive.Leave += new EventHandler(this.channel_Leave);
            // 
            // ch5Color
            // 
            resources.ApplyResources(this.ch5Color, "ch5Color");
            this.ch5Color.Name = "ch5Color";
            this.ch5Color.UseVisualStyleBackColor = false;
            this.ch5Color.Click += new EventHandler(this.chColor_Click);
            // 
            // checkBox5
            // 
            resources.ApplyResources(this.checkBox5, "checkBox5");
            this.checkBox5.Checked = true;
            this.checkBox5.CheckState = CheckState.Checked;
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.UseVisualStyleBackColor = true;
            this.checkBox5.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // comboBox5
            // 
            resources.ApplyResources(this.comboBox5, "comboBox5");
            this.comboBox5.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox5.FormattingEnabled = true;
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // tableLayoutPanel15
            // 
            resources.ApplyResources(this.tableLayoutPanel15, "tableLayoutPanel15");
            this.tableLayoutPanel15.Controls.Add(this.label12, 0, 0);
            this.tableLayoutPanel15.Controls.Add(this.channelEight, 0, 1);
            this.tableLayoutPanel15.Controls.Add(this.ch8Color, 3, 0);
            this.tableLayoutPanel15.Controls.Add(this.comboBox8, 1, 0);
            this.tableLayoutPanel15.Controls.Add(this.checkBox8, 2, 0);
            this.tableLayoutPanel15.Name = "tableLayoutPanel15";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // channelEight
            // 
            resources.ApplyResources(this.channelEight, "channelEight");
            this.tableLayoutPanel15.SetColumnSpan(this.channelEight, 4);
            this.channelEight.FormattingEnabled = true;
            this.channelEight.Name = "channelEight";
            this.channelEight.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelEight.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelEight.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelEight.Leave += new EventHandler(this.channel_Leave);
            // 
            // ch8Color
            // 
            resources.ApplyResources(this.ch8Color, "ch8Color");
            this.ch8Color.Name = "ch8Color";
            this.ch8Color.UseVisualStyleBackColor = false;
            this.ch8Color.Click += new EventHandler(this.chColor_Click);
            // 
            // comboBox8
            // 
            resources.ApplyResources(this.comboBox8, "comboBox8");
            this.comboBox8.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox8.FormattingEnabled = true;
            this.comboBox8.Name = "comboBox8";
            this.comboBox8.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // checkBox8
            // 
            resources.ApplyResources(this.checkBox8, "checkBox8");
            this.checkBox8.Checked = true;
            this.checkBox8.CheckState = CheckState.Checked;
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.UseVisualStyleBackColor = true;
            this.checkBox8.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // tabPage4
            // 
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Controls.Add(this.tableLayoutPanel6);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel19, 3, 0);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel18, 2, 0);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel17, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel16, 1, 0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // tableLayoutPanel19
            // 
            resources.ApplyResources(this.tableLayoutPanel19, "tableLayoutPanel19");
            this.tableLayoutPanel19.Controls.Add(this.channelTwelve, 0, 1);
            this.tableLayoutPanel19.Controls.Add(this.label16, 0, 0);
            this.tableLayoutPanel19.Controls.Add(this.checkBox12, 2, 0);
            this.tableLayoutPanel19.Controls.Add(this.ch12Color, 3, 0);
            this.tableLayoutPanel19.Controls.Add(this.comboBox12, 1, 0);
            this.tableLayoutPanel19.Name = "tableLayoutPanel19";
            // 
            // channelTwelve
            // 
            resources.ApplyResources(this.channelTwelve, "channelTwelve");
            this.tableLayoutPanel19.SetColumnSpan(this.channelTwelve, 4);
            this.channelTwelve.FormattingEnabled = true;
            this.channelTwelve.Name = "channelTwelve";
            this.channelTwelve.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelTwelve.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelTwelve.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelTwelve.Leave += new EventHandler(this.channel_Leave);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // checkBox12
            // 
            resources.ApplyResources(this.checkBox12, "checkBox12");
            this.checkBox12.Checked = true;
            this.checkBox12.CheckState = CheckState.Checked;
            this.checkBox12.Name = "checkBox12";
            this.checkBox12.UseVisualStyleBackColor = true;
            this.checkBox12.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // ch12Color
            // 
            resources.ApplyResources(this.ch12Color, "ch12Color");
            this.ch12Color.Name = "ch12Color";
            this.ch12Color.UseVisualStyleBackColor = false;
            this.ch12Color.Click += new EventHandler(this.chColor_Click);
            // 
            // comboBox12
            // 
            resources.ApplyResources(this.comboBox12, "comboBox12");
            this.comboBox12.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox12.FormattingEnabled = true;
            this.comboBox12.Name = "comboBox12";
            this.comboBox12.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // tableLayoutPanel18
            // 
            resources.ApplyResources(this.tableLayoutPanel18, "tableLayoutPanel18");
            this.tableLayoutPanel18.Controls.Add(this.label15, 0, 0);
            this.tableLayoutPanel18.Controls.Add(this.channelEleven, 0, 1);
            this.tableLayoutPanel18.Controls.Add(this.ch11Color, 3, 0);
            this.tableLayoutPanel18.Controls.Add(this.checkBox11, 2, 0);
            this.tableLayoutPanel18.Controls.Add(this.comboBox11, 1, 0);
            this.tableLayoutPanel18.Name = "tableLayoutPanel18";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // channelEleven
            // 
            resources.ApplyResources(this.channelEleven, "channelEleven");
            this.tableLayoutPanel18.SetColumnSpan(this.channelEleven, 4);
            this.channelEleven.FormattingEnabled = true;
            this.channelEleven.Name = "channelEleven";
            this.channelEleven.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelEleven.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelEleven.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelEleven.Leave += new EventHandler(this.channel_Leave);
            // 
            // ch11Color
            // 
            resources.ApplyResources(this.ch11Color, "ch11Color");
            this.ch11Color.Name = "ch11Color";
            this.ch11Color.UseVisualStyleBackColor = false;
            this.ch11Color.Click += new EventHandler(this.chColor_Click);
            // 
            // checkBox11
            // 
            resources.ApplyResources(this.checkBox11, "checkBox11");
            this.checkBox11.Checked = true;
            this.checkBox11.CheckState = CheckState.Checked;
            this.checkBox11.Name = "checkBox11";
            this.checkBox11.UseVisualStyleBackColor = true;
            this.checkBox11.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // comboBox11
            // 
            resources.ApplyResources(this.comboBox11, "comboBox11");
            this.comboBox11.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox11.FormattingEnabled = true;
            this.comboBox11.Name = "comboBox11";
            this.comboBox11.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // tableLayoutPanel17
            // 
            resources.ApplyResources(this.tableLayoutPanel17, "tableLayoutPanel17");
            this.tableLayoutPanel17.Controls.Add(this.label17, 0, 0);
            this.tableLayoutPanel17.Controls.Add(this.channelNine, 0, 1);
            this.tableLayoutPanel17.Controls.Add(this.ch9Color, 3, 0);
            this.tableLayoutPanel17.Controls.Add(this.checkBox9, 2, 0);
            this.tableLayoutPanel17.Controls.Add(this.comboBox9, 1, 0);
            this.tableLayoutPanel17.Name = "tableLayoutPanel17";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // channelNine
            // 
            resources.ApplyResources(this.channelNine, "channelNine");
            this.tableLayoutPanel17.SetColumnSpan(this.channelNine, 4);
            this.channelNine.FormattingEnabled = true;
            this.channelNine.Name = "channelNine";
            this.channelNine.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelNine.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelNine.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelNine.Leave += new EventHandler(this.channel_Leave);
            // 
            // ch9Color
            // 
            resources.ApplyResources(this.ch9Color, "ch9Color");
            this.ch9Color.Name = "ch9Color";
            this.ch9Color.UseVisualStyleBackColor = false;
            this.ch9Color.Click += new EventHandler(this.chColor_Click);
            // 
            // checkBox9
            // 
            resources.ApplyResources(this.checkBox9, "checkBox9");
            this.checkBox9.Checked = true;
            this.checkBox9.CheckState = CheckState.Checked;
            this.checkBox9.Name = "checkBox9";
            this.checkBox9.UseVisualStyleBackColor = true;
            this.checkBox9.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // comboBox9
            // 
            resources.ApplyResources(this.comboBox9, "comboBox9");
            this.comboBox9.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox9.FormattingEnabled = true;
            this.comboBox9.Name = "comboBox9";
            this.comboBox9.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // tableLayoutPanel16
            // 
            resources.ApplyResources(this.tableLayoutPanel16, "tableLayoutPanel16");
            this.tableLayoutPanel16.Controls.Add(this.label14, 0, 0);
            this.tableLayoutPanel16.Controls.Add(this.channelTen, 0, 1);
            this.tableLayoutPanel16.Controls.Add(this.ch10Color, 3, 0);
            this.tableLayoutPanel16.Controls.Add(this.checkBox10, 2, 0);
            this.tableLayoutPanel16.Controls.Add(this.comboBox10, 1, 0);
            this.tableLayoutPanel16.Name = "tableLayoutPanel16";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // channelTen
            // 
            resources.ApplyResources(this.channelTen, "channelTen");
            this.tableLayoutPanel16.SetColumnSpan(this.channelTen, 4);
            this.channelTen.FormattingEnabled = true;
            this.channelTen.Name = "channelTen";
            this.channelTen.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelTen.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelTen.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelTen.Leave += new EventHandler(this.channel_Leave);
            // 
            // ch10Color
            // 
            resources.ApplyResources(this.ch10Color, "ch10Color");
            this.ch10Color.Name = "ch10Color";
            this.ch10Color.UseVisualStyleBackColor = false;
            this.ch10Color.Click += new EventHandler(this.chColor_Click);
            // 
            // checkBox10
            // 
            resources.ApplyResources(this.checkBox10, "checkBox10");
            this.checkBox10.Checked = true;
            this.checkBox10.CheckState = CheckState.Checked;
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.UseVisualStyleBackColor = true;
            this.checkBox10.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // comboBox10
            // 
            resources.ApplyResources(this.comboBox10, "comboBox10");
            this.comboBox10.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox10.FormattingEnabled = true;
            this.comboBox10.Name = "comboBox10";
            this.comboBox10.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // tabPage5
            // 
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.Controls.Add(this.tableLayoutPanel7);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.tableLayoutPanel22, 3, 0);
            this.tableLayoutPanel7.Controls.Add(this.tableLayoutPanel23, 2, 0);
            this.tableLayoutPanel7.Controls.Add(this.tableLayoutPanel21, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.tableLayoutPanel20, 0, 0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            // 
            // tableLayoutPanel22
            // 
            resources.ApplyResources(this.tableLayoutPanel22, "tableLayoutPanel22");
            this.tableLayoutPanel22.Controls.Add(this.comboBox16, 1, 0);
            this.tableLayoutPanel22.Controls.Add(this.checkBox16, 2, 0);
            this.tableLayoutPanel22.Controls.Add(this.label20, 0, 0);
            this.tableLayoutPanel22.Controls.Add(this.ch16Color, 3, 0);
            this.tableLayoutPanel22.Controls.Add(this.channelSixteen, 0, 1);
            this.tableLayoutPanel22.Name = "tableLayoutPanel22";
            // 
            // comboBox16
            // 
            resources.ApplyResources(this.comboBox16, "comboBox16");
            this.comboBox16.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox16.FormattingEnabled = true;
            this.comboBox16.Name = "comboBox16";
            this.comboBox16.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // checkBox16
            // 
            resources.ApplyResources(this.checkBox16, "checkBox16");
            this.checkBox16.Checked = true;
            this.checkBox16.CheckState = CheckState.Checked;
            this.checkBox16.Name = "checkBox16";
            this.checkBox16.UseVisualStyleBackColor = true;
            this.checkBox16.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // ch16Color
            // 
            resources.ApplyResources(this.ch16Color, "ch16Color");
            this.ch16Color.Name = "ch16Color";
            this.ch16Color.UseVisualStyleBackColor = false;
            this.ch16Color.Click += new EventHandler(this.chColor_Click);
            // 
            // channelSixteen
            // 
            resources.ApplyResources(this.channelSixteen, "channelSixteen");
            this.tableLayoutPanel22.SetColumnSpan(this.channelSixteen, 4);
            this.channelSixteen.FormattingEnabled = true;
            this.channelSixteen.Name = "channelSixteen";
            this.channelSixteen.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelSixteen.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelSixteen.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelSixteen.Leave += new EventHandler(this.channel_Leave);
            // 
            // tableLayoutPanel23
            // 
            resources.ApplyResources(this.tableLayoutPanel23, "tableLayoutPanel23");
            this.tableLayoutPanel23.Controls.Add(this.label19, 0, 0);
            this.tableLayoutPanel23.Controls.Add(this.channelFifteen, 0, 1);
            this.tableLayoutPanel23.Controls.Add(this.checkBox15, 2, 0);
            this.tableLayoutPanel23.Controls.Add(this.ch15Color, 3, 0);
            this.tableLayoutPanel23.Controls.Add(this.comboBox15, 1, 0);
            this.tableLayoutPanel23.Name = "tableLayoutPanel23";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // channelFifteen
            // 
            resources.ApplyResources(this.channelFifteen, "channelFifteen");
            this.tableLayoutPanel23.SetColumnSpan(this.channelFifteen, 4);
            this.channelFifteen.FormattingEnabled = true;
            this.channelFifteen.Name = "channelFifteen";
            this.channelFifteen.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelFifteen.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelFifteen.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelFifteen.Leave += new EventHandler(this.channel_Leave);
            // 
            // checkBox15
            // 
            resources.ApplyResources(this.checkBox15, "checkBox15");
            this.checkBox15.Checked = true;
            this.checkBox15.CheckState = CheckState.Checked;
            this.checkBox15.Name = "checkBox15";
            this.checkBox15.UseVisualStyleBackColor = true;
            this.checkBox15.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // ch15Color
            // 
            resources.ApplyResources(this.ch15Color, "ch15Color");
            this.ch15Color.Name = "ch15Color";
            this.ch15Color.UseVisualStyleBackColor = false;
            this.ch15Color.Click += new EventHandler(this.chColor_Click);
            // 
            // comboBox15
            // 
            resources.ApplyResources(this.comboBox15, "comboBox15");
            this.comboBox15.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox15.FormattingEnabled = true;
            this.comboBox15.Name = "comboBox15";
            this.comboBox15.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // tableLayoutPanel21
            // 
            resources.ApplyResources(this.tableLayoutPanel21, "tableLayoutPanel21");
            this.tableLayoutPanel21.Controls.Add(this.label18, 0, 0);
            this.tableLayoutPanel21.Controls.Add(this.channelFourteen, 0, 1);
            this.tableLayoutPanel21.Controls.Add(this.ch14Color, 3, 0);
            this.tableLayoutPanel21.Controls.Add(this.checkBox14, 2, 0);
            this.tableLayoutPanel21.Controls.Add(this.comboBox14, 1, 0);
            this.tableLayoutPanel21.Name = "tableLayoutPanel21";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // channelFourteen
            // 
            resources.ApplyResources(this.channelFourteen, "channelFourteen");
            this.tableLayoutPanel21.SetColumnSpan(this.channelFourteen, 4);
            this.channelFourteen.FormattingEnabled = true;
            this.channelFourteen.Name = "channelFourteen";
            this.channelFourteen.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelFourteen.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelFourteen.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelFourteen.Leave += new EventHandler(this.channel_Leave);
            // 
            // ch14Color
            // 
            resources.ApplyResources(this.ch14Color, "ch14Color");
            this.ch14Color.Name = "ch14Color";
            this.ch14Color.UseVisualStyleBackColor = false;
            this.ch14Color.Click += new EventHandler(this.chColor_Click);
            // 
            // checkBox14
            // 
            resources.ApplyResources(this.checkBox14, "checkBox14");
            this.checkBox14.Checked = true;
            this.checkBox14.CheckState = CheckState.Checked;
            this.checkBox14.Name = "checkBox14";
            this.checkBox14.UseVisualStyleBackColor = true;
            this.checkBox14.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // comboBox14
            // 
            resources.ApplyResources(this.comboBox14, "comboBox14");
            this.comboBox14.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox14.FormattingEnabled = true;
            this.comboBox14.Name = "comboBox14";
            this.comboBox14.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // tableLayoutPanel20
            // 
            resources.ApplyResources(this.tableLayoutPanel20, "tableLayoutPanel20");
            this.tableLayoutPanel20.Controls.Add(this.label21, 0, 0);
            this.tableLayoutPanel20.Controls.Add(this.channelThirteen, 0, 1);
            this.tableLayoutPanel20.Controls.Add(this.comboBox13, 1, 0);
            this.tableLayoutPanel20.Controls.Add(this.checkBox13, 2, 0);
            this.tableLayoutPanel20.Controls.Add(this.ch13Color, 3, 0);
            this.tableLayoutPanel20.Name = "tableLayoutPanel20";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // channelThirteen
            // 
            resources.ApplyResources(this.channelThirteen, "channelThirteen");
            this.tableLayoutPanel20.SetColumnSpan(this.channelThirteen, 4);
            this.channelThirteen.FormattingEnabled = true;
            this.channelThirteen.Name = "channelThirteen";
            this.channelThirteen.SelectedIndexChanged += new EventHandler(this.channel_SelectedIndexChanged);
            this.channelThirteen.KeyPress += new KeyPressEventHandler(this.channel_KeyPress);
            this.channelThirteen.KeyUp += new KeyEventHandler(this.channel_KeyUp);
            this.channelThirteen.Leave += new EventHandler(this.channel_Leave);
            // 
            // comboBox13
            // 
            resources.ApplyResources(this.comboBox13, "comboBox13");
            this.comboBox13.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox13.FormattingEnabled = true;
            this.comboBox13.Name = "comboBox13";
            this.comboBox13.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // checkBox13
            // 
            resources.ApplyResources(this.checkBox13, "checkBox13");
            this.checkBox13.Checked = true;
            this.checkBox13.CheckState = CheckState.Checked;
            this.checkBox13.Name = "checkBox13";
            this.checkBox13.UseVisualStyleBackColor = true;
            this.checkBox13.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);
            // 
            // ch13Color
            // 
            resources.ApplyResources(this.ch13Color, "ch13Color");
            this.ch13Color.Name = "ch13Color";
            this.ch13Color.UseVisualStyleBackColor = false;
            this.ch13Color.Click += new EventHandler(this.chColor_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.tabControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gbxEnable, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // gbxEnable
            // 
            resources.ApplyResources(this.gbxEnable, "gbxEnable");
            this.gbxEnable.Name = "gbxEnable";
            this.gbxEnable.TabStop = false;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Name = "panel1";
            // 
            // ParaConfig
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ParaConfig";
            this.Load += new EventHandler(this.ParaConfig_Load);
            this.Resize += new EventHandler(this.ParaConfig_Resize);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel10.PerformLayout();
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel14.ResumeLayout(false);
            this.tableLayoutPanel14.PerformLayout();
            this.tableLayoutPanel13.ResumeLayout(false);
            this.tableLayoutPanel13.PerformLayout();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            this.tableLayoutPanel15.ResumeLayout(false);
            this.tableLayoutPanel15.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel19.ResumeLayout(false);
            this.tableLayoutPanel19.PerformLayout();
            this.tableLayoutPanel18.ResumeLayout(false);
            this.tableLayoutPanel18.PerformLayout();
            this.tableLayoutPanel17.ResumeLayout(false);
            this.tableLayoutPanel17.PerformLayout();
            this.tableLayoutPanel16.ResumeLayout(false);
            this.tableLayoutPanel16.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel22.ResumeLayout(false);
            this.tableLayoutPanel22.PerformLayout();
            this.tableLayoutPanel23.ResumeLayout(false);
            this.tableLayoutPanel23.PerformLayout();
            this.tableLayoutPanel21.ResumeLayout(false);
            this.tableLayoutPanel21.PerformLayout();
            this.tableLayoutPanel20.ResumeLayout(false);
            this.tableLayoutPanel20.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private GroupBox groupBox2;
        private TableLayoutPanel tableLayoutPanel3;
        private Button btnManual;
        private Button btnReset;
        private Button btnRead;
        private ComboBox cbxSave;
        private Label label9;
        private Button btnSave;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TableLayoutPanel tableLayoutPanel2;
        private ComboBox cbxSampleMode;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TabPage tabPage2;
        private TableLayoutPanel tableLayoutPanel4;
        private ComboBox channelOne;
        private ComboBox channelTwo;
        private ComboBox channelThree;
        private Label label5;
        private Button ch1Color;
        private Button ch2Color;
        private Button ch3Color;
        private System.Windows.Forms.Timer timer1;
        private CheckBox checkBox3;
        private CheckBox checkBox2;
        private CheckBox checkBox1;
        private Label label6;
        private Label label7;
        private Label label8;
        private CheckBox checkBox4;
        private ComboBox channelFour;
        private Button ch4Color;
        private TableLayoutPanel tableLayoutPanel1;
        private TabPage tabPage3;
        private TableLayoutPanel tableLayoutPanel5;
        private Label label10;
        private Label label11;
        private Label label12;
        private CheckBox checkBox8;
        private CheckBox checkBox7;
        private CheckBox checkBox6;
        private ComboBox channelFive;
        private ComboBox channelSix;
        private ComboBox channelSeven;
        private ComboBox channelEight;
        private Label label13;
        private Button ch5Color;
        private Button ch6Color;
        private Button ch7Color;
        private Button ch8Color;
        private CheckBox checkBox5;
        private TabPage tabPage4;
        private TableLayoutPanel tableLayoutPanel6;
        private Label label14;
        private Label label15;
        private Label label16;
        private CheckBox checkBox12;
        private CheckBox checkBox11;
        private CheckBox checkBox10;
        private ComboBox channelNine;
        private ComboBox channelTen;
        private ComboBox channelEleven;
        private ComboBox channelTwelve;
        private Label label17;
        private Button ch9Color;
        private Button ch10Color;
        private Button ch11Color;
        private Button ch12Color;
        private CheckBox checkBox9;
        private TabPage tabPage5;
        private TableLayoutPanel tableLayoutPanel7;
        private Label label18;
        private Label label19;
        private Label label20;
        private CheckBox checkBox16;
        private CheckBox checkBox15;
        private CheckBox checkBox14;
        private ComboBox channelThirteen;
        private ComboBox channelFourteen;
        private ComboBox channelFifteen;
        private ComboBox channelSixteen;
        private Label label21;
        private Button ch13Color;
        private Button ch14Color;
        private Button ch15Color;
        private Button ch16Color;
        private CheckBox checkBox13;
        private TextBox txtNum;
        private ComboBox cbxRadio;
        private ComboBox cbxFrequency;
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private ComboBox comboBox3;
        private ComboBox comboBox4;
        private ComboBox comboBox5;
        private ComboBox comboBox6;
        private ComboBox comboBox7;
        private ComboBox comboBox8;
        private ComboBox comboBox9;
        private ComboBox comboBox10;
        private ComboBox comboBox11;
        private ComboBox comboBox12;
        private ComboBox comboBox13;
        private ComboBox comboBox14;
        private ComboBox comboBox15;
        private ComboBox comboBox16;
        private ComboBox cbxTriggerCondition;
        private TextBox tbxTriggerThreshold;
        private ComboBox cbxTriggerChannel;
        private Label lblTriggerChannel;
        private Label lblTriggerThreshold;
        private Label lblTriggerCondition;
        private TableLayoutPanel tableLayoutPanel11;
        private TableLayoutPanel tableLayoutPanel10;
        private TableLayoutPanel tableLayoutPanel9;
        private TableLayoutPanel tableLayoutPanel8;
        private TableLayoutPanel tableLayoutPanel14;
        private TableLayoutPanel tableLayoutPanel13;
        private TableLayoutPanel tableLayoutPanel12;
        private TableLayoutPanel tableLayoutPanel15;
        private TableLayoutPanel tableLayoutPanel19;
        private TableLayoutPanel tableLayoutPanel18;
        private TableLayoutPanel tableLayoutPanel17;
        private TableLayoutPanel tableLayoutPanel16;
        private TableLayoutPanel tableLayoutPanel22;
        private TableLayoutPanel tableLayoutPanel23;
        private TableLayoutPanel tableLayoutPanel21;
        private TableLayoutPanel tableLayoutPanel20;
        private Panel panel1;
        private Label label22;
        private ComboBox cbxSampleAxis;
        private GroupBox gbxEnable;
        private Label label23;
        private TextBox txtSampleTime;

        #endregion
    }
}
