namespace ServoWaveformCurve.CurveAcquisition
{
    /// <summary>
    /// 波形窗口共享的状态：采样配置及四个曲线图的状态
    /// </summary>
    internal class CurveCollection
    {
        public static readonly CurveCollection Instance = new CurveCollection();

        /// <summary>四个曲线图是否已按当前通道配置绘制</summary>
        public bool[] HasChart = { false, false, false, false };
        /// <summary>曲线图坐标已被缩放</summary>
        public bool CoordinateChanged;
        /// <summary>
        /// Cleared when the window closes. ParaConfig's timer skips its updates while this is
        /// false.
        /// </summary>
        public bool Enabled;
        public SampleConfig Config;
    }
}
