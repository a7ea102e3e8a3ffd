namespace SectorViewer
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.Win32.SafeHandles;

    public class Extern
    {
        // Kernel32 constants used to open a drive and read its length
        public const uint GENERIC_READ = 0x80000000;
        public const uint FILE_SHARE_READ = 0x1;
        public const uint OPEN_EXISTING = 3;
        public const uint IOCTL_DISK_GET_LENGTH_INFO = 0x7405C;
        public const int INVALID_HANDLE_VALUE = -1;

        // Kernel32 External Functions - import used function from DLL
        #region External Functions
        [DllImport("kernel32.dll", SetLastError = true)]    // Used to open Drive and get HANDLE
        public static extern IntPtr CreateFile(string Filename, uint DesiredAccess, uint ShareMode, IntPtr lpSecurityAttributes, uint CreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("Kernel32.dll", SetLastError = true)]    // Used to close HANDLE
        public static extern int CloseHandle(IntPtr hObject);

        /// <summary>
        /// A dwMoveMethod of 0 moves from the start. On raw volumes the offset has to be a multiple
        /// of the sector size.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]    // Used to move file pointer to given address
        public static extern bool SetFilePointerEx(IntPtr driveHandle, long liDistanceToMove, out long lpNewFilePointer, uint dwMoveMethod);

        /// <summary>
        /// nNumberOfBytesToRead must not exceed lpBuffer.Length. On raw volumes it also has to be a
        /// multiple of the sector size.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]    // Used to read from file (buffer = byte[], .Length = NumberOfBytesToRead)
        public static extern bool ReadFile(IntPtr driveHandle, byte[] lpBuffer, uint nNumberOfBytesToRead, out uint lpNumberOfBytesRead, IntPtr lpOverlapped);

        [DllImport("Kernel32.dll", SetLastError = true)]    // Used to get drive length
        public static extern bool GetFileSizeEx(IntPtr driveHandle, out Int64 lpFileSize);

        /// <summary>
        /// The output is a single Int64, so only control codes that return one 64-bit value fit
        /// here.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]    // Used to get drive length
        public static extern bool DeviceIoControl(IntPtr driveHandle, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize, out Int64 lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped);
        #endregion External Functions
    }
}
