/*
 * End-to-end burn tests through BurnInControll and the built UVCBurnIn.dll. Camera writes the
 * camera's extension units as files under uvcdevice/Camera, and Tool points each BurnTool at the
 * built flasher. The assertions check versions read back from the camera, the order of progress
 * values, stopping at a flasher failure, and the serial number write.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    // The burn plug-in through BurnInControll, on the stand-ins for the camera and its flasher.
    [Collection("WorkingFolder")]
    public class BurnInTests
    {
        private static string Tool(string strBurnBin, string strSettings)
        {
            // Name is the built plug-in path. SourceFolder "FW" and BurnBin together give the
            // firmware path that BurnIn passes to the flasher. strSettings adds flags such as
            // MainVersion, Burn or SerialBurn.
            return "<BurnTool Name=\"" + WorkingFolder.Built("UVCBurnIn.dll") + "\" Duration=\"10\" SourceFolder=\"FW\" BurnExe=\""
                + WorkingFolder.Built("burn") + "\" BurnBin=\"" + strBurnBin + "\" " + strSettings + " />";
        }

        // A working folder with one camera at version 1.0.0.1 and the firmware files a.bin and b.bin.
        private static WorkingFolder Camera(params string[] strTools)
        {
            WorkingFolder oFolder = new WorkingFolder("<FWUPdate><BurnInConfig version=\"1.0.0.4\">"
                + string.Concat(strTools) + "</BurnInConfig></FWUPdate>");
            Directory.CreateDirectory("uvcdevice/Camera");
            // File 1 matches BurnIn's VERSION_UNIT_ID, so the camera starts at 1.0.0.1.
            File.WriteAllText("uvcdevice/Camera/1", "1.0.0.1");
            Directory.CreateDirectory("FW");
            // The first line of each firmware file is the version the camera is expected to report
            // after that file is flashed.
            File.WriteAllText("FW/a.bin", "1.0.0.3\nfirmware");
            File.WriteAllText("FW/b.bin", "1.0.0.4\nfirmware");
            return oFolder;
        }

        private static BurnInControll.BurnInControll Controll()
        {
            BurnInControll.BurnInControll oControll = new BurnInControll.BurnInControll();
            // A failed Init would make every later assertion meaningless, so it is checked here.
            Assert.True(oControll.Init());
            return oControll;
        }

        [Fact]
        public void GetDeviceVersion_ReadsCamera_AndIsEmptyWithoutOne()
        {
            using (Camera(Tool("a.bin", "MainVersion=\"true\"")))
            {
                Assert.Equal("1.0.0.1", Controll().GetDeviceVersion());
                // Once the camera folder is deleted, a fresh BurnInControll finds no device, and
                // GetVersion then returns "".
                Directory.Delete("uvcdevice/Camera", true);
                Assert.Equal("", Controll().GetDeviceVersion());
            }
        }

        [Fact]
        public void BurnInStart_RunsEveryTool_WithRisingProgress()
        {
            using (Camera(Tool("a.bin", "MainVersion=\"true\" Burn=\"true\""), Tool("b.bin", "Burn=\"true\"")))
            {
                BurnInControll.BurnInControll oControll = Controll();
                // A ConcurrentQueue is used so that the callback can enqueue safely from whichever
                // thread raises it.
                ConcurrentQueue<int> Persents = new ConcurrentQueue<int>();
                oControll.CallBackProgressbarPersent += Persents.Enqueue;

                Assert.True(oControll.BurnInStart());
                Assert.Equal("1.0.0.4", oControll.GetDeviceVersion());
                int[] Values = Persents.ToArray();
                Assert.True(Values.Length > 1);
                // Progress must never go down. Sorting the values must give back the same
                // sequence, and there must be more than one value, with the last one above the
                // first.
                Assert.Equal(Values.OrderBy(n => n), Values);
                Assert.True(Values.Last() > Values.First());
            }
        }

        [Fact]
        public void BurnInStart_StopsAtFailingFlasher()
        {
            using (Camera(Tool("missing.bin", "MainVersion=\"true\" Burn=\"true\""), Tool("b.bin", "Burn=\"true\"")))
            {
                BurnInControll.BurnInControll oControll = Controll();

                Assert.False(oControll.BurnInStart());
                Assert.Equal("1.0.0.1", oControll.GetDeviceVersion());
            }
        }

        [Fact]
        public void BurnInStart_WritesSerialNumber_AndFailsWithoutOne()
        {
            using (Camera(Tool("a.bin", "SerialBurn=\"true\" SerialNumber=\"SN0042\"")))
            {
                Assert.True(Controll().BurnInStart());
                // File 2 matches SERIAL_UNIT_ID, and it is expected to hold the number followed by
                // a NUL terminator.
                Assert.Equal("SN0042\0", File.ReadAllText("uvcdevice/Camera/2"));

                // The second config has SerialBurn but no SerialNumber, so BurnSerialNumber
                // returns FAIL.
                File.WriteAllText("verinfo.xml", "<FWUPdate><BurnInConfig version=\"1.0.0.4\">"
                    + Tool("a.bin", "SerialBurn=\"true\"") + "</BurnInConfig></FWUPdate>");
                Assert.False(Controll().BurnInStart());
            }
        }
    }
}
