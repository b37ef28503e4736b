/*
 * A modal progress dialog that runs one NetworkManager operation, chosen by the ProgressType
 * passed to the constructor, as soon as the form is shown. The operation receives SetProgressText
 * or SetProgressRange, plus SetProgressValue, as callbacks that update the label and the bar. The
 * Cancel button only sets the static NetworkManager.IsCancel flag. When the call returns, the
 * handler reports the outcome, clears IsCancel in the cases it handles, sets DialogResult and
 * closes the form.
 */
using System;
using System.Windows.Forms;
using Utility;
using ServoDataStructure = Utility.ServoDataStructure;

namespace ServoNetworkDebug.Other
{
    internal partial class ProgressForm : Form
    {
        private readonly NetworkManager _network;

        /// <summary>
        /// Selects both the title set in InitFormText and the operation started in
        /// ProgressForm_Shown.
        /// </summary>
        private readonly ProgressType _type;
        public ProgressForm(NetworkManager network,ProgressType type)
        {
            _network = network;
            _type = type;
            // InitFormText runs after InitializeComponent because the designer code assigns a
            // fixed title, which would otherwise replace the translated one.
            InitializeComponent();
            InitFormText();
        }
        /// <summary>
        /// Callback for ReadAllSlaveData and UpdateEeprom: sets the label and restarts the bar at
        /// min within the new range min to max.
        /// </summary>
        private void SetProgressRange(string info, int min, int max)
        {
            this.SyncInvoke(() =>
            {
                label1.Text = info;
                progressBar1.Maximum = max;
                progressBar1.Minimum = min;
                progressBar1.Value = min;
                // The operation runs inside the Shown handler on the UI thread. Pumping messages
                // here is what repaints the label and bar, and what lets a Cancel click be handled
                // before the operation returns.
                Application.DoEvents();
            });

        }

        /// <summary>
        /// Callback for Scan and FileDownload: changes only the label text.
        /// </summary>
        private void SetProgressText(string info)
        {
            this.SyncInvoke(() =>
            {
                label1.Text = info;
                Application.DoEvents();
            });
        }

        /// <summary>
        /// Adds value to the bar and clamps it at Maximum. With Value 90, Maximum 100 and value 15,
        /// the sum 105 is not below 100, so the bar is set to 100.
        /// </summary>
        private void SetProgressValue(int value)
        {
            this.SyncInvoke(() =>
            {
                if ((progressBar1.Value + value) < progressBar1.Maximum)
                {
                    progressBar1.Value += value;
                }
                else
                {
                    progressBar1.Value = progressBar1.Maximum;
                }
                Application.DoEvents();
            });
        }

       /// <summary>
       /// Starting the work from Shown rather than the constructor puts the dialog on screen before
       /// the blocking call begins.
       /// </summary>
       private void ProgressForm_Shown(object sender, EventArgs e)
        {
            //方法调用
            switch (_type)
            {
                case ProgressType.Scan:
                    Scan();
                    break;
                case ProgressType.ScanReadData:
                    ScanReadData();
                    break;
                case ProgressType.FileDownload:
                    FileDownload();
                    break;
                case ProgressType.ReadData:
                    ReadData();
                    break;
                case ProgressType.UpdateEeprom:
                    UpdateEeprom();
                    break;
            }
        }
        private void Scan()
        {
            // Scan reports only text and increments, so the bar is given a fixed 0 to 100 range
            // here, directly, because this code already runs on the UI thread.
            progressBar1.Maximum = 100;
            progressBar1.Minimum = 0;
            progressBar1.Value = 0;
            string info;
            if (_network.Scan(out info, SetProgressText, SetProgressValue))
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                // A failed scan with IsCancel set is treated as a user cancel, and the flag is
                // cleared so the next operation does not start cancelled.
                if (NetworkManager.IsCancel)
                {
                    NetworkManager.IsCancel = false;
                    Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("取消成功"));
                }
                else
                {
                    Util.ShowInfoMsg(info);
                }
                DialogResult = DialogResult.Cancel;
             }

