/*
 * Record of one parameter difference: a serial number, a name, and two values each paired with an
 * axis number. The parameterless constructor leaves every field at its default, and the other one
 * sets all six.
 */
namespace Utility.ServoDataStructure
{
    public class DifParaData
    {
        public string SerialNumber;
        public string Name;
        public int RawData;
        public int RawAxis;
        public int CompareData;
        public int CompareAxis;

        public DifParaData()
        { 
        }

        public DifParaData(string serialnumber, string name, int rawdata, int rawAxis, int compareData, int compareAxis)
        {
            this.SerialNumber = serialnumber;
            this.Name = name;
            this.RawData = rawdata;
            this.RawAxis = rawAxis;
            this.CompareData = compareData;
            this.CompareAxis = compareAxis;
        }
    }
}
