using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ServoWaveformCurve.Definition;
using Utility;
using Utility.ServoDataStructure;
using ZedGraph;

namespace ServoWaveformCurve.CurveAcquisition
{
    /// <summary>
    /// 波形窗口：采样配置、四个通道组的曲线图（通道1-4、5-8、9-12、13-16）及XY曲线
    /// </summary>
    internal class WaveformForm : Form
    {
        internal readonly ParaConfig Para = new ParaConfig { Dock = DockStyle.Top };
        internal readonly ZedGraphControl Graph = new ZedGraphControl { Dock = DockStyle.Fill };
        internal readonly ZedGraphControl XyGraph = new ZedGraphControl { Dock = DockStyle.Fill };
        internal readonly CurveDataSetControl XySet = new CurveDataSetControl { Dock = DockStyle.Top };
        private readonly ToolStripProgressBar _progress = new ToolStripProgressBar();
        /// <summary>曲线序号（所有已配置通道中的序号，从1开始）对应的曲线</summary>
        private readonly Dictionary<int, LineItem> _curves = new Dictionary<int, LineItem>();
        /// <summary>最近一次显示的采样配置及数据</summary>
        internal SampConfigAndData Data;

        public WaveformForm()
        {
            Text = Lang.Tr("波形曲线");
            Size = new Size(1280, 860);
            var tools = new ToolStrip { Dock = DockStyle.Top };
            tools.Items.Add(Lang.Tr("保存波形"), null, (s, e) => SaveWave());
            tools.Items.Add(Lang.Tr("打开波形"), null, (s, e) => OpenWave());
            tools.Items.Add(_progress);
            var right = new Panel { Dock = DockStyle.Right, Width = 300 };
            right.Controls.Add(XyGraph);
            right.Controls.Add(XySet);
            // Graph is added first so it fills what remains after the toolbar, Para and the right
            // panel take their edges.
            Controls.Add(Graph);
            Controls.Add(right);
            Controls.Add(Para);
            Controls.Add(tools);

            var master = Graph.MasterPane;
            master.PaneList.Clear();
            for (var i = 0; i < 4; i++)
            {
                var pane = new GraphPane { Title = { Text = string.Format("{0}{1}-{2}", Lang.Tr("通道"), i * 4 + 1, i * 4 + 4) } };
                pane.XAxis.Title.Text = "ms";
                pane.YAxis.Title.IsVisible = false;
                master.Add(pane);
            }
            // 不创建控件句柄（ParaConfig 的 Load 要在窗口显示时才发生）
            using (var image = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(image))
            {
                // Lays the four panes out in one column using a throwaway 1x1 bitmap, so no
                // Graphics from the control itself is needed before the form is shown.
                master.SetLayout(g, PaneLayout.SingleColumn);
            }
            Graph.ZoomEvent += (s, before, after) => CurveCollection.Instance.CoordinateChanged = true;
            XyGraph.GraphPane.Title.Text = "XY";

            Para.ReadSampleData += OnReadSampleData;
            Para.GetSampleConfigAndData += OnGetSampleConfigAndData;
            Para.ChangeCurveColor += (s, e) => ChangeCurve((CurveAttribute)e, line => line.Color = ((CurveAttribute)e).CurveColor);
            Para.ChangeCurveVisible += (s, e) => ChangeCurve((CurveAttribute)e, line => line.IsVisible = ((CurveAttribute)e).ShowState);
            Para.ChangeTabPage += OnChangeTabPage;
            XySet.GetIndex = () => 0;
            // The XY length is the shortest non-empty channel, or 0 when every channel is empty.
            XySet.GetCount = () => Data.SampData.Where(d => d.Count > 0).Select(d => d.Count).DefaultIfEmpty(0).Min();
            XySet.CurveDraw += (s, e) => DrawXy(XySet.Curve);
            XySet.ClearCurve += (s, e) => DrawXy(null);
            XySet.CurveShowStateChanged += (s, e) => XyGraph.Invalidate();
            XySet.CurveColorChanged += (s, e) => XyGraph.Invalidate();
            // The configuration is loaded on Shown because ParaConfig's Load only happens once the
            // window is displayed.
            Shown += (s, e) => Para.InitParaConfig(CurveCollection.Instance.Config);
        }

