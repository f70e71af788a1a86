namespace main
{
	partial class Form1
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_source = new System.Windows.Forms.Label();
			this.label_target = new System.Windows.Forms.Label();
			this.textBox_source = new System.Windows.Forms.TextBox();
			this.textBox_target = new System.Windows.Forms.TextBox();
			this.button_exit = new System.Windows.Forms.Button();
			this.button_convert = new System.Windows.Forms.Button();
			this.button_browse = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.label_status = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.button_about = new System.Windows.Forms.Button();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.checkbox_iso = new System.Windows.Forms.CheckBox();
			this.label_sourceType = new System.Windows.Forms.Label();
			this.checkbox_eject = new System.Windows.Forms.CheckBox();
			this.label_eject = new System.Windows.Forms.Label();
			this.label_brn = new System.Windows.Forms.Label();
			this.checkBox_brn = new System.Windows.Forms.CheckBox();
			this.label_Win8 = new System.Windows.Forms.Label();
			this.checkbox_win8 = new System.Windows.Forms.CheckBox();
			this.checkbox_usb = new System.Windows.Forms.CheckBox();
			this.lbl_usb = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label_source
			// 
			this.label_source.AutoSize = true;
			this.label_source.Location = new System.Drawing.Point(11, 18);
			this.label_source.Name = "label_source";
			this.label_source.Size = new System.Drawing.Size(41, 13);
			this.label_source.TabIndex = 0;
			this.label_source.Text = "Source";
			// 
			// label_target
			// 
			this.label_target.AutoSize = true;
			this.label_target.Location = new System.Drawing.Point(11, 53);
			this.label_target.Name = "label_target";
			this.label_target.Size = new System.Drawing.Size(38, 13);
			this.label_target.TabIndex = 1;
			this.label_target.Text = "Target";
			// 
			// textBox_source
			// 
			this.textBox_source.Location = new System.Drawing.Point(47, 18);
			this.textBox_source.Name = "textBox_source";
			this.textBox_source.Size = new System.Drawing.Size(223, 20);
			this.textBox_source.TabIndex = 2;
			// 
			// textBox_target
			// 
			this.textBox_target.Location = new System.Drawing.Point(45, 53);
			this.textBox_target.Name = "textBox_target";
			this.textBox_target.Size = new System.Drawing.Size(249, 20);
			this.textBox_target.TabIndex = 3;
			// 
			// button_exit
			// 
			this.button_exit.Location = new System.Drawing.Point(14, 54);
			this.button_exit.Name = "button_exit";
			this.button_exit.Size = new System.Drawing.Size(85, 24);
			this.button_exit.TabIndex = 5;
			this.button_exit.Text = "Exit";
			this.button_exit.UseVisualStyleBackColor = true;
			this.button_exit.Click += new System.EventHandler(this.button1_Click);
			// 
			// button_convert
			// 
			this.button_convert.Location = new System.Drawing.Point(110, 54);
			this.button_convert.Name = "button_convert";
			this.button_convert.Size = new System.Drawing.Size(91, 24);
			this.button_convert.TabIndex = 6;
			this.button_convert.Text = "Convert";
			this.button_convert.UseVisualStyleBackColor = true;
			this.button_convert.Click += new System.EventHandler(this.button2_Click);
			// 
			// button_browse
			// 
			this.button_browse.Location = new System.Drawing.Point(270, 14);
			this.button_browse.Name = "button_browse";
			this.button_browse.Size = new System.Drawing.Size(21, 20);
			this.button_browse.TabIndex = 7;
			this.button_browse.Text = "..";
			this.button_browse.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.button_browse.UseVisualStyleBackColor = true;
			this.button_browse.Click += new System.EventHandler(this.button3_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.CheckFileExists = false;
			this.openFileDialog1.ReadOnlyChecked = true;
			this.openFileDialog1.RestoreDirectory = true;
			this.openFileDialog1.SupportMultiDottedExtensions = true;
			this.openFileDialog1.Title = "Select ISO image";
			this.openFileDialog1.ValidateNames = false;
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.ShowNewFolderButton = false;
			// 
			// label_status
			// 
			this.label_status.AutoSize = true;
			this.label_status.Location = new System.Drawing.Point(11, 18);
			this.label_status.Name = "label_status";
			this.label_status.Size = new System.Drawing.Size(60, 13);
			this.label_status.TabIndex = 12;
			this.label_status.Text = "Status: Idle";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(17, 186);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(281, 11);
			this.progressBar1.TabIndex = 13;
			// 
			// button_about
			// 
			this.button_about.Location = new System.Drawing.Point(210, 54);
			this.button_about.Name = "button_about";
			this.button_about.Size = new System.Drawing.Size(82, 24);
			this.button_about.TabIndex = 14;
			this.button_about.Text = "About";
			this.button_about.UseVisualStyleBackColor = true;
			this.button_about.Click += new System.EventHandler(this.button4_Click);
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.WorkerReportsProgress = true;
			this.backgroundWorker1.WorkerSupportsCancellation = true;
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textBox_target);
			this.groupBox1.Controls.Add(this.textBox_source);
			this.groupBox1.Location = new System.Drawing.Point(4, -3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(313, 83);
			this.groupBox1.TabIndex = 17;
			this.groupBox1.TabStop = false;
			// 
			// comboBox2
			// 
			this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox2.FormattingEnabled = true;
			this.comboBox2.Location = new System.Drawing.Point(211, 109);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(106, 21);
			this.comboBox2.TabIndex = 22;
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(211, 86);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(106, 21);
			this.comboBox1.TabIndex = 19;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.button_about);
			this.groupBox2.Controls.Add(this.button_convert);
			this.groupBox2.Controls.Add(this.button_exit);
			this.groupBox2.Controls.Add(this.label_status);
			this.groupBox2.Location = new System.Drawing.Point(4, 152);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(313, 87);
			this.groupBox2.TabIndex = 18;
			this.groupBox2.TabStop = false;
			// 
			// checkbox_iso
			// 
			this.checkbox_iso.AutoSize = true;
			this.checkbox_iso.Checked = true;
			this.checkbox_iso.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkbox_iso.Location = new System.Drawing.Point(72, 91);
			this.checkbox_iso.Name = "checkbox_iso";
			this.checkbox_iso.Size = new System.Drawing.Size(44, 17);
			this.checkbox_iso.TabIndex = 9;
			this.checkbox_iso.Text = "ISO";
			this.checkbox_iso.UseVisualStyleBackColor = true;
			// 
			// label_sourceType
			// 
			this.label_sourceType.AutoSize = true;
			this.label_sourceType.Location = new System.Drawing.Point(3, 91);
			this.label_sourceType.Name = "label_sourceType";
			this.label_sourceType.Size = new System.Drawing.Size(68, 13);
			this.label_sourceType.TabIndex = 10;
			this.label_sourceType.Text = "Source Type";
			// 
			// checkbox_eject
			// 
			this.checkbox_eject.AutoSize = true;
			this.checkbox_eject.Location = new System.Drawing.Point(187, 112);
			this.checkbox_eject.Name = "checkbox_eject";
			this.checkbox_eject.Size = new System.Drawing.Size(15, 14);
			this.checkbox_eject.TabIndex = 15;
			this.checkbox_eject.UseVisualStyleBackColor = true;
			// 
			// label_eject
			// 
			this.label_eject.AutoSize = true;
			this.label_eject.Location = new System.Drawing.Point(112, 112);
			this.label_eject.Name = "label_eject";
			this.label_eject.Size = new System.Drawing.Size(71, 13);
			this.label_eject.TabIndex = 16;
			this.label_eject.Text = "Eject Medium";
			// 
			// label_brn
			// 
			this.label_brn.AutoSize = true;
			this.label_brn.Location = new System.Drawing.Point(4, 111);
			this.label_brn.Name = "label_brn";
			this.label_brn.Size = new System.Drawing.Size(61, 13);
			this.label_brn.TabIndex = 20;
			this.label_brn.Text = "Burn Image";
			// 
			// checkBox_brn
			// 
			this.checkBox_brn.AutoSize = true;
			this.checkBox_brn.Location = new System.Drawing.Point(72, 112);
			this.checkBox_brn.Name = "checkBox_brn";
			this.checkBox_brn.Size = new System.Drawing.Size(15, 14);
			this.checkBox_brn.TabIndex = 21;
			this.checkBox_brn.UseVisualStyleBackColor = true;
			// 
			// label_Win8
			// 
			this.label_Win8.Location = new System.Drawing.Point(121, 91);
			this.label_Win8.Name = "label_Win8";
			this.label_Win8.Size = new System.Drawing.Size(64, 17);
			this.label_Win8.TabIndex = 23;
			this.label_Win8.Text = "Windows 8";
			// 
			// checkbox_win8
			// 
			this.checkbox_win8.Location = new System.Drawing.Point(187, 91);
			this.checkbox_win8.Name = "checkbox_win8";
			this.checkbox_win8.Size = new System.Drawing.Size(14, 14);
			this.checkbox_win8.TabIndex = 24;
			this.checkbox_win8.Text = "checkBox1";
			this.checkbox_win8.UseVisualStyleBackColor = true;
			this.checkbox_win8.CheckedChanged += new System.EventHandler(this.Checkbox_win8CheckedChanged);
			// 
			// checkbox_usb
			// 
			this.checkbox_usb.AutoSize = true;
			this.checkbox_usb.Location = new System.Drawing.Point(72, 132);
			this.checkbox_usb.Name = "checkbox_usb";
			this.checkbox_usb.Size = new System.Drawing.Size(15, 14);
			this.checkbox_usb.TabIndex = 26;
			this.checkbox_usb.UseVisualStyleBackColor = true;
			this.checkbox_usb.CheckedChanged += new System.EventHandler(this.Checkbox_usbCheckedChanged);
			// 
			// lbl_usb
			// 
			this.lbl_usb.AutoSize = true;
			this.lbl_usb.Location = new System.Drawing.Point(4, 132);
			this.lbl_usb.Name = "lbl_usb";
			this.lbl_usb.Size = new System.Drawing.Size(63, 13);
			this.lbl_usb.TabIndex = 25;
			this.lbl_usb.Text = "Create USB";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(320, 245);
			this.Controls.Add(this.checkbox_usb);
			this.Controls.Add(this.lbl_usb);
			this.Controls.Add(this.checkbox_win8);
			this.Controls.Add(this.label_Win8);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.checkBox_brn);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label_brn);
			this.Controls.Add(this.label_eject);
			this.Controls.Add(this.checkbox_eject);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.label_sourceType);
			this.Controls.Add(this.checkbox_iso);
			this.Controls.Add(this.button_browse);
			this.Controls.Add(this.label_target);
			this.Controls.Add(this.label_source);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = global::main.Properties.Resources._7c;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = "7converter GUI";
			this.TransparencyKey = System.Drawing.Color.Gray;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private System.Windows.Forms.Label lbl_usb;
		private System.Windows.Forms.CheckBox checkbox_usb;
		private System.Windows.Forms.CheckBox checkbox_win8;
		private System.Windows.Forms.Label label_Win8;
		private System.Windows.Forms.Label label_source;
		private System.Windows.Forms.Label label_target;
		private System.Windows.Forms.TextBox textBox_source;
		private System.Windows.Forms.TextBox textBox_target;
		private System.Windows.Forms.Button button_exit;
		private System.Windows.Forms.Button button_convert;
		private System.Windows.Forms.Button button_browse;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.CheckBox checkbox_iso;
		private System.Windows.Forms.Label label_sourceType;
		private System.Windows.Forms.Label label_status;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button button_about;
		private System.Windows.Forms.Label label_eject;
		private System.Windows.Forms.CheckBox checkbox_eject;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label_brn;
		private System.Windows.Forms.CheckBox checkBox_brn;
		private System.Windows.Forms.ComboBox comboBox2;
	}
}
