// Stand-in for Windows' IMAPI2 file-system image and boot options, which Mono can't create
// (no COM). DiscUtils.Iso9660 builds the image: ISO 9660 with Joliet and, when a boot image is
// assigned, an El Torito boot record. It can't write UDF, so any FileSystemsToCreate gives
// ISO 9660 + Joliet. The image is handed out as a native stream from the shlwapi stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using DiscUtils.Iso9660;

namespace IMAPI2.Interop {
	public class MsftFileSystemImageClass : IFileSystemImage {
		const uint STGM_READ = 0;
		readonly FsiDirectoryItem root = new FsiDirectoryItem();

		public FsiFileSystems FileSystemsToCreate { get; set; }
		public string VolumeName { get; set; }
		public IFsiDirectoryItem Root { get { return root; } }
		public BootOptions BootImageOptions { get; set; }

		public void ChooseImageDefaultsForMediaType(IMAPI_MEDIA_PHYSICAL_TYPE value) {
			FileSystemsToCreate = FsiFileSystems.FsiFileSystemISO9660 | FsiFileSystems.FsiFileSystemJoliet;
		}

		public IFileSystemImageResult CreateResultImage() {
			CDBuilder builder = new CDBuilder { UseJoliet = true, VolumeIdentifier = VolumeName ?? "" };
			foreach (KeyValuePair<string, string> tree in root.Trees)
				AddFolder(builder, tree.Key, tree.Value);
			BootOptionsClass boot = BootImageOptions as BootOptionsClass;
			if (boot != null && boot.Image != null)
				builder.SetBootImage(new MemoryStream(boot.Image), (BootDeviceEmulation)boot.Emulation, 0);

			string file = Path.GetTempFileName();
			builder.Build(file);
			IStream image;
			SHCreateStreamOnFile(file, STGM_READ, out image);
			// The open stream keeps the data until it is released.
			File.Delete(file);
			return new FileSystemImageResult { ImageStream = image };
		}

		static void AddFolder(CDBuilder builder, string folder, string name) {
			if (name.Length > 0)
				builder.AddDirectory(name);
			foreach (string file in Directory.GetFiles(folder))
				builder.AddFile(name + "\\" + Path.GetFileName(file), file);
			foreach (string dir in Directory.GetDirectories(folder))
				AddFolder(builder, dir, name + "\\" + Path.GetFileName(dir));
		}

		[DllImport("shlwapi.dll", EntryPoint = "SHCreateStreamOnFileW", ExactSpelling = true, CharSet = CharSet.Unicode, PreserveSig = false)]
		static extern void SHCreateStreamOnFile(string fileName, uint mode, out IStream stream);
	}

	class FsiDirectoryItem : IFsiDirectoryItem {
		/// <summary>
		/// Each added folder, with the name it has in the image ("" for the root).
		/// </summary>
		internal readonly List<KeyValuePair<string, string>> Trees = new List<KeyValuePair<string, string>>();

		public void AddTree(string sourceDirectory, bool includeBaseDirectory) {
			string name = includeBaseDirectory ? Path.GetFileName(Path.GetFullPath(sourceDirectory).TrimEnd('/')) : "";
			Trees.Add(new KeyValuePair<string, string>(sourceDirectory, name));
		}
	}

	class FileSystemImageResult : IFileSystemImageResult {
		public IStream ImageStream { get; set; }
	}

	public class BootOptionsClass : BootOptions {
		internal byte[] Image;
		public string Manufacturer { get; set; }
		public PlatformId PlatformId { get; set; }
		public EmulationType Emulation { get; set; }

		public void AssignBootImage(IStream newVal) {
			MemoryStream image = new MemoryStream();
			ComStreams.CopyTo(newVal, image);
			Image = image.ToArray();
		}
	}
}
