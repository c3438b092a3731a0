/*
 * Shows help pages in six tabs, each holding a docked WebBrowser that the designer code builds and
 * sizes. When the form loads, each browser navigates to a page in the support files folder.
 * Callers pick a tab by its position with ConfigureHelpWindowDisplayTopic, passing a
 * HelpPageIndices value cast to int. ConfigureHelpWindowForTopic switches to the User Guide tab
 * and opens a named page from the context-sensitive help folder.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;



namespace obvalor
{
	/// <summary>
	/// HelpForm displays the help pages in a set of tabs.
	/// </summary>
	public class HelpForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabPage UserGuideTab;
		private System.Windows.Forms.TabPage ProductSupportTab;
		private System.Windows.Forms.TabPage FAATestCentersTab;
		private System.Windows.Forms.TabPage SMKCTab;
		private System.Windows.Forms.TabControl HelpTabControl;
		private System.Windows.Forms.TabPage PreparationFilesTab;
		private System.Windows.Forms.TabPage TestInstructionsTab;
		private System.Windows.Forms.WebBrowser UserGuideBrowser;
		private System.Windows.Forms.WebBrowser ProductSupportBrowser;
		private System.Windows.Forms.WebBrowser FAATestCentersBrowser;
		private System.Windows.Forms.WebBrowser SMKCBrowser;
		private System.Windows.Forms.WebBrowser TestInstructionsBrowser;
		private System.Windows.Forms.WebBrowser PreparationFilesBrowser;
		private System.ComponentModel.Container components = null;

		#region HelpPageIndices enum
			/// <summary>
			/// Each value is the position of a tab in the order the tabs are added to
			/// HelpTabControl.Controls, not the tab's TabIndex property. For example,
			/// TestInstructions is 4 because its tab is the fifth added, even though its TabIndex
			/// is 6.
			/// </summary>
			public enum HelpPageIndices
		{
			UsersGuide				= 0,
			ProductSupport			= 1,
			FAATestCenters			= 2,
			SMKC					= 3,
			TestInstructions		= 4,
			PreparationFiles		= 5
		}
		#endregion

		#region Constructor and Basic Plumbing
		//-------------------------------------------------------------------------------
		//
		//--											Constructor Plumbing
		//
		//-------------------------------------------------------------------------------

		public HelpForm()
		{
			// This must run before any other member uses the tabs or browsers, since it creates
			// them and hooks HelpForm_Load to the Load event.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is only disposed when disposing is true, and the null check matters
			// because InitializeComponent never assigns it.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpForm));
			this.HelpTabControl = new System.Windows.Forms.TabControl();
			this.UserGuideTab = new System.Windows.Forms.TabPage();
			this.ProductSupportTab = new System.Windows.Forms.TabPage();
			this.FAATestCentersTab = new System.Windows.Forms.TabPage();
			this.SMKCTab = new System.Windows.Forms.TabPage();
			this.TestInstructionsTab = new System.Windows.Forms.TabPage();
			this.PreparationFilesTab = new System.Windows.Forms.TabPage();
			this.UserGuideBrowser = new System.Windows.Forms.WebBrowser();
			this.ProductSupportBrowser = new System.Windows.Forms.WebBrowser();
			this.FAATestCentersBrowser = new System.Windows.Forms.WebBrowser();
			this.SMKCBrowser = new System.Windows.Forms.WebBrowser();
			this.TestInstructionsBrowser = new System.Windows.Forms.WebBrowser();
			this.PreparationFilesBrowser = new System.Windows.Forms.WebBrowser();
			this.HelpTabControl.SuspendLayout();
			this.UserGuideTab.SuspendLayout();
			this.ProductSupportTab.SuspendLayout();
			this.FAATestCentersTab.SuspendLayout();
			this.SMKCTab.SuspendLayout();
			this.TestInstructionsTab.SuspendLayout();
			this.PreparationFilesTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// HelpTabControl
			// 
			this.HelpTabControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.HelpTabControl.Controls.Add(this.UserGuideTab);
			this.HelpTabControl.Controls.Add(this.ProductSupportTab);
			this.HelpTabControl.Controls.Add(this.FAATestCentersTab);
			this.HelpTabControl.Controls.Add(this.SMKCTab);
			this.HelpTabControl.Controls.Add(this.TestInstructionsTab);
			this.HelpTabControl.Controls.Add(this.PreparationFilesTab);
			this.HelpTabControl.Location = new System.Drawing.Point(17, 20);
			this.HelpTabControl.Name = "HelpTabControl";
			this.HelpTabControl.SelectedIndex = 0;
			this.HelpTabControl.Size = new System.Drawing.Size(616, 560);
			this.HelpTabControl.TabIndex = 0;
			// 
			// UserGuideTab
			// 
			this.UserGuideTab.Controls.Add(this.UserGuideBrowser);
			this.UserGuideTab.Location = new System.Drawing.Point(4, 22);
			this.UserGuideTab.Name = "UserGuideTab";
			this.UserGuideTab.Size = new System.Drawing.Size(608, 534);
			this.UserGuideTab.TabIndex = 0;
			this.UserGuideTab.Text = "User Guide";
			// 
			// ProductSupportTab
			// 
			this.ProductSupportTab.Controls.Add(this.ProductSupportBrowser);
			this.ProductSupportTab.Location = new System.Drawing.Point(4, 22);
			this.ProductSupportTab.Name = "ProductSupportTab";
			this.ProductSupportTab.Size = new System.Drawing.Size(608, 534);
			this.ProductSupportTab.TabIndex = 1;
			this.ProductSupportTab.Text = "Product Support";
			// 
			// FAATestCentersTab
			// 
			this.FAATestCentersTab.Controls.Add(this.FAATestCentersBrowser);
			this.FAATestCentersTab.Location = new System.Drawing.Point(4, 22);
			this.FAATestCentersTab.Name = "FAATestCentersTab";
			this.FAATestCentersTab.Size = new System.Drawing.Size(608, 534);
			this.FAATestCentersTab.TabIndex = 2;
			this.FAATestCentersTab.Text = "FAA Test Centers";
			// 
			// SMKCTab
			// 
			this.SMKCTab.Controls.Add(this.SMKCBrowser);
			this.SMKCTab.Location = new System.Drawing.Point(4, 22);
			this.SMKCTab.Name = "SMKCTab";
			this.SMKCTab.Size = new System.Drawing.Size(608, 534);
			this.SMKCTab.TabIndex = 3;
			this.SMKCTab.Text = "SMKC";
			// 
			// TestInstructionsTab
			// 
			this.TestInstructionsTab.Controls.Add(this.TestInstructionsBrowser);
			this.TestInstructionsTab.Location = new System.Drawing.Point(4, 22);
			this.TestInstructionsTab.Name = "TestInstructionsTab";
			this.TestInstructionsTab.Size = new System.Drawing.Size(608, 534);
			this.TestInstructionsTab.TabIndex = 6;
			this.TestInstructionsTab.Text = "Test Instructions";
			// 
			// PreparationFilesTab
			// 
			this.PreparationFilesTab.Controls.Add(this.PreparationFilesBrowser);
			this.PreparationFilesTab.Location = new System.Drawing.Point(4, 22);
			this.PreparationFilesTab.Name = "PreparationFilesTab";
			this.PreparationFilesTab.Size = new System.Drawing.Size(608, 534);
			this.PreparationFilesTab.TabIndex = 5;
			this.PreparationFilesTab.Text = "Preparation Files";
			// 
			// UserGuideBrowser
			// 
			this.UserGuideBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UserGuideBrowser.Location = new System.Drawing.Point(0, 0);
			this.UserGuideBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.UserGuideBrowser.Name = "UserGuideBrowser";
			this.UserGuideBrowser.Size = new System.Drawing.Size(608, 534);
			this.UserGuideBrowser.TabIndex = 0;
			// 
			// ProductSupportBrowser
			// 
			this.ProductSupportBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ProductSupportBrowser.Location = new System.Drawing.Point(0, 0);
			this.ProductSupportBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.ProductSupportBrowser.Name = "ProductSupportBrowser";
			this.ProductSupportBrowser.Size = new System.Drawing.Size(608, 534);
			this.ProductSupportBrowser.TabIndex = 0;
			// 
			// FAATestCentersBrowser
			// 
			this.FAATestCentersBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FAATestCentersBrowser.Location = new System.Drawing.Point(0, 0);
			this.FAATestCentersBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.FAATestCentersBrowser.Name = "FAATestCentersBrowser";
			this.FAATestCentersBrowser.Size = new System.Drawing.Size(608, 534);
			this.FAATestCentersBrowser.TabIndex = 0;
			// 
			// SMKCBrowser
			// 
			this.SMKCBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SMKCBrowser.Location = new System.Drawing.Point(0, 0);
			this.SMKCBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.SMKCBrowser.Name = "SMKCBrowser";
			this.SMKCBrowser.Size = new System.Drawing.Size(608, 534);
			this.SMKCBrowser.TabIndex = 0;
			// 
			// TestInstructionsBrowser
			// 
			this.TestInstructionsBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TestInstructionsBrowser.Location = new System.Drawing.Point(0, 0);
			this.TestInstructionsBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.TestInstructionsBrowser.Name = "TestInstructionsBrowser";
			this.TestInstructionsBrowser.Size = new System.Drawing.Size(608, 534);
			this.TestInstructionsBrowser.TabIndex = 0;
			// 
			// PreparationFilesBrowser
			// 
			this.PreparationFilesBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PreparationFilesBrowser.Location = new System.Drawing.Point(0, 0);
			this.PreparationFilesBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.PreparationFilesBrowser.Name = "PreparationFilesBrowser";
			this.PreparationFilesBrowser.Size = new System.Drawing.Size(608, 534);
			this.PreparationFilesBrowser.TabIndex = 0;
			// 
			// HelpForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(648, 597);
			this.Controls.Add(this.HelpTabControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "HelpForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Obvalor Help";
			this.Load += new System.EventHandler(this.HelpForm_Load);
			this.HelpTabControl.ResumeLayout(false);
			this.UserGuideTab.ResumeLayout(false);
			this.ProductSupportTab.ResumeLayout(false);
			this.FAATestCentersTab.ResumeLayout(false);
			this.SMKCTab.ResumeLayout(false);
			this.TestInstructionsTab.ResumeLayout(false);
			this.PreparationFilesTab.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		
		#region Configure Help Windows
		//-------------------------------------------------------------------------------
		//
		//--										Configure Help Windows
		//
		//-------------------------------------------------------------------------------

		//--------------------------------------------------------
		//--					Configure Help Window Main
		//--------------------------------------------------------

		public void ConfigureHelpWindowDisplayTopic (int topic) 
		{
			// The index counts tabs in the order they were added, so 0 is User Guide and 5 is
			// Preparation Files.
			this.HelpTabControl.SelectedIndex = topic;
		}

		/// <summary>
		/// A context-sensitive help topic is a page of the context-sensitive help folder, shown in
		/// the User's Guide tab.
		/// </summary>
		public void ConfigureHelpWindowForTopic (string topic)
		{
			ConfigureHelpWindowDisplayTopic ((int)HelpPageIndices.UsersGuide);
			// Path.Combine inserts a separator between the folder and the page name if one is
			// needed, so topic "Index" opens Index.html inside PathToCSHFolder.
			this.UserGuideBrowser.Navigate (System.IO.Path.Combine (PathManager.SharedInstance().PathToCSHFolder, topic + ".html"));
		}
		#endregion

		#region Form Load
		//-------------------------------------------------------------------------------
		//
		//											Form Load
		//
		//-------------------------------------------------------------------------------

		private void HelpForm_Load(object sender, System.EventArgs e)
		{
			// Open URL for User Guide
			string fullPath1 = PathManager.SharedInstance().PathToSupportFilesFolder + "stub.html";
			// Each path here is built by plain string concatenation, so PathToSupportFilesFolder
			// must already end with a directory separator for the page name to land inside the
			// folder.
			this.UserGuideBrowser.Navigate (fullPath1);

			// Open URL for Product Support
			string fullPath2 = PathManager.SharedInstance().PathToSupportFilesFolder + "stub.html";
			this.ProductSupportBrowser.Navigate (fullPath2);

			// Open URL for FAA Testing Centers
			string fullPath3 = PathManager.SharedInstance().PathToSupportFilesFolder + "stub.html";
			this.FAATestCentersBrowser.Navigate (fullPath3);

			// Open URL for SMKC Information
			string fullPath4 = PathManager.SharedInstance().PathToSupportFilesFolder + "stub.html";
			this.SMKCBrowser.Navigate (fullPath4);

			// Open URL for Test Instructions
			string fullPath5 = PathManager.SharedInstance().PathToSupportFilesFolder + "stub.html";
			this.TestInstructionsBrowser.Navigate (fullPath5);

			// Open URL for SMKC Information
			string fullPath6 = PathManager.SharedInstance().PathToSupportFilesFolder + "stub.html";
			this.SMKCBrowser.Navigate (fullPath6);

			// Open URL for Preparation Files Explanation
			string fullPath7 = PathManager.SharedInstance().PathToSupportFilesFolder + "stub.html";
			this.PreparationFilesBrowser.Navigate (fullPath7);
		}
		#endregion

	} /* end of class: HelpForm */


} /* end of namespace: obvalor */
