/*
 * Builds an ISO from a prepared win7 tree with Burner and checks burning and drive readiness
 * against a drive whose medium is the file medium.img. A burn copies the ISO byte for byte into
 * that file. Once the file exists, the drive no longer counts as blank.
 */
using System.IO;
using IMAPI2Burner;
using Xunit;

namespace Tests {
	public class BurnTests : Workspace {
		Burner MakeIso() {
			MakeTree("win7");
			File.WriteAllBytes("boot.bin", main.Properties.Resources.boot);
			string[] args = Args("win7", "Starter.iso", "eject:yes");
			Burner burner = new Burner(args);
			burner.MakeIso(args[4], args[5], burner.SelectedFileSystem, args[7]);
			return burner;
		}

		[Fact]
		public void BurnWritesTheIsoOntoTheMedium() {
			Burner burner = MakeIso();
			burner.Burn(burner.Eject);

			Assert.False(burner.IsBurning);
			Assert.Equal(File.ReadAllBytes("Starter.iso"), File.ReadAllBytes("medium.img"));

			// The burn let go of the drive, so a second blank disc takes the image too.
			File.Delete("medium.img");
			burner.Burn(false);
			Assert.Equal(File.ReadAllBytes("Starter.iso"), File.ReadAllBytes("medium.img"));
		}

		[Fact]
		public void OnlyABlankDvdIsReady() {
			Burner burner = MakeIso();
			Assert.True(burner.isReadyForSeven());

			// A medium.img already holding data counts as a written disc, so isReadyForSeven
			// prints the notice and returns false.
			File.Copy("Starter.iso", "medium.img");
			bool ready = true;
			Assert.Contains("Drive STANDIN (E:) is not ready. Please insert a blank DVD medium.", Output(() => ready = burner.isReadyForSeven()));
			Assert.False(ready);
		}
	}
}
