/*
 * Reads a text configuration into a list of Profile objects, each holding three parallel lists of
 * signature, extension and description strings. Select walks the file line by line: a line
 * starting with "$" opens a profile named by the rest of that line. Each later line that is not
 * empty and does not start with "#" is split on commas into the three fields, until the next "$"
 * line or the end of the file. Lines before the first "$" line are ignored. printArray runs Select
 * and writes every profile and its entries to the console.
 */
using System;
using System.IO;
using System.Collections;

namespace SectorViewer
{
    public class LoadConfFile
    {
        /// <summary>
        /// Entry j is spread over index j of all three lists, so the lists must stay the same
        /// length.
        /// </summary>
        public class Profile
        {

            public string name;

            public ArrayList fileSignatures;

            public ArrayList fileExtensions;

            public ArrayList fileDescriptions;

            public Profile()
            {
                fileSignatures = new ArrayList();
                fileExtensions = new ArrayList();
                fileDescriptions = new ArrayList();

            }
            /// <summary>
            /// Adds to all three lists together so one index keeps naming one entry; printArray
            /// counts only fileSignatures and indexes the other two lists with the same j.
            /// </summary>
            public void addSignature(string fileSignature, string fileExtension, string fileDescription)
            {
                fileSignatures.Add(fileSignature);
                fileExtensions.Add(fileExtension);
                fileDescriptions.Add(fileDescription);
            }
        }

        public class ReadIniFile
        {

            public static ArrayList Select(string fileName)
            {
                StreamReader sr = File.OpenText(fileName);
                ArrayList aList = new ArrayList();
                string fileSignature, fileExtension, fileDescription;

                string line;
                // The outer loop only acts on "$" lines. When a profile body ends on a "$" line,
                // the inner loop starts the next profile from that line without reading another
                // one.
                while ((line = sr.ReadLine()) != null)
                {
                    // Empty lines are skipped, outside and inside a profile.
                    if (line.StartsWith("$"))
                    {
                        while (line.StartsWith("$"))
                        {
                            {
                                Profile prof = new Profile();
                                // Strips the leading "$", so "$Images" gives the name "Images".
                                prof.name = line.Remove(0, 1);
                                line = sr.ReadLine();
                                while (line != null && !line.StartsWith("$"))
                                {

                                    if (line.Length > 0 && !line.StartsWith("#"))
                                    {
                                        // Fields are not trimmed. A line with fewer than two
                                        // commas throws IndexOutOfRangeException at
                                        // profileValues[1] or [2], and fields past the third are
                                        // ignored.
                                        string[] profileValues = line.Split(',');
                                        fileSignature = profileValues[0];
                                        fileExtension = profileValues[1];
                                        fileDescription = profileValues[2];

                                        prof.addSignature(fileSignature, fileExtension,fileDescription);
                                    }

                                    line = sr.ReadLine();

                                    if (line == null)
                                        break;


                                }
                                // A profile is added even if no entry lines followed its "$" line.
                                aList.Add(prof);
                            }
                            if (line == null)
                                break;

                        }
                        if (line == null)
                            break;
                    }
                }
                sr.Close();

                return aList;
            }

            public static void printArray(string fileName)
            {
                ArrayList aList = Select(fileName);

                for (int i = 0; i < aList.Count; i++)
                {
                    Profile pro = (Profile)aList[i];
                    Console.WriteLine("\nProfile {0}", pro.name);
                    for (int j = 0; j < pro.fileSignatures.Count; j++)
                    {
                        // The three fields are written with no separator between them.
                        Console.Write("{0}", pro.fileSignatures[j]);
                        Console.Write("{0}", pro.fileExtensions[j]);
                        Console.WriteLine("{0}", pro.fileDescriptions[j]);
                    }
                }
            
        }
        }
    }
}