            Close();
        }
        private void FileDownload()
        {
            progressBar1.Maximum = 100;
            progressBar1.Minimum = 0;
            progressBar1.Value = 0;
            string info;
            if (_network.FileDownload(out info, SetProgressText, SetProgressValue))
            {
                Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("参数写入成功！"));
            }
            else
            {
                if (!string.IsNullOrEmpty(info))
                {
                    Util.ShowInfoMsg(info);
                }

            }
            // IsCancel is cleared and DialogResult is OK whether or not the download succeeded.
            // Failure shows up only as a message, and only when info is non-empty.
            NetworkManager.IsCancel = false;
            DialogResult = DialogResult.OK; 
            Close();
        }

        private void ReadData()
        {
            string errMsg;
            bool isCommErr;
            if (_network.ReadAllSlaveData(out errMsg, out isCommErr, SetProgressRange, SetProgressValue))
            {
                // IsCancelAndRestore records that the last read was cancelled; the next successful
                // read clears it.
                if (_network.IsCancelAndRestore)
                {
                    _network.IsCancelAndRestore = false;
                }
                DialogResult = DialogResult.OK;            
            }
            else
            {
                if (NetworkManager.IsCancel)
                {
                    NetworkManager.IsCancel = false;
                    _network.IsCancelAndRestore = true;
                    Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("取消成功"));
                }
                else if(isCommErr)
                {
                    // isCommErr selects a connection-lost message; otherwise the operation's own
                    // errMsg is shown.
                    Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("通信中断，请重新确认连接"));
                }
                else
                {
                    Util.ShowErrMsg(errMsg);
                }
                DialogResult = DialogResult.Cancel;
            }
            Close();
        }

        /// <summary>
        /// Runs the same read as ReadData, but leaves IsCancelAndRestore alone and shows a fixed
        /// scan-failure text instead of errMsg.
        /// </summary>
        private void ScanReadData()
        {
            string errMsg;
            bool isCommErr;
            if (_network.ReadAllSlaveData(out errMsg, out isCommErr, SetProgressRange, SetProgressValue))
            {

                DialogResult = DialogResult.OK;
            }
            else
            {
                if (NetworkManager.IsCancel)
                {
                    NetworkManager.IsCancel = false;
                    Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("取消成功"));
                }
                else if (isCommErr)
                {
                    Util.ShowInfoMsg(ServoDataStructure.Lang.Tr("通信中断，请重新确认连接"));
                }
                else
                {
                    Util.ShowErrMsg(ServoDataStructure.Lang.Tr("从站数据扫描失败，请确认连接。"));
                }
                DialogResult = DialogResult.Cancel;
            }
            Close();
        }
        /// <summary>
        /// Shows no message: the outcome is reported only through DialogResult, and IsCancel is
        /// cleared on both paths.
        /// </summary>
        private void UpdateEeprom()
        {
            string info;
            if (_network.UpdateEeprom(out info, SetProgressRange, SetProgressValue))
            {
                DialogResult = DialogResult.OK;                
            }
            else
            {
                DialogResult = DialogResult.Cancel;              
            }
            NetworkManager.IsCancel = false;
            Close();
        }

        private void InitFormText()
        {
            switch (_type)
            {
                case ProgressType.Scan:
                    Text = ServoDataStructure.Lang.Tr("从站扫描中...");
                    break;
                case ProgressType.FileDownload:
                    Text = ServoDataStructure.Lang.Tr("参数文件下载中...");
                    break;
                case ProgressType.ReadData:
                    Text = ServoDataStructure.Lang.Tr("从站数据读取中...");
                    break;
                case ProgressType.ScanReadData:
                    Text = ServoDataStructure.Lang.Tr("从站数据扫描中...");
                    break;
                case ProgressType.UpdateEeprom:
                    Text = ServoDataStructure.Lang.Tr("从站更新EEPROM中...");
                    break;
                // Any other ProgressType gets the read-data title.
                default:
                    Text = ServoDataStructure.Lang.Tr("从站数据读取中...");
                    break;
            }
        }

        private void Cancel()
        {
            // Only sets the static flag; the handlers above test and clear it after their
            // operation returns.
            NetworkManager.IsCancel = true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
           Cancel();
        }
    }
}
