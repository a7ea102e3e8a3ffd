/*
 * Wraps Win32 calls from Extern to open a drive or volume path for reading, get its size, and read
 * bytes at a sector address. Every method that opens a handle closes it before returning, so no
 * handle is kept between calls. readSector opens the device once per call, which means a
 * sector-by-sector scan opens it once per sector. Sector addresses become byte offsets by
 * multiplying by a fixed 512 in getFilePointer.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections;

namespace SectorViewer
{
    public class ReadDrive
    {
        //Opens the disk; returns true if the handle in hDevice is not INVALID_HANDLE_VALUE

        public bool openPhysicalDrive(string driveName, out IntPtr hDevice)
        {
            bool openStatus = false;

            hDevice = Extern.CreateFile
            (
                driveName,
                Extern.GENERIC_READ,
                Extern.FILE_SHARE_READ,
                IntPtr.Zero,
                Extern.OPEN_EXISTING,
                0,
                IntPtr.Zero
            );
            // The handle is compared as an Int32 against INVALID_HANDLE_VALUE; openStatus stays
            // false when CreateFile fails.
            if (hDevice.ToInt32() != Extern.INVALID_HANDLE_VALUE)
                openStatus = true;
            return openStatus;
        }


        /*********************************************************************
        Sets the file pointer of the drive handle to specified 
        address in sectors
         *********************************************************************/
        public long getFilePointer(IntPtr driveHandle, long liDistanceToMove, uint dwMoveMethod)
        {
            long lpNewFilePointer;

            // Turns sectors into bytes, so sector 10 becomes offset 5120; readSector passes 0 as
            // dwMoveMethod. If the move fails, the handle is closed here.
            if (!Extern.SetFilePointerEx(driveHandle, liDistanceToMove * 512, out lpNewFilePointer, dwMoveMethod))
                Extern.CloseHandle(driveHandle);


            return lpNewFilePointer;
        }

        /// <summary>
        /// Tries \\.\PhysicalDrive0 upward and returns the numbers that opened; each handle is
        /// closed again.
        /// </summary>
        public ArrayList checkDriveNames(int numberOfDrivesToTry)
        {
            Util util = new Util();
            IntPtr driveHandle;
            ArrayList codeArray = new ArrayList();
            // Tries the numbers 0 to numberOfDrivesToTry - 1 and adds each number that opened to
            // the list as a boxed int. The handle is closed whether or not the open succeeded.
            for (int i = 0; i < numberOfDrivesToTry; i++)
            {
                string driveName = util.generateDriveName("PhysicalDrive", i);
                if (openPhysicalDrive(driveName, out driveHandle))
                    codeArray.Add(i);
                Extern.CloseHandle(driveHandle);
            }
            return codeArray;
        }


        public long readFileSize(string fileName)
        {
            IntPtr driveHandle;

            // The result of the open is not checked before GetFileSizeEx uses the handle.
            openPhysicalDrive(fileName, out driveHandle);

            long fileSize;
            Extern.GetFileSizeEx(driveHandle, out fileSize);
            Console.WriteLine("File size {0}", fileSize);
            Extern.CloseHandle(driveHandle);
            return fileSize;
        }

        public long readDriveSize(string driveName)
        {
            IntPtr hDevice;
            long driveSize;

            uint outSize = (uint)Marshal.SizeOf(typeof(long));
            uint BytesReturned = 0;

            openPhysicalDrive(driveName, out hDevice);
            Console.WriteLine("\nDrive handle {0}", hDevice);

            // IOCTL_DISK_GET_LENGTH_INFO writes the disk length in bytes into driveSize; outSize
            // tells the call that the output buffer is one 8-byte long.
            Extern.DeviceIoControl(hDevice, Extern.IOCTL_DISK_GET_LENGTH_INFO, IntPtr.Zero,
                                          0, out driveSize, outSize, out BytesReturned, IntPtr.Zero);
            Console.WriteLine("Disk Size {0} bytes", driveSize);
            // The sector count assumes 512-byte sectors.
            Console.WriteLine("Drive {0} size {1} sectors", driveName, driveSize / 512);

            Extern.CloseHandle(hDevice);

            return driveSize;
        }

        /********************************************************
        Reads from the specified sectorAddress and returns the 
        bytes read, or null if reading failed. 
         ********************************************************/

        public byte[] readSector(string driveName, long sectorAddress, uint blockSize, uint nNumberOfBytesToRead)
        {
            IntPtr hDevice;

            bool readStatus = false;

            uint numberOfBytesRead = 0;
            byte[] sectorBuffer = null;
            openPhysicalDrive(driveName, out hDevice);
            getFilePointer(hDevice, sectorAddress, 0);
            // ReadFile writes into this buffer of blockSize bytes, so nNumberOfBytesToRead must
            // not exceed blockSize.
            byte[] tempBuffer = new byte[blockSize];

            readStatus = Extern.ReadFile(hDevice,tempBuffer, nNumberOfBytesToRead, out numberOfBytesRead, IntPtr.Zero);
            if (readStatus)
            {
                // Copies only the bytes actually read, so the returned array can be shorter than
                // requested, and is empty if nothing was read.
                byte[] bytesToDisplay = new byte[numberOfBytesRead];
                Array.Copy(tempBuffer, bytesToDisplay, numberOfBytesRead);
                sectorBuffer = bytesToDisplay;
            }

            Extern.CloseHandle(hDevice);
            return sectorBuffer;
        }

    }
}
