/*
 * Shows a local HTML page of testing centers in an embedded browser. DisplayHTML builds the page's
 * path from the support-files folder and navigates to it. When the file is absent, it shows a
 * warning and closes the form, so a caller gets either the page or a closed form.
 */
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace obvalor
{
	/// <summary>
	/// Summary description for FAATestingCentersForm.
	/// </summary>
	public class FAATestingCentersForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.WebBrowser webBrowser1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FAATestingCentersForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
				components.Dispose();
			
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FAATestingCentersForm));
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowser1
			// 
			this.webBrowser1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.webBrowser1.Location = new System.Drawing.Point(12, 12);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(648, 645);
			this.webBrowser1.TabIndex = 0;
			// 
			// FAATestingCentersForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(672, 669);
			this.Controls.Add(this.webBrowser1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FAATestingCentersForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FAA Testing Centers";
			this.ResumeLayout(false);
		}
		#endregion

		public void DisplayHTML()
		{
			// The folder path and the file name are joined by plain concatenation, so the folder
			// path has to end with a separator for the name to land inside that folder.
			string faaTestingCentersSupportFile =
				PathManager.SharedInstance().PathToSupportFilesFolder
				+ "FAATestingCenters.html";
			try
			{
				// Navigate does not raise FileNotFoundException for a missing local file.
				if (!File.Exists(faaTestingCentersSupportFile))
				{
					// Throwing here sends the missing-file case to the same warning-and-close
					// handling as the catch below.
					throw new FileNotFoundException(null, faaTestingCentersSupportFile);
				}
				webBrowser1.Navigate(
					faaTestingCentersSupportFile
					);
			}
			catch (FileNotFoundException)
			{
				string message = "The FAA Testing Centers support file was not found.";
				string caption = "File Not Found";
				MessageBoxButtons buttons = MessageBoxButtons.OK;

				if (MessageBox.Show( this, message, caption, buttons,
					MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
				{
					this.Close();
				}
			}
		}
	}
}
