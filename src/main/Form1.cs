using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using System.Diagnostics;
using System.Resources;
using System.IO;
using Converter;
using CommonUtils;
using IMAPI2Burner;
using USBManager;
using Microsoft.WindowsAPICodePack.Dialogs;


namespace main
{
	public partial class Form1 : Form
	{
		// to remove 'close' control
		const int CP_NOCLOSE_BUTTON = 0x200;
		/// <summary>
		/// The extra class style is applied when the window handle is created. Closing still
		/// arrives through FormClosing.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams par = base.CreateParams;
				par.ClassStyle = par.ClassStyle | CP_NOCLOSE_BUTTON ;
				return par;
			}
		}
		

		private string dummyburner4USB;
		private int cores;
		private IMAPI2Burner.Burner burner;
		private Win7Converter sconv;
		private USBManager.Manager usbman;
		private string source;
		private string target;
		
		
		private void GetCores()
		{
			cores = Environment.ProcessorCount;
		}
		
		
		public void FillDrivesBox()
		{
			string _name, _letter;
			//filling the combobox..i.e burner targets
			if(checkbox_usb.Checked == false)
			{
				comboBox1.Items.Clear();
				IMAPI2Burner.DriveProps[] IMList = Burner.GetDrivesList();
				foreach (IMAPI2Burner.DriveProps n in IMList)
				{
					// Name must contain a space and a '('. The name part ends at the first space
					// and the letter part runs from '(' to the end. For example, "HL-DT-ST DVDRAM
					// (E:)" becomes "  HL-DT-ST (E:)".
					_name = n.Name.Substring(0 , n.Name.IndexOf(" "));
					_letter = n.Name.Substring(n.Name.IndexOf('('));
					comboBox1.Items.Add("  "+ _name + " " + _letter);
				}
				
			}
			else //usb
			{
				//store selected burner
				if (comboBox1.SelectedItem != null)
					dummyburner4USB = comboBox1.SelectedItem.ToString().Substring(comboBox1.SelectedItem.ToString().Length - 3, 1);
				
				try
				{
					usbman = new USBManager.Manager();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "7converter", 
					                MessageBoxButtons.OK, MessageBoxIcon.Warning);
					checkbox_usb.Checked = false;
					return;
				}
				
				
				comboBox1.Items.Clear();
				DriveProperties[] IMList = usbman.GetDrives();
				foreach (DriveProperties n in IMList)
				{
					
					// Trimming the backslash makes the entry end in "(F:)", like the burner list,
					// so both lists yield the letter by the same index.
					comboBox1.Items.Add(" " + n.Label + " (" + n.Letter.TrimEnd('\\') + ")");
				}
			}
			
			// Sorting reorders the entries, so index 0 is the first one alphabetically, not the
			// first drive found.
			comboBox1.Sorted = true;
			if (comboBox1.Items.Count > 0)
				comboBox1.SelectedIndex = 0;
		}
		
		public void FillVersionsBox()
		{
			comboBox2.Items.Clear();
			if (checkbox_win8.Checked == true)
				sconv = new Win8Converter();
			else
				sconv = new Win7Converter();

			// WinVersions must not be empty, or setting SelectedIndex to 0 throws.
			foreach (string n in sconv.WinVersions)
				comboBox2.Items.Add(n);
			comboBox2.SelectedIndex = 0;
		}
		
		
		
		
		/// <summary>
		/// Matches by name prefix, so "7z" matches any process whose name starts with it. With flag
		/// 1, only the first match is killed before returning true.
		/// </summary>
		private bool existKillProcess(string name, int flag)
		{
			foreach (System.Diagnostics.Process p in System.Diagnostics.Process.GetProcesses())
			{
				if (p.ProcessName.StartsWith(name))
				{
					if (flag == 1)
						p.Kill();
					return true;
				}
			}
			return false;
		}
		
		
		/// <summary>
		/// Writes an embedded resource to the working directory as a hidden file, and does nothing
		/// if the named file already exists. "dll" and "8.bin" are keys rather than file names:
		/// they write 7z.dll and boot8.bin. The existence check looks at the key, and CreateNew
		/// throws if the real file is there, so button2_Click deletes those files first.
		/// </summary>
		private void ExtractResource(string exeToRun)
		{
			if (File.Exists(exeToRun) == false)  //check the file exist
			{   byte[] ba = null;
				//copy the file from the assembly
				if (exeToRun.Contains("7z"))
					ba = Properties.Resources._7z;
				else if (exeToRun.CompareTo("dll") == 0)
				{
					ba = Properties.Resources._7z1;
					
					//have to build the stream (7z.dll) separately .dammit!
							using (FileStream fs = new FileStream("7z.dll", FileMode.CreateNew))
							{
								fs.Write(ba, 0, ba.Length);
							}
							File.SetAttributes("7z.dll", FileAttributes.Hidden);
							return;
				}
				
				else if (exeToRun.Contains("boot.bin"))
					ba = main.Properties.Resources.boot;
				else if (exeToRun.CompareTo("8.bin") == 0)
				{
					ba = Properties.Resources.boot8;
					//build the stream
							using (FileStream fs = new FileStream("boot8.bin", FileMode.CreateNew))
							{
								fs.Write(ba, 0, ba.Length);
							}
							File.SetAttributes("boot8.bin", FileAttributes.Hidden);
							return;
				}
				
				using (FileStream fs = new FileStream(exeToRun, FileMode.CreateNew))
				{
					fs.Write(ba, 0, ba.Length);
				}
				File.SetAttributes(exeToRun, FileAttributes.Hidden);
			}
		}

		bool exit = true;
	    
		public Form1()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		
		


		

		void button3_Click(object sender, EventArgs e)  //Browse button
		{
			
			if (checkbox_iso.Checked == true)
			{
				openFileDialog1.InitialDirectory = Application.StartupPath;
				openFileDialog1.FileName = "Select iso image";
				openFileDialog1.Filter = "iso files (*.iso)|*.iso";
				if(openFileDialog1.ShowDialog() == DialogResult.OK)
				{
				    source = openFileDialog1.FileName;
				    // An image in the working directory keeps only its file name, for example
				    // "win7.iso"; one anywhere else keeps its whole path.
				    if (Path.GetDirectoryName(source) == Environment.CurrentDirectory)
				    	source = source.Substring(source.LastIndexOf("\\") + 1);
				    textBox_source.Text = source;  
				}
			}
			else
			{
				folderBrowserDialog1.SelectedPath = Application.StartupPath;
				if(folderBrowserDialog1.ShowDialog() == DialogResult.OK)
				{
					// This local hides the field, so in the folder case only the text box carries
					// the choice.
					string source = folderBrowserDialog1.SelectedPath;
					// Drive roots such as "C:\" are kept whole, and so are folders outside the
					// working directory. One inside it keeps only its name.
					if (source.Length > 3 && Path.GetDirectoryName(source) == Environment.CurrentDirectory)
						source = source.Substring(source.LastIndexOf("\\") + 1);
					textBox_source.Text = source;
				    source = textBox_source.Text;
				}
			}

		}
		
		//Convert button
		void button2_Click(object sender, EventArgs e)
		{
			string source = textBox_source.Text;
			target = textBox_target.Text;
			

			if (checkbox_iso.Checked == true)
			{
				Utilities.DeleteDirectory("extracted_iso");
			}
			else
			{
				// A source that is itself the "dvd_source" folder is not deleted.
				if (source.CompareTo("dvd_source") != 0)
					Utilities.DeleteDirectory("dvd_source");
			}
			
			// An empty target, or one without ".iso", defaults to "<edition>.iso", for example
			// "Professional.iso".
			if (string.IsNullOrWhiteSpace(target) || !target.Contains(".iso"))
			{
				if (comboBox2.SelectedItem != null)
				target = textBox_target.Text = comboBox2.SelectedItem.ToString() + ".iso";
			}
			
			
			if ((comboBox2.SelectedItem != null) && (comboBox1.SelectedItem != null) && !string.IsNullOrWhiteSpace(source) && !string.IsNullOrWhiteSpace(target))
			{
				button_convert.Enabled = false;
				checkbox_iso.Enabled = false;
				checkbox_eject.Enabled = false;
				checkBox_brn.Enabled = false;
				checkbox_win8.Enabled = false;
				checkbox_usb.Enabled = false;
				comboBox1.Enabled = false;
				comboBox2.Enabled = false;
				label_status.Text = ("Status: Working...");
				button_exit.Text = "Cancel";
				// With exit false, the exit button cancels the job instead of quitting.
				exit = false;
				
				// remove previous extractions
				Utilities.DeleteFile("7z.exe");
				Utilities.DeleteFile("7z.dll");
				Utilities.DeleteFile("boot.bin");
				Utilities.DeleteFile("boot8.bin");
				
				
				
				
				//extract 7-zip executable
				ExtractResource("7z.exe");
				ExtractResource("dll");
				ExtractResource("boot.bin"); //XP/Vista/7 boot image
				ExtractResource("8.bin");  // win 8 boot image
				
				
				// RunWorkerAsync throws if the worker is still busy. Disabling the convert button
				// above is what prevents a second start.
				backgroundWorker1.RunWorkerAsync();
				
			}
			
		}
		
		

		
		void button1_Click(object sender, EventArgs e)  //cancel/exit button
		{
			if (button_exit.Text.CompareTo("Cancel") == 0)
				label_status.Text = "Status: Abording...";
			// CancelAsync only sets a flag that DoWork polls. The cleanup below runs without
			// waiting for the worker.
			backgroundWorker1.CancelAsync();
			
			
			groupBox2.Text = "";
			progressBar1.Value = 0;
			
			//kill any running 7-zip process i.e while extracting
			//there could be some hidden running processes, terminate anyway..
			existKillProcess("7z", 1 );
			
			//clean up..delete the extraction directory..remove the stream
			try
			{
				Utilities.DeleteDirectory(Application.StartupPath + "\\extracted_iso");
				System.Threading.Thread.Sleep(100);
				Utilities.DeleteDirectory(Application.StartupPath + "\\dvd_source");
				Utilities.DeleteFile("7z.exe");
				Utilities.DeleteFile("7z.dll");
				Utilities.DeleteFile("boot.bin");
				Utilities.DeleteFile("boot8.bin");
				Utilities.DeleteFile("script.txt");
			}
			catch
			{}
			
			existKillProcess("7c-UI", 1 );

			// While a job runs, keep the window open instead of exiting; RunWorkerCompleted resets
			// the UI once the worker has stopped.
			if (exit == false)
			{
				//terminate converting
				if (backgroundWorker1.IsBusy == false)
					startup();
				return;
			}

			Application.Exit();
		}
		
		
		//form is being loaded
		void Form1_Load(object sender, EventArgs e)
		{
			label_status.Text = "Status: Idle";
			
			//populate the burning drives
			FillDrivesBox();
			FillVersionsBox();
			
			comboBox2.SelectedIndex = 0;
			
			//find how many cpu cores we have
			GetCores();
		}

		
		void button4_Click(object sender, EventArgs e)  //about button
		{
			TaskDialog taskDialog = new TaskDialog();
			taskDialog.OwnerWindowHandle = this.Handle;
			taskDialog.Caption = "About 7converter";
			taskDialog.InstructionText = "Information";
			taskDialog.HyperlinksEnabled = true;
			taskDialog.HyperlinkClick += new EventHandler<TaskDialogHyperlinkClickedEventArgs>(taskDialog_HyperlinkClick);
			taskDialog.Text = "7converter can convert any version of windows 7/8 installation disc, or ISO image to any other available, or a multi-version image.\n\n" +
			                  "Version : 2.2.0\n" +
			                  "Author : Veldalix\n" +
			                  "Release : 16/10/2012\n"+
			                  "Website : <a href=\"http://www.project-site.example\">7converter</a>";
			taskDialog.DetailsExpandedLabel = "Acknowledgements";
			taskDialog.DetailsCollapsedLabel = "Acknowledgements";
			taskDialog.DetailsExpandedText = "A file archiver with a high compression ratio <a href=\"http://www.7-zip.org\">7-zip</a>\nIcon by zalbefen";
			taskDialog.ExpansionMode = TaskDialogExpandedDetailsLocation.ExpandFooter;
			taskDialog.StandardButtons = TaskDialogStandardButtons.Ok;
			taskDialog.Show();
		}
		static void taskDialog_HyperlinkClick(object sender, TaskDialogHyperlinkClickedEventArgs e)
		{
			Process.Start(e.LinkText); //information is a url
		}
		
		void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			///Form1_FormClosing was just a workaround for the 'X button' that was ignored since we blanked out the close control using CreateParams.
			///left over now.
			// Application.Exit raises FormClosing again; under Mono it has no guard against that.
			if (e.CloseReason == CloseReason.ApplicationExitCall)
				return;
			button_exit.Text = "Exit";
			// Setting exit to true makes button1_Click take the Application.Exit path.
			exit = true;
			
			button1_Click(sender, e);
			
		}
		/// <summary>
		/// Reads or changes the window's controls on the window's own thread, for the worker.
		/// </summary>
		private T OnUI<T>(Func<T> access)
		{
			return (T)Invoke(access);
		}
		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			int selectedversion = -1;
			int index = 1;
			int cancelthread = 0;

			// A cancel that arrives before any work starts ends here with nothing to clean up.
			if (backgroundWorker1.CancellationPending == true)
			{
				e.Cancel = true;
				cancelthread = 1;
			    return;
			}



			/** check if windows 7 or 8 **/
			string boot_image;
			string label;
			if (sconv.Mode == OS.WIN_7)
			{
				boot_image = "boot.bin";
				label = "Win7_";
			}
			else
			{
				boot_image = "boot8.bin";
				label = "Win8_";
			}

			string eject;
			if (checkbox_eject.Checked == true)
				eject = "eject:yes";
			else
				eject = "eject:no";

			// Takes the third-last character of the entry, which is the drive letter in both list
			// formats. For example, "  DVDRAM (E:)" gives 'E'. A selection must exist.
			if (checkbox_usb.Checked == false)
			{
				//store selected burner
				dummyburner4USB = OnUI(() => comboBox1.SelectedItem.ToString().Substring(comboBox1.SelectedItem.ToString().Length - 3, 1));
			}

			//get the requested job and parameters

			string[] myargs = new string[] { "ISOB", dummyburner4USB, OnUI(() => textBox_source.Text), eject, target, label + target, "UDF", boot_image };
			try
			{
				burner = new IMAPI2Burner.Burner(myargs);
			}
			catch (Exception ex1)
			{
				MessageBox.Show(ex1.Message);
				// Without a burner for this job's source and drive there is nothing to go on with.
				e.Cancel = true;
				return;
			}
			
			
			if (backgroundWorker1.CancellationPending == true)
			{
				e.Cancel = true;
				cancelthread = 1;
			    return;
			}
			
			//wait to get source if it's an image..Get the burner to extract the image
			Thread.Sleep(100);
			if (burner.SelectedTarget.Type == DATATYPE.BRNTYPE_ISO)
			{
				// Extraction is tracked only by whether a process whose name starts with "7z"
				// exists. That is why the waits below come before the first check.
				Thread statusth1 = new Thread(delegate() {burner.ExtractIso();});
				Thread.Sleep(100);
				if (cancelthread == 0)
					statusth1.Start();
				
				Thread.Sleep(300);
				
				//500ms blind spot
				if (checkbox_iso.Checked == true && existKillProcess("7z", 0) == false)
					Thread.Sleep(100);

				//while burner is extracting
				while (existKillProcess("7z", 0) == true)
				{
					if (backgroundWorker1.CancellationPending == true)
					{
						statusth1.Abort();
						cancelthread = 1;
						e.Cancel = true;
						return;
					}
					
					// Each poll adds one point. Here the bar stops at 44, and later stages lift it
					// further. Values over 100 are dropped in ProgressChanged.
					if (progressBar1.Value < 44)
						index++;
					
					OnUI(() => label_status.Text = "Status: Extracting...");
					OnUI(() => groupBox2.Text = ("Overall: " + progressBar1.Value.ToString() + "%"));
					
					// The poll interval is 8 s on two cores or fewer and 4 s otherwise. The same
					// rule is repeated in every stage below.
					if (cores <= 2)
						System.Threading.Thread.Sleep(8000);
					else if (cores > 2)
						System.Threading.Thread.Sleep(4000); //this is a tough one
					
					backgroundWorker1.ReportProgress(index);
				}
				try
				{
					// Rebuild the burner around the extracted folder so that the later stages see
					// a folder target instead of the image.
					myargs[2] = "extracted_iso";
					burner = new IMAPI2Burner.Burner(myargs);
					System.Threading.Thread.Sleep(100);
				}
				catch
				{
					e.Cancel = true;
					return;
				}
			}
			
			
			
			
			if (IMAPI2Burner.Burner.IsCDDrive(burner.SelectedTarget.Target) == true)  //source is DVD
			{
				Thread statusth1 = new Thread(delegate() {burner.CopyFromDrive();});
				Thread.Sleep(100);
				if (cancelthread == 0)
					statusth1.Start();
				
				
				if (burner.IsCopying == false)
					Thread.Sleep(300);
				
				while (burner.IsCopying == true)
				{
					if (backgroundWorker1.CancellationPending == true)
					{
						cancelthread = 1;
						statusth1.Abort();
						e.Cancel = true;
						return;
					}

					index++;
					OnUI(() => label_status.Text = "Status: Copying files from DVD...");
					OnUI(() => groupBox2.Text = "Overall: " + progressBar1.Value.ToString() + "%");
					
					if (cores <= 2)
						System.Threading.Thread.Sleep(8000);
					else if (cores > 2)
						System.Threading.Thread.Sleep(4000);
					
					backgroundWorker1.ReportProgress(index);
				}
				
				try
				{
					// Same as above, with the copied DVD tree as the new source.
					myargs[2] = "dvd_source";
					burner = new IMAPI2Burner.Burner(myargs);
					System.Threading.Thread.Sleep(100);
				}
				catch
				{
					e.Cancel = true;
					return;
				}
			}
			
			
			
			// Conversion runs only for a folder source that is not an optical drive. After the
			// rebuilds above, this also covers an extracted ISO and a copied DVD.
			if (burner.SelectedTarget.Type == DATATYPE.BRNTYPE_FOLDER)
			if (IMAPI2Burner.Burner.IsCDDrive(burner.SelectedTarget.Target) == false)  //not a dvd
			{
				string edition = OnUI(() => comboBox2.SelectedItem.ToString());
				switch(sconv.Mode)
				{
					case OS.WIN_7:

						//get the selected version
						if (edition.Equals("Starter"))
							selectedversion = 0;
						else if (edition.Equals("HomeBasic"))
							selectedversion = 1;
						else if (edition.Equals("HomePremium"))
							selectedversion = 2;
						else if (edition.Equals("Professional"))
							selectedversion = 3;
						else if (edition.Equals("Ultimate"))
							selectedversion = 4;
						else if (edition.Equals("VersionSelector"))
							selectedversion = 5;
						break;

					case OS.WIN_8:
						//get the selected version
						if (edition.Equals("Core"))
							selectedversion = 0;
						// Separate ifs work the same as else-if here because the names are
						// distinct.
						if (edition.Equals("Professional"))
							selectedversion = 1;
						if (edition.Equals("Enterprise"))
							selectedversion = 2;
						if (edition.Equals("VersionSelector"))
							selectedversion = 3;
						break;
				}
				//get the requested edition  from the combo box
				Thread statusth1 = new Thread(delegate() {sconv.ConvertTo(burner.SelectedTarget.Target, (uint)selectedversion);});
				Thread.Sleep(100);
				
				if (cancelthread == 0)
					statusth1.Start();
				
				if (sconv.isConverting == false)
					Thread.Sleep(300);
				
				while (sconv.isConverting == true)
				{
					if (backgroundWorker1.CancellationPending == true)
					{
						cancelthread = 1;
						statusth1.Abort();
						e.Cancel = true;
						return;
					}

					index++;
					OnUI(() => label_status.Text = "Status: Converting...");
					OnUI(() => groupBox2.Text = ("Overall: " + progressBar1.Value.ToString() + "%"));
					if (cores <= 2)
						System.Threading.Thread.Sleep(8000);
					else if (cores > 2)
						System.Threading.Thread.Sleep(4000);
					
					backgroundWorker1.ReportProgress(index);
				}
				
				System.Threading.Thread.Sleep(100);
				
			}
			
			//check usb
			if (checkbox_usb.Checked == true)
			{
				// For example, " Kingston (F:)" trims to "Kingston (F:)", and Length - 3 picks
				// 'F'.
				string driveletter = OnUI(() => comboBox1.SelectedItem.ToString()).Trim();
				driveletter = driveletter.Substring(driveletter.Length - 3, 1);
				
				usbman = new USBManager.Manager(driveletter, burner.SelectedTarget.Target);
				Thread statusth1 = new Thread(delegate() {usbman.CreateUSB();});
				Thread.Sleep(100);
				if (cancelthread == 0)
				{
					// The status is set before the thread starts so that the loop below sees
					// CREATE_USB even if CreateUSB has not run yet. The inner loops follow the
					// sub-stages, and the outer loop ends once the status leaves all of them.
					usbman.Status = STATE.CREATE_USB; //setting the initial point
					statusth1.Start();
				}

				while (usbman.Status == STATE.CREATE_USB)  //coordinating..
				{
					if (backgroundWorker1.CancellationPending == true)
					{
						cancelthread = 1;
						statusth1.Abort();
						e.Cancel = true;
						return;
					}
					
					if (progressBar1.Value < 99) //covers most of the remainning % for this point
						index++;
					OnUI(() => label_status.Text = "Status: Creating Bootable USB Drive...");
					OnUI(() => groupBox2.Text = "Overall: " + progressBar1.Value.ToString() + "%");
					if (cores <= 2)
						System.Threading.Thread.Sleep(8000);
					else if (cores > 2)
						System.Threading.Thread.Sleep(4000);
					
					backgroundWorker1.ReportProgress(index);
					
					while (usbman.Status == STATE.PREPARE_DRIVE)
					{
						if (backgroundWorker1.CancellationPending == true)
						{
							cancelthread = 1;
							statusth1.Abort();
							e.Cancel = true;
							return;
						}
						
						if (progressBar1.Value < 10) //// goes to 11% applies to all "while" loops in this scope
							index++;
						OnUI(() => label_status.Text = "Status: Preparing USB Drive...");
						OnUI(() => groupBox2.Text = "Overall: " + progressBar1.Value.ToString() + "%");
						if (cores <= 2)
							System.Threading.Thread.Sleep(8000);
						else if (cores > 2)
							System.Threading.Thread.Sleep(4000);
						
						backgroundWorker1.ReportProgress(index);
					}
					
					while (usbman.Status == STATE.COPYTO_USB)
					{
						if (backgroundWorker1.CancellationPending == true)
						{
							cancelthread = 1;
							statusth1.Abort();
							e.Cancel = true;
							return;
						}	
						
						if (progressBar1.Value < 90)  //goes to 88%
							index++;
						OnUI(() => label_status.Text = "Status: Copying Source Files to USB Drive...");
						OnUI(() => groupBox2.Text = "Overall: " + progressBar1.Value.ToString() + "%");
						// The copy stage polls every 96 s or 48 s, so each added point stands for
						// a much longer wait.
						if (cores <= 2)
							System.Threading.Thread.Sleep(96000);
						else if (cores > 2)
							System.Threading.Thread.Sleep(48000);
						
						backgroundWorker1.ReportProgress(index);
					}
					
					
					while (usbman.Status == STATE.WRITE_BOOTINFO)
					{
						if (backgroundWorker1.CancellationPending == true)
						{
							cancelthread = 1;
							statusth1.Abort();
							e.Cancel = true;
							return;
						}
						
						if (progressBar1.Value < 98) //goes to 99..completes at 100 outside this loop
							index++;	
						
						OnUI(() => label_status.Text = "Status: Making USB Drive Bootable...");
						OnUI(() => groupBox2.Text = "Overall: " + progressBar1.Value.ToString() + "%");
						if (cores <= 2)
							System.Threading.Thread.Sleep(8000);
						else if (cores > 2)
							System.Threading.Thread.Sleep(4000);
						
						backgroundWorker1.ReportProgress(index);
					}
					
					
					
				}
				
				
				
				System.Threading.Thread.Sleep(100);
				OnUI(() => button_exit.Enabled = true);
				
				//we should have near 100% at this point , shouldn't we?
				//make it up
				System.Threading.Thread.Sleep(100);
				// Forced to 100 when the stage ends, whatever the polls reached.
				index = 100;
				backgroundWorker1.ReportProgress(index);
				
			}
			
			
			if (checkbox_usb.Checked == false) //not usb
			{
				//make iso
				Thread statusth1 = new Thread(delegate() {burner.MakeIso(myargs[4], myargs[5], burner.SelectedFileSystem, myargs[7]);});
				OnUI(() => button_exit.Enabled = false);  //wait till we done all our work lol
				Thread.Sleep(100);
				
				if (cancelthread == 0)
					statusth1.Start();
				
				
				if (burner.IsBuildingISO == false)
					Thread.Sleep(300);
				
				while (burner.IsBuildingISO == true)
				{
					if (backgroundWorker1.CancellationPending == true)
					{
						cancelthread = 1;
						statusth1.Abort();
						e.Cancel = true;
						return;
					}
					
					if (progressBar1.Value < 99)
						index++;	
					OnUI(() => label_status.Text = "Status: Generating image...");
					OnUI(() => groupBox2.Text = ("Overall: " + progressBar1.Value.ToString() + "%"));
					if (cores <= 2)
						System.Threading.Thread.Sleep(8000);
					else if (cores > 2)
						System.Threading.Thread.Sleep(4000);
					
					backgroundWorker1.ReportProgress(index);
				}
				
				OnUI(() => button_exit.Enabled = true);
				
				//we should have near 100% at this point , shouldn't we?
				//make it up
				index = 100;
				backgroundWorker1.ReportProgress(index);
				System.Threading.Thread.Sleep(100);
				
				//check if we should burn now
			     /*NO BURN for USB*/
				if(checkBox_brn.Checked == true && checkbox_usb.Checked == false)
				{
					index = 1;
					// index restarts at 1, so the bar starts again for the burn and climbs until
					// it reads 99.
					Thread statusth2 = new Thread(delegate() { burner.Burn(burner.Eject); });
					OnUI(() => button_exit.Enabled = false);  //wait till we done eveything
					Thread.Sleep(300);
					
					if (cancelthread == 0)
						statusth2.Start();
					
					if (burner.IsBurning == false)
						Thread.Sleep(400);
					
					while (burner.IsBurning == true)
					{
						if (backgroundWorker1.CancellationPending == true)
						{
							statusth2.Abort();
							e.Cancel = true;
							return;
						}
						
						if (progressBar1.Value != 99)
							index++;	
						OnUI(() => label_status.Text = "Status: Burning...");
						OnUI(() => groupBox2.Text = ("Overall: " + progressBar1.Value.ToString() + "%"));
						System.Threading.Thread.Sleep(10000); //not worth giving updates, we could only guess it!
						
						backgroundWorker1.ReportProgress(index);
					}
					
					OnUI(() => button_exit.Enabled = true);
					
					//we should have near 100% at this point , shouldn't we?
					//make it up
					System.Threading.Thread.Sleep(100);
					index = 100;
					backgroundWorker1.ReportProgress(index);
				}//end of if(checkBox_brn.Checked == true)
				
			} //end of non-usb job
			
		}
		void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Reports over 100 are ignored, so the bar keeps its last value.
			if (e.ProgressPercentage <= 100)
				progressBar1.Value = e.ProgressPercentage;
		}
		
		//backgroudworker is over  success

		void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MessageBox.Show(" Fatal Error: " + e.Error.Message);
			}
			startup();
			if (e.Error == null && e.Cancelled == false)
				label_status.Text = "Status: Done";
		}
		
		
		/// <summary>
		/// Clearing the target box lets the next run fall back to the default
		/// "&lt;edition&gt;.iso".
		/// </summary>
		private void startup()
		{
			//post conversion/creation/burning, preparing the ui for next use
			groupBox2.Text = "";
			label_status.Text = "Status: Idle";
			textBox_target.Text = "";
			button_exit.Text = "Exit";
			if (button_exit.Enabled == false)
				button_exit.Enabled = true;
			button_convert.Enabled = true;
			checkbox_iso.Enabled = true;
			checkbox_eject.Enabled = true;
			checkBox_brn.Enabled = true;
			checkbox_win8.Enabled = true;
			checkbox_usb.Enabled = true;
			
			// Rebuilds the converter, so its mode follows the Windows 8 box for the next job.
			FillVersionsBox();    //change version..in case they did switch..
			
			comboBox1.Enabled = true;
			comboBox2.Enabled = true;
			exit = true;
		}

		void Checkbox_win8CheckedChanged(object sender, EventArgs e)
		{ 
			//if user ticked win8 box
			FillVersionsBox(); //update accordingly
		}
		
		void Checkbox_usbCheckedChanged(object sender, EventArgs e)
		{
			//if user ticked usb box
			//update burners list accordingly
			FillDrivesBox();
		}
	}
}
