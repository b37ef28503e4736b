/*
 * Plain record of one motor's data: currents as decimals; model, code, speeds, torque and
 * precision as text.
 */
namespace Utility.ServoDataStructure
{
    public class MotorBasicInfo
    {
        public string Motormodel;
        public string Motorcode;
        public string Ratedspeed;
        public string Maxspeed;
        public decimal Ratedcurrent;
        public decimal Peakcurrent;
        public string Ratedtorque;
        public string Feedprecision;
    }
}
