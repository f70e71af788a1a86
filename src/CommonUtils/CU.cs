using System;
using System.IO;

namespace CommonUtils{
	public enum TYPE { NDEF = -2, NEXIST = -1, FILE, DIRECTORY };
	public class Utilities
	{
		public static TYPE GetType(string path)
		{
			FileAttributes attr;
			try {
				attr = File.GetAttributes (path);
			} catch (IOException ex) {
				return TYPE.NEXIST;
			}

			if (attr == (attr | FileAttributes.Directory))
				return TYPE.DIRECTORY;

			// Any other path is a file, whatever its hidden, read-only or archive attributes; only a
			// device yields NDEF.
			if (attr != (attr | FileAttributes.Device))
				return TYPE.FILE;

			return TYPE.NDEF;
		}
		public static void DeleteFile(string path)
		{
			try {
				if (GetType(path) == TYPE.DIRECTORY)
					Directory.Delete(path, true);
				else if (GetType(path) == TYPE.FILE)
					File.Delete(path);
			} catch (Exception ex) {
				// On failure, attributes such as read-only are cleared and the delete is tried
				// once more; a second failure propagates. Missing or NDEF paths are left alone.
				File.SetAttributes(path, FileAttributes.Normal);
				if (GetType(path) == TYPE.DIRECTORY)
					Directory.Delete(path, true);
				else if (GetType(path) == TYPE.FILE)
					File.Delete(path);
			}
		}
		
		/// <summary>
		/// Deletes the directory and all it holds; a path that is not a directory is left alone.
		/// </summary>
		public static void DeleteDirectory(string path)
		{
			if (GetType(path) == TYPE.DIRECTORY)
				DeleteFile(path);
		}
		/// <summary>
		/// Counts the files (FILE) or else the folders below path, at every depth.
		/// </summary>
		public static int Count(string path, TYPE type)
		{
			if (type == TYPE.FILE)
				return Directory.GetFiles(path, "*", SearchOption.AllDirectories).Length;
			return Directory.GetDirectories(path, "*", SearchOption.AllDirectories).Length;
		}
		
		public static void CopyFile(string oldloc, string newloc)
		{
			if (GetType(newloc) != TYPE.NEXIST) {
				if (GetType(newloc) == TYPE.DIRECTORY)
					Directory.Delete(newloc, true);
				else { 
					// Cleared first so a read-only target can be deleted. File.Copy without
					// overwrite throws if the target exists.
					File.SetAttributes(newloc, FileAttributes.Normal);
					File.Delete(newloc);
				}
			}
			File.Copy(oldloc, newloc);
		}
		public static void CopyDirectory(string oldloc, string newloc)
		{
			if (GetType(newloc) == TYPE.FILE)
				DeleteFile(newloc);
			
			// An existing target directory is merged into and its files are replaced. A drive root
			// such as "E:\" is accepted.
			Directory.CreateDirectory(newloc);
			foreach (string file in Directory.GetFiles(oldloc))
			{
				string newfile = Path.Combine(newloc, Path.GetFileName(file));
				CopyFile(file, newfile);
			}
			foreach (string sub_dir in Directory.GetDirectories(oldloc))
			{
				string newdir = Path.Combine(newloc, Path.GetFileName(sub_dir));
				CopyDirectory(sub_dir, newdir);
			}
		}
	}
}
