/*
 * Runs two helper programs' entry points inside the test process and checks the console text or
 * the exception each one gives. The file counter's private static Main is reached by reflection
 * through the counter alias. The USB manager's Main is called directly.
 */
extern alias counter;
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Tests {
	public class ProgramTests : Workspace {
		/// <summary>
		/// Main is not public, so it is found by reflection. Invoke wraps anything it throws in
		/// TargetInvocationException.
		/// </summary>
		static readonly MethodInfo CounterMain = typeof(counter::Class1).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

		[Fact]
		public void FileCounterCountsFilesAndFoldersAtEveryDepth() {
			Directory.CreateDirectory(Path.Combine("tree", "a", "b"));
			File.WriteAllText(Path.Combine("tree", "1"), "");
			File.WriteAllText(Path.Combine("tree", "a", "2"), "");
			File.WriteAllText(Path.Combine("tree", "a", "b", "3"), "");

			string output = Output(() => CounterMain.Invoke(null, new object[] { new[] { "tree" } }));

			// Files 1, a/2 and a/b/3 give 3 files. Folders a and a/b give 2; tree itself is not
			// counted.
			Assert.Equal("# Files in tree: 3" + Environment.NewLine + "# Folders in tree: 2" + Environment.NewLine, output);
		}

		[Fact]
		public void FileCounterWithoutAFolderThrows() {
			TargetInvocationException ex = Assert.Throws<TargetInvocationException>(() => CounterMain.Invoke(null, new object[] { new string[0] }));
			// An empty argument array ends in IndexOutOfRangeException inside Main.
			Assert.IsType<IndexOutOfRangeException>(ex.InnerException);
		}

		[Fact]
		public void UsbDebugProgramFindsNoEligibleDrive() {
			Exception ex = Assert.Throws<Exception>(() => USBManager.Manager.Main(new string[0]));
			Assert.Equal("No eligible USB drives found", ex.Message);
		}
	}
}
