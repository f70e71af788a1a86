// Stand-in for the Windows API Code Pack's TaskDialog, which no package registry here serves:
// a plain WinForms dialog with the caption, the instruction, the text with its links, the
// details under their label, and an OK button. Clicking a link raises HyperlinkClick with the
// link's href as LinkText.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs {
	public enum TaskDialogExpandedDetailsLocation { ExpandFooter }

	[Flags]
	public enum TaskDialogStandardButtons { Ok = 1 }

	public class TaskDialogHyperlinkClickedEventArgs : EventArgs {
		public TaskDialogHyperlinkClickedEventArgs(string linkText) { LinkText = linkText; }
		public string LinkText { get; private set; }
	}

	public class TaskDialog {
		const string Link = "<a href=\"([^\"]*)\">(.*?)</a>";
		public IntPtr OwnerWindowHandle { get; set; }
		public string Caption { get; set; }
		public string InstructionText { get; set; }
		public string Text { get; set; }
		public bool HyperlinksEnabled { get; set; }
		public string DetailsExpandedLabel { get; set; }
		public string DetailsCollapsedLabel { get; set; }
		public string DetailsExpandedText { get; set; }
		public TaskDialogExpandedDetailsLocation ExpansionMode { get; set; }
		public TaskDialogStandardButtons StandardButtons { get; set; }
		public event EventHandler<TaskDialogHyperlinkClickedEventArgs> HyperlinkClick;

		public DialogResult Show() {
			using (Form form = new Form()) {
				form.Text = Caption;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.MinimizeBox = form.MaximizeBox = false;
				form.StartPosition = FormStartPosition.CenterScreen;
				FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
				Label instruction = new Label { Text = InstructionText, AutoSize = true };
				instruction.Font = new Font(instruction.Font, FontStyle.Bold);
				panel.Controls.Add(instruction);
				panel.Controls.Add(LinkedText(Text));
				if (!string.IsNullOrEmpty(DetailsExpandedText)) {
					panel.Controls.Add(new Label { Text = DetailsExpandedLabel, AutoSize = true, Font = instruction.Font });
					panel.Controls.Add(LinkedText(DetailsExpandedText));
				}
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
				panel.Controls.Add(ok);
				form.AcceptButton = ok;
				form.Controls.Add(panel);
				form.ClientSize = panel.GetPreferredSize(Size.Empty);
				return form.ShowDialog(Control.FromHandle(OwnerWindowHandle));
			}
		}

		/// <summary>
		/// A label showing the text with each &lt;a href="X"&gt;T&lt;/a&gt; as a link T that
		/// carries X.
		/// </summary>
		LinkLabel LinkedText(string text) {
			LinkLabel label = new LinkLabel { AutoSize = true, MaximumSize = new Size(440, 0) };
			label.Text = Regex.Replace(text ?? "", Link, "$2");
			label.Links.Clear();
			int removed = 0;
			foreach (Match m in Regex.Matches(text ?? "", Link)) {
				if (HyperlinksEnabled)
					label.Links.Add(m.Index - removed, m.Groups[2].Length, m.Groups[1].Value);
				removed += m.Length - m.Groups[2].Length;
			}
			label.LinkClicked += delegate(object sender, LinkLabelLinkClickedEventArgs e) {
				if (HyperlinkClick != null)
					HyperlinkClick(this, new TaskDialogHyperlinkClickedEventArgs((string)e.Link.LinkData));
			};
			return label;
		}
	}
}
