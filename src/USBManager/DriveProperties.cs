/*
 * Holds four strings describing one drive (letter, unique ID, label and file system), each behind
 * a get/set property; as a struct it is copied by value.
 */
using System.Management;
using System.Security.Permissions;

namespace USBManager {
    public struct DriveProperties {
        string drv_letter;
        string drv_UniqId;
        string drv_label;
        string drv_fs;
        public string Fs { get { return drv_fs; } set { drv_fs = value; } }
        public string Letter { get { return drv_letter; } set { drv_letter = value; } }
        public string ID { get { return drv_UniqId; } set { drv_UniqId = value; } }
        public string Label { get { return drv_label; } set { drv_label = value; } }
    }
}
