/*
 * Declares the COM interop types for the events and some enums of the Windows IMAPI2 disc-burning
 * and file-system-image library. Each D...Events interface is a dispatch source whose methods the
 * COM object calls by DispId to report progress. Each matching _Event interface, tagged with
 * ComEventInterface, exposes those callbacks as .NET events and pairs the source interface with a
 * provider class that hooks subscribers to it. The delegates give each event its handler
 * signature, parameter for parameter the same as the source method, so a managed handler gets the
 * values the COM side sends.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IMAPI2.Interop {
	/// <summary>
	/// Data-write progress source; Update passes the sender and a progress object, both marshalled
	/// as IDispatch, so a handler gets them as plain objects.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
	[Guid("2735413C-7F64-5B0F-8F00-5D77AFBE261E")]
	public interface DDiscFormat2DataEvents {
		/// <summary>
		/// InternalCall with DispId marks a method the COM object invokes through IDispatch by
		/// number, so the DispId must match the number the source uses for this callback.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(512)]
		void Update([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] [MarshalAs(UnmanagedType.IDispatch)] object progress);
	}

	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
	[Guid("2735413A-7F64-5B0F-8F00-5D77AFBE261E")]
	public interface DDiscFormat2EraseEvents {
		/// <summary>
		/// Unlike the other sources, erase progress arrives as two plain integers of seconds, such
		/// as 30 elapsed of an estimated 120, rather than as a progress object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(512)]
		void Update([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] int elapsedSeconds, [In] int estimatedTotalSeconds);
	}

	/// <summary>
	/// Same sender-and-progress shape as the data-write source, for raw CD writes.
	/// </summary>
	[ComImport]
	[Guid("27354142-7F64-5B0F-8F00-5D77AFBE261E")]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
	public interface DDiscFormat2RawCDEvents {
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(512)]
		void Update([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] [MarshalAs(UnmanagedType.IDispatch)] object progress);
	}

	/// <summary>
	/// Track-at-once writes report through this interface, again with a sender and an IDispatch
	/// progress object.
	/// </summary>
	[ComImport]
	[Guid("2735413F-7F64-5B0F-8F00-5D77AFBE261E")]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
	public interface DDiscFormat2TrackAtOnceEvents {
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(512)]
		void Update([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] [MarshalAs(UnmanagedType.IDispatch)] object progress);
	}

	/// <summary>
	/// File-system-image progress source; its Update uses DispId 256 rather than 512, so the number
	/// belongs to each interface and is not shared.
	/// </summary>
	[ComImport]
	[Guid("2C941FDF-975B-59BE-A960-9A2A262853A5")]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
	public interface DFileSystemImageEvents {
		/// <summary>
		/// The current file arrives as a BSTR; copiedSectors over totalSectors gives the share
		/// done, so 250 of 1000 is 25%.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(256)]
		void Update([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] [MarshalAs(UnmanagedType.BStr)] string currentFile, [In] int copiedSectors, [In] int totalSectors);
	}

	/// <summary>
	/// ComEventInterface links this .NET event interface to its source DFileSystemImageEvents and a
	/// provider class; FHidden and ComVisible(false) keep it out of COM-facing type information.
	/// </summary>
	[ComEventInterface(typeof(DFileSystemImageEvents), typeof(DFileSystemImage_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface DFileSystemImage_Event {
		event DFileSystemImage_EventHandler Update;
	}

	/// <summary>
	/// StdCall matches the calling convention of COM callbacks; the parameters mirror
	/// DFileSystemImageEvents.Update, BSTR string included.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void DFileSystemImage_EventHandler([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] [MarshalAs(UnmanagedType.BStr)] string currentFile, [In] int copiedSectors, [In] int totalSectors);

	/// <summary>
	/// Write-engine progress source, also on DispId 256.
	/// </summary>
	[ComImport]
	[Guid("27354137-7F64-5B0F-8F00-5D77AFBE261E")]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
	public interface DWriteEngine2Events {
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(256)]
		void Update([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] [MarshalAs(UnmanagedType.IDispatch)] object progress);
	}

	/// <summary>
	/// Pairs the write-engine source with its provider in the same way as the image events.
	/// </summary>
	[ComEventInterface(typeof(DWriteEngine2Events), typeof(DWriteEngine2_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface DWriteEngine2_Event {
		event DWriteEngine2_EventHandler Update;
	}

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void DWriteEngine2_EventHandler([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] [MarshalAs(UnmanagedType.IDispatch)] object progress);

	/// <summary>
	/// Data-write events; each _Event interface in this file has the same three parts: a source
	/// interface, a provider class and a delegate.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComEventInterface(typeof(DDiscFormat2DataEvents), typeof(DiscFormat2Data_EventProvider))]
	[ComVisible(false)]
	public interface DiscFormat2Data_Event {
		event DiscFormat2Data_EventHandler Update;
	}

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void DiscFormat2Data_EventHandler([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] [MarshalAs(UnmanagedType.IDispatch)] object progress);

	/// <summary>
	/// Erase events; the handler gets the two seconds counters instead of a progress object.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	[ComEventInterface(typeof(DDiscFormat2EraseEvents), typeof(DiscFormat2Erase_EventProvider))]
	public interface DiscFormat2Erase_Event {
		event DiscFormat2Erase_EventHandler Update;
	}

	/// <summary>
	/// The integers mirror DDiscFormat2EraseEvents.Update; time left is estimated minus elapsed, so
	/// 120 - 30 gives 90 seconds.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void DiscFormat2Erase_EventHandler([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] int elapsedSeconds, [In] int estimatedTotalSeconds);

	/// <summary>
	/// Raw CD events, wired like the data-write events.
	/// </summary>
	[ComEventInterface(typeof(DDiscFormat2RawCDEvents), typeof(DiscFormat2RawCD_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface DiscFormat2RawCD_Event {
		event DiscFormat2RawCD_EventHandler Update;
	}

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void DiscFormat2RawCD_EventHandler([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] [MarshalAs(UnmanagedType.IDispatch)] object progress);

	/// <summary>
	/// Track-at-once events; the attributes are listed in a different order, which C# ignores.
	/// </summary>
	[ComVisible(false)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComEventInterface(typeof(DDiscFormat2TrackAtOnceEvents), typeof(DiscFormat2TrackAtOnce_EventProvider))]
	public interface DiscFormat2TrackAtOnce_Event {
		event DiscFormat2TrackAtOnce_EventHandler Update;
	}

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void DiscFormat2TrackAtOnce_EventHandler([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] [MarshalAs(UnmanagedType.IDispatch)] object progress);

	/// <summary>
	/// Raised when a recorder is attached or detached; uniqueId names the recorder.
	/// </summary>
	[ComImport]
	[Guid("27354131-7F64-5B0F-8F00-5D77AFBE261E")]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
	public interface DDiscMaster2Events {
		/// <summary>
		/// Both callbacks pass the recorder's identifier as a BSTR; added is DispId 256 and removed
		/// 257, so the two are told apart by number.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(256)]
		void NotifyDeviceAdded([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] [MarshalAs(UnmanagedType.BStr)] string uniqueId);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(257)]
		void NotifyDeviceRemoved([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] [MarshalAs(UnmanagedType.BStr)] string uniqueId);
	}

	/// <summary>
	/// Unlike the single-Update interfaces, this one exposes two events, one for each
	/// DDiscMaster2Events method.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	[ComEventInterface(typeof(DDiscMaster2Events), typeof(DiscMaster2_EventProvider))]
	public interface DiscMaster2_Event {
		event DiscMaster2_NotifyDeviceAddedEventHandler NotifyDeviceAdded;
		event DiscMaster2_NotifyDeviceRemovedEventHandler NotifyDeviceRemoved;
	}

	/// <summary>
	/// Attach and detach handlers take the same sender and identifier as the matching
	/// DDiscMaster2Events methods.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void DiscMaster2_NotifyDeviceAddedEventHandler([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] [MarshalAs(UnmanagedType.BStr)] string uniqueId);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void DiscMaster2_NotifyDeviceRemovedEventHandler([In] [MarshalAs(UnmanagedType.IDispatch)] object sender, [In] [MarshalAs(UnmanagedType.BStr)] string uniqueId);

	/// <summary>
	/// Every member has an explicit value, so reordering the members does not change the numbers
	/// they carry.
	/// </summary>
	public enum EmulationType {
		EmulationNone = 0,
		Emulation12MFloppy = 1,
		Emulation144MFloppy = 2,
		Emulation288MFloppy = 3,
		EmulationHardDisk = 4,
	}

	/// <summary>
	/// The named file systems are distinct bits 1, 2 and 4, so a combination is their sum: ISO9660
	/// with Joliet is 3, all three are 7, and None is 0.
	/// </summary>
	public enum FsiFileSystems {
		FsiFileSystemISO9660 = 1,
		FsiFileSystemJoliet = 2,
		FsiFileSystemNone = 0,
		FsiFileSystemUDF = 4,
		FsiFileSystemUnknown = 1073741824,
	}

	/// <summary>
	/// Result of looking up an item path; 0 means not found, so a default value reads as not found.
	/// </summary>
	public enum FsiItemType {
		FsiItemNotFound = 0,
		FsiItemDirectory = 1,
		FsiItemFile = 2,
	}
}
