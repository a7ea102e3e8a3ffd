namespace SectorViewer
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Text;

    public class ExifReader
    {
        /// <summary>
        /// One line per metadata item: the tag id in hex and its value. ASCII values (type 2)
        /// are shown as text, all other types as their bytes in hex.
        /// </summary>
        public string getExifInfo(System.Drawing.Bitmap picture)
        {
            StringBuilder exifInfo = new StringBuilder();

            foreach (PropertyItem item in picture.PropertyItems)
            {
                string value;
                if (item.Type == 2)
                    value = Encoding.ASCII.GetString(item.Value).TrimEnd('\0');
                else
                    value = BitConverter.ToString(item.Value);
                exifInfo.AppendFormat("0x{0:x4}: {1}\r\n", item.Id, value);
            }

            return exifInfo.ToString();
        }
    }
}
