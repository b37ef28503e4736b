namespace ServoNetworkDebug.Other
{
    /// <summary> The job a ProgressForm runs when shown. </summary>
    internal enum ProgressType
    {
        Scan,
        ScanReadData,
        FileDownload,
        ReadData,
        UpdateEeprom,
    }
}
