/*
 * Checks the conversion path end to end. Burner parses an argument list and classes the source as
 * a folder or an ISO. The converters write or trim sources\ei.cfg to pick an edition by index, and
 * MakeIso builds a bootable ISO that is read back with DiscUtils. Extraction by the external 7z
 * process and the error reports for bad arguments are covered too.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Converter;
using DiscUtils.Iso9660;
using IMAPI2Burner;
using Xunit;

namespace Tests {
	public class ConvertTests : Workspace {
		// As DoWork joins them: Burner takes the folder, the converter writes ei.cfg, MakeIso builds.
		[Fact]
		public void FolderBecomesIsoOfTheChosenEdition() {
			MakeTree("win7");
			File.WriteAllBytes("boot.bin", main.Properties.Resources.boot);
			string[] args = Args("win7", "Professional.iso");
			Burner burner = new Burner(args);
			Assert.Equal(DATATYPE.BRNTYPE_FOLDER, burner.SelectedTarget.Type);

			// ConvertTo returns the index it was given. In the Windows 7 list, 3 is Professional,
			// as the ei.cfg read back below shows.
			Assert.Equal(3, new Win7Converter().ConvertTo(burner.SelectedTarget.Target, 3));
			burner.MakeIso(args[4], args[5], burner.SelectedFileSystem, args[7]);

			Assert.Equal("[EditionID]\nProfessional\n[Channel]\nRetail\n[VL]\n0", ReadFromIso("Professional.iso", @"sources\ei.cfg"));
			Assert.Equal("boot", ReadFromIso("Professional.iso", @"boot\bootfix.bin"));
			using (FileStream iso = File.OpenRead("Professional.iso")) {
				CDReader reader = new CDReader(iso, true);
				Assert.StartsWith("Win7_", reader.VolumeLabel);
				Assert.True(reader.HasBootImage);
			}
		}

		[Fact]
		public void IsoIsExtractedIntoAFolderTarget() {
			MakeTree("win7");
			CDBuilder builder = new CDBuilder { UseJoliet = true, VolumeIdentifier = "WIN7" };
			foreach (string file in Directory.GetFiles("win7", "*", SearchOption.AllDirectories))
				builder.AddFile(file.Substring(5).Replace('/', '\\'), file);
			builder.Build("win7.iso");

			string[] args = Args("win7.iso", "Ultimate.iso");
			Burner burner = new Burner(args);
			Assert.Equal(DATATYPE.BRNTYPE_ISO, burner.SelectedTarget.Type);
			burner.ExtractIso();
			// ExtractIso returns while 7z still runs. The loop waits up to about 30 seconds (300 ×
			// 100 ms) for every process whose name starts with 7z to end.
			Thread.Sleep(300);
			for (int i = 0; i < 300 && Process.GetProcesses().Any(p => p.ProcessName.StartsWith("7z")); i++)
				Thread.Sleep(100);

			Assert.Equal("[HostBuild]", File.ReadAllText(Path.Combine("extracted_iso", "sources", "cversion.ini")));
			args[2] = "extracted_iso";
			Assert.Equal(DATATYPE.BRNTYPE_FOLDER, new Burner(args).SelectedTarget.Type);
		}

		[Fact]
		public void ConverterWritesOnlyForItsOwnTreesAndEditions() {
			string win7 = MakeTree("win7"), win8 = MakeTree("win8", true);
			string win7cfg = Path.Combine(win7, "sources", "ei.cfg"), win8cfg = Path.Combine(win8, "sources", "ei.cfg");

			// No ei.cfg already means the edition picker, so VersionSelector writes none.
			Assert.Equal(5, new Win7Converter().ConvertTo(win7, 5));
			Assert.False(File.Exists(win7cfg));
			// An index past the list writes nothing.
			Assert.Equal(9, new Win7Converter().ConvertTo(win7, 9));
			Assert.False(File.Exists(win7cfg));
			// Each converter takes only its own kind of tree.
			Assert.Equal(-1, new Win7Converter().ConvertTo(win8, 0));
			Assert.Equal(-1, new Win8Converter().ConvertTo(win7, 0));
			Assert.False(File.Exists(win8cfg) || File.Exists(win7cfg));

			Assert.Equal(2, new Win8Converter().ConvertTo(win8, 2));
			Assert.Equal("[EditionID]\nEnterprise\n[Channel]\nRetail\n[VL]\n0", File.ReadAllText(win8cfg));

			// An ei.cfg that names an edition is read, and VersionSelector unlocks it.
			File.WriteAllText(win7cfg, "[EditionID]\nUltimate\n[Channel]\nRetail\n[VL]\n0");
			// Ultimate maps back to index 4 of the Windows 7 list.
			Assert.Equal(4, new Win7Converter().GetCurrentVersion(win7));
			Assert.Equal(5, new Win7Converter().ConvertTo(win7, 5));
			// Converting to VersionSelector strips only the EditionID section and keeps Channel
			// and VL.
			Assert.Equal("[Channel]\nRetail\n[VL]\n0", File.ReadAllText(win7cfg));

			// Files copied from a disc are read-only; the tree is still one to convert.
			File.SetAttributes(Path.Combine(win7, "sources", "cversion.ini"), FileAttributes.ReadOnly);
			Assert.Equal(1, new Win7Converter().ConvertTo(win7, 1));
			Assert.Equal("[EditionID]\nHomeBasic\n[Channel]\nRetail\n[VL]\n0", File.ReadAllText(win7cfg));
		}

		[Theory]
		[InlineData(3, "win7", -1, "Invalid Arguments Number")]
		[InlineData(8, "win7", -2, "Invalid Drive specified")]
		[InlineData(8, "missing", -6, "missing Does Not Exist")]
		public void BurnerRefusesBadArguments(int count, string source, int code, string message) {
			MakeTree("win7");
			string[] args = Args(source, "x.iso");
			// Code -2 needs a drive letter that has no recorder, so args[1] becomes Z.
			if (code == -2)
				args[1] = "Z";
			ArgumentException ex = Assert.Throws<ArgumentException>(() => new Burner(args.Take(count).ToArray()));

			// The source name appears in the report only for the missing-source case; the earlier
			// failures show Unavailable.
			string burnSource = code == -6 ? "Burn Source : missing\n" : "Burn Source :  Unavailable\n";
			Assert.Equal("Error Code  : " + code + "\n" + burnSource + "Data Type   :  Unavailable\nDescription : " + message + "\n", Burner.PrintError(ex, false));
		}
	}
}
