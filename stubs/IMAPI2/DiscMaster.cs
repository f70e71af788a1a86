// Stand-in for Windows' IMAPI2 disc master, recorder and data writer, which Mono can't create
// (no COM). It has one recorder at E:\ whose medium is the file that the environment variable
// IMAPI2_MEDIUM names, by default medium.img in the working folder: no file, or an empty one,
// is a blank DVD+R; burning copies the image into that file. It counts exclusive-access locks as
// IMAPI2 does: while one is held, no other recorder object gets the drive.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace IMAPI2.Interop {
	public class MsftDiscMaster2Class : IDiscMaster2 {
		public bool IsSupportedEnvironment { get { return true; } }
		public int Count { get { return 1; } }
		public System.Collections.IEnumerator GetEnumerator() {
			yield return MsftDiscRecorder2Class.UniqueId;
		}
	}

	public class MsftDiscRecorder2Class : IDiscRecorder2 {
		internal const string UniqueId = @"\\?\standin#cdrom#e";
		internal static string MediumPath {
			get { return Environment.GetEnvironmentVariable("IMAPI2_MEDIUM") ?? Path.GetFullPath("medium.img"); }
		}
		internal static bool MediumBlank {
			get { return !File.Exists(MediumPath) || new FileInfo(MediumPath).Length == 0; }
		}

		public void InitializeDiscRecorder(string recorderUniqueId) {
			if (recorderUniqueId != UniqueId)
				throw new ArgumentException("No recorder " + recorderUniqueId);
		}
		public object[] VolumePathNames { get { return new object[] { @"E:\" }; } }
		public string VendorId { get { return "STANDIN"; } }
		// The drive's lock count, and the recorder object that holds the lock.
		static int locks;
		static MsftDiscRecorder2Class lockHolder;

		public void AcquireExclusiveAccess(bool force, string clientName) {
			// Each call adds a lock; while any is held, no other recorder object gets the drive.
			if (locks > 0 && lockHolder != this)
				throw new COMException("The device is currently being used by another application.", unchecked((int)0x80070005));
			lockHolder = this;
			locks++;
		}
		public void ReleaseExclusiveAccess() {
			if (locks > 0)
				locks--;
		}
		public void EjectMedia() {
			Console.WriteLine("Drive E:\\ ejected its medium ({0})", MediumPath);
		}
	}

	class WriteSpeedDescriptor : IWriteSpeedDescriptor {
		public int WriteSpeed { get; set; }
	}

	public class MsftDiscFormat2DataClass : IDiscFormat2Data {
		// 1x DVD is about 676 sectors of 2048 bytes a second.
		const int DvdSpeed1x = 676;

		public IDiscRecorder2 Recorder { get; set; }
		public string ClientName { get; set; }
		public object[] SupportedWriteSpeedDescriptors {
			get {
				return new object[] { new WriteSpeedDescriptor { WriteSpeed = 16 * DvdSpeed1x },
					new WriteSpeedDescriptor { WriteSpeed = 8 * DvdSpeed1x },
					new WriteSpeedDescriptor { WriteSpeed = 4 * DvdSpeed1x } };
			}
		}
		public void SetWriteSpeed(int requestedSectorsPerSecond, bool rotationTypeIsPureCAV) {
			// A file takes any speed.
		}
		public bool MediaHeuristicallyBlank { get { return MsftDiscRecorder2Class.MediumBlank; } }
		public IMAPI_MEDIA_PHYSICAL_TYPE CurrentPhysicalMediaType {
			get { return IMAPI_MEDIA_PHYSICAL_TYPE.IMAPI_MEDIA_TYPE_DVDPLUSR; }
		}
		public bool IsCurrentMediaSupported(IDiscRecorder2 recorder) { return true; }
		public IMAPI_FORMAT2_DATA_MEDIA_STATE CurrentMediaStatus {
			get {
				return MediaHeuristicallyBlank ? IMAPI_FORMAT2_DATA_MEDIA_STATE.IMAPI_FORMAT2_DATA_MEDIA_STATE_BLANK
					: IMAPI_FORMAT2_DATA_MEDIA_STATE.IMAPI_FORMAT2_DATA_MEDIA_STATE_FINALIZED;
			}
		}
		public void Write(IStream data) {
			using (FileStream medium = new FileStream(MsftDiscRecorder2Class.MediumPath, FileMode.Create))
				ComStreams.CopyTo(data, medium);
		}
	}

	static class ComStreams {
		/// <summary>
		/// Copies what is left of a COM stream into a .NET stream.
		/// </summary>
		internal static void CopyTo(IStream from, Stream to) {
			byte[] buffer = new byte[1 << 16];
			IntPtr read = Marshal.AllocHGlobal(sizeof(int));
			try {
				int n;
				do {
					from.Read(buffer, buffer.Length, read);
					n = Marshal.ReadInt32(read);
					to.Write(buffer, 0, n);
				} while (n > 0);
			} finally {
				Marshal.FreeHGlobal(read);
			}
		}
	}
}
