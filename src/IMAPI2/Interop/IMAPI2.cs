using System;
using System.Collections;
using System.Runtime.InteropServices.ComTypes;

namespace IMAPI2.Interop {
	/// <summary>
	/// The IMAPI2 disc-master, recorder, data-writer and file-system-image types that IMAPI2Burner
	/// uses, with only the members it calls. Values of the enums are IMAPI2's own.
	/// </summary>
	public interface IDiscMaster2 : IEnumerable {
		bool IsSupportedEnvironment { get; }
		/// <summary>
		/// The number of recorders; enumerating gives each recorder's unique id.
		/// </summary>
		int Count { get; }
	}

	public interface IDiscRecorder2 {
		void InitializeDiscRecorder(string recorderUniqueId);
		/// <summary>
		/// The drive's mount points, for example "E:\".
		/// </summary>
		object[] VolumePathNames { get; }
		string VendorId { get; }
		void AcquireExclusiveAccess(bool force, string clientName);
		void ReleaseExclusiveAccess();
		void EjectMedia();
	}

	public interface IWriteSpeedDescriptor {
		/// <summary>
		/// Sectors per second.
		/// </summary>
		int WriteSpeed { get; }
	}

	public interface IDiscFormat2Data {
		IDiscRecorder2 Recorder { get; set; }
		string ClientName { get; set; }
		/// <summary>
		/// IWriteSpeedDescriptor objects, one for each speed the medium takes.
		/// </summary>
		object[] SupportedWriteSpeedDescriptors { get; }
		void SetWriteSpeed(int requestedSectorsPerSecond, bool rotationTypeIsPureCAV);
		bool MediaHeuristicallyBlank { get; }
		IMAPI_MEDIA_PHYSICAL_TYPE CurrentPhysicalMediaType { get; }
		bool IsCurrentMediaSupported(IDiscRecorder2 recorder);
		IMAPI_FORMAT2_DATA_MEDIA_STATE CurrentMediaStatus { get; }
		/// <summary>
		/// Writes the whole stream onto the medium and returns when the burn is done.
		/// </summary>
		void Write(IStream data);
	}

	public interface IFileSystemImage {
		void ChooseImageDefaultsForMediaType(IMAPI_MEDIA_PHYSICAL_TYPE value);
		FsiFileSystems FileSystemsToCreate { get; set; }
		string VolumeName { get; set; }
		IFsiDirectoryItem Root { get; }
		BootOptions BootImageOptions { get; set; }
		IFileSystemImageResult CreateResultImage();
	}

	public interface IFsiDirectoryItem {
		/// <summary>
		/// Adds the folder's files and folders; with includeBaseDirectory the folder itself.
		/// </summary>
		void AddTree(string sourceDirectory, bool includeBaseDirectory);
	}

	public interface IFileSystemImageResult {
		IStream ImageStream { get; }
	}

	/// <summary>
	/// El Torito boot settings of a file-system image.
	/// </summary>
	public interface BootOptions {
		string Manufacturer { get; set; }
		PlatformId PlatformId { get; set; }
		EmulationType Emulation { get; set; }
		void AssignBootImage(IStream newVal);
	}

	public enum PlatformId {
		PlatformX86 = 0,
	}

	public enum IMAPI_MEDIA_PHYSICAL_TYPE {
		IMAPI_MEDIA_TYPE_UNKNOWN = 0,
		IMAPI_MEDIA_TYPE_CDROM = 1,
		IMAPI_MEDIA_TYPE_CDR = 2,
		IMAPI_MEDIA_TYPE_CDRW = 3,
		IMAPI_MEDIA_TYPE_DVDROM = 4,
		IMAPI_MEDIA_TYPE_DVDRAM = 5,
		IMAPI_MEDIA_TYPE_DVDPLUSR = 6,
		IMAPI_MEDIA_TYPE_DVDPLUSRW = 7,
		IMAPI_MEDIA_TYPE_DVDPLUSR_DUALLAYER = 8,
		IMAPI_MEDIA_TYPE_DVDDASHR = 9,
		IMAPI_MEDIA_TYPE_DVDDASHRW = 10,
		IMAPI_MEDIA_TYPE_DVDDASHR_DUALLAYER = 11,
		IMAPI_MEDIA_TYPE_DISK = 12,
		IMAPI_MEDIA_TYPE_DVDPLUSRW_DUALLAYER = 13,
		IMAPI_MEDIA_TYPE_HDDVDROM = 14,
		IMAPI_MEDIA_TYPE_HDDVDR = 15,
		IMAPI_MEDIA_TYPE_HDDVDRAM = 16,
		IMAPI_MEDIA_TYPE_BDROM = 17,
		IMAPI_MEDIA_TYPE_BDR = 18,
		IMAPI_MEDIA_TYPE_BDRE = 19,
	}

	public enum IMAPI_FORMAT2_DATA_MEDIA_STATE {
		IMAPI_FORMAT2_DATA_MEDIA_STATE_BLANK = 2,
		IMAPI_FORMAT2_DATA_MEDIA_STATE_FINALIZED = 16384,
	}
}
