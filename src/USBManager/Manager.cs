/*
 * Turns a removable USB drive into a bootable Windows installer from an extracted DVD folder. The
 * first Manager built in a process loads a static list of ready removable drives of at least 3 GB
 * and asks diskpart for each one's volume number; each instance then holds an index into that list
 * and a source path. CreateUSB runs three steps in a fixed order: a diskpart script wipes,
 * partitions and NTFS-formats the drive, the source tree is copied onto it, and bootsect.exe from
 * the source writes boot code. Status tracks the running step and goes back to IDLE only when all
 * three finish.
 */
using CU = CommonUtils.Utilities;
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace USBManager{
	/// <summary>
	/// The step that CreateUSB is at; IDLE when no USB job runs.
	/// </summary>
	public enum STATE { IDLE, CREATE_USB, PREPARE_DRIVE, COPYTO_USB, WRITE_BOOTINFO };
	class Manager
	{
		/// <summary>
		/// Shared by all instances: once true, later constructors reuse drives_list rather than
		/// scanning again.
		/// </summary>
		private static bool drives_loaded = false;
		private uint selected_drive; // Selected USB drive index, out of possible drives 
		private string source; // Source directory
		private static DriveProperties[] drives_list; // Properties of all eligible drives

		public STATE Status { get; set; }

		/// <summary>
		/// Loads the list on first use; the second check is needed because LoadDrivesUSB returns
		/// without setting the flag when no drive qualifies.
		/// </summary>
		public Manager()
		{
			if (!drives_loaded)
				LoadDrivesUSB ();
			if (!drives_loaded)
				throw new Exception ("No eligible USB drives found");

			this.selected_drive = 0;
			this.source = null;
		}
		/// <summary>
		/// Picks the first drive whose letter starts with the upper-cased first character of
		/// driveletter, so "e" and "e:\" both match "E:\".
		/// </summary>
		public Manager(string driveletter, string source) : this()
		{
			int i = 0;
			this.source = source;
			foreach (DriveProperties j in drives_list) {
				if (j.Letter.StartsWith (driveletter [0].ToString ().ToUpper ())) {
					this.selected_drive = (uint)i;
					break;
				}

				i++;
			}
			// i reaches the list length only if the loop ended without a break, that is, when no
			// drive matched.
			if (i == drives_list.Length)
				throw new Exception ("Error: Invalid USB drive specified");
		}

		/// <summary>
		/// Selects by position in the array GetDrives returns; i must lie between 0 and length - 1.
		/// </summary>
		public Manager(int i) : this()
		{
			if (i >= 0 && i < drives_list.Length)
				this.selected_drive = (uint)i;
			else
				throw new Exception ("Error: Invalid USB drive specified");
		}

		// Returns list of all the drives on the system (incl. fixed & removable) 
		private string GetSysDrives()
		{
			// The script from a previous run is marked hidden, and File.WriteAllText throws on an
			// existing hidden file, so the old script is deleted before the new one is written.
			CU.DeleteFile (Environment.CurrentDirectory + "\\script.txt");
			File.WriteAllText (Environment.CurrentDirectory + "\\script.txt", "list volume\n");
			File.SetAttributes (Environment.CurrentDirectory + "\\script.txt", FileAttributes.Hidden);

			Process p = new Process ();
			p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			p.StartInfo.CreateNoWindow = true;
			p.StartInfo.UseShellExecute = false;
			p.StartInfo.RedirectStandardOutput = true;
			p.StartInfo.Verb = "runas";
			p.StartInfo.FileName = "diskpart.exe";
			// The relative script name resolves because diskpart inherits this process's current
			// directory, where the script was written.
			p.StartInfo.Arguments = "/s script.txt";
			p.Start ();
			// Read before waiting, so a long listing can't fill the pipe and block diskpart.
			string output = p.StandardOutput.ReadToEnd ();
			p.WaitForExit ();
			p.Close ();

			// Returns diskpart's whole "list volume" text for LoadDrivesUSB to parse.
			return output;
		}

		// Loads and creates a list of removable USB drive on the computer
		public bool LoadDrivesUSB()
		{
			long free = 0;
			long total = 0;
			int disks = 0;

			// The first pass only counts matching drives so the array can be sized; sizes are in
			// MiB, so 3072 is 3 GiB, and a drive qualifies on either free or total space.
			foreach (DriveInfo d in DriveInfo.GetDrives ()) {
				if (d.DriveType == DriveType.Removable && d.IsReady == true) {
					free = d.TotalFreeSpace / 1024 / 1024;
					total = d.TotalSize / 1024 / 1024;

					if (free >= 3072 || total >= 3072)
						disks++;
				}
			}

			if (disks < 1)
				return false;

			drives_list = new DriveProperties[disks];
			disks = 0;
			foreach (DriveInfo d in DriveInfo.GetDrives ()) {
				if (d.DriveType == DriveType.Removable && d.IsReady == true) {
					free = d.TotalFreeSpace / 1024 / 1024;
					total = d.TotalSize / 1024 / 1024;

					if (free >= 3072 || total >= 3072) {
						drives_list [disks].Letter = d.Name;
						drives_list [disks].Label = d.VolumeLabel;
						drives_list [disks].Fs = d.DriveFormat;

						++disks;
					}
				}
			}

			string list_sys = GetSysDrives ();
			disks = 0;
			// A token that is a drive's letter, after a volume number, takes that number as the
			// drive's diskpart volume number. For example, "Volume 3 E" gives ID "3".
			string[] splitted = list_sys.Split (new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < splitted.Length; i++) {
				for (int j = 0; j < drives_list.Length; j++) {
					// i > 0 guards the i - 1 lookup; a drive whose letter never follows a number
					// gets no ID from this loop.
					if (i > 0 && splitted [i] == drives_list [j].Letter [0].ToString () && int.TryParse (splitted [i - 1], out _)) {
						drives_list [j].ID = splitted [i - 1];
					}
				}
			}

			// Set only after the list and IDs are filled, so a scan that throws is tried again by
			// the next constructor.
			drives_loaded = true;

			return true;
		}

		public DriveProperties[] GetDrives()
		{
			return drives_list;
		}
		
		/// <summary>
		/// Builds a diskpart script for the selected volume: for ID "3" and letter "E:\" it selects
		/// volume 3, cleans it, creates one primary partition, assigns letter E, marks it active
		/// and quick-formats it as NTFS labelled 7C-USB; clean erases the disk, so the selected
		/// drive must be the right one.
		/// </summary>
		private void PrepareDriveUSB()
		{
			string filename = Environment.CurrentDirectory + "\\script.txt";

			Status = STATE.CREATE_USB;

			//Delete script.txt
			CU.DeleteFile(filename);
			
			File.WriteAllText(filename, "select volume " + SelectedDrive.ID +"\n");
			File.AppendAllText(filename, "clean\n");
			File.AppendAllText(filename, "create partition primary\n");
			// TrimEnd strips the trailing ':' and '\' so "E:\" becomes "E", the form that assign
			// letter= takes.
			File.AppendAllText(filename, "assign letter=" + SelectedDrive.Letter.TrimEnd(new char[] {':','\\'}) + "\n");
			File.AppendAllText(filename, "active\n");
			File.AppendAllText(filename, "format fs=ntfs label=7C-USB quick\n");
			File.SetAttributes(filename, FileAttributes.Hidden);
			
			Process p = new Process();
			p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			p.StartInfo.CreateNoWindow = true;
			p.StartInfo.UseShellExecute = false;
			p.StartInfo.RedirectStandardOutput = true;
			p.StartInfo.Verb = "runas";
			p.StartInfo.FileName = "diskpart.exe";
			p.StartInfo.Arguments = "/s script.txt";
			
			Status = STATE.PREPARE_DRIVE;
			
			p.Start();
			// Read so that diskpart's progress output can't fill the pipe and block it.
			p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			
			while(!p.HasExited)
				Thread.Sleep(1000);
			p.Close();
			
			CU.DeleteFile(filename);
		}
		
		/// <summary>
		/// CopyDirectory merges the source into the drive root, replacing any file or folder with
		/// the same name.
		/// </summary>
		private void CopyToUSB()
		{
			Status = STATE.COPYTO_USB;

			//Copy extracted DVD contents to USB
			CU.CopyDirectory(SelectedSource, SelectedDrive.Letter);
		}
		
		private void MakeBootableUSB()
		{
			string bootsect_path = SelectedSource +"\\boot\\bootsect.exe";
			
			Process p = new Process();
			p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			p.StartInfo.CreateNoWindow = true;
			p.StartInfo.UseShellExecute = false;
			p.StartInfo.RedirectStandardOutput = true;
			p.StartInfo.Verb = "runas";
			p.StartInfo.FileName = bootsect_path;
			// Only the backslash is trimmed, so "E:\" is passed as "E:"; /nt60 writes
			// bootmgr-compatible boot code and /mbr also updates the master boot record.
			p.StartInfo.Arguments = "/nt60 " + SelectedDrive.Letter.TrimEnd(new char[] {'\\'}) + " /mbr";
			
			Status = STATE.WRITE_BOOTINFO;

			p.Start();
			p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			p.Close();
		}

		/// <summary>
		/// Needs a non-blank source that holds boot\bootsect.exe; if a step throws, Status stays at
		/// that step instead of IDLE.
		/// </summary>
		public void CreateUSB()
		{
			string bootsect_path = SelectedSource +"\\boot\\bootsect.exe";

			if (string.IsNullOrWhiteSpace (source) || CU.GetType (bootsect_path) == CommonUtils.TYPE.NEXIST)
				throw new Exception ("Invalid source specified");

			Status = STATE.CREATE_USB;

			PrepareDriveUSB ();
			CopyToUSB ();
			MakeBootableUSB ();

			Status = STATE.IDLE;
		}

		public string SelectedSource {
			get { return source; }
			set { this.source = value; }
		}

		/// <summary>
		/// Reads the static list, so every Manager sees the same drive entries; only the index
		/// belongs to the instance.
		/// </summary>
		public DriveProperties SelectedDrive {
			get { return drives_list [selected_drive]; }
		}
		
		// DEBUG
		public static void Main(string[] args)
		{
			// Debug run: takes the first eligible drive and a win8 folder under the current
			// directory, and CreateUSB then wipes that drive.
			Manager m = new Manager (0);
			Console.WriteLine (m.SelectedDrive.Letter);
			Console.WriteLine (m.SelectedDrive.Label);
			Console.WriteLine (m.SelectedDrive.ID);
			Console.WriteLine (m.SelectedDrive.Fs);
			Console.WriteLine (m.SelectedSource);
			m.SelectedSource = Environment.CurrentDirectory + "\\win8";
			Console.WriteLine (m.SelectedSource);

			m.CreateUSB ();

			Console.Write("\nPress any key to continue . . . ");
			Console.ReadKey(true);
		}
	}
}
