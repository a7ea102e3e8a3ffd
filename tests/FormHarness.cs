/*
 * Gives each test its own working folder and drives Form1 by reflection. The constructor points
 * the current directory, the KERNEL32_DEVICES variable and Console output at a new folder and
 * writer. WriteDrive must place the drive files there before Show creates the form, because the
 * form reads its drive list at startup. Get, Text, Click, Menu and Handler reach the form's
 * private fields and handlers by name, and pump the message queue so UI events finish before
 * assertions. Dispose undoes the redirections and deletes the folder.
 */
namespace SectorViewer.Tests
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;

    // A temporary folder that holds the disk images, the working directory and the device folder
    // of the kernel32 stand-in, with Form1 shown on it as Main shows it.
    public class FormHarness : IDisposable
    {
        public readonly string Folder;
        /// <summary>
        /// Collects everything the program writes to Console, so tests can search printed messages
        /// and metadata.
        /// </summary>
        public readonly StringWriter ConsoleText = new StringWriter();
        public Form1 Form;
        private readonly string oldDirectory = Directory.GetCurrentDirectory();
        private readonly TextWriter oldOut = Console.Out;

        public FormHarness()
        {
            // A fresh GUID per harness keeps tests from sharing drive images, logs or results
            // files.
            Folder = Path.Combine(Path.GetTempPath(), "sectorviewer-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Directory.SetCurrentDirectory(Folder);
            Environment.SetEnvironmentVariable("KERNEL32_DEVICES", Folder);
            Console.SetOut(ConsoleText);
            // As in a new process: the program keeps the sector address in a static field
            General.Variables.sectorAddress = 0;
        }

        // A drive image of the given number of sectors, with a JPEG carrying EXIF at the start
        // of each of the given sectors.
        public byte[] WriteDrive(string name, int sectors, params int[] jpegSectors)
        {
            // Fill values run from 0 to 250, so no byte is 0xFF, and a JPEG signature can only
            // appear where a picture is copied in.
            byte[] image = new byte[sectors * 512];
            for (int i = 0; i < image.Length; i++)
                image[i] = (byte)(i % 251);
            byte[] jpeg = JpegWithExif();
            foreach (int sector in jpegSectors)
                Array.Copy(jpeg, 0, image, sector * 512, jpeg.Length);
            File.WriteAllBytes(Path.Combine(Folder, name), image);
            return image;
        }

        public static byte[] JpegWithExif()
        {
            Bitmap bitmap = new Bitmap(64, 48);
            using (Graphics graphics = Graphics.FromImage(bitmap))
                graphics.Clear(Color.SteelBlue);
            MemoryStream stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Jpeg);
            byte[] jpeg = stream.ToArray();

            // An APP1 segment after APP0 whose TIFF block holds Make, Model and DateTime as ASCII
            string[] values = { "TestMake", "TestModel", "2026:12:14 10:00:00" };
            ushort[] tags = { 0x10f, 0x110, 0x132 };
            MemoryStream tiff = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(tiff);
            writer.Write(Encoding.ASCII.GetBytes("II*\0"));
            writer.Write(8);
            writer.Write((ushort)tags.Length);
            // The strings follow the IFD: 8 header bytes, 2 for the entry count, 12 per entry and
            // 4 for the next-IFD offset, so with three tags the first string sits at offset 50.
            int dataOffset = 8 + 2 + 12 * tags.Length + 4;
            for (int i = 0; i < tags.Length; i++)
            {
                writer.Write(tags[i]);
                // Type 2 is ASCII in TIFF, and the count includes the terminating zero, so
                // TestMake takes 9 bytes.
                writer.Write((ushort)2);
                writer.Write(values[i].Length + 1);
                writer.Write(dataOffset);
                dataOffset += values[i].Length + 1;
            }
            writer.Write(0);
            foreach (string value in values)
                writer.Write(Encoding.ASCII.GetBytes(value + "\0"));
            byte[] body = Encoding.ASCII.GetBytes("Exif\0\0");
            // The JPEG length field counts its own two bytes, hence the extra 2 on top of the Exif
            // header and the TIFF block.
            int segmentLength = body.Length + (int)tiff.Length + 2;
            MemoryStream result = new MemoryStream();
            // Bytes 4 and 5 hold the big-endian length of the segment after the SOI marker; adding
            // 4 for SOI and that segment's marker gives the offset just past it, where APP1 is
            // spliced in.
            int at = 4 + (jpeg[4] << 8 | jpeg[5]);
            result.Write(jpeg, 0, at);
            result.Write(new byte[] { 0xff, 0xe1, (byte)(segmentLength >> 8), (byte)segmentLength }, 0, 4);
            result.Write(body, 0, body.Length);
            tiff.WriteTo(result);
            result.Write(jpeg, at, jpeg.Length - at);
            return result.ToArray();
        }

        public void Show()
        {
            Form = new Form1();
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string field)
        {
            // A misspelled field name makes GetField return null, and this line then throws.
            return (T)typeof(Form1).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
        }

        public string Text(string field)
        {
            object value = Get<object>(field);
            // Status bar panels are not controls, so their text is read separately; a field of any
            // other type throws an invalid cast.
            return value is Control ? ((Control)value).Text : ((StatusBarPanel)value).Text;
        }

        // Selects the tab that holds the button, as a user would, then clicks it
        public void Click(string button)
        {
            Button control = Get<Button>(button);
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
                if (parent is TabPage)
                    ((TabControl)parent.Parent).SelectedTab = (TabPage)parent;
            Application.DoEvents();
            control.PerformClick();
            Application.DoEvents();
        }

        public void Menu(string item)
        {
            Get<MenuItem>(item).PerformClick();
            Application.DoEvents();
        }

        public void Handler(string method, EventArgs e)
        {
            // Passes the form as sender, as the form's own events would; only non-public handlers
            // are found.
            typeof(Form1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { Form, e });
        }

        public void Dispose()
        {
            if (Form != null && !Form.IsDisposed)
                Form.Close();
            Application.DoEvents();
            Console.SetOut(oldOut);
            // The old directory must be current again before deletion, because the folder cannot
            // be removed while it is the current directory.
            Directory.SetCurrentDirectory(oldDirectory);
            Directory.Delete(Folder, true);
        }
    }
}
