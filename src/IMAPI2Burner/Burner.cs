/*
 * Drives an IMAPI2 optical recorder from command-line arguments. LoadDrives fills a static
 * recorder table first. The constructor then resolves the drive, eject flag, file system and burn
 * source from the arguments, and on failure throws ArgumentException with an ErrorCode, sometimes
 * with BurnSource and DataType, in Data for PrintError to format. After construction, MakeIso
 * turns a folder source into an image file, ExtractIso unpacks an ISO source through 7z.exe, and
 * CopyFromDrive copies a disc source. isReadyForSeven checks the inserted medium, and Burn writes
 * the image file named by arguments[4].
 */
using IMAPI2;
using IMAPI2.Interop;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

using CommonUtils;

namespace IMAPI2Burner
{
	/// <summary>
	/// What a burn source is: not set yet, an ISO image or a folder.
	/// </summary>
	public enum DATATYPE { BRNTYPE_UNDEF, BRNTYPE_ISO, BRNTYPE_FOLDER };
	/// <summary>
	/// Drive properties struct for storing selected drive's information
	/// </summary>
	public struct DriveProps
	{
		/// <summary>
		/// Volume path as LoadDrives reads it, such as E:\; GetDriveInfo and IsCDDrive match
		/// against it.
		/// </summary>
		private string drv_letter;
		/// <summary>
		/// Recorder identifier from the IDiscMaster2 enumeration, passed to InitializeDiscRecorder.
		/// </summary>
		private string drv_UniqId;
		private string drv_Name;
		public string Letter
		{
			get { return drv_letter; }
			set { drv_letter = value; }
		}
		public string UID
		{
			get { return drv_UniqId; }
			set { drv_UniqId = value; }
		}
		public string Name
		{
			get { return drv_Name; }
			set { drv_Name = value; }
		}
		/// <summary>
		/// A null Letter is how the Burner constructor recognises that GetDriveInfo found no
		/// recorder.
		/// </summary>
		public void Initialize()
		{
			drv_letter = null;
			drv_UniqId = null;
			drv_Name = null;
		}
	}
	/// <summary>
	/// For storing selected burn sources (Directory or File)
	/// </summary>
	public struct BurnTarget
	{
		private string target;
		private DATATYPE dtype;
		public DATATYPE Type
		{
			get { return dtype; }
			set { dtype = value; }
		}
		public string Target
		{
			get { return target; }
			set { target = value; }
		}
	}
	/// <summary>
	/// Struct to hold all BurnData values
	/// </summary>
	public struct BurnData
	{
		private DriveProps brn_drive;
		private BurnTarget brn_target;
		private FsiFileSystems fs;
		public DriveProps CurDrive
		{
			get { return brn_drive; }
			set { brn_drive = value; }
		}
		public BurnTarget CurTarget
		{
			get { return brn_target; }
			set { brn_target = value; }
		}
		public FsiFileSystems FileSystem
		{
			get { return fs; }
			set { fs = value; }
		}
		/// <summary>
		/// brn_drive is reset through the field, so the struct changes in place, while the target
		/// goes through the CurTarget property and is built in a local first, since changing fields
		/// of a property's returned struct copy would not reach this one.
		/// </summary>
		public void Initialize()
		{
			brn_drive.Initialize();
			BurnTarget tmp_target = new BurnTarget();
			tmp_target.Target = null;
			tmp_target.Type = DATATYPE.BRNTYPE_UNDEF;
			CurTarget = tmp_target;
			fs = FsiFileSystems.FsiFileSystemISO9660;
		}
	}
	/// <summary>
	/// Burner class
	/// </summary>
	public class Burner
	{
 
		/// <summary>
		/// Mode flags for SHCreateStreamOnFile; STGM_READ is zero, so STGM_SHARE_DENY_WRITE alone
		/// opens a file read-only while blocking other writers.
		/// </summary>
		private const uint STGM_SHARE_DENY_WRITE = 0x00000020;
		private const uint STGM_SHARE_DENY_NONE = 0x00000040;
		private const uint STGM_READ = 0x00000000;
		private const uint STGM_WRITE = 0x00000001;
		private const uint STGM_READWRITE = 0x00000002;
 
