/*
 * Drives Form1 without a user. The tests read its private controls and call its private click
 * handlers by reflection. Modal dialogs are caught by a WinForms timer that records the first one
 * it sees and closes it. Each test gets a freshly shown form, disposed before Workspace cleanup,
 * and messages are pumped on the test thread with Application.DoEvents.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using main;
using Xunit;

namespace Tests {
	public class GuiTests : Workspace {
		readonly Form1 form = new Form1();

		public GuiTests() {
			form.Show();
			// Processes the messages queued by Show before any test reads the controls.
			Application.DoEvents();
		}

		public override void Dispose() {
			form.Dispose();
			base.Dispose();
		}

		T Get<T>(string field) {
			// Throws NullReferenceException if no private instance field has that name, so a
			// renamed control fails the test here.
			return (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		void Click(string handler) {
			Click(form, handler);
		}

		internal static void Click(Form1 form, string handler) {
			// The handler is invoked directly, with the form as sender and empty EventArgs,
			// without raising the control's Click event.
			typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
		}

		/// <summary>
		/// Lets the window run until the worker's job has ended, and gives any dialog it showed.
		/// </summary>
		string WaitForTheJob() {
			BackgroundWorker worker = Get<BackgroundWorker>("backgroundWorker1");
			return CloseDialog(() => {
				// Polls every 50 ms and pumps messages so that the worker's completion reaches the
				// form. It stops after 60 seconds even if the worker is still busy.
				for (Stopwatch wait = Stopwatch.StartNew(); worker.IsBusy && wait.Elapsed.TotalSeconds < 60; Thread.Sleep(50))
					Application.DoEvents();
			});
		}

		string[] Items(string comboBox) {
			return Get<ComboBox>(comboBox).Items.Cast<string>().ToArray();
		}

		/// <summary>
		/// Runs open, closes the modal dialog it shows, and gives the dialog's caption and texts.
		/// </summary>
		static string CloseDialog(Action open) {
			string seen = null;
			// This timer ticks only while messages are pumped, whether by a modal dialog's loop or
			// by DoEvents inside open. A tick that finds no modal form keeps waiting.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
			timer.Tick += delegate {
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
				if (dialog == null)
					return;
				// The timer is stopped after the first dialog, so one call records one dialog.
				timer.Stop();
				// For example, a dialog titled 7converter with a label "Hi" and a button "OK"
				// gives "7converter|Hi|OK".
				seen = dialog.Text + "|" + Texts(dialog);
				dialog.Close();
			};
			timer.Start();
			open();
			timer.Dispose();
			// Null means no modal dialog appeared while open ran; WaitForTheJob relies on this.
			return seen;
		}

		static string Texts(Control control) {
			return string.Join("|", control.Controls.Cast<Control>().Select(c => c.Text + Texts(c)));
		}

		[Fact]
		public void StartListsTheRecorderAndTheWindows7Editions() {
			Assert.Equal(new[] { "  STANDIN (E:)" }, Items("comboBox1"));
			Assert.Equal(new[] { "Starter", "HomeBasic", "HomePremium", "Professional", "Ultimate", "VersionSelector" }, Items("comboBox2"));
			Assert.Equal("Status: Idle", Get<Label>("label_status").Text);
		}

		[Fact]
		public void Windows8BoxSwitchesTheEditions() {
			Get<CheckBox>("checkbox_win8").Checked = true;
			Assert.Equal(new[] { "Core", "Professional", "Enterprise", "VersionSelector" }, Items("comboBox2"));

			Get<CheckBox>("checkbox_win8").Checked = false;
			Assert.Equal("Starter", Items("comboBox2")[0]);
		}

		[Fact]
		public void CreateUsbBoxWarnsAndUnticksWithoutAnEligibleDrive() {
			CheckBox usb = Get<CheckBox>("checkbox_usb");
			Assert.StartsWith("7converter|", CloseDialog(() => usb.Checked = true));
			Assert.False(usb.Checked);
			Assert.Equal(new[] { "  STANDIN (E:)" }, Items("comboBox1"));

			// Without a recorder in the box, too.
			Get<ComboBox>("comboBox1").Items.Clear();
			Assert.StartsWith("7converter|", CloseDialog(() => usb.Checked = true));
			Assert.False(usb.Checked);
		}

		[Fact]
		public void AboutShowsTheVersionLinksAndAcknowledgements() {
			string dialog = CloseDialog(() => Click("button4_Click"));

			Assert.StartsWith("About 7converter|", dialog);
			Assert.Contains("Version : 2.2.0", dialog);
			Assert.Contains("Website : 7converter", dialog);
			Assert.Contains("Acknowledgements", dialog);
			Assert.Contains("A file archiver with a high compression ratio 7-zip\nIcon by zalbefen", dialog);
		}

		[Fact]
		public void ConvertWithoutASourceStartsNothing() {
			Click("button2_Click");

			Assert.False(Get<BackgroundWorker>("backgroundWorker1").IsBusy);
			Assert.Equal("Status: Idle", Get<Label>("label_status").Text);
			// Without 7z.exe in the working folder, convert never unpacked its tools.
			Assert.False(File.Exists("7z.exe"));

			// Nor does a source without a drive to build for.
			Get<TextBox>("textBox_source").Text = MakeTree("win7");
			Get<ComboBox>("comboBox1").Items.Clear();
			Click("button2_Click");
			Assert.False(Get<BackgroundWorker>("backgroundWorker1").IsBusy);
		}

		[Fact]
		public void ConvertBuildsTheEditionsIsoAndShowsDone() {
			Get<CheckBox>("checkbox_iso").Checked = false;
			Get<TextBox>("textBox_source").Text = MakeTree("win7");
			Get<ComboBox>("comboBox2").SelectedItem = "Professional";
			// The worker must leave the window's controls to the window's own thread.
			Control.CheckForIllegalCrossThreadCalls = true;
			try {
				Click("button2_Click");
				Assert.Null(WaitForTheJob());
			} finally {
				Control.CheckForIllegalCrossThreadCalls = false;
			}

			Assert.Equal("Status: Done", Get<Label>("label_status").Text);
			Assert.Equal("[EditionID]\nProfessional\n[Channel]\nRetail\n[VL]\n0", ReadFromIso("Professional.iso", @"sources\ei.cfg"));
		}

		[Fact]
		public void CancelStopsTheJobCleansUpAndResetsTheWindow() {
			MakeTree("win7");
			Get<CheckBox>("checkbox_iso").Checked = false;
			Get<TextBox>("textBox_source").Text = "win7";
			Click("button2_Click");
			Assert.Equal("Status: Working...", Get<Label>("label_status").Text);
			// Convert has unpacked its tools into the working folder by now, and cancelling must
			// remove them.
			Assert.True(File.Exists("7z.exe") && File.Exists("boot8.bin"));

			// During a job, button1_Click cancels and deletes the unpacked files. When idle it
			// exits, as ExitTests shows.
			Click("button1_Click");

			Assert.DoesNotContain(new[] { "7z.exe", "7z.dll", "boot.bin", "boot8.bin" }, File.Exists);
			// No new job until the worker has stopped.
			Assert.Equal("Status: Abording...", Get<Label>("label_status").Text);
			Assert.False(Get<Button>("button_convert").Enabled);
			// Only after the worker has seen the cancel and ended do the status return to Idle and
			// the button to Exit.
			Assert.Null(WaitForTheJob());
			Assert.False(Get<BackgroundWorker>("backgroundWorker1").IsBusy);
			Assert.Equal("Status: Idle", Get<Label>("label_status").Text);
			Assert.Equal("Exit", Get<Button>("button_exit").Text);
			Assert.True(Get<Button>("button_convert").Enabled);
		}
	}

	public class ExitTests : Workspace {
		// Exit quits the whole program, so its window lives on a thread of its own. Mono's
		// WinForms hands background work back to the thread that made the first control, which
		// must stay the tests' own.
		[Fact]
		public void ExitCleansUpAndClosesTheWindow() {
			new Control().Dispose();
			// A leftover boot.bin that Exit must delete.
			File.WriteAllText("boot.bin", "");
			Form1 form = null;
			Thread ui = new Thread(() => {
				form = new Form1();
				form.Show();
				GuiTests.Click(form, "button1_Click");
			}) { IsBackground = true };
			ui.Start();

			// Join returns once Exit has closed the form and the thread's lambda has ended. The
			// 30-second limit bounds the wait.
			Assert.True(ui.Join(30000));
			Assert.True(form.IsDisposed);
			Assert.False(File.Exists("boot.bin"));
		}
	}
}
