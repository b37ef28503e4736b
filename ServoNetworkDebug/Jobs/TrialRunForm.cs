using System;
using System.Windows.Forms;
using ServoNetworkDebug.Communication;
using Utility;

namespace ServoNetworkDebug.Jobs
{
    /// <summary>
    /// Trial run of one drive's first axis: enable in JOG or run mode, change the mode, stop, exit and motor stop.
    /// </summary>
    internal partial class TrialRunForm : Form
    {
        private readonly Servo _servo;

        private readonly byte _axis;

        public TrialRunForm(Servo servo)
        {
            _servo = servo;
            _axis = servo.AxisList[0];
            InitializeComponent();
            Text = Text + " " + servo.SlaveName;
        }

        private static bool ShowResult(ErrorCode ec)
        {
            if (ec == ErrorCode.Success)
                return true;
            Util.ShowErrMsg(MultiLanguage.Tr(ec));
            return false;
        }

        private void btnEnable_Click(object sender, EventArgs e)
        {
            if (!_servo.IsAllowOperating(_axis))
                return;
            if (ShowResult(_servo.EnableTestRunStatus(_axis, rbJog.Checked, rbRun.Checked)))
                _servo.TrialRunEnableState[_axis] = true;
        }

        /// <summary> Both buttons raise it; the one now checked is the new mode, the flag of the other is cleared first. </summary>
        private void rbMode_CheckedChanged(object sender, EventArgs e)
        {
            if (!((RadioButton)sender).Checked || !_servo.TrialRunEnableState[_axis])
                return;
            bool jog = sender == rbJog;
            if (ShowResult(_servo.StopTestRunStatus(_axis, !jog, jog, new short[] { 0 })))
                ShowResult(_servo.ChangeTestRunStatus(_axis, jog, !jog));
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            ShowResult(_servo.TestRunStop(_axis));
        }

        private void btnMotorStop_Click(object sender, EventArgs e)
        {
            ShowResult(_servo.MotorStop(_axis, false));
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            if (ShowResult(_servo.ExitTestRunStatus(_axis, rbJog.Checked, rbRun.Checked)))
                Close();
        }
    }
}
