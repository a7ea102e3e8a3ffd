using System.Windows.Forms;

namespace SectorViewer
{
    /// <summary>
    /// Process-wide state shared through static fields; every reader and writer sees the same
    /// values.
    /// </summary>
    public class General
    {
        public struct Variables
        {
            //variable, which shows, where to write all the other pile data

            public static string currentDirectory;

            //current sector address, which we are working upon
            public static long sectorAddress;

            //last sector of the current drive
            public static long lastSectorOfDisk;

            //index of the current hit in sectorAddressArray
            public static int currentAddress;

            /// <summary>
            /// Filled from the results file, one sector address string per line.
            /// </summary>
            public static string[] sectorAddressArray;

            //shows, how many sectorss are given highlights

            public static int highlightCounter = 0;
        }
    }
}
