/*
 * A user control for one X–Y curve: the user picks an X and a Y sample channel, a scale ratio for
 * each axis, a colour and visibility, and it builds a ZedGraph LineItem from the sampled data. The
 * host calls InitControl first to hand over the data, the channel list and a saved config, and
 * must set GetIndex and GetCount before calling DrawLine. The control keeps the drawn curve in
 * Curve, changes its colour and visibility in place, and raises events so the host can redraw.
 * Changing either axis drops Curve and raises ClearCurve, so the host has to call DrawLine again.
 */
namespace ServoWaveformCurve.CurveAcquisition
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;
    using ZedGraph;

    using Utility;
    using ServoWaveformCurve.Definition;
    using ServoDataStructure = Utility.ServoDataStructure;

    public partial class CurveDataSetControl : UserControl
    {
        #region 事件
        /// <summary>
        /// Raised after the show checkbox changes and Curve's visibility has been updated; the
        /// sender is this control and the event args are null, as with every event here.
        /// </summary>
        public event EventHandler CurveShowStateChanged;
        public event EventHandler CurveColorChanged;
        /// <summary>
        /// Raised only from DrawLine, after a new Curve has been built, so the host can put it on
        /// the chart.
        /// </summary>
        public event EventHandler CurveDraw;
        /// <summary>
        /// Raised when either axis selection changes, after Curve has been set to null.
        /// </summary>
        public event EventHandler ClearCurve;
        #endregion

        #region api
        /// <summary>
        /// Supplied by the host; GetPointPairList calls them for the first sample index and the
        /// number of points, so both must be assigned before DrawLine runs.
        /// </summary>
        internal Utility.Func<int> GetIndex;
        internal Utility.Func<int> GetCount;
        private readonly ColorDialog _colorDialog = new ColorDialog();
        /// <summary>
        /// Null until DrawLine builds it; the colour and visibility handlers change it in place,
        /// and an axis change discards it.
        /// </summary>
        public LineItem Curve;
        #endregion

        #region FiledProperty
        /// <summary>
        /// Each read builds a new XyChartConfig from the current controls, so editing the returned
        /// object does not change the UI.
        /// </summary>
        internal XyChartConfig Config
        {
            get
            {
                return UiToData();
            }
        }
        private ServoDataStructure.SampConfigAndData _data;
        #endregion

        #region 构造
        public CurveDataSetControl()
        {
            // These style flags double-buffer the control's own painting and redraw it on resize.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
            InitializeComponent();
            // TableLayoutPanel.DoubleBuffered is protected, so it is set through reflection with
            // NonPublic binding; this must follow InitializeComponent, which creates
            // tableLayoutPanel1.
            tableLayoutPanel1.GetType()
                .GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(tableLayoutPanel1, true, null);
        }
        #endregion

        #region Method

        /// <summary>
        /// The combo boxes are filled before the config is applied because config.XIndex and YIndex
        /// index into the items just loaded; selecting them fires ClearCurve.
        /// </summary>
        internal void InitControl(ServoDataStructure.SampConfigAndData data, List<ServoDataStructure.ItemStruct> items, XyChartConfig config)
        {
            _data = data;
            InitChannelComboBox(items);
            DataToUi(config);
        }

        /// <summary>
        /// Hides or shows only the two scale-ratio rows; the axis choices, colour and show checkbox
        /// stay visible.
        /// </summary>
        internal void Show(bool isShow)
        {
            label8.Visible = isShow;
            label9.Visible = isShow;
            panel5.Visible = isShow;
            panel6.Visible = isShow;
        }

        #region 初始化
        // 初始化下拉菜单
        private void InitChannelComboBox(List<ServoDataStructure.ItemStruct> items)
        {
            Util.InitComboBox(cbxXAxis, items);
            Util.InitComboBox(cbxYAxis, items);
        }

        // 数据更新到UI
        private void DataToUi(XyChartConfig config)
        {
            btnColor.BackColor = config.CurveColor;
            chkShow.Checked = config.IsVisible;

            // NumericUpDown.Value throws outside Minimum..Maximum. Only values within the bounds
            // are applied, and any other value leaves the control as it was.
            if (config.XMolecular >= nudXMolecular.Minimum
                && config.XMolecular <= nudXMolecular.Maximum)
            {
                nudXMolecular.Value = config.XMolecular;
            }
            if (config.XDenominator >= nudXDenominator.Minimum
                && config.XDenominator <= nudXDenominator.Maximum)
            {
                nudXDenominator.Value = config.XDenominator;
            }
            if (config.YMolecular >= nudYMolecular.Minimum
                && config.YMolecular <= nudYMolecular.Maximum)
            {
                nudYMolecular.Value = config.YMolecular;
            }
            if (config.YDenominator >= nudYDenominator.Minimum
                && config.YDenominator <= nudYDenominator.Maximum)
            {
                nudYDenominator.Value = config.YDenominator;
            }

            // An index at or past the item count is skipped, while -1 passes the test and clears
            // the selection.
            if (cbxXAxis.Items.Count > config.XIndex)
            {
                cbxXAxis.SelectedIndex = config.XIndex;
            }

            if (cbxYAxis.Items.Count > config.YIndex)
            {
                cbxYAxis.SelectedIndex = config.YIndex;
            }
        }

        // UI更新到数据
        private XyChartConfig UiToData()
        {
            // The decimal ratio values are cast to int, and the colour is read from the button
            // background where btnColor_Click stores it.
            return new XyChartConfig
            {
                IsVisible = chkShow.Checked,
                XIndex = cbxXAxis.SelectedIndex,
                YIndex = cbxYAxis.SelectedIndex,
                XMolecular = (int)nudXMolecular.Value,
                XDenominator = (int)nudXDenominator.Value,
                YMolecular = (int)nudYMolecular.Value,
                YDenominator = (int)nudYDenominator.Value,
                CurveColor = btnColor.BackColor
            };
        }

        #endregion

        #region 控件事件
        private void chkShow_CheckedChanged(object sender, EventArgs e)
        {
            if (Curve != null)
            {
                Curve.IsVisible = chkShow.Checked;
            }

            if (CurveShowStateChanged != null)
            {
                CurveShowStateChanged(this, null);
            }
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the colour unchanged and raises no event.
            if (_colorDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            btnColor.BackColor = _colorDialog.Color;
            //曲线上色
            if (Curve != null)
            {
                Curve.Color = btnColor.BackColor;
            }
            if (CurveColorChanged != null)
            {
                CurveColorChanged(this, null);
            }
        }

        private void cbxAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            Curve = null;
            if (ClearCurve != null)
            {
                ClearCurve(this, null);
            }
        }

        #endregion

        #region 计算

        // 绘曲线
        internal void DrawLine()
        {
            // Both axes must be chosen; otherwise Curve keeps its old value and CurveDraw is not
            // raised.
            if (string.IsNullOrEmpty(cbxXAxis.Text) || string.IsNullOrEmpty(cbxYAxis.Text))
            {
                return;
            }

            //曲线
            Curve = new LineItem("", GetPointPairList(), btnColor.BackColor, SymbolType.None)
            {
                IsVisible = chkShow.Checked
            };
            if (CurveDraw != null)
            {
                CurveDraw(this, null);
            }
        }

        // 计算点集
        private PointPairList GetPointPairList()
        {
            var pointPairList = new PointPairList();

            // m and n are the values mapped to the selected items and are used as keys into
            // _data.SampData.
            var m = Util.GetComboBoxItemValue(cbxXAxis, cbxXAxis.Text);
            var n = Util.GetComboBoxItemValue(cbxYAxis, cbxYAxis.Text);
            var curDataIndex = GetIndex();
            var count = GetCount();

            // For example, X numerator 3 and denominator 2 give rateX 1.5, so a raw sample of 10
            // plots at 15; the minimum of 1 on the denominators rules out division by zero.
            var rateX = (double)nudXMolecular.Value / (double)nudXDenominator.Value;
            var rateY = (double)nudYMolecular.Value / (double)nudYDenominator.Value;

            // Both series take the same window from curDataIndex, so point i pairs the X and Y
            // samples at the same index.
            var rangeX = _data.SampData[m].GetRange(curDataIndex, count);
            var rangeY = _data.SampData[n].GetRange(curDataIndex, count);

            for (var i = 0; i < count; i++)
            {
                pointPairList.Add(rangeX[i] * rateX, rangeY[i] * rateY);
            }

            return pointPairList;
        }

        #endregion

        #endregion
    }
}
