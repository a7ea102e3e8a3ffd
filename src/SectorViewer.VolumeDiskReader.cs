using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace SectorViewer
{
    public class VolumeDisk
    {


        #region Import winapi functions and define their types

        public enum DriveTypes : uint
        {
            DRIVE_UNKNOWN = 0,   //The drive type cannot be determined.
            DRIVE_NO_ROOT_DIR,   //The root directory does not exist. 
            DRIVE_REMOVABLE,     //The drive can be removed from the drive. 
            DRIVE_FIXED,         //The disk cannot be removed from the drive.
            DRIVE_REMOTE,        //The drive is a remote (network) drive.
            DRIVE_CDROM,         //The drive is a CD - ROM drive.
            DRIVE_RAMDISK        //The drive is a RAM disk.

        }
        [DllImport("Kernel32.dll")]
        public static extern VolumeDisk.DriveTypes GetDriveType(string volumeName);


        #endregion

        #region Variables

        public struct Variables
        {
            public static string volumeLetter;

            public static string volumeName;

            public static string volumeDisk;

            public static ArrayList volumeArray = new ArrayList();
        }

        #endregion
        public static void convertVolumeLetter(string driveLetter)
        {

            Variables.volumeLetter = driveLetter;

            Variables.volumeName = string.Format(@"{0}:\", driveLetter);

            Variables.volumeDisk = string.Format(@"\\.\{0}:", driveLetter);
        }

        /// <summary>
        /// Adds each lettered volume that exists, is not remote and opens for reading to
        /// volumeArray; always returns 1.
        /// </summary>
        public static int checkVolumeNames()
        {
            ReadDrive readDrive = new ReadDrive();
            // Indexes 0 to 25 map to volume letters a to z.
            object[] alphabet = { 'a', 'b', 'c', 'd', 'e', 'f', 'g', 'h', 'i', 'j', 'k', 'l', 'm', 'n', 'o', 'p', 'q', 'r', 's', 't', 'u', 'v', 'w', 'x', 'y', 'z' };



            IntPtr hDevice;
            int letterIndex;
            string volumeDiskName;

            // Start from an empty list, otherwise a second call lists every volume again
            Variables.volumeArray.Clear();

            for (letterIndex = 0; letterIndex < alphabet.Length; letterIndex++)
            {
                convertVolumeLetter(Convert.ToString(alphabet[letterIndex]));
                volumeDiskName = Variables.volumeDisk;

                // Volumes with no root directory and network drives are skipped because they
                // cannot be opened as raw devices.
                if (GetDriveType(Variables.volumeName) != DriveTypes.DRIVE_NO_ROOT_DIR && GetDriveType(Variables.volumeName) != DriveTypes.DRIVE_REMOTE)
                {
                    readDrive.openPhysicalDrive(volumeDiskName, out hDevice);
                    Console.WriteLine("Handle {0}",hDevice);
                    // Compares handle and sentinel as strings, i.e. by their decimal text.
                    if (Convert.ToString(hDevice) != Convert.ToString(Extern.INVALID_HANDLE_VALUE))
                        Variables.volumeArray.Add(alphabet[letterIndex]);
                    Extern.CloseHandle(hDevice);
           

                }
            }



        


            return 1;
        }
    }
}
