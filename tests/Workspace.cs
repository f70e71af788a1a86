using System;
using System.IO;
using DiscUtils.Iso9660;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
	/// <summary>
	/// Runs each test in a new, empty working folder, as the program writes beside itself.
	/// </summary>
	public abstract class Workspace : IDisposable {
		readonly string previous = Environment.CurrentDirectory;
		protected readonly string Dir = Path.Combine(Path.GetTempPath(), "ectest-" + Guid.NewGuid().ToString("N"));

		protected Workspace() {
			Directory.CreateDirectory(Dir);
			Environment.CurrentDirectory = Dir;
			Environment.SetEnvironmentVariable("IMAPI2_MEDIUM", Path.Combine(Dir, "medium.img"));
		}

		public virtual void Dispose() {
			Environment.CurrentDirectory = previous;
			Directory.Delete(Dir, true);
		}

		/// <summary>
		/// A Windows 7 tree (sources\cversion.ini), or with win8 a Windows 8 one (sources\vista
		/// and sources\xp), with a file in a subfolder.
		/// </summary>
		protected static string MakeTree(string name, bool win8 = false) {
			Directory.CreateDirectory(Path.Combine(name, "sources"));
			Directory.CreateDirectory(Path.Combine(name, "boot"));
			File.WriteAllText(Path.Combine(name, "setup.exe"), "setup");
			File.WriteAllText(Path.Combine(name, "boot", "bootfix.bin"), "boot");
			if (win8) {
				Directory.CreateDirectory(Path.Combine(name, "sources", "vista"));
				Directory.CreateDirectory(Path.Combine(name, "sources", "xp"));
			} else
				File.WriteAllText(Path.Combine(name, "sources", "cversion.ini"), "[HostBuild]");
			return name;
		}

		protected static string Output(Action action) {
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try {
				action();
			} finally {
				Console.SetOut(console);
			}
			return output.ToString();
		}

		protected static string ReadFromIso(string iso, string path) {
			using (FileStream stream = File.OpenRead(iso))
			using (StreamReader reader = new StreamReader(new CDReader(stream, true).OpenFile(path, FileMode.Open)))
				return reader.ReadToEnd();
		}

		/// <summary>
		/// The arguments that Form1's DoWork hands to Burner.
		/// </summary>
		protected static string[] Args(string source, string target, string eject = "eject:no") {
			return new[] { "ISOB", "E", source, eject, target, "Win7_" + target, "UDF", "boot.bin" };
		}
	}
}
