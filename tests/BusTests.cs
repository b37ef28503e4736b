/*
 * Checks the Servo register calls directly against the EcMaster bus: single words, runs of words,
 * stations kept apart, and the error codes for an absent station and for a set
 * NetworkManager.IsCancel. xUnit builds a new instance for each test, so the constructor opens the
 * master before every test.
 */
using System;
using ServoNetworkDebug;
using ServoNetworkDebug.Communication;
using Xunit;

// The tests share the stand-in's registers, NetworkManager's static flags and the display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class BusTests
    {
        public BusTests()
        {
            // Opens the master on the stand-in's network (network.txt beside the library).
            var p = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi("eth0");
            Assert.Equal(1, DllFunc.ec_init(p));
            System.Runtime.InteropServices.Marshal.FreeHGlobal(p);
        }

        [Fact]
        public void NetworkIsSupportedWithTheStandIn()
        {
            Assert.True(NetworkManager.IsSupportNetwork());
        }

        [Fact]
        public void RegistersAreReadAndWrittenThroughServo()
        {
            var servo = new Servo(1);
            short[] device;
            Assert.Equal(ErrorCode.Success, servo.Read(0, 0x1200, 12, out device));
            Assert.Equal(54, device[1]);
            Assert.Equal(0x3710, device[7]);

            Assert.Equal(ErrorCode.Success, servo.Write(0, 0x3000, -1234));
            short word;
            Assert.Equal(ErrorCode.Success, servo.Read(0, 0x3000, out word));
            Assert.Equal(-1234, word);

            var run = new short[250];
            for (var i = 0; i < run.Length; i++)
            {
                // Values run from -100 up by 7, reaching 1643 at i = 249, so negative words must
                // come back with their sign.
                run[i] = (short)(i * 7 - 100);
            }
            Assert.Equal(ErrorCode.Success, servo.Write(0, 0x3010, run));
            short[] back;
            Assert.Equal(ErrorCode.Success, servo.Read(0, 0x3010, (ushort)run.Length, out back));
            Assert.Equal(run, back);

            short[] other;
            // Station 2 must not see what was just written to station 1 at the same address.
            new Servo(2).Read(0, 0x3010, 3, out other);
            Assert.NotEqual(run[1], other[1]);
        }

        [Fact]
        public void MissingSlaveAndCancelStopTheRead()
        {
            short[] values;
            var missing = new Servo(9);
            Assert.Equal(ErrorCode.NotResponding, missing.Read(0, 0x1200, 150, out values));
            // Even a failed read hands back an array of the requested length, here 150 and later
            // 12.
            Assert.Equal(150, values.Length);
            Assert.Equal(ErrorCode.NotResponding, missing.Write(0, 0x3000, 1));

            // IsCancel is static and shared by every test, so the finally block clears it whatever
            // the assertions do; left set, reads in later tests would stop as cancelled.
            NetworkManager.IsCancel = true;
            try
            {
                Assert.Equal(ErrorCode.Cancel, new Servo(1).Read(0, 0x1200, 12, out values));
                Assert.Equal(12, values.Length);
            }
            finally
            {
                NetworkManager.IsCancel = false;
            }
        }
    }
}
