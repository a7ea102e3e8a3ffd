/*
 * Checks the helpers that Form1's jobs rest on, one at a time and mostly without a window:
 * signature matching, block and sector scans, results file naming and line counting, duration and
 * digest text, end-of-drive reads, image detection and EXIF listing. Tests that touch files use a
 * FormHarness only for its temporary folder and device setup.
 */
namespace SectorViewer.Tests
{
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using Xunit;

    // The rules that the jobs rest on
    public class RuleTests
    {
        [Fact]
        public void ComparePatternsMatchesOnlyAtTheStartOfTheSector()
        {
            PatternScanner scanner = new PatternScanner();
            byte[] sector = new byte[512];
            sector[0] = 0xff; sector[1] = 0xd8; sector[2] = 0xff; sector[3] = 0xe0;

            // The pattern must match from byte 0: the same bytes starting at offset 1 do not
            // count, and an empty pattern never matches.
            Assert.True(scanner.comparePatterns(sector, new byte[] { 0xff, 0xd8, 0xff }));
            Assert.False(scanner.comparePatterns(sector, new byte[] { 0xff, 0xd8, 0xfe }));
            Assert.False(scanner.comparePatterns(sector, new byte[] { 0xd8, 0xff }));
            Assert.False(scanner.comparePatterns(sector, new byte[0]));
        }

        [Fact]
        public void BlockAndSectorScansFindTheSameHitsIncludingAfterTheLastFullBlock()
        {
            using (FormHarness harness = new FormHarness())
            {
                // 100 sectors: two full blocks of 40 sectors, then 20 sectors left over
                harness.WriteDrive("PhysicalDrive0", 100, 0, 39, 40, 85, 97);
                PatternScanner scanner = new PatternScanner();
                string results = Path.Combine(harness.Folder, "PhysicalDrive0_results.txt");
                // Sector 39 ends the first 20480-byte block and 40 starts the second, while 85 and
                // 97 lie in the 20 sectors from 80 on that no full block covers.
                string[] expected = { "0", "39", "40", "85", "97" };

                scanner.scanSignatures("\\\\.\\PhysicalDrive0", 51200, 512, "FFD8FF", 20480, false);
                Assert.Equal(expected, File.ReadAllLines(results));
                // Both values of the last argument must give the same hits.
                scanner.scanSignatures("\\\\.\\PhysicalDrive0", 51200, 512, "FFD8FF", 20480, true);
                Assert.Equal(expected, File.ReadAllLines(results));

                // A drive that does not read gives no hits in block mode either
                scanner.scanSignatures("\\\\.\\PhysicalDrive9", 51200, 512, "FFD8FF", 20480, false);
                // The results file is still written, empty, and named after the device.
                Assert.Empty(File.ReadAllLines(Path.Combine(harness.Folder, "PhysicalDrive9_results.txt")));
            }
        }

        [Fact]
        public void LeftoverBlockAddressIsTheFirstSectorAfterTheLastFullBlock()
        {
            PatternScanner scanner = new PatternScanner();
            // 1049088 bytes are one full 1048576-byte block plus 512, so the leftover starts at
            // sector 1048576 / 512 = 2048; with exactly two blocks it starts at 4096.
            Assert.Equal(2048, scanner.calculateLeftoverBlockAddress(1049088, 1048576));
            Assert.Equal(4096, scanner.calculateLeftoverBlockAddress(2097152, 1048576));
        }

        [Fact]
        public void ResultsFileIsNamedAfterTheDevice()
        {
            FileClass fileClass = new FileClass();
            // The device prefix is stripped, and a plain name only gets the suffix.
            Assert.Equal("PhysicalDrive0_results.txt", fileClass.generateFileName("\\\\.\\PhysicalDrive0"));
            Assert.Equal("image_results.txt", fileClass.generateFileName("image"));
        }

        [Fact]
        public void LineCountAndFileCheckOnMissingEmptyAndFilledFiles()
        {
            using (FormHarness harness = new FormHarness())
            {
                FileClass fileClass = new FileClass();
                File.WriteAllText("empty.txt", "");
                File.WriteAllText("filled.txt", "100\n300\n450\n");

                Assert.False(fileClass.fileCheck("missing.txt"));
                Assert.False(fileClass.fileCheck("empty.txt"));
                Assert.True(fileClass.fileCheck("filled.txt"));
                // An empty file counts as one line, while a file ending in a newline is not
                // counted one line extra.
                Assert.Equal(1, fileClass.countNumberOfLines("empty.txt"));
                Assert.Equal(3, fileClass.countNumberOfLines("filled.txt"));
            }
        }

        [Fact]
        public void ScanningDurationIsShownInHoursAndMinutes()
        {
            Assert.Equal("16h:25m", new Util().estimateScanningDuration(2000000000));
        }

        [Fact]
        public void MD5IsTheLowerCaseHexDigestOfTheSector()
        {
            Assert.Equal("MD5 of the sector: bf619eac0cdf3f68d496ea9344137e8b", new Util().calculateMD5(new byte[512]));
        }

        [Fact]
        public void ReadSectorNearTheEndReturnsOnlyTheBytesThatAreThere()
        {
            using (FormHarness harness = new FormHarness())
            {
                byte[] image = harness.WriteDrive("PhysicalDrive0", 600);
                // Asking for 5242880 bytes from sector 597 of a 600-sector drive yields only the
                // last three sectors, 1536 bytes.
                byte[] read = new ReadDrive().readSector("\\\\.\\PhysicalDrive0", 597, 5242880, 5242880);
                Assert.Equal(image.Skip(597 * 512).ToArray(), read);
            }
        }

        [Fact]
        public void AStreamThatIsNoImageGivesABlankPicture()
        {
            Exporter exporter = new Exporter();
            // The same filler as WriteDrive, with no image header.
            MemoryStream noise = new MemoryStream(Enumerable.Range(0, 4096).Select(i => (byte)(i % 251)).ToArray());

            Assert.False(exporter.isThatImage(noise));
            // An unreadable stream does not make this call fail; it gives a 1 by 1 bitmap.
            Assert.Equal(new Size(1, 1), exporter.getImageFromMemoryStream(noise).Size);
        }

        [Fact]
        public void ExifInfoListsEachTagAndIsEmptyWithoutMetadata()
        {
            ExifReader reader = new ExifReader();
            // As the program reads it: a 5 MiB window starting with the picture
            MemoryStream window = new MemoryStream(new byte[5242880]);
            byte[] jpeg = FormHarness.JpegWithExif();
            window.Write(jpeg, 0, jpeg.Length);

            string info = reader.getExifInfo(new Bitmap(window));
            // Each tag is listed as its id in four lower-case hex digits, then a colon, the value
            // and a CRLF.
            Assert.Contains("0x010f: TestMake\r\n", info);
            Assert.Contains("0x0132: 2026:12:14 10:00:00\r\n", info);
            // A bitmap without properties gives an empty string.
            Assert.Equal("", reader.getExifInfo(new Bitmap(1, 1)));
        }
    }
}
