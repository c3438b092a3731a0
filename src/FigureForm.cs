/*
 * Displays the figures named in a pipe-separated string, either in the embedded browser or in the
 * program the system associates with the file. On load the form restores its size and position
 * from settings, titles itself with TestName, fills the list from FigNamesString and binds the
 * checkbox to the external-viewer setting, so FigNamesString must be set before the form loads.
 * Selecting an item shows it in the browser only while that setting is off, whereas a double-click
 * always opens it externally. Closing writes the window bounds back to settings and saves them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace obvalor
{
	/// <summary>
	/// Summary description for FigureForm.
	/// </summary>
	public class FigureForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView FigureListView;
		private System.Windows.Forms.ColumnHeader colFigure;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.WebBrowser webBrowser1;
		private System.Windows.Forms.CheckBox cbOpenFigsExternalViewer;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private string figNamesString;
		/// <summary>
		/// Holds the names in list order, because an index from FigureListView.SelectedIndices is
		/// used directly as an index into this list, so the two must be filled together.
		/// </summary>
		private ArrayList figureList;
		private string testName;


		public FigureForm()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FigureForm));
			this.FigureListView = new System.Windows.Forms.ListView();
			this.colFigure = new System.Windows.Forms.ColumnHeader();
			this.btnClose = new System.Windows.Forms.Button();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.cbOpenFigsExternalViewer = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// FigureListView
			// 
			this.FigureListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.FigureListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.colFigure});
			this.FigureListView.FullRowSelect = true;
			this.FigureListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.FigureListView.Location = new System.Drawing.Point(8, 8);
			this.FigureListView.Name = "FigureListView";
			this.FigureListView.Size = new System.Drawing.Size(112, 491);
			this.FigureListView.TabIndex = 1;
			this.FigureListView.UseCompatibleStateImageBehavior = false;
			this.FigureListView.View = System.Windows.Forms.View.Details;
			this.FigureListView.SelectedIndexChanged += new System.EventHandler(this.FigureListView_SelectedIndexChanged);
			this.FigureListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.FigureListView_MouseDoubleClick);
			// 
			// colFigure
			// 
			this.colFigure.Text = "Figure";
			this.colFigure.Width = 108;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(287, 506);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(100, 20);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Close Figure(s)";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// webBrowser1
			// 
			this.webBrowser1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.webBrowser1.Location = new System.Drawing.Point(126, 8);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(517, 491);
			this.webBrowser1.TabIndex = 4;
			// 
			// cbOpenFigsExternalViewer
			// 
			this.cbOpenFigsExternalViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbOpenFigsExternalViewer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbOpenFigsExternalViewer.Location = new System.Drawing.Point(8, 505);
			this.cbOpenFigsExternalViewer.Name = "cbOpenFigsExternalViewer";
			this.cbOpenFigsExternalViewer.Size = new System.Drawing.Size(202, 21);
			this.cbOpenFigsExternalViewer.TabIndex = 5;
			this.cbOpenFigsExternalViewer.Text = "Open figs in external viewer";
			// 
			// FigureForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(655, 532);
			this.Controls.Add(this.cbOpenFigsExternalViewer);
			this.Controls.Add(this.webBrowser1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.FigureListView);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FigureForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "<name of figure(s)>";
			this.Activated += new System.EventHandler(this.FigureForm_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FigureForm_FormClosing);
			this.Load += new System.EventHandler(this.FigureForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		public string FigNamesString
		{
			get {return figNamesString;}
			set {figNamesString = value;}
		}

		public ArrayList FigureList
		{
			get {return figureList;}
			set {figureList = value;}
		}

		public string TestName
		{
			get {return testName;}
			set {testName = value;}
		}

		public void FillFigureListView()
		{
			// Splits on a literal pipe, so "a|b" gives "a" and "b". A string with no pipe gives
			// one name, and an empty string gives one empty name, so the list is never empty.
			Regex tokenizer = new Regex(@"\|");
			ArrayList aNamesArray = new ArrayList();
			foreach (string aName in tokenizer.Split(FigNamesString))
				aNamesArray.Add(aName);
			FigureList = aNamesArray;

			//Remove any existing items in the FigureListView
			FigureListView.Items.Clear();
			foreach (string aName in FigureList)
				FigureListView.Items.Add(aName);
		}

		private void SelectFirstFigure()
		{
			FigureListView.Items[0].Selected = true;
			FigureListView.Select();
		}

		private void DisplayFigureInEmbeddedBrowser(string figName)
		{
			string figPath = "";
			string noExtensionFigPath = Path.Combine(
				PathManager.SharedInstance().PathToFigsFolder,
				figName
				);
			// A name that is not itself a file is resolved, trying .png before .jpg, so a name with
			// a dot such as "figure3.1" is found too. A name that is a file as given leaves figPath
			// empty and nothing is shown.
			if (!File.Exists(noExtensionFigPath))
			{
				figPath = noExtensionFigPath + ".png";
				if ( !File.Exists(figPath) ) 
				{
					figPath = noExtensionFigPath + ".jpg";
				}
			}
			// When neither extension is found, figPath names a missing file and the browser keeps
			// whatever it showed before.
			if (File.Exists( figPath )) 
			{
				this.webBrowser1.Navigate( figPath );
			} 
		}

		/// <summary>
		/// Resolves the name the same way as the embedded display, then hands the file to
		/// Process.Start, which opens it with the program the system associates with its type.
		/// </summary>
		private void DisplayFigureInExternalViewer(string figName)
		{
			string figPath = "";
			string noExtensionFigPath = Path.Combine(
				PathManager.SharedInstance().PathToFigsFolder,
				figName
				);
			if (!File.Exists(noExtensionFigPath))
			{
				figPath = noExtensionFigPath + ".png";
				if ( !File.Exists(figPath) ) 
				{
					figPath = noExtensionFigPath + ".jpg";
				}
			}
			if (File.Exists( figPath )) 
			{
				Process.Start(figPath);
			} 
		}

		private void FigureForm_Load(object sender, System.EventArgs e)
		{
			// set form size and position from prefs
			try
			{
				// A NullReferenceException from reading these settings is written to the console,
				// and the form keeps its designer size and location.
				this.Size = obvalor.Properties.Settings.Default.FigureFormSize;
				this.Location = obvalor.Properties.Settings.Default.FigureFormLocation;
			}
			catch (NullReferenceException nre) 
			{
				Console.WriteLine(nre);
			}

			//Update the title of the form
			this.Text = "Figures from " + TestName;
			
			//Fill the listview
			FillFigureListView();
		
			// data binding for checkbox
			Binding checkOpenFigExtViewerBinding = 
				new Binding("Checked",
				Properties.Settings.Default,
				"ShouldDisplayFiguresUsingExternalViewer",
				true);
			// The binding writes the checkbox state back to
			// ShouldDisplayFiguresUsingExternalViewer when the checkbox is validated, so toggling
			// it changes how later selections are handled without reopening the form.
			this.cbOpenFigsExternalViewer.DataBindings.Add(checkOpenFigExtViewerBinding);
		}

		private void FigureListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (FigureListView.SelectedIndices.Count > 0)
			{
				int selectedIndex = FigureListView.SelectedIndices[0];
				string figName = (string) FigureList[selectedIndex];
				// With the external-viewer setting on, a single selection shows nothing, and the
				// figure opens only on double-click.
				if (!Properties.Settings.Default.ShouldDisplayFiguresUsingExternalViewer)
					DisplayFigureInEmbeddedBrowser(figName);
			}			
		}

		private void FigureListView_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (FigureListView.SelectedIndices.Count > 0)
			{
				int selectedIndex = FigureListView.SelectedIndices[0];
				string figName = (string) FigureList[selectedIndex];
				DisplayFigureInExternalViewer(figName);
			}
		}

		private void FigureForm_Activated(object sender, System.EventArgs e)
		{
			// Selecting the first item raises SelectedIndexChanged, which shows that figure in the
			// embedded browser. FillFigureListView always adds at least one item. A figure the
			// user has already chosen stays selected when the window is activated again.
			if (!Properties.Settings.Default.ShouldDisplayFiguresUsingExternalViewer && FigureListView.SelectedIndices.Count == 0)
				SelectFirstFigure();
		}

		private void FigureForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// if window is in "normal" mode set the size and position
			if (this.WindowState == FormWindowState.Normal) 
			{
				Properties.Settings.Default.FigureFormSize = this.Size;
				Properties.Settings.Default.FigureFormLocation = this.Location;
			}
			else  // set the size and position for the restored window
			{
				// For a minimized or maximized window, RestoreBounds is saved so that the stored
				// values are the normal-state bounds that Load applies next time.
				Properties.Settings.Default.FigureFormSize = this.RestoreBounds.Size;
				Properties.Settings.Default.FigureFormLocation = this.RestoreBounds.Location;
			}
			// save prefs
			Properties.Settings.Default.Save();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
