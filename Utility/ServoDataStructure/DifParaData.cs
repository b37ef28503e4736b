namespace Utility.ServoDataStructure
{
    /// <summary>
    /// One compared parameter, with value and axis on each side.
    /// </summary>
    public class DifParaData
    {
        public string SerialNumber;
        public string Name;
        public int RawData;
        public int RawAxis;
        public int ComparaData;
        public int ComparaAxis;

        public DifParaData()
        { 
        }

        public DifParaData(string serialnumber, string name, int rawdata, int rawAxis, int comparadata, int comparaAxis)
        {
            this.SerialNumber = serialnumber;
            this.Name = name;
            this.RawData = rawdata;
            this.RawAxis = rawAxis;
            this.ComparaData = comparadata;
            this.ComparaAxis = comparaAxis;
        }
    }
}
