/*
 * The burn plug-in that BurnInControll creates by name from UVCBurnIn.dll. It works on the first
 * camera that CUVCDeviceControl finds: reads its firmware version, runs the tool's flasher on the
 * firmware file and writes the serial number.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using UVCDeviceControl;

namespace FenveVio
{
    public class BurnIn : IBurnMethod
    {
        // Extension units of the camera that hold its firmware version and its serial number.
        private const int VERSION_UNIT_ID = 1;
        private const int SERIAL_UNIT_ID = 2;
        private const int MAX_CONTENT_SIZE = 256;

        private CUVCDeviceControl oDeviceControl = new CUVCDeviceControl();
        private BurnToolInfo oToolInfo;
        private StringBuilder strDisplayName = new StringBuilder(MAX_CONTENT_SIZE);
        private bool bHasDevice;
        private double dProcessPersent;

        public double nProcessPersent
        {
            get { return dProcessPersent; }
        }

        public int Init(BurnToolInfo oInfo)
        {
            oToolInfo = oInfo;
            int nCount = 0;
            bHasDevice = oDeviceControl.GetDeviceCount(ref nCount) && nCount > 0
                && oDeviceControl.GetDeviceDisplayName(0, strDisplayName);
            return (int)(bHasDevice ? BurnInState.SUCCESS : BurnInState.FAIL);
        }

        public string GetVersion()
        {
            byte[] ArrayContent = new byte[MAX_CONTENT_SIZE];
            int nSize = ArrayContent.Length;
            if (!bHasDevice || !oDeviceControl.GetExtensionUnit(strDisplayName, VERSION_UNIT_ID, ArrayContent, ref nSize))
            {
                return "";
            }
            return Encoding.ASCII.GetString(ArrayContent, 0, nSize).Split('\0')[0];
        }

        // The flasher takes the firmware file and the camera's name, and prints its progress, a
        // whole number from 0 to 100, on lines of its own.
        public int StartBurn()
        {
            try
            {
                ProcessStartInfo oStartInfo = new ProcessStartInfo(oToolInfo.strBurnExe,
                    "\"" + Path.Combine(oToolInfo.strBinSource, oToolInfo.strBurnBin) + "\" \"" + strDisplayName + "\"");
                oStartInfo.UseShellExecute = false;
                oStartInfo.RedirectStandardOutput = true;
                oStartInfo.CreateNoWindow = true;

                using (Process oBurnProcess = Process.Start(oStartInfo))
                {
                    string strLine;
                    while ((strLine = oBurnProcess.StandardOutput.ReadLine()) != null)
                    {
                        int nPersent;
                        if (int.TryParse(strLine, out nPersent) && nPersent >= 0 && nPersent <= 100)
                        {
                            dProcessPersent = nPersent;
                        }
                    }
                    oBurnProcess.WaitForExit();
                    if (oBurnProcess.ExitCode != 0)
                    {
                        return (int)BurnInState.FAIL;
                    }
                }
            }
            catch (Exception)
            {
                return (int)BurnInState.FAIL;
            }
            dProcessPersent = 100;
            return (int)BurnInState.SUCCESS;
        }

        public int BurnSerialNumber()
        {
            if (String.IsNullOrEmpty(oToolInfo.strSerialNumber))
            {
                return (int)BurnInState.FAIL;
            }
            byte[] ArrayContent = Encoding.ASCII.GetBytes(oToolInfo.strSerialNumber + "\0");
            bool bIsWritten = oDeviceControl.SetExtensionUnit(strDisplayName, SERIAL_UNIT_ID, ArrayContent, oToolInfo.strSerialNumber.Length);
            return (int)(bIsWritten ? BurnInState.SUCCESS : BurnInState.FAIL);
        }
    }
}