		/* Private Fields */
		private static DriveProps[] drv_props;
		/// <summary>
		/// Kept as given to the constructor; Burn reads the image file path from index 4.
		/// </summary>
		private string[] arguments;
		/// <summary>
		/// A struct field, so assignments such as burndata.CurDrive update it in place.
		/// </summary>
		private BurnData burndata;
		private bool isBuildingISO;
		private bool isBurning;
		private bool isCopying;
		private bool eject;

		/* Public Properties */
		/// <summary>
		/// Selected Drive for burning
		/// </summary>
		public DriveProps SelectedDrive
		{
			get { return burndata.CurDrive; }
		}
		/// <summary>
		/// Selected Source for burning 
		/// </summary>
		public BurnTarget SelectedTarget
		{
			get { return burndata.CurTarget; }
		}
		/// <summary>
		/// Selected file system for burning
		/// </summary>
		public FsiFileSystems SelectedFileSystem
		{
			get { return burndata.FileSystem; }
		}
		/// <summary>
		/// Is Processing ISO file(s)
		/// </summary>
		public bool IsBuildingISO
		{
			get { return isBuildingISO; }
			set { isBuildingISO = value; }
		}
		/// <summary>
		/// Is Processing Burning ?
		/// </summary>
		public bool IsBurning
		{
			get { return isBurning; }
			set { isBurning = value; }
		}
		/// <summary>
		/// Is Copying files from another drive ?
		/// </summary>
		public bool IsCopying
		{
			get { return isCopying; }
			set { isCopying = value; }
		}
		/// <summary>
		/// Eject the drive after operation ?
		/// </summary>
		public bool Eject
		{
			get { return eject; }
			set { eject = value; }
		}

