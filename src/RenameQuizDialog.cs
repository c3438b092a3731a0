using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace obvalor
{
	/// <summary>
	/// Asks for a new name for a stored quiz or study session. The caller sets QuizName before
	/// showing it and reads it back after OK.
	/// </summary>
	public class RenameQuizDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblQuizName;
		private System.Windows.Forms.TextBox txtQuizName;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The text box contents; never null (an empty string when the box is empty).
		/// </summary>
		public string QuizName
		{
			get { return txtQuizName.Text; }
			set { txtQuizName.Text = value; }
		}

		public RenameQuizDialog()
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
			this.lblQuizName = new System.Windows.Forms.Label();
			this.txtQuizName = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblQuizName
			// 
			this.lblQuizName.Location = new System.Drawing.Point(12, 12);
			this.lblQuizName.Name = "lblQuizName";
			this.lblQuizName.Size = new System.Drawing.Size(72, 20);
			this.lblQuizName.TabIndex = 3;
			this.lblQuizName.Text = "New Name:";
			this.lblQuizName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtQuizName
			// 
			this.txtQuizName.Location = new System.Drawing.Point(88, 12);
			this.txtQuizName.Name = "txtQuizName";
			this.txtQuizName.Size = new System.Drawing.Size(260, 20);
			this.txtQuizName.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(192, 44);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(273, 44);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// RenameQuizDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(360, 79);
			this.Controls.Add(this.lblQuizName);
			this.Controls.Add(this.txtQuizName);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RenameQuizDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rename";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
