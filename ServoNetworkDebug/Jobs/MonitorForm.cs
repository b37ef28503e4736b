/*
 * Samples speed and current of a drive's first axis and draws them as two curves, current on the
 * right-hand axis. Each sample writes the two channel codes into P8-00 and P8-01, clears P8-02 to
 * P8-15, waits for sampling to finish, reads and scales the data, then plots it. The drive's
 * previous set-up is saved before and written back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ServoNetworkDebug.QuickAdjusting.Monitor;
using Utility;
using Utility.ServoDataStructure;
using ZedGraph;

namespace ServoNetworkDebug.Jobs
{
    /// <summary>
    /// Samples one drive's speed and current and shows their curves; the drive's P8 set-up is backed up before
    /// and written back after.
    /// </summary>
    internal partial class MonitorForm : Form
    {
        /// <summary> Channel codes of speed feedback and current feedback (both FLOAT), the ones CalcCurveData scales. </summary>
        internal const short SpeedChannel = 0x0302;

        internal const short CurrentChannel = 0x0502;

        private readonly Servo _servo;

        /// <summary>
        /// The first axis of the drive; the channel writes, status polling and channel configs all
        /// use only this axis.
        /// </summary>
        private readonly byte _axis;

        public MonitorForm(Servo servo)
        {
            _servo = servo;
            _axis = servo.AxisList[0];
            InitializeComponent();
            Text = Text + " " + servo.SlaveName;
            GraphPane pane = zgcCurve.GraphPane;
            pane.Title.Text = servo.SlaveName;
            pane.XAxis.Title.Text = Lang.Tr("采样点");
            pane.YAxis.Title.Text = Lang.Tr("速度");
            pane.Y2Axis.Title.Text = Lang.Tr("电流");
            pane.Y2Axis.IsVisible = true;
        }

        /// <summary>
        /// ByteLength comes from the data type CurveData assigns to the channel code; index is the
        /// channel's place in the sampling list.
        /// </summary>
        private ChannelConfigInfo Channel(int index, short code)
        {
            return new ChannelConfigInfo()
            {
                ChannelConfig = code,
                AxisConfig = _axis,
                TotalIndex = index,
                ByteLength = CurveData.GetLengthByDataType(CurveData.GetDataTypeByChannelType(code))
            };
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Taken before the try so the finally block can write the set-up back even when the
            // channel write fails and the method returns early, or something throws.
            _servo.InitHistoryConfig();
            try
            {
                // P8-00 and P8-01 get the two channels, P8-02..P8-15 are cleared.
                var channels = new List<ServoParaVal>();
                for (var i = 0; i < 16; i++)
                {
                    // D2 pads the number, so i = 3 gives P8-03.
                    channels.Add(new ServoParaVal(string.Format("P8-{0:D2}", i), i == 0 ? SpeedChannel : i == 1 ? CurrentChannel : 0, _axis));
                }
                var ec = _servo.Write(_axis, channels);
                if (ec != Communication.ErrorCode.Success)
                {
                    Util.ShowErrMsg(Communication.MultiLanguage.Tr(ec));
                    return;
                }
                var list = CurveData.ProcessSampleData(_servo.AxisList, new List<ChannelConfigInfo>() { Channel(0, SpeedChannel), Channel(1, CurrentChannel) });
                // At most 50 polls, 100 ms apart, which is about 5 s; DoEvents keeps the window
                // responsive while waiting.
                for (var i = 0; i < 50 && CurveData.GetStat(_servo, _axis) != SampleStat.DONE; i++)
                {
                    Thread.Sleep(100);
                    Application.DoEvents();
                }
                CurveData.ReadData(_servo, list);
                // Curve lists 0 and 1 of the first entry follow the channel order given above:
                // speed, then current.
                list[0].CalcCurveData(_servo);
                ShowCurves(list[0]);
            }
            finally
            {
                _servo.WriteHistoryConfig();
            }
        }

        private void ShowCurves(ChannelConfigAndData data)
        {
            GraphPane pane = zgcCurve.GraphPane;
            pane.CurveList.Clear();
            AddCurve(pane, Lang.Tr("速度"), data.GetCurveDataList(0), Color.Blue, false);
            AddCurve(pane, Lang.Tr("电流"), data.GetCurveDataList(1), Color.Red, true);
            // AxisChange rescales the axes to the new points; Invalidate repaints the control.
            zgcCurve.AxisChange();
            zgcCurve.Invalidate();
        }

        private static void AddCurve(GraphPane pane, string name, List<double> values, Color color, bool isY2Axis)
        {
            var points = new PointPairList();
            for (var i = 0; i < values.Count; i++)
            {
                points.Add(i, values[i]);
            }
            // X is the sample index; isY2Axis puts current on the right-hand axis.
            pane.AddCurve(name, points, color, SymbolType.None).IsY2Axis = isY2Axis;
        }
    }
}