		/* Constructors */
		/// <summary>
		/// Burner class constructor using program arguments
		/// </summary>
		/// <param name="args">Program Arguments</param>
		public Burner(string[] args)
		{
			arguments = args;
			Logo();
			// Fewer than seven entries fails with ErrorCode -1 before any drive lookup; the
			// constructor reads index 1 as the drive, 2 as the source, 3 as the eject flag and 6
			// as the file system.
			if (args.Length < 7)
			{
				ArgumentException argument = new ArgumentException("Invalid Arguments Number");
				argument.Data.Add("ErrorCode", -1);
				throw argument;
			}
			// Load Drives for use
			LoadDrives();
			// For storing the current Source directory or file type
			TYPE type;

			// With no matching recorder its Letter stays null.
			DriveProps driveInfo = GetDriveInfo(args[1]);

			// Only the exact, case-sensitive text eject:yes turns ejection on; anything else
			// leaves it off.
			if (args[3].CompareTo("eject:yes") == 0)
			{
				eject = true;
			}
			else
			{
				eject = false;
			}
			// Only 9660 and UDF are recognised; any other value leaves FileSystem at its default
			// and raises no error.
			if (args[6].CompareTo("9660") == 0)
			{
				burndata.FileSystem = FsiFileSystems.FsiFileSystemISO9660;
			}
			else if (args[6].CompareTo("UDF") == 0)
			{
				burndata.FileSystem = FsiFileSystems.FsiFileSystemUDF;
			}
			// Check for a corrupt drive, or drive dropped due to inapropriate write speed
			if (driveInfo.Letter == null)
			{
				ArgumentException argument = new ArgumentException("Invalid Drive specified");
				argument.Data.Add("ErrorCode", -2);
				throw argument;
			}
			else
			{
				burndata.CurDrive = driveInfo;
			}
			BurnTarget btarget = new BurnTarget();
			btarget.Target = args[2];
			// Get the file type
			type = CommonUtils.Utilities.GetType(args[2]);
			// Each branch below depends on the TYPE from CommonUtils.Utilities.GetType; NEXIST
			// skips straight to the -6 error at the end.
			if (type != TYPE.NEXIST)
			{
				// Check type from program argument #3 and find out if selected file is a .ISO file
				if (type == TYPE.FILE && args[2].ToUpper().EndsWith(".ISO"))
				{
					btarget.Type = DATATYPE.BRNTYPE_ISO;
				}
				else if (type == TYPE.NDEF && args[2].ToUpper().EndsWith(".ISO"))
				{
					ArgumentException argument = new ArgumentException("Invalid File Type specified");
					argument.Data.Add("ErrorCode", -3);
					argument.Data.Add("BurnSource", args[2]);
					argument.Data.Add("DataType", "ISO");
					throw argument;
				}
				else if (CommonUtils.Utilities.GetType(args[2]) == TYPE.DIRECTORY || IsCDDrive(args[2]))
				{
					btarget.Type = DATATYPE.BRNTYPE_FOLDER;
				}
				else if (type == TYPE.NDEF && !args[2].ToUpper().EndsWith(".ISO"))
				{
					ArgumentException argument = new ArgumentException("Invalid Directory specified");
					argument.Data.Add("ErrorCode", -4);
					argument.Data.Add("BurnSource", args[2]);
					argument.Data.Add("DataType", "Directory");
					throw argument;
				}
				burndata.CurTarget = btarget;
				// Only a non-blank path with ISO or FOLDER type returns normally; every other case
				// falls through to the -5 error.
				if (!string.IsNullOrWhiteSpace(btarget.Target))
				{
					if (btarget.Type == DATATYPE.BRNTYPE_ISO)
					{
						Console.WriteLine("Selected Drive: {0}", driveInfo.Name);
						Console.WriteLine("Selected File : {0}", args[2]);
						return;
					}
					else if (btarget.Type == DATATYPE.BRNTYPE_FOLDER)
					{
						Console.WriteLine("Selected Drive: {0}", driveInfo.Name);
						Console.WriteLine("Selected Directory : {0}", args[2]);
						return;
					}
				}
				ArgumentException argument2 = new ArgumentException("Invalid Source specified");
				argument2.Data.Add("ErrorCode", -5);
				argument2.Data.Add("BurnSource", args[2]);
				switch(btarget.Type)
				{
					case DATATYPE.BRNTYPE_ISO:
						argument2.Data.Add("DataType", "ISO");
						break;
					case DATATYPE.BRNTYPE_FOLDER:
						argument2.Data.Add("DataType", "Directory");
						break;
				}
				throw argument2;
			}
			// GetType reported NEXIST, meaning the source path was not found.
			ArgumentException argument1 = new ArgumentException(args[2] + " Does Not Exist");
			argument1.Data.Add("ErrorCode", -6);
			argument1.Data.Add("BurnSource", args[2]);
			throw argument1;
		}
		/// <summary>
		/// Environment.GetCommandLineArgs puts the program path at index 0, which is why the
		/// argument indices start at 1.
		/// </summary>
		public Burner()
			: this(Environment.GetCommandLineArgs())
		{
		}
		/// <summary>
		/// Selects a recorder by its position in the drive table, with no source set. i is
		/// unsigned, so only the upper bound can fail; an out-of-range index leaves burndata at its
		/// default and prints no selection.
		/// </summary>
		private Burner(uint i)
		{
			Logo();
			LoadDrives();
			// Check for a corrupt drive, or drive dropped due to inapropriate write speed
			if (i >= 0 && i < drv_props.Length)
			{
				burndata.CurDrive = drv_props[i];
				BurnTarget tmpBurnTarget = new BurnTarget();
				tmpBurnTarget.Target = null;
				tmpBurnTarget.Type = DATATYPE.BRNTYPE_UNDEF;
				burndata.CurTarget = tmpBurnTarget;
				eject = true;
				Console.WriteLine("Selected Drive: {0}", SelectedDrive.Name);
				Console.WriteLine("Nothing Selected");
			}
			return;
		}
		/// <summary>
		/// Prints a banner with the current process name and returns that name.
		/// </summary>
		private static string Logo()
		{
			string procName = Process.GetCurrentProcess().ProcessName;
			Console.WriteLine();
			Console.WriteLine("{0}, IMAPI2 Based by Veldalix", procName);
			Console.WriteLine();
			return procName;
		}
		public string[] GetArgs()
		{
			return arguments;
		}
		/// <summary>
		/// Rebuilds the static table shared by all instances and static callers. If IMAPI2 reports
		/// an unsupported environment, the table is empty. A recorder without a mount point is left
		/// out.
		/// </summary>
		public static void LoadDrives()
		{
			// i counts only recorders that have a mount point, so entries are packed at the front;
			// three recorders with the second unmounted fill indexes 0 and 1, and the resize trims
			// the array to two.
			int i = 0;
			var dm2 = new MsftDiscMaster2Class() as IDiscMaster2;
			if (!dm2.IsSupportedEnvironment) { drv_props = new DriveProps[0]; return; }
			drv_props = new DriveProps[dm2.Count];
			foreach (string path in dm2)
			{
				var dr2 = new MsftDiscRecorder2Class() as IDiscRecorder2;
				dr2.InitializeDiscRecorder(path);
				if (dr2.VolumePathNames.Length == 0) { continue; }
				drv_props[i].UID = path;
				drv_props[i].Letter = dr2.VolumePathNames[0].ToString();
				// A recorder at E:\ gets the vendor ID followed by (E:).
				drv_props[i].Name = dr2.VendorId + " (" + (drv_props[i].Letter).Substring(0, 2) + ")";
				i++;
			}
			Array.Resize(ref drv_props, i);
		}

