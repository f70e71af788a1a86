/*
 * Reads and rewrites sources\ei.cfg under a setup folder to pick which Windows edition setup
 * offers. Edition numbers are indexes into winVersions, whose last entry, VersionSelector, means
 * no fixed edition. is_Valid gates both GetCurrentVersion and ConvertTo. ConvertTo calls is_Same,
 * which calls GetCurrentVersion, so the current file is read before any write. Win8Converter
 * reuses this logic by replacing the array, the mode and is_Valid.
 */
using System;
using System.IO;
using System.Linq;
using CommonUtils;

namespace Converter {
    public class Win7Converter {
        /// <summary>
        /// Order defines the edition numbers, and the code takes the last index as VersionSelector,
        /// so any replacement array must end with it.
        /// </summary>
        protected string[] winVersions;
        protected OS mode;
        /// <summary>
        /// True only while ConvertTo is writing ei.cfg.
        /// </summary>
        protected bool Converting;
        public string[] WinVersions { get { return winVersions; } }
        public OS Mode{ get { return mode; }}
        public bool isConverting{ get { return Converting; } }
        public Win7Converter() {
            winVersions = new string[] {"Starter","HomeBasic","HomePremium","Professional","Ultimate", "VersionSelector"};
            mode = OS.WIN_7;
        }
        /// <summary>
        /// Valid only when sources\cversion.ini is reported as a file.
        /// </summary>
        public virtual bool is_Valid(string dirpath) {
            //cversion.ini
            if (Utilities.GetType(dirpath+@"\sources\cversion.ini") == TYPE.FILE) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the edition index and prints its name, or -1 with no valid folder or an
        /// unmatched EditionID section. A missing ei.cfg counts as VersionSelector.
        /// </summary>
        public int GetCurrentVersion(string dirpath) {
            if (is_Valid(dirpath)) {
                if (Utilities.GetType(dirpath + @"\sources\ei.cfg") != TYPE.NEXIST) {
                    string h = File.ReadAllText(dirpath + @"\sources\ei.cfg");
                    // Stops before VersionSelector. The first name in list order found anywhere in
                    // the text wins, and -1 means an EditionID section whose name didn't match.
                    for (int i = 0; i < winVersions.Length-1; ++i) {
                        if (h.Contains(winVersions[i])) {
                            System.Console.WriteLine("{0} Provided.",winVersions[i]);
                            return i;
                        }
                    }
                    // Without an EditionID section, as VersionSelector writes it, setup offers
                    // every edition.
                    if (!h.Contains("[EditionID]")) {
                        System.Console.WriteLine("{0} Provided.", winVersions[winVersions.Length-1]);
                        return winVersions.Length - 1;
                    }
                    return -1;
                }
                else {
                    System.Console.WriteLine("{0} Provided.", winVersions[winVersions.Length-1]);
                    return winVersions.Length - 1;
                }

            }
            else {
                System.Console.WriteLine("No Valid Windows OS Provided.");
                return -1;
            }
        }
        /// <summary>
        /// Returns number whenever the folder is valid, even when nothing was written because the
        /// target matched or was out of range, and -1 otherwise.
        /// </summary>
        public int ConvertTo(string dirpath,uint number) {
            if (is_Valid(dirpath)) {
                if (number>=0 && number<winVersions.Length-1 && !is_Same(dirpath,number)) {
                    //ei.cfg
                    Converting = true;
                    // For number 3 the file becomes
                    // "[EditionID]\nProfessional\n[Channel]\nRetail\n[VL]\n0".
                    File.WriteAllText(dirpath+@"\sources\ei.cfg", "[EditionID]\n");
                    File.AppendAllText(dirpath + @"\sources\ei.cfg", winVersions[number] + "\n");
                    File.AppendAllText(dirpath + @"\sources\ei.cfg", "[Channel]\nRetail\n[VL]\n0");
                    Converting = false;
                    Console.WriteLine("Converted to {0}", winVersions[number]);
                } else if (number == winVersions.Length-1 && !is_Same(dirpath,number)) {
                    Converting = true;
                    // No EditionID section is written, so GetCurrentVersion later reads this back
                    // as VersionSelector.
                    File.WriteAllText(dirpath + @"\sources\ei.cfg","[Channel]\nRetail\n[VL]\n0");
                    Converting = false;
                    Console.WriteLine("Converted to {0}", winVersions[number]);
                }
                return (int)number;
            }
            return -1;
        }
        /// <summary>
        /// current is compared with a uint by widening both to long, so a -1 result never matches
        /// any target.
        /// </summary>
        public bool is_Same(string dirpath,uint number) {
            int current = GetCurrentVersion(dirpath);
            if (current == number) {
                System.Console.WriteLine("Current version: {0} Target version: {1}",winVersions[current],winVersions[number]);
                return true;
            }
            return false;
        }
    }
}
