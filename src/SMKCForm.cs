using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;



namespace obvalor
{
	/// <summary>
	/// This class displays Learning Statement Codes and their definitions,
	/// taken from lsc_defs.html in the support files folder.
	/// </summary>
	public class SMKCForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.WebBrowser webBrowser1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public SMKCForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMKCForm));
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
			this.webBrowser1.Size = new System.Drawing.Size(488, 493);
			this.webBrowser1.TabIndex = 0;
			// 
			// SMKCForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(512, 517);
			this.Controls.Add(this.webBrowser1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SMKCForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Learning Statement Codes";
			this.ResumeLayout(false);
		}
		#endregion
		
		public void DisplayHTML()	
		{
			// The folder path is expected to end with a separator, since the file name is appended
			// directly.
			string filePath = PathManager.SharedInstance().PathToSupportFilesFolder + "lsc_defs.html";
			try
			{
				// Navigate does not raise FileNotFoundException for a missing local file, so the
				// file is checked first and the catch below shows the warning.
				if (!File.Exists(filePath))
				{
					throw new FileNotFoundException(null, filePath);
				}
				webBrowser1.Navigate(filePath);
			}	
			catch (FileNotFoundException)
			{
				string message = "The Preparation support file was not found.";
				string caption = "File Not Found";
				MessageBoxButtons buttons = MessageBoxButtons.OK;

				// Displays the MessageBox.
				if(MessageBox.Show(this, message, caption, buttons, MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1) == DialogResult.OK)
				{
					// The form is closed only after the user acknowledges the message.
					this.Close();
				}
			}	
			
		}
	}
}