        /// <summary>读取各轴的采样数据，解码后按通道（16个）存入 DataSampled</summary>
        private void OnReadSampleData(object sender, EventArgs e)
        {
            var sampleConfig = CurveCollection.Instance.Config;
            var config = sampleConfig.SaveConfig;
            var slaves = InteractiveInterface.GetAxisList();
            var channels = new List<ChannelConfigInfo>();
            for (var i = 0; i < 16; i++)
            {
                // Zero means the slot is unused and negative means a virtual channel. Neither is
                // read from the drive here, and virtual slots are filled from virtualData below.
                if (config.ChannelConfig[i] <= 0)
                {
                    continue;
                }
                channels.Add(new ChannelConfigInfo
                {
                    ChannelConfig = config.ChannelConfig[i],
                    AxisConfig = slaves[config.ChannelStationNo[i]],
                    TotalIndex = i,
                    ByteLength = CurveData.GetLengthByDataType(CurveData.GetDataTypeByChannelType(config.ChannelConfig[i]))
                });
            }
            var parts = CurveData.ProcessSampleData(slaves, channels);
            _progress.Value = 0;
            // Progress is counted in 16-bit words, and the maximum is at least 1 even when there
            // are no parts.
            _progress.Maximum = Math.Max(1, parts.Sum(part => CurveData.GetByteNum((byte)part.Axis) / 2));
            // The callback clamps so Value never exceeds Maximum, which the progress bar would
            // reject.
            CurveData.ReadData(slaves, parts, words => _progress.Value = Math.Min(_progress.Maximum, _progress.Value + words));

            var data = new List<List<double>>();
            for (var i = 0; i < 16; i++)
            {
                data.Add(new List<double>());
            }
            var virtualData = new List<VCInfo>();
            parts.FindAll(part => part.RawData != null).ForEach(part =>
            {
                var offset = 0;
                part.ChannelConfig.ForEach(channel =>
                {
                    var type = CurveData.GetDataTypeByChannelType(channel.ChannelConfig);
                    var values = data[channel.TotalIndex];
                    // Each record holds every channel of this part back to back in SumLength
                    // bytes, so only whole records are read and a trailing partial record is
                    // dropped. With channels of 2 and 4 bytes, SumLength is 6 and the second
                    // channel of record 3 starts at byte 3*6+2 = 20.
                    for (var r = 0; (r + 1) * part.SumLength <= part.RawData.Length; r++)
                    {
                        var bytes = new byte[channel.ByteLength];
                        Array.Copy(part.RawData, r * part.SumLength + offset, bytes, 0, bytes.Length);
                        object val;
                        CurveData.ByteConvert(out val, bytes, type);
                        var d = Convert.ToDouble(val);
                        // NaN samples are stored as 0. The rest are converted for the channel type
                        // and rounded to 4 decimals.
                        values.Add(double.IsNaN(d) ? 0 : Math.Round(CurveUtility.ConvertSampleData((float)d, channel.ChannelConfig, false), 4));
                    }
                    // The offset advances only after this channel's column is read, so the byte
                    // layout follows the order of ChannelConfig in the part.
                    offset += channel.ByteLength;
                    // Called after the values list is complete, so virtual channels derived from
                    // this channel see all of its samples.
                    sampleConfig.JudgeVirtualChannel(channel, values, virtualData);
                });
            });
            // 虚拟通道：取所在轴上来源通道换算的数据
            for (var i = 0; i < 16; i++)
            {
                // A virtual slot takes the derived data whose code and axis both match. Without a
                // match it keeps its empty list.
                var vc = config.ChannelConfig[i] < 0 ? virtualData.Find(v => v.Channel == config.ChannelConfig[i] && v.Axis == slaves[config.ChannelStationNo[i]]) : null;
                if (vc != null)
                {
                    data[i] = vc.Data;
                }
            }
            sampleConfig.DataSampled = data;
        }

