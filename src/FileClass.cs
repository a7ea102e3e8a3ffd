/*
 * Small text-file helpers: they create, append to, and count lines in files, build a results file
 * name from a drive name, and check that a results file exists and is not empty. addToLogFile
 * builds on appendToFile to keep a timestamped log.
 */
namespace SectorViewer
{
    using System;
    using System.IO;

    public class FileClass
    {
        public void createFile(string fileName, string writeText)
        {
            // CreateText replaces any existing file with the new text.
            StreamWriter fileStreamWriter = File.CreateText(fileName);
            fileStreamWriter.Write(writeText);
            fileStreamWriter.Close();
        }

        public void appendToFile(string fileName, string appendedText)
        {
            // AppendText creates the file if it is missing, and WriteLine ends each entry with a
            // newline.
            StreamWriter fileStreamWriter = File.AppendText(fileName);
            fileStreamWriter.WriteLine(appendedText);
            fileStreamWriter.Close();
        }

        public int countNumberOfLines(string fileName)
        {
            StreamReader fileStreamReader;
            string s;
            int numberOfLines = 0;

            fileStreamReader = File.OpenText(fileName);

            s = fileStreamReader.ReadLine();
            while (s != null)
            {
                numberOfLines++;
                s = fileStreamReader.ReadLine();
            }

            //lines is zero if the file is empty - we have to add fictional line for reading from .txt later
            if (numberOfLines < 1) { numberOfLines++; }

            fileStreamReader.Close();
            return numberOfLines;
        }

        public string generateFileName(string driveName)
        {
            string fileName = string.Format("{0}_results.txt", driveName);
            int lastIndex = fileName.LastIndexOf("\\");       
            // Keeps only the text after the last backslash, e.g. "a\b" gives "b_results.txt"; with
            // no backslash lastIndex is -1 and the whole name is kept.
            fileName = fileName.Substring((lastIndex + 1), (fileName.Length - lastIndex - 1));

            return fileName;
        }

        public bool fileCheck(string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            bool fileExists = File.Exists(fileName);
            // The && short-circuits, so Length is never read for a missing file, which would
            // throw.
            if (fileExists && fileInfo.Length > 0)
            {
                Console.WriteLine("Proper file exists: {0}", fileName);
                return true;
            }
            else
                return false;
        }

        public void addToLogFile(string activity)
        {
            // DateTime.Now is formatted with the current culture, so the timestamp layout depends
            // on machine settings.
            string logEntry = string.Format("{0} - {1}",DateTime.Now, activity);
            appendToFile("log.txt", logEntry);
        }
    }
}
