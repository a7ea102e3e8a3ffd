/*
 * Small helpers: a scan-time estimate from a sector count, an MD5 hex digest of a buffer, device
 * paths of the form \\.\ plus a name, and a runtime version check.
 */
using System;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
namespace SectorViewer
{
    public class Util
    {




        /// <summary>
        /// At 33832 sectors per second, 2,000,000,000 sectors give 59116 seconds, 985 minutes,
        /// shown as "16h:25m".
        /// </summary>
        public string estimateScanningDuration(long driveSizeInSectors)
        {

            //approx. 33832 sectors read per second
            long seconds = driveSizeInSectors / 33832; 
            long minutes = seconds / 60;
            
            long hours = minutes / 60;
            return string.Format("{0}h:{1:d2}m", hours, minutes % 60);
        }


        /// <summary>
        /// The 16-byte hash becomes 32 lowercase hex characters, two per byte, after a fixed text
        /// prefix.
        /// </summary>
        public string calculateMD5(byte[] hexBuffer)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            hexBuffer = md5.ComputeHash(hexBuffer);

            string md5Text = "";
            for (int i = 0; i < hexBuffer.Length; i++)
                md5Text += hexBuffer[i].ToString("x2").ToLower();
            return string.Format("MD5 of the sector: {0}", md5Text);
        }

        public string generateDriveName(string driveType, int driveNumber)
        {
            // For example, ("PhysicalDrive", 2) gives \\.\PhysicalDrive2.
            return string.Format("\\\\.\\{0}{1}", driveType, driveNumber);
        }

        //makes version check for FCL support
        public int getFrameWorkVersion()
        {

            // Prints a notice unless the runtime version string is exactly "v1.1.4322", and
            // returns 1 in either case.
            string ver = RuntimeEnvironment.GetSystemVersion();
            if ((!ver.Equals("v1.1.4322")))
                Console.WriteLine("Install NET Framework 1.1");

                    return 1;
        }
    }
}