        /// <summary>绘制四个曲线图，并更新XY曲线的通道</summary>
        private void OnGetSampleConfigAndData(object sender, EventArgs e)
        {
            Data = (SampConfigAndData)e;
            // All curves are rebuilt below, so references to old LineItems are dropped.
            _curves.Clear();
            var freq = double.Parse(Data.SampFreq);
            var ordinal = 0;
            var items = new List<ItemStruct>();
            for (var p = 0; p < 4; p++)
            {
                var pane = Graph.MasterPane.PaneList[p];
                pane.CurveList.Clear();
                for (var j = 0; j < 4; j++)
                {
                    var slot = p * 4 + j;
                    // A missing entry in a short channel list counts as unused.
                    var code = Data.ChannelConfig[p].Count > j ? Data.ChannelConfig[p][j] : 0;
                    if (code == 0)
                    {
                        continue;
                    }
                    // The ordinal counts only configured slots across all panes, starting at 1,
                    // and must match CurveAttribute.CurveIndex. If only slots 2 and 6 are
                    // configured, they get ordinals 1 and 2.
                    ordinal++;
                    var values = Data.SampData != null && Data.SampData.Count > slot ? Data.SampData[slot] : new List<double>();
                    var points = new PointPairList();
                    for (var k = 0; k < values.Count; k++)
                    {
                        // The X value is in ms. With SampFreq 1000, sample 5 lands at 5 ms.
                        points.Add(k / freq * 1000, values[k]);
                    }
                    var name = string.Format("{0}{1}", Lang.Tr("通道"), slot + 1);
                    var line = pane.AddCurve(name, points, ColorTranslator.FromHtml(Data.ChannelColor[p][j]), SymbolType.None);
                    line.IsVisible = Data.ChannelState[p][j];
                    _curves[ordinal] = line;
                    // Only channels that actually have samples are offered for the XY curve.
                    if (values.Count > 0)
                    {
                        items.Add(new ItemStruct(name, slot));
                    }
                }
                CurveCollection.Instance.HasChart[p] = true;
            }
            // After the user has zoomed, the axes are not rescaled, so the zoom survives a redraw.
            if (!CurveCollection.Instance.CoordinateChanged)
            {
                Graph.AxisChange();
            }
            Graph.Invalidate();
            XySet.InitControl(Data, items, XySet.Config);
            XySet.DrawLine();
        }

        private void ChangeCurve(CurveAttribute attribute, System.Action<LineItem> change)
        {
            LineItem line;
            if (!_curves.TryGetValue(attribute.CurveIndex, out line))
            {
                return;
            }
            change(line);
            Graph.Invalidate();
        }

        /// <summary>切换到通道组页时突出显示对应的曲线图</summary>
        private void OnChangeTabPage(object sender, EventArgs e)
        {
            // Tabindex starts at 1. An index outside the four panes leaves every border black.
            var index = ((TabIndex)e).Tabindex - 1;
            for (var p = 0; p < 4; p++)
            {
                Graph.MasterPane.PaneList[p].Border.Color = p == index ? Color.Blue : Color.Black;
            }
            Graph.Invalidate();
        }

        private void DrawXy(LineItem curve)
        {
            var pane = XyGraph.GraphPane;
            pane.CurveList.Clear();
            if (curve != null)
            {
                pane.CurveList.Add(curve);
                pane.AxisChange();
            }
            XyGraph.Invalidate();
        }

        /// <summary>保存波形：采样配置及数据</summary>
        private void SaveWave()
        {
            if (Data == null)
            {
                return;
            }
            var dialog = new SaveFileDialog { Filter = "Waveform|*.xml" };
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            XMLFile.Write(Data, dialog.FileName);
        }

        /// <summary>打开波形：显示文件中的配置（连接时写入驱动器）及曲线</summary>
        private void OpenWave()
        {
            var dialog = new OpenFileDialog { Filter = "Waveform|*.xml" };
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            object obj = new SampConfigAndData();
            if (!XMLFile.Read(ref obj, dialog.FileName))
            {
                return;
            }
            var data = (SampConfigAndData)obj;
            Para.InitAllConfigWithFile(data);
            OnGetSampleConfigAndData(this, data);
        }
    }
}
