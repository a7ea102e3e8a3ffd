/*
 * Scans a drive for a byte pattern, given as hex text, at the start of each 512-byte sector. The
 * sector number of each hit goes on its own line of a file named by FileClass.generateFileName,
 * and progress goes to the console and the log. There are two modes. One reads the drive one
 * sector at a time. The other reads blocks of scanningBlockSize bytes and slices each block into
 * sectors, then reads the tail that does not fill a whole block one sector at a time, starting at
 * the sector given by calculateLeftoverBlockAddress.
 */
using System;

namespace SectorViewer
{
    public class PatternScanner
    {
      
        /// <summary>
        /// Gives the first sector after the last full block. For driveSize 1,000,000 and a block of
        /// 65536: 15 full blocks, bytesLeft 16960, and 1953 - 33 = 1920, which is 15 × 65536 / 512.
        /// This matches only when the block size is a multiple of 512.
        /// </summary>
        public long calculateLeftoverBlockAddress(long driveSize, long scanningBlockSize)
        {
            long numberOfFullBlocks = driveSize / scanningBlockSize;
            Exporter.setText(string.Format("\nNumber of {0} kB blocks on drive: {1}", scanningBlockSize / 1024, numberOfFullBlocks));
            long bytesLeft = driveSize % scanningBlockSize;
            Console.WriteLine("Bytes left: {0}", bytesLeft);
            long leftOverAddress = driveSize / 512 - bytesLeft / 512;
            Console.WriteLine("leftOverAddress: {0}", leftOverAddress);
            return leftOverAddress;
        }

        public void scanSignatures(string driveName, long driveSize, uint sectorSize, string patternString, long scanningBlockSize, bool scanSectorBySector)
        {
            ReadDrive readDrive = new ReadDrive();
            FileClass fileClass = new FileClass();

            long numberOfFullBlocks = driveSize / scanningBlockSize;
            long bytesLeft = driveSize % scanningBlockSize;

            long leftOverAddress = calculateLeftoverBlockAddress(driveSize, scanningBlockSize);

            uint scanningBlockSizeInBytes = Convert.ToUInt32(scanningBlockSize);

            int patternsFound = 0;

            // Each two hex characters become one byte, so "0A1B" gives {0x0A, 0x1B}. An odd last
            // character is dropped because Length / 2 rounds down, and non-hex text makes
            // byte.Parse throw FormatException.
            byte[] pattern = new byte[patternString.Length / 2];
            for (int i = 0; i < pattern.Length; i++)
                pattern[i] = byte.Parse(patternString.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);

            string fileName = fileClass.generateFileName(driveName);

            fileClass.addToLogFile(string.Format("Search for pattern: {0}", patternString));
            fileClass.addToLogFile(string.Format("Starts {0} scanning", driveName));
            fileClass.addToLogFile(string.Format("Drive size: {0} sectors", driveSize / 512));
            fileClass.addToLogFile(string.Format("Scanning block size {0} kb", Convert.ToDouble(scanningBlockSize) / 1024));

            fileClass.createFile(fileName, "");

            if (scanSectorBySector)
            {
                // Covers driveSize / 512 sectors. Each readSector call opens and closes the drive,
                // and a sector that fails to read (null) counts as no hit.
                for (long i = 0; i < driveSize / 512; i++)
                {
                    byte[] sector = readDrive.readSector(driveName, i, sectorSize, 512);
                    if (sector != null && comparePatterns(sector, pattern))
                    {
                        Console.WriteLine("\nPattern from sector {0}", i);
                        fileClass.addToLogFile(string.Format("Found pattern from sector: {0}", i));
                        fileClass.appendToFile(fileName, Convert.ToString(i));
                        patternsFound++;
                    }
                    if (i % 1000 == 0)
                        Console.Write(".");
                }
            }
            else
            {
                long sectorsScanned = 0;
                for (long i = 0; i < numberOfFullBlocks; i++)
                {
                    
                    // Block i starts at sector i × block / 512, so with 65536-byte blocks block 3
                    // starts at sector 384.
                    long absoluteSectorAddress = i * scanningBlockSize / 512;
                    byte[] chunk = readDrive.readSector(driveName, absoluteSectorAddress, scanningBlockSizeInBytes, scanningBlockSizeInBytes);
                    // A block that does not read has no hit
                    if (chunk == null)
                        continue;

                    //reading sector by sector
                    
                    long sectorLocalAddress = 0;

                    // Slices the block into 512-byte sectors; sectorLocalAddress advances 512 per
                    // step, so it always equals j × 512, and absoluteSectorAddress + j is the
                    // drive sector number.
                    for (uint j = 0; j < scanningBlockSizeInBytes / 512; j++)
                    {
                        byte[] sector = new byte[512];
                        Array.Copy(chunk, sectorLocalAddress, sector, 0, 512);
                        if (comparePatterns(sector,pattern))
                        {
                            Console.WriteLine("\nPattern from sector {0}", absoluteSectorAddress + j);
                            fileClass.appendToFile(fileName, Convert.ToString(absoluteSectorAddress + j));
                            patternsFound++;
                        }
                        sectorLocalAddress += 512;
                        sectorsScanned++;
                    }
                    // sectorsScanned is checked once per block and grows by whole blocks, so with
                    // 128 sectors per block a dot appears every 125 blocks (16000 sectors).
                    if (sectorsScanned % 1000 == 0)
                        Console.Write(".");
                   
                }
             
                // Reads the bytesLeft / 512 whole sectors after the last full block; a final piece
                // shorter than 512 bytes is not scanned.
                for (long i = 0; i < bytesLeft / 512; i++)
                {
                    long readAddress = i + leftOverAddress;
                    Console.WriteLine("Reading sector {0}", readAddress);
                    byte [] sector = readDrive.readSector(driveName, readAddress, sectorSize, 512);
                    if (sector != null && comparePatterns(sector,pattern))
                    {
                        Console.WriteLine("\nPattern from sector: {0}", readAddress);
                        fileClass.addToLogFile(string.Format("Found pattern from sector: {0}", readAddress));
                        fileClass.appendToFile(fileName, Convert.ToString(readAddress));
                        patternsFound++;
                    }

                    if (i % 1000 == 0)
                        Console.Write(".");
                }

            }
            Console.WriteLine("{0} scanning finished. Patterns found {1}", driveName, patternsFound);
        }

        /// <summary>
        /// Matches only at offset 0 of the buffer. It stops at the first differing byte and returns
        /// true only if every pattern byte matched. An empty pattern returns false because the loop
        /// never runs, and a pattern longer than the buffer throws IndexOutOfRangeException once
        /// the compared bytes run past its end.
        /// </summary>
        public bool comparePatterns(byte[] sectorBuffer,byte [] pattern)
        {
            bool comparisonStatus = false;

            for (int j = 0; j < pattern.Length; j++)
            {
                comparisonStatus = false;
                if (sectorBuffer[j] == pattern[j])
                    comparisonStatus = true;
                else
                {
                    comparisonStatus = false;
                    break;
                }                 
        }
            return comparisonStatus;
    }
    }
}