		/// <summary>
		/// Builds X:\ from the argument's first character, uppercased, and compares it with each
		/// Letter, so both e and e:\folder become E:\. The last match wins, and with no match the
		/// returned Letter stays null. An empty argument makes Substring throw before the loop, and
		/// drv_props must already be loaded.
		/// </summary>
		private DriveProps GetDriveInfo(string drive)
		{
			DriveProps driveInfo = new DriveProps();
			driveInfo.Initialize();
			string tempLetter = drive.Substring(0, 1);
			tempLetter += ":\\";
			foreach (DriveProps di in drv_props)
			{
				try
				{
					if (di.Letter.CompareTo(tempLetter.ToUpper()) == 0)
					{
						driveInfo = di;
					}
				}
				catch (ArgumentOutOfRangeException)
				{
					Console.WriteLine("Invalid Drive specified");
					Environment.Exit(-2);
				}
			}
			return driveInfo;
		}
		/// <summary>
		/// Rebuilds the shared table on every call and returns that static array, so a later
		/// LoadDrives replaces it for all callers.
		/// </summary>
		public static DriveProps[] GetDrivesList()
		{
			LoadDrives();
			return drv_props;
		}
		/// <summary>
		/// The eject parameter decides ejection, not the Eject property. The drive is looked up
		/// again from the selected letter to get its UID; if none is found, the recorder is left
		/// uninitialised.
		/// </summary>
		public void Burn(bool eject)
		{
			IsBurning = true;
			IDiscRecorder2 dr = new MsftDiscRecorder2Class();
			DriveProps di = GetDriveInfo(SelectedDrive.Letter);
			if (!string.IsNullOrEmpty(di.UID))
			{
				dr.InitializeDiscRecorder(di.UID);
			}
			IDiscFormat2Data fd2 = new MsftDiscFormat2DataClass();
			fd2.Recorder = dr;
			fd2.ClientName = "7converter By Veldalix";
			object[] supportedspeeds = fd2.SupportedWriteSpeedDescriptors;
			// The descriptor index is Length / 2: four descriptors give index 2, three give index
			// 1. With none, -1 asks for the drive's maximum.
			int requestedspeed = supportedspeeds.Length > 0 ? ((IWriteSpeedDescriptor)supportedspeeds[supportedspeeds.Length / 2]).WriteSpeed : -1;
			// If the drive rejects the chosen speed, that value is printed and the maximum speed
			// is requested instead.
			try { fd2.SetWriteSpeed(requestedspeed, false); }
			catch
			{
				Console.WriteLine("Selected Speed :" + requestedspeed);
				// max write speed
				fd2.SetWriteSpeed(-1, true);
			}
			// Environment.Exit ends the process with -5 before the image stream is opened or
			// exclusive access is taken.
			if (!fd2.MediaHeuristicallyBlank)
			{
				Console.WriteLine("Disc in drive {0} is not blank", di.Letter);
				Environment.Exit(-5);
			}
			IStream fsi = null;
			// PreserveSig=false turns a failing HRESULT into an exception, so a missing image file
			// throws here before exclusive access is acquired.
			SHCreateStreamOnFile(arguments[4], STGM_SHARE_DENY_WRITE, out fsi);
			// Exclusive access is taken just before Write and released in the finally block
			// together with the image stream, whether or not Write throws.
			dr.AcquireExclusiveAccess(true, fd2.ClientName);
			try
			{
				fd2.Write(fsi);
				Thread.Sleep(100);
			}
			finally
			{
				dr.ReleaseExclusiveAccess();// release exclusive access, and the image
				Marshal.ReleaseComObject(fsi);
			}
			if (eject)
			{
				fd2.Recorder.EjectMedia();
			}
			IsBurning = false;
		}			
		[DllImport("shlwapi.dll", EntryPoint="SHCreateStreamOnFileW", ExactSpelling=true, CharSet=CharSet.Unicode, PreserveSig=false)]
		private static extern void SHCreateStreamOnFile(string fileName, uint mode, out IStream stream);
		/// <summary>
		/// UNKNOWN and any unlisted type give null. isReadyForSeven searches these labels for DVD
		/// or BD, so HD DVD labels count as DVD.
		/// </summary>
		private string GetMediaTypeString(IMAPI_MEDIA_PHYSICAL_TYPE mt)
		{
			switch (mt)
			{
				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_BDR:
					return "BD-R";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_BDROM:
					return "BD-ROM";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_BDRE:
					return "BD-RE";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDPLUSR:
					return "DVD+R";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDPLUSR_DUALLAYER:
					return "DVD+R DL";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDPLUSRW:
					return "DVD+R RW";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDPLUSRW_DUALLAYER:
					return "DVD+RW DL";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDDASHR:
					return "DVD-R";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDDASHR_DUALLAYER:
					return "DVD-R DL";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDDASHRW:
					return "DVD-R RW";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDRAM:
					return "DVD-RAM";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDROM:
					return "DVD-ROM";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_HDDVDR:
					return "HD DVD-R";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_HDDVDROM:
					return "HD DVD-ROM";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_HDDVDRAM:
					return "HD DVD-RAM";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_CDR:
					return "CD-R";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_CDROM:
					return "CD-ROM";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_CDRW:
					return "CD-RW";

				case IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_UNKNOWN:
				default:
					return null;
			}
		}
		/// <summary>
		/// Does nothing unless the source is a folder. Builds a file system image of the folder's
		/// contents, since AddTree with false leaves out the folder itself, optionally adds a boot
		/// image, and copies the result stream to isoName while IsBuildingISO is true.
		/// </summary>
		public void MakeIso(string isoName, string VolumeName, FsiFileSystems fstype, string bootFilepath)
		{
			if (burndata.CurTarget.Type == DATATYPE.BRNTYPE_FOLDER)
			{
				IStream bootStream = null;
				IsBuildingISO = true;
				IFileSystemImage fsi = new MsftFileSystemImageClass();
				fsi.ChooseImageDefaultsForMediaType(IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DISK);
				fsi.FileSystemsToCreate = fstype;
				fsi.VolumeName = VolumeName;
				fsi.Root.AddTree(burndata.CurTarget.Target, false);

				if (!string.IsNullOrWhiteSpace(bootFilepath))
				{
					// Configure Boot Images
					BootOptions bo = new BootOptionsClass();
					bo.Manufacturer = "Microsoft";
					bo.PlatformId = PlatformId.PlatformX86;
					bo.Emulation = EmulationType.EmulationNone;
					try
					{
						// If the boot file cannot be opened, the image object is released and the
						// method returns without writing any output file.
						SHCreateStreamOnFile(bootFilepath, STGM_SHARE_DENY_WRITE, out bootStream);
					}
					catch
					{
						Console.WriteLine("Specified Boot Image Not Found");
						if (Marshal.IsComObject(fsi)) Marshal.ReleaseComObject(fsi);
						IsBuildingISO = false;
						return;
					}
					bo.AssignBootImage(bootStream);
					fsi.BootImageOptions = bo;
				}

				#region Non-Interight Copy
				// Stat supplies the image's total size, so a single CopyTo call copies the whole
				// stream.
				var isostream = fsi.CreateResultImage().ImageStream;
				if (isostream != null)
				{
					#region Non-Interight
					// Stat the ISOstream...
					isostream.Stat(out System.Runtime.InteropServices.ComTypes.STATSTG ufileStat, 0x1);

					#region WriteToFile
					IStream outputstrm = null;
					FileInfo fi = new System.IO.FileInfo(isoName);
					// Creates or truncates the output file first, because STGM_READWRITE without a
					// create flag can only open an existing file.
					fi.Create().Close();
					SHCreateStreamOnFile(fi.FullName, STGM_READWRITE, out outputstrm);
					// For haldling the returned data
					IntPtr pcbRead = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(System.Int64)));
					IntPtr pcbWritten = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(System.Int64)));

