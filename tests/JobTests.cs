/*
 * Runs each user-facing job of Form1 end to end against disk images written into a harness folder.
 * Every test writes its drive files before calling Show, because the form reads its drive list at
 * startup. It then clicks buttons and menus, or calls handlers directly, and checks control text,
 * status panels, written files and captured console output. hexOf and textOf rebuild what the two
 * sector views should show, so the expectations come from the image bytes rather than from fixed
 * strings.
 */
namespace SectorViewer.Tests
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using Xunit;

    // One test for each job of SectorViewer, driving Form1 through its own controls and menus
    public class JobTests
    {
        /// <summary>
        /// Each byte becomes two lower-case hex digits and a space, so a 512-byte sector gives 1536
        /// characters.
        /// </summary>
        private static string hexOf(byte[] image, long sector)
        {
            return string.Concat(image.Skip((int)sector * 512).Take(512).Select(b => b.ToString("x2") + " "));
        }

        private static string textOf(byte[] image, long sector)
        {
            // Bytes up to 32, that is control characters and space, show as dots; every other byte
            // maps to the character with that code.
            return string.Concat(image.Skip((int)sector * 512).Take(512).Select(b => b <= 32 ? '.' : (char)b));
        }

        private static object[] items(IList list)
        {
            // Copies an item collection to an array so Assert.Equal can compare it element by
            // element.
            return new ArrayList(list).ToArray();
        }

        [Fact]
        public void StartListsTheDrivesWithASizeAndSelectsTheFirst()
        {
            using (FormHarness harness = new FormHarness())
            {
                harness.WriteDrive("PhysicalDrive0", 600);
                // An empty device file has no size and must be left out of the list.
                File.WriteAllBytes(Path.Combine(harness.Folder, "PhysicalDrive2"), new byte[0]);
                harness.Show();

                ComboBox drives = harness.Get<ComboBox>("comboBox1");
                Assert.Equal(new object[] { "\\\\.\\PhysicalDrive0" }, items(drives.Items));
                Assert.Equal(0, drives.SelectedIndex);
                // 600 sectors of 512 bytes give 307200; the total panel shows 599, the last sector
                // number, not the count.
                Assert.Equal("307200", harness.Text("labelDriveSize"));
                Assert.Equal(" \\\\.\\PhysicalDrive0", harness.Text("DiskPanel"));
                Assert.Equal("PS: 0", harness.Text("SectorNrPanel"));
                Assert.Equal(" 599", harness.Text("TotalSectorsPanel"));
                Assert.Equal(" DRIVE_NO_ROOT_DIR", harness.Text("InfoPanel"));
                Assert.Equal("Start pattern scan: 0h:00m", harness.Get<MenuItem>("scanRunScanner").Text);
                string log = File.ReadAllText(Path.Combine(harness.Folder, "log.txt"));
                Assert.Contains("Existing drive: 0", log);
                Assert.Contains("------------ Start ------------", log);
            }
        }

        [Fact]
        public void LoadSectorShowsItInHexAndTextWithItsMD5()
        {
            using (FormHarness harness = new FormHarness())
            {
                byte[] image = harness.WriteDrive("PhysicalDrive0", 600);
                harness.Show();
                // The text is set directly, without KeyPress, so the digit filter plays no part
                // here.
                harness.Get<TextBox>("SectorBox1").Text = "3";
                harness.Click("LoadSector");

                Assert.Equal(hexOf(image, 3), harness.Text("textBox2"));
                Assert.Equal(textOf(image, 3), harness.Text("textBox3"));
                // The digest covers bytes 1536 to 2047, which is sector 3, written as lower-case
                // hex without dashes.
                byte[] md5 = MD5.Create().ComputeHash(image, 3 * 512, 512);
                Assert.EndsWith("MD5 of the sector: " + BitConverter.ToString(md5).Replace("-", "").ToLower(), harness.Text("textBoxOutput"));
                Assert.Equal("PS: 3", harness.Text("SectorNrPanel"));
                // Loading a sector also moves the track bar to it.
                Assert.Equal(3, harness.Get<TrackBar>("trackBar1").Value);
            }
        }

        [Fact]
        public void SectorBoxTakesDigitsOnlyAndClearsPastTheLastSector()
        {
            using (FormHarness harness = new FormHarness())
            {
                harness.WriteDrive("PhysicalDrive0", 600);
                harness.Show();
                TextBox box = harness.Get<TextBox>("SectorBox1");

                KeyPressEventArgs letter = new KeyPressEventArgs('a');
                // A handled KeyPress is swallowed, so the letter never reaches the box.
                harness.Handler("SectorBox1_KeyPress", letter);
                Assert.True(letter.Handled);
                KeyPressEventArgs digit = new KeyPressEventArgs('7');
                harness.Handler("SectorBox1_KeyPress", digit);
                Assert.False(digit.Handled);

                // The handler sees the text before the new key: 600 is past the last sector, 599,
                // so the box is cleared, while an empty box is filled with 0.
                box.Text = "600";
                harness.Handler("SectorBox1_KeyPress", new KeyPressEventArgs('1'));
                Assert.Equal("", box.Text);
                box.Text = "";
                harness.Handler("SectorBox1_KeyPress", new KeyPressEventArgs('1'));
                Assert.Equal("0", box.Text);
            }
        }

        [Fact]
        public void NextAndPrevWrapAroundTheDrive()
        {
            using (FormHarness harness = new FormHarness())
            {
                byte[] image = harness.WriteDrive("PhysicalDrive0", 600);
                harness.Show();

                // From sector 0, Prev wraps to the last sector, 599, and Next from there wraps
                // back to 0.
                harness.Click("PrevSector");
                Assert.Equal("599", harness.Text("SectorBox1"));
                Assert.Equal(hexOf(image, 599), harness.Text("textBox2"));
                harness.Click("NextSector");
                Assert.Equal("PS: 0", harness.Text("SectorNrPanel"));
                Assert.Equal(hexOf(image, 0), harness.Text("textBox2"));
            }
        }

        [Fact]
        public void TrackBarPutsItsValueInTheBoxAndShowsThatSector()
        {
            using (FormHarness harness = new FormHarness())
            {
                byte[] image = harness.WriteDrive("PhysicalDrive0", 600);
                harness.Show();
                harness.Get<TrackBar>("trackBar1").Value = 42;

                // Scroll puts 42 in the box; MouseUp then loads sector 42 into the views.
                harness.Handler("trackBar1_Scroll", EventArgs.Empty);
                Assert.Equal("42", harness.Text("SectorBox1"));
                harness.Handler("trackBar1_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Equal("PS: 42", harness.Text("SectorNrPanel"));
                Assert.Equal(hexOf(image, 42), harness.Text("textBox2"));

                // An emptied sector box stands for sector 0
                harness.Get<TextBox>("SectorBox1").Text = "";
                harness.Handler("trackBar1_KeyUp", new KeyEventArgs(Keys.Tab));
                Assert.Equal(hexOf(image, 0), harness.Text("textBox2"));
            }
        }

        [Fact]
        public void ChoosingAnotherDriveSizesItAndTurnsOffTheSeekControls()
        {
            using (FormHarness harness = new FormHarness())
            {
                // The results file lists sector 100, so loading it turns the seek buttons on
                // before the drive is changed.
                harness.WriteDrive("PhysicalDrive0", 600, 100);
                harness.WriteDrive("PhysicalDrive1", 100);
                File.WriteAllText(Path.Combine(harness.Folder, "PhysicalDrive0_results.txt"), "100\n");
                harness.Show();
                harness.Click("LoadAddresFileButton");
                Assert.True(harness.Get<Button>("seekNext").Enabled);

                harness.Get<ComboBox>("comboBox1").SelectedIndex = 1;
                Application.DoEvents();
                // PhysicalDrive1 has 100 sectors: 51200 bytes and a last sector of 99, which also
                // becomes the track bar maximum.
                Assert.Equal("51200", harness.Text("labelDriveSize"));
                Assert.Equal("0", harness.Text("SectorBox1"));
                Assert.Equal(" 99", harness.Text("TotalSectorsPanel"));
                Assert.Equal(99, harness.Get<TrackBar>("trackBar1").Maximum);
                Assert.False(harness.Get<Button>("seekNext").Enabled);
                Assert.False(harness.Get<Button>("seekPrev").Enabled);
                // Changing drive turns off the seek buttons and menuItem1 that loading the results
                // had turned on.
                Assert.False(harness.Get<MenuItem>("menuItem1").Enabled);

                using (FileStream large = File.Create(Path.Combine(harness.Folder, "PhysicalDrive2")))
                    large.SetLength((2L << 40) + 512);
                // Choosing physical disk mode again lists the drives anew, which picks up
                // PhysicalDrive2, created after startup.
                harness.Menu("modePhDisk");
                harness.Get<ComboBox>("comboBox1").SelectedIndex = 2;
                Assert.Equal(" 4294967296", harness.Text("TotalSectorsPanel"));
                // The track bar holds an int, so its maximum and position stop at int.MaxValue,
                // while the box and panels keep the full long sector number.
                Assert.Equal(int.MaxValue, harness.Get<TrackBar>("trackBar1").Maximum);
                // Prev from sector 0 wraps to the last sector of this large drive.
                harness.Click("PrevSector");
                Assert.Equal("4294967296", harness.Text("SectorBox1"));
                Assert.Equal(int.MaxValue, harness.Get<TrackBar>("trackBar1").Value);
                File.WriteAllText(Path.Combine(harness.Folder, "PhysicalDrive2_results.txt"), "4294967296\n");
                harness.Click("LoadAddresFileButton");
                // A hit above the int range in a results file is still loaded and shown exactly.
                Assert.Equal("PS: 4294967296", harness.Text("SectorNrPanel"));
            }
        }

        [Fact]
        public void VolumeModeListsEachVolumeOnceAndPhysicalDiskModeListsTheDrivesAgain()
        {
            using (FormHarness harness = new FormHarness())
            {
                harness.WriteDrive("PhysicalDrive0", 600);
                harness.WriteDrive("c", 64);
                // The empty d device is left out; c, with 64 sectors, is the only volume listed.
                File.WriteAllBytes(Path.Combine(harness.Folder, "d"), new byte[0]);
                harness.Show();
                ComboBox drives = harness.Get<ComboBox>("comboBox1");

                harness.Menu("modeVolume");
                // Choosing volume mode twice must not list c twice, though each choice logs it
                // once, which gives two log lines.
                harness.Menu("modeVolume");
                Assert.Equal(new object[] { "\\\\.\\c:" }, items(drives.Items));
                Assert.Equal(" DRIVE_FIXED", harness.Text("InfoPanel"));
                // Scanning and groupBox2 are off in volume mode; the scan menu comes back with
                // physical disk mode.
                Assert.False(harness.Get<MenuItem>("scanMenu").Enabled);
                Assert.False(harness.Get<GroupBox>("groupBox2").Enabled);
                string log = File.ReadAllText(Path.Combine(harness.Folder, "log.txt"));
                Assert.Equal(2, log.Split('\n').Count(line => line.EndsWith("Available drive: c")));

                harness.Menu("modePhDisk");
                Assert.Equal(new object[] { "\\\\.\\PhysicalDrive0" }, items(drives.Items));
                Assert.True(harness.Get<MenuItem>("scanMenu").Enabled);
            }
        }

        [Fact]
        public void HexAndTextSelectionsSelectWholeBytesInBothBoxes()
        {
            using (FormHarness harness = new FormHarness())
            {
                harness.WriteDrive("PhysicalDrive0", 600);
                harness.Show();
                harness.Click("LoadSector");
                TextBox hex = harness.Get<TextBox>("textBox2");
                TextBox text = harness.Get<TextBox>("textBox3");
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);

                // In the hex view each byte takes three characters, so a caret at 4 falls in byte
                // 1, giving a hex selection from 3 of length 3 and a text selection from 1 of
                // length 1.
                hex.Select(4, 0);
                harness.Handler("textBox2_MouseUp", click);
                Assert.Equal(new[] { 3, 3, 1, 1 }, new[] { hex.SelectionStart, hex.SelectionLength, text.SelectionStart, text.SelectionLength });
                harness.Handler("textBox2_MouseMove", click);
                // The panel shows the byte offset and the length of the selection.
                Assert.Equal("SO:1  LE:1", harness.Text("SectorOffsetPanel"));
                // A caret at 1 lies in byte 0, which gives a hex selection from 0 of length 3 and
                // a text selection from 0 of length 1.
                hex.Select(1, 0);
                harness.Handler("textBox2_KeyUp", new KeyEventArgs(Keys.Left));
                Assert.Equal(new[] { 0, 3, 0, 1 }, new[] { hex.SelectionStart, hex.SelectionLength, text.SelectionStart, text.SelectionLength });

                // Two text characters from offset 5 map to hex start 15 and length 6, at three hex
                // characters per byte.
                text.Select(5, 2);
                harness.Handler("textBox3_MouseDown", click);
                Assert.Equal("SO:5  LE:2", harness.Text("SectorOffsetPanel"));
                harness.Handler("textBox3_MouseUp", click);
                Assert.Equal(new[] { 15, 6 }, new[] { hex.SelectionStart, hex.SelectionLength });

                text.Select(6, 0);
                harness.Handler("textBox3_KeyUp", new KeyEventArgs(Keys.Left));
                Assert.Equal(new[] { 15, 2, 5, 1 }, new[] { hex.SelectionStart, hex.SelectionLength, text.SelectionStart, text.SelectionLength });
            }
        }

        [Fact]
        public void TrackBarMenuHidesAndShowsTheTrackBar()
        {
            using (FormHarness harness = new FormHarness())
            {
                harness.WriteDrive("PhysicalDrive0", 600);
                harness.Show();
                TextBox output = harness.Get<TextBox>("textBoxOutput");
                int height = output.Height;

                // Hiding the track bar gives its 40 pixels to the output box; showing it takes
                // them back.
                harness.Menu("MenuItem_TrackBar");
                Assert.False(harness.Get<TrackBar>("trackBar1").Visible);
                Assert.False(harness.Get<MenuItem>("MenuItem_TrackBar").Checked);
                Assert.Equal(height + 40, output.Height);
                harness.Menu("MenuItem_TrackBar");
                Assert.True(harness.Get<TrackBar>("trackBar1").Visible);
                Assert.Equal(height, output.Height);
            }
        }

        [Fact]
        public void PatternScanWritesTheSectorsThatStartWithThePattern()
        {
            using (FormHarness harness = new FormHarness())
            {
                // Hit sectors are written in ascending order, one per line.
                harness.WriteDrive("PhysicalDrive0", 600, 100, 300);
                harness.Show();

                harness.Menu("scanRunScanner");
                Assert.Equal(new[] { "100", "300" }, File.ReadAllLines(Path.Combine(harness.Folder, "PhysicalDrive0_results.txt")));
                Assert.Contains("Found pattern from sector: 300", File.ReadAllText(Path.Combine(harness.Folder, "log.txt")));

                // With the drive file gone no sector reads, and the scan overwrites the results
                // file with an empty one.
                File.Delete(Path.Combine(harness.Folder, "PhysicalDrive0"));
                harness.Menu("scanRunScanner");
                Assert.Empty(File.ReadAllLines(Path.Combine(harness.Folder, "PhysicalDrive0_results.txt")));
            }
        }

        [Fact]
        public void LoadFileShowsTheFirstHitWithItsPictureAndMetadataAndListsEachHitOnce()
        {
            using (FormHarness harness = new FormHarness())
            {
                harness.WriteDrive("PhysicalDrive0", 600, 100, 300);
                File.WriteAllText(Path.Combine(harness.Folder, "PhysicalDrive0_results.txt"), "100\n300\n");
                harness.Show();

                // Loading twice must not double the list: each hit appears once, as a long.
                harness.Click("LoadAddresFileButton");
                harness.Click("LoadAddresFileButton");
                Assert.Equal("100", harness.Text("SectorBox1"));
                Assert.Equal("PS: 100", harness.Text("SectorNrPanel"));
                // The 64 by 48 picture from JpegWithExif is decoded from sector 100, and its Make,
                // Model and DateTime are printed to the console.
                Assert.Equal(new System.Drawing.Size(64, 48), harness.Get<PictureBox>("pictureBox1").Image.Size);
                string console = harness.ConsoleText.ToString();
                Assert.Contains("TestMake", console);
                Assert.Contains("TestModel", console);
                Assert.Contains("2026:12:14 10:00:00", console);
                Assert.Equal(new object[] { 100L, 300L }, items(harness.Get<CheckedListBox>("checkedListBox1").Items));
                Assert.True(harness.Get<Button>("seekPrev").Enabled);
                Assert.True(harness.Get<MenuItem>("menuItemExportResultsAsJPGs").Enabled);
            }
        }

        [Fact]
        public void LoadFileWithoutAResultsFileTurnsTheButtonOff()
        {
            using (FormHarness harness = new FormHarness())
            {
                harness.WriteDrive("PhysicalDrive0", 600);
                harness.Show();

                harness.Click("LoadAddresFileButton");
                Assert.False(harness.Get<Button>("LoadAddresFileButton").Enabled);
                Assert.Contains("PhysicalDrive0_results.txt don't exist properly!", harness.ConsoleText.ToString());
            }
        }

        [Fact]
        public void SeekNextAndPrevWrapAndExportOnlyPictures()
        {
            using (FormHarness harness = new FormHarness())
            {
                harness.WriteDrive("PhysicalDrive0", 600, 100);
                // Sector 450 holds only filler, so it is shown but not exported, even with picture
                // output on.
                File.WriteAllText(Path.Combine(harness.Folder, "PhysicalDrive0_results.txt"), "100\n450\n");
                harness.Show();
                harness.Click("LoadAddresFileButton");
                harness.Get<CheckBox>("checkBoxOutputPicture").Checked = true;

                // Loading shows the first hit, 100, so the first Next goes to 450 and the second
                // wraps back to 100, which does export.
                harness.Click("seekNext");
                Assert.Equal("PS: 450", harness.Text("SectorNrPanel"));
                Assert.False(File.Exists(Path.Combine(harness.Folder, "export_450.jpg")));
                harness.Click("seekNext");
                Assert.Equal("100", harness.Text("SectorBox1"));
                Assert.True(File.Exists(Path.Combine(harness.Folder, "export_100.jpg")));
                // Prev from the first hit wraps to the last one, 450.
                harness.Click("seekPrev");
                Assert.Equal("450", harness.Text("SectorBox1"));
            }
        }

        [Fact]
        public void ExportScanResultsWritesEveryHitUpToTheEndOfTheDrive()
        {
            using (FormHarness harness = new FormHarness())
            {
                byte[] image = harness.WriteDrive("PhysicalDrive0", 600, 100, 300);
                File.WriteAllText(Path.Combine(harness.Folder, "PhysicalDrive0_results.txt"), "100\n300\n");
                harness.Show();
                harness.Click("LoadAddresFileButton");

                harness.Menu("menuItemExportResultsAsJPGs");
                // Each export holds every byte from the hit to the end of the drive, not just the
                // picture: for sector 100 that is 500 sectors, or 256000 bytes.
                Assert.Equal(image.Skip(100 * 512).ToArray(), File.ReadAllBytes(Path.Combine(harness.Folder, "export_100.jpg")));
                Assert.Equal(image.Skip(300 * 512).ToArray(), File.ReadAllBytes(Path.Combine(harness.Folder, "export_300.jpg")));
            }
        }

        [Fact]
        public void ExportStreamSavesTheBytesFromTheSectorInTheChosenFile()
        {
            using (FormHarness harness = new FormHarness())
            {
                byte[] image = harness.WriteDrive("PhysicalDrive0", 600);
                harness.Show();
                harness.Get<TextBox>("SectorBox1").Text = "5";

                // The save dialog is answered as a user would: its Save button, with the name it offers
                Timer answer = new Timer();
                answer.Interval = 100;
                answer.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                        foreach (Control control in open.Controls)
                            if (control is Button && control.Text == "Save")
                            {
                                answer.Stop();
                                ((Button)control).PerformClick();
                                return;
                            }
                };
                answer.Start();
                harness.Menu("menuItemExportAsFile");
                // Stopped after each use so that a later tick cannot click a button in another
                // window.
                answer.Stop();

                // The file is expected in the harness folder under the offered name, export
                // followed by the sector number.
                Assert.Equal(image.Skip(5 * 512).ToArray(), File.ReadAllBytes(Path.Combine(harness.Folder, "export 5.jpg")));

                // An emptied sector box stands for sector 0, as in LoadSector
                harness.Get<TextBox>("SectorBox1").Text = "";
                answer.Start();
                harness.Menu("menuItemExportAsFile");
                answer.Stop();
                // From sector 0, the export holds the whole image.
                Assert.Equal(image, File.ReadAllBytes(Path.Combine(harness.Folder, "export 0.jpg")));
            }
        }

        [Fact]
        public void AboutOpensTheAboutWindowAndItsOKButtonClosesIt()
        {
            using (FormHarness harness = new FormHarness())
            {
                harness.WriteDrive("PhysicalDrive0", 600);
                harness.Show();

                harness.Menu("helpAbout");
                // The menu call returns while the About window is still open, so the test finds it
                // among the open forms and closes it with its OK button.
                AboutForm about = Application.OpenForms.OfType<AboutForm>().Single();
                about.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
                Application.DoEvents();
                Assert.Empty(Application.OpenForms.OfType<AboutForm>());
            }
        }

        [Fact]
        public void ExitClosesTheWindow()
        {
            using (FormHarness harness = new FormHarness())
            {
                harness.WriteDrive("PhysicalDrive0", 600);
                harness.Show();

                harness.Menu("ExitMenuItem");
                // Exit closes Form1 itself, and closing a shown modeless form disposes it.
                Assert.True(harness.Form.IsDisposed);
            }
        }

        [Fact]
        public void SignatureFileIsReadIntoProfiles()
        {
            using (FormHarness harness = new FormHarness())
            {
                string fileName = Path.Combine(harness.Folder, "FileSignatures.ini");
                // A $ line starts a profile, and each later line gives a signature, an extension
                // and a description separated by commas; blank lines and # lines are skipped.
                File.WriteAllText(fileName, "$Pictures\nFFD8FF,jpg,JPEG image\n\n#PNG below\n89504E47,png,PNG image\n\n$Archives\n504B0304,zip,ZIP archive\n");

                ArrayList profiles = LoadConfFile.ReadIniFile.Select(fileName);
                Assert.Equal(2, profiles.Count);
                LoadConfFile.Profile pictures = (LoadConfFile.Profile)profiles[0];
                LoadConfFile.Profile archives = (LoadConfFile.Profile)profiles[1];
                Assert.Equal("Pictures", pictures.name);
                // Each profile keeps three parallel lists, with one entry per signature line.
                Assert.Equal(new object[] { "FFD8FF", "89504E47" }, pictures.fileSignatures.ToArray());
                Assert.Equal(new object[] { "jpg", "png" }, pictures.fileExtensions.ToArray());
                Assert.Equal(new object[] { "JPEG image", "PNG image" }, pictures.fileDescriptions.ToArray());
                Assert.Equal("Archives", archives.name);
                Assert.Equal(new object[] { "zip" }, archives.fileExtensions.ToArray());

                LoadConfFile.ReadIniFile.printArray(fileName);
                // printArray writes each entry's fields with no separator between them.
                Assert.Contains("504B0304zipZIP archive", harness.ConsoleText.ToString());
            }
        }
    }
}
