/*
 * Reads raw byte runs from a drive through ReadDrive.readSector and either writes them straight to
 * disk as export files or wraps them in a MemoryStream so GDI+ can test whether they decode as an
 * image. Results for the form are passed through a static string that setText fills and getText
 * returns, and printToOutput shows a string in the form's output text box. No bytes are converted
 * or validated before being saved, so an exported file holds exactly what was read from the drive.
 */
namespace SectorViewer
{
    using System;
    using System.Web;
    using System.Drawing;
    using System.Windows.Forms;
    using System.IO;

    public class Exporter
    {
        /// <summary>
        /// Shared by every caller, since setText and getText are static; the last setText wins.
        /// </summary>
        private static string output;
        #region Printing
        public static void setText(object toOutput)
        {
            // Convert.ToString on a null object gives an empty string, not null.
            output = Convert.ToString(toOutput);
        }
        public static string getText()
        {
            return output;
        }
        public static void printToOutput(Form1 form1, string outputString)
        {
            // Clearing first makes the box show only the new string instead of adding to earlier
            // output.
            form1.textBoxOutput.Clear();
            form1.textBoxOutput.AppendText(outputString);
        }
        #endregion

        #region Create bitmap from the stream
        public void exportAsPicture(string driveName, long startSector, int lengthInBytes)
        {
            ReadDrive readDrive = new ReadDrive();
            // The requested length is also passed as the sector size, so one read covers the whole
            // span; a negative length throws OverflowException here.
            uint sectorSize = Convert.ToUInt32(lengthInBytes);
            byte[] stream = readDrive.readSector(driveName, startSector, Convert.ToUInt32(lengthInBytes), sectorSize);

            //Converting byte array to image
            FileStream ImagefileStream = File.Create(string.Format("export_{0}.jpg", startSector));
            // The bytes are written unchanged, so the .jpg name does not make the content JPEG;
            // File.Create overwrites an earlier export of the same sector.
            ImagefileStream.Write(stream, 0, stream.Length);
            ImagefileStream.Close();

            Console.WriteLine("Exported stream from {0} with length of {1}", startSector, Convert.ToUInt32(lengthInBytes));
        }

        public System.IO.MemoryStream getMemoryStream(string driveName, long startSector, int lengthInBytes)
        {
            ReadDrive readDrive = new ReadDrive();
            uint sectorSize = Convert.ToUInt32(lengthInBytes);
            byte[] stream = readDrive.readSector(driveName, startSector, Convert.ToUInt32(lengthInBytes), sectorSize);

            //Making a memory stream from the byte array just to check if it really is some sort of image
            MemoryStream exportedMemoryStream = new MemoryStream();
            exportedMemoryStream.Write(stream, 0, stream.Length);
            return exportedMemoryStream;
        }

        public System.Drawing.Bitmap getImageFromMemoryStream(System.IO.MemoryStream memoryStream)
        {
            Bitmap img = null;

            try
            {
                img = new Bitmap(memoryStream);
                Image.FromStream(memoryStream).Dispose();
            }
            catch (Exception e)
            {
                Console.WriteLine("The stream is not an image!", e);
                // A 1x1 placeholder means callers always get a non-null Bitmap even for non-image
                // data.
                img = new Bitmap(1, 1);
            }

            return img;
        }
        #endregion

        #region Image procesing
        public bool isThatImage(System.IO.MemoryStream memoryStream)
        {
            bool bImage = false;
            try
            {
                Image.FromStream(memoryStream).Dispose();
                bImage = true;
            }
            catch (Exception e)
            {
                bImage = false;
                Console.WriteLine("The stream is not an image!", e);
            }

            return bImage;
        }
        #endregion

        #region Exporting results
        public void exportResultAsImages(string[] sectorAddressArray, string driveName, int lengthInBytes)
        {
            for (int i = 0; i < sectorAddressArray.Length; i++)
            {
                // Each address must parse as an unsigned 32-bit number, or Convert throws and the
                // loop stops; for example "2048" produces export_2048.jpg.
                long startSector = Convert.ToUInt32(sectorAddressArray[i]);
                exportAsPicture(driveName, startSector, lengthInBytes);
            }

            Console.WriteLine("All {0} probable images from {1} exported", sectorAddressArray.Length, driveName);
        }
        #endregion
    }
}
