/*
 * Reuses Win7Converter's ei.cfg reading and writing for Windows 8 media, replacing only the
 * edition list and the mode; a folder is valid when sources\vista and sources\xp are both
 * directories.
 */
using System;
using CommonUtils;

namespace Converter {
    public class Win8Converter:Win7Converter {
        public Win8Converter() {
            winVersions = new string[] { "Core", "Professional", "Enterprise", "VersionSelector" };
            mode = OS.WIN_8;
        }
        public override bool is_Valid(string dirpath) {
            if (Utilities.GetType(dirpath + @"\sources\vista") == TYPE.DIRECTORY && Utilities.GetType(dirpath + @"\sources\xp") == TYPE.DIRECTORY) {
                return true;
            }
            return false;
        }
    }
}
