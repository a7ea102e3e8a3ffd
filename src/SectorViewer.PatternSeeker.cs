/*
 * Loads the scan result file for a drive back into a string array, one line per element, so each
 * hit's sector address can be picked by index. The array is sized from countNumberOfLines before
 * reading.
 */
using System.IO;
using System.Windows.Forms;

namespace SectorViewer
{
    public class PatternSeeker
    {

        public static string [] createSectorAddressArray(string driveName)
        {
            FileClass fileClass = new FileClass();
            string fileName = fileClass.generateFileName(driveName);
            int numberOfLines = fileClass.countNumberOfLines(fileName);
            string[] sectorAddressArray = new string[numberOfLines];
           StreamReader streamReader = File.OpenText(fileName);
            string line;
            for (int i = 0; i < numberOfLines; i++)
            {
                line = streamReader.ReadLine();
                sectorAddressArray[i] = line;
            }
            streamReader.Close();
            return sectorAddressArray;
        }

    }
    

         


}