					try
					{
						// Write (Copy) data
						isostream.CopyTo(outputstrm, ufileStat.cbSize, pcbRead, pcbWritten);

						Marshal.ReleaseComObject(isostream);
						// Cleared after release so the finally block does not release it a second
						// time.
						isostream = null;
						// Commit flushes the written data to the file before the stream is
						// released.
						outputstrm.Commit(0);
					}
					finally
					{
						Marshal.ReleaseComObject(outputstrm);
						// Release garbage
						Marshal.FreeHGlobal(pcbRead);
						Marshal.FreeHGlobal(pcbWritten);

						if (isostream != null)
						{
							Marshal.ReleaseComObject(isostream);
						}
					}
					#endregion WriteToFile
					#endregion Non-Interight
				}
				#endregion Non-Interight Copy

				// The image object and boot stream are released only after the copy has finished.
				if (Marshal.IsComObject(fsi)) Marshal.ReleaseComObject(fsi);
				if (bootStream != null)
				{
					Marshal.ReleaseComObject(bootStream);
				}
				IsBuildingISO = false;
			}
		}
		public void ExtractIso()
		{
			// Only an ISO source is extracted: 7z.exe runs hidden with x into the extracted_iso
			// folder, and double quotes are stripped from the path so it stays inside the quoted
			// argument. Start returns at once; the method does not wait for 7z to finish.
			if (SelectedTarget.Type == DATATYPE.BRNTYPE_ISO)
			{
				// Start Extraction, by extracting .ISO file
				Process proc2 = new Process
				{
					StartInfo = new ProcessStartInfo
					{
						WindowStyle = ProcessWindowStyle.Hidden,
						CreateNoWindow = true,
						UseShellExecute = false,
						RedirectStandardOutput = true,
						FileName = "7z.exe",
						Arguments = "x \"" + (SelectedTarget.Target ?? string.Empty).Replace("\"", string.Empty) + "\" -oextracted_iso"
					},
				};
				proc2.Start();
			}
		}
		// NOTE: Get all Drive list, and check if selected (or inserted) drive matches with the available drive list.
		public static bool IsCDDrive(string driveletter)
		{
			DriveProps[] drives = Burner.GetDrivesList();
			foreach (DriveProps drv in drives) 
			{
				// True only for a three-character argument containing :\ whose first character
				// equals the first character of a recorder's Letter; the char comparison is
				// case-sensitive.
				if (driveletter[0] == drv.Letter[0] && driveletter.Length == 3 && driveletter.Contains(":\\")) { return true; }
			}
			return false;
		}
		// Copy files from a DVD-ROM drive into a target folder
		public void CopyFromDrive()
		{
			// Copies only when the source is a recorder's drive root, into dvd_source relative to
			// the current directory.
			if (IsCDDrive(SelectedTarget.Target))
			{
				IsCopying = true;
				Utilities.CopyDirectory(SelectedTarget.Target, "dvd_source");
				IsCopying = false;
			}
		}

		/// <summary>
		/// True only when the medium is supported for data writing, its label contains DVD or BD,
		/// and its status equals BLANK; a CD, or a null label turned into an empty string, falls
		/// through to the unsupported message.
		/// </summary>
		public bool isReadyForSeven()
		{
			IDiscRecorder2 recorder = new MsftDiscRecorder2Class();
			recorder.InitializeDiscRecorder(SelectedDrive.UID);
			IDiscFormat2Data data2 = new MsftDiscFormat2DataClass();
			data2.Recorder = recorder;
			IMAPI_MEDIA_PHYSICAL_TYPE mediaType = data2.CurrentPhysicalMediaType;
			string mediaTypeName = GetMediaTypeString(mediaType) ?? string.Empty;
			if (data2.IsCurrentMediaSupported(recorder))
			{
				if (mediaTypeName.Contains("DVD") || mediaTypeName.Contains("BD"))
				{
					if (data2.CurrentMediaStatus != IMAPI_FORMAT2_DATA_MEDIA_STATE.IMAPI_FORMAT2_DATA_MEDIA_STATE_BLANK)
					{
						Console.WriteLine("Drive " + SelectedDrive.Name + " is not ready. Please insert a blank DVD medium.");
						return false;
					}
					return true;
				}
			}
			Console.WriteLine("Drive " + SelectedDrive.Name + " does not contain a supported medium.");
			return false;
		}
		/// <summary>
		/// Formats the ErrorCode, BurnSource and DataType entries that the constructor puts in
		/// Data, plus the message, one line each, writing Unavailable for any that are absent; with
		/// display set it prints the text and pauses one second.
		/// </summary>
		public static string PrintError(Exception ex, bool display)
		{
			string errRes;
			
			string ErrorCode;
			if (ex.Data["ErrorCode"] != null) {ErrorCode = "Error Code  : " + ex.Data["ErrorCode"] + "\n";}
			else { ErrorCode = "Error Code  :  Unavailable\n"; }
			
			string BurnSource;
			if (ex.Data["BurnSource"] != null) { BurnSource = "Burn Source : " + ex.Data["BurnSource"] + "\n"; }
			else {BurnSource = "Burn Source :  Unavailable\n";}
						
			string DataType;
			if (ex.Data["DataType"] != null) { DataType = "Data Type   : " + ex.Data["DataType"] + "\n"; }
			else {DataType = "Data Type   :  Unavailable\n";}
			
			string ExceptionMessage;
			if (ex.Message != null) { ExceptionMessage = "Description : " + ex.Message + "\n"; }
			else {ExceptionMessage = "Description: Unavailable\n";}
			
			errRes = ErrorCode + BurnSource + DataType + ExceptionMessage;
			
			if (String.IsNullOrWhiteSpace(errRes))
			{
				Console.WriteLine("Nothing Available");
			}
			if (display) { Console.WriteLine(errRes); Thread.Sleep(1000); }
			return errRes;
		}
	}
}
