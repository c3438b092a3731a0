using System;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;


namespace obvalor
{
	/// <summary>
	/// LegendsForm is the form used to browse all of the legends associated with a particular test.
	/// 
	/// Methods:
	///     *  LegendsForm()
	///     *  LegendsForm_Load()
	///     *  LegendsForm_Closing()
	///     *  rbInstrument_CheckedChanged
	///     *  rbATP_CheckedChanged
	///     *  rbCommercial_CheckedChanged
	///     *  lvLegends_SelectedIndexChanged()
	///     *  FillLegendsList()
	///     *  DisplayURLInBrowser()
	///     *  GetFiguresWithSpecificNameStem()
	///     *  GetStemNameFromSelectedRadioButtons()
	///     *  PopulateListViewWithArrayList()
	///     *  GetNameOfSelectedItemInListView()
	///     *  SelectFirstItemInListView()
	///     *  DisplayNumberOfItemsListed()
	///     *  FormatURL()
	/// </summary>
	public class LegendsForm : System.Windows.Forms.Form
	{
		#region Fields
		//-------------------------------------------------------------------------------
		//
		//											Fields
		//
		//-------------------------------------------------------------------------------
		private System.Windows.Forms.GroupBox gbTests;
		/// <summary>
		/// Shows the count written by DisplayNumberOfItemsListed. The designer text is replaced on
		/// the first fill.
		/// </summary>
		private System.Windows.Forms.Label lblLegends;
		private System.Windows.Forms.RadioButton rbATP;
		private System.Windows.Forms.RadioButton rbInstrument;
		private System.Windows.Forms.RadioButton rbPrivate;
		private System.Windows.Forms.ListView lvLegends;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.WebBrowser webBrowser1;
		private System.Windows.Forms.RadioButton rbCommercial;
		private System.ComponentModel.Container components = null;
		#endregion /* end of region: Fields */


		#region Properties
		//-------------------------------------------------------------------------------
		//
		//											Properties
		//
		//-------------------------------------------------------------------------------
		public string PathToLegendsDirectory
		{
			get 
			{
				// Both GetFiguresWithSpecificNameStem and FormatURL read this folder. FormatURL
				// appends a file name directly, so the path must end with a directory separator.
				return PathManager.SharedInstance().PathToFigsFolder;
			}
		}
		#endregion /* end of region: Properties */


		#region Legends Form and Plumbing
		//-------------------------------------------------------------------------------
		//
		//										Constructor Plumbing
		//
		//-------------------------------------------------------------------------------

		/// <summary>
		/// LegendsForm()
		/// 
		/// LegendsForm is the main, and only, constructor.
		/// </summary>
		public LegendsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// LegendsForm_Load()
		/// 
		/// Executed once at form startup.
		/// </summary>
		private void LegendsForm_Load(object sender, System.EventArgs e)
		{
		} /* end of method: LegendsForm_Load() */

		/// <summary>
		/// InitializeComponent()
		/// 
		/// Required method for Designer support - do not modify the contents of 
		/// this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LegendsForm));
			this.gbTests = new System.Windows.Forms.GroupBox();
			this.rbPrivate = new System.Windows.Forms.RadioButton();
			this.rbInstrument = new System.Windows.Forms.RadioButton();
			this.rbATP = new System.Windows.Forms.RadioButton();
			this.lblLegends = new System.Windows.Forms.Label();
			this.lvLegends = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.rbCommercial = new System.Windows.Forms.RadioButton();
			this.gbTests.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbTests
			// 
			this.gbTests.Controls.Add(this.rbPrivate);
			this.gbTests.Controls.Add(this.rbCommercial);
			this.gbTests.Controls.Add(this.rbInstrument);
			this.gbTests.Controls.Add(this.rbATP);
			this.gbTests.Location = new System.Drawing.Point(10, 16);
			this.gbTests.Name = "gbTests";
			this.gbTests.Size = new System.Drawing.Size(144, 120);
			this.gbTests.TabIndex = 0;
			this.gbTests.TabStop = false;
			this.gbTests.Text = "Tests";
			// 
			// rbPrivate
			// 
			this.rbPrivate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbPrivate.Location = new System.Drawing.Point(16, 90);
			this.rbPrivate.Name = "rbPrivate";
			this.rbPrivate.Size = new System.Drawing.Size(104, 24);
			this.rbPrivate.TabIndex = 3;
			this.rbPrivate.Text = "Private";
			this.rbPrivate.CheckedChanged += new System.EventHandler(this.rbPrivate_CheckedChanged);
			// 
			// rbInstrument
			// 
			this.rbInstrument.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbInstrument.Location = new System.Drawing.Point(16, 66);
			this.rbInstrument.Name = "rbInstrument";
			this.rbInstrument.Size = new System.Drawing.Size(104, 24);
			this.rbInstrument.TabIndex = 2;
			this.rbInstrument.Text = "Instrument";
			this.rbInstrument.CheckedChanged += new System.EventHandler(this.rbInstrument_CheckedChanged);
			// 
			// rbATP
			// 
			this.rbATP.Checked = true;
			this.rbATP.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbATP.Location = new System.Drawing.Point(16, 16);
			this.rbATP.Name = "rbATP";
			this.rbATP.Size = new System.Drawing.Size(104, 24);
			this.rbATP.TabIndex = 1;
			this.rbATP.TabStop = true;
			this.rbATP.Text = "ATP";
			this.rbATP.CheckedChanged += new System.EventHandler(this.rbATP_CheckedChanged);
			// 
			// lblLegends
			// 
			this.lblLegends.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblLegends.Location = new System.Drawing.Point(430, 141);
			this.lblLegends.Name = "lblLegends";
			this.lblLegends.Size = new System.Drawing.Size(120, 16);
			this.lblLegends.TabIndex = 6;
			this.lblLegends.Text = "xx legends";
			this.lblLegends.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lvLegends
			// 
			this.lvLegends.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvLegends.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader1});
			this.lvLegends.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvLegends.LabelWrap = false;
			this.lvLegends.Location = new System.Drawing.Point(168, 21);
			this.lvLegends.Name = "lvLegends";
			this.lvLegends.Size = new System.Drawing.Size(380, 114);
			this.lvLegends.TabIndex = 8;
			this.lvLegends.UseCompatibleStateImageBehavior = false;
			this.lvLegends.View = System.Windows.Forms.View.Details;
			this.lvLegends.SelectedIndexChanged += new System.EventHandler(this.lvLegends_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "File Name";
			this.columnHeader1.Width = 350;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 140);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(424, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "The tests not listed do not have legends in the Computer Testing Supplement.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// webBrowser1
			// 
			this.webBrowser1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.webBrowser1.Location = new System.Drawing.Point(12, 159);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(536, 371);
			this.webBrowser1.TabIndex = 9;
			// 
			// rbCommercial
			// 
			this.rbCommercial.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbCommercial.Location = new System.Drawing.Point(16, 40);
			this.rbCommercial.Name = "rbCommercial";
			this.rbCommercial.Size = new System.Drawing.Size(104, 24);
			this.rbCommercial.TabIndex = 2;
			this.rbCommercial.Text = "Commercial";
			this.rbCommercial.CheckedChanged += new System.EventHandler(this.rbCommercial_CheckedChanged);
			// 
			// LegendsForm
			// 
			this.ClientSize = new System.Drawing.Size(560, 542);
			this.Controls.Add(this.webBrowser1);
			this.Controls.Add(this.lvLegends);
			this.Controls.Add(this.lblLegends);
			this.Controls.Add(this.gbTests);
			this.Controls.Add(this.label1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "LegendsForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CT-8080 Legends";
			this.Activated += new System.EventHandler(this.LegendsForm_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.LegendsForm_Closing);
			this.Load += new System.EventHandler(this.LegendsForm_Load);
			this.gbTests.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion /* end of region: Legends Form and Plumbing */


		#region Form Specific Methods
		//-------------------------------------------------------------------------------
		//
		//										Form Specific Methods
		//
		//-------------------------------------------------------------------------------

		/// <summary>
		/// LegendsForm_Activated()
		/// 
		/// LegendsForm_Activated delegates heavily to fill the listbox of legends properly.
		/// </summary>
		private void LegendsForm_Activated(object sender, System.EventArgs e)
		{
			// The list is built when the form is first activated. Returning to the window keeps
			// the legend the user selected; the radio buttons rebuild the list.
			if (lvLegends.SelectedIndices.Count > 0)
			{
				return;
			}
			string      stemName			= GetStemNameFromSelectedRadioButtons();
			ArrayList   figList				= GetFiguresWithSpecificNameStem(stemName);

			//
			// Build ListView from images (figures) in legend images directory
			//
			PopulateListViewWithArrayList(figList);
			// Selecting the first item raises lvLegends_SelectedIndexChanged, and that handler
			// shows the legend in the browser. The list must be filled before this call.
			SelectFirstItemInListView();
			DisplayNumberOfItemsListed();
		} /* end of method: LegendsForm_Activated() */


		/// <summary>
		/// LegendsForm_Closing()
		/// 
		/// Executed once at form teardown.
		/// </summary>
		private void LegendsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		} /* end of method: LegendsForm_Closing() */


		/// <summary>
		/// lvLegends_SelectedIndexChanged()
		/// 
		/// lvLegends_SelectedIndexChanged is executed on a selection change in the legends 
		/// listbox object;  it displays the selected legend in the web browser.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvLegends_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// how many items are selected?
			if (this.lvLegends.SelectedIndices.Count > 0) 
			{
				//
				// Get name of figure
				//
				string url = GetNameOfSelectedItemInListView();

				// Turn the displayed name into the full path of the graphic file
				url = FormatURL(url);

				// Delegate: display legend image in web browser
				DisplayURLInBrowser(url);
			}
		} /* end of method: lvLegends_SelectedIndexChanged() */


		/// <summary>
		/// rbInstrument_CheckedChanged()
		/// 
		/// Called on Instrument radio button selection;  changes the contents of 
		/// the listbox with the list of instruments.
		/// </summary>
		private void rbInstrument_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires on the button being cleared as well as the one being checked.
			// Switching tests therefore runs FillLegendsList twice, and both runs read the button
			// that is now checked.
			FillLegendsList();
		} /* end of method: rbInstrument_CheckedChanged() */


		/// <summary>
		/// rbATP_CheckedChanged()
		/// 
		/// Called on ATP radio button selection;  changes the contents of the 
		/// listbox with the list of ATP figure images.
		/// </summary>
		private void rbATP_CheckedChanged(object sender, System.EventArgs e)
		{
			FillLegendsList();
		} /* end of method: rbATP_CheckedChanged() */


		/// <summary>
		/// rbPrivate_CheckedChanged()
		/// 
		/// Called on Private radio button selection;  changes the contents of the
		/// listbox with the list of Private figure images.
		/// </summary>
		private void rbPrivate_CheckedChanged(object sender, System.EventArgs e)
		{
			FillLegendsList();
		} /* end of method: rbPrivate_CheckedChanged() */


		/// <summary>
		/// rbCommercial_CheckedChanged()
		/// 
		/// Called on Commercial radio button selection;  changes the contents of the
		/// listbox with the list of Commercial figure images.
		/// </summary>
		private void rbCommercial_CheckedChanged(object sender, System.EventArgs e)
		{
			FillLegendsList();
		} /* end of method: rbCommercial_CheckedChanged() */
		#endregion /* end of region: Form Specific Methods */


		#region Helper Methods
		//-------------------------------------------------------------------------------
		//
		//											Helper Methods
		//
		//-------------------------------------------------------------------------------
		/// <summary>
		/// FillLegendsList()
		/// 
		/// FillLegendsList() shoves a list of legends into the list control;  it is typically
		/// called when the radio buttons are selected, to method the legends listbox'es contents.
		/// </summary>
		private void FillLegendsList()
		{
			// The stem decides which files are listed. Each radio button maps to one file-name
			// prefix in GetStemNameFromSelectedRadioButtons.
			string      stemName		= GetStemNameFromSelectedRadioButtons();
			ArrayList   figList = GetFiguresWithSpecificNameStem(stemName);

			//
			// Build ListView from images (figures) in legend images directory
			//
			PopulateListViewWithArrayList(figList);
			// This must follow PopulateListViewWithArrayList. Selecting an item raises
			// SelectedIndexChanged, which displays that legend.
			SelectFirstItemInListView();
			DisplayNumberOfItemsListed();
		} /* end of method: FillLegendsList() */


		/// <summary>
		/// DisplayURLInBrowser()
		/// 
		/// DisplayURLInBrowser takes a full URL for an image (or figure) and displays it
		/// in the web browser window;  this is typically called after a new selection 
		/// has been made in the legends listbox.
		/// </summary>
		/// <param name="url"></param>
		private void DisplayURLInBrowser(string url)
		{
			// url is a full local path built by FormatURL. Navigate accepts it without a file
			// scheme.
			this.webBrowser1.Navigate (url);
		} /* end of method: DisplayURLInBrowser() */


		/// <summary>
		/// GetFiguresWithSpecificNameStem()
		/// 
		/// GetFiguresWithSpecificNameStem() queries a directory for figure names, subject
		/// to the file stem, and delivers an arraylist that can be subsequently subject
		/// to perusal.
		/// </summary>
		private System.Collections.ArrayList GetFiguresWithSpecificNameStem(string nameStem)
		{
			// Returns the display names of every file in the legends folder whose name starts with
			// nameStem. Extensions are dropped from the names. If no file matches, the result is
			// an empty list.
			string[] filelist;
			ArrayList figureNames = new ArrayList();

			// Get files from selected folder
			filelist = System.IO.Directory.GetFiles(this.PathToLegendsDirectory, nameStem + "*");
					
			// Build a new ArrayList containing the file names (with no extension) 
			// from the Files[] array

			foreach (string f in filelist)
			{
				// Strip path and any extension from the name.
				String s = Path.GetFileNameWithoutExtension(f);

				// Turn the file name prefix into a readable display name
				s = s.Replace("atp_", "ATP ");
				// The prefix replacements run before "legend" is expanded, so "commercial_legend"
				// is renamed in two steps. For example, "atp_legend3" becomes "ATP legend3" and
				// then "ATP Legend 3". FormatURL reverses these exact strings, so the two methods
				// must be changed together.
				s = s.Replace("commercial_", "Commercial ");
				s = s.Replace("instrument_", "Instrument ");
				s = s.Replace("private_", "Private ");
				s = s.Replace("sportpilot_", "Sport Pilot ");
				// Every occurrence of "legend" in the name is replaced, not only the first.
				s = s.Replace("legend", "Legend ");

				// Add to array
				figureNames.Add(s);
			}

			// Sort and return the resulting ArrayList
			figureNames.Sort(new CompareLegendNameAsNumeric());
			// The list is ordered by CompareLegendNameAsNumeric rather than by the plain string
			// order from GetFiles.
			return figureNames;
		} /* end of method: GetFiguresWithSpecificNameStem() */
		

		/// <summary>
		/// GetStemNameFromSelectedRadioButtons()
		/// 
		/// GetStemNameFromSelectedRadioButtons returns the unique file name stem associated 
		/// with the current selection from the test radio button group (i.e. test, written, 
		/// instrument, etc).
		/// </summary>
		/// <returns></returns>
		private string GetStemNameFromSelectedRadioButtons()
		{
			// ATP is checked in the designer, so one of these branches normally matches. The stem
			// is a file-name prefix, not a display name.
			if (rbATP.Checked == true) 
			{
				return "atp_legend";
			} 
			else if (rbCommercial.Checked == true) 
			{
				return "commercial_legend";
			} 
			else if (rbInstrument.Checked == true) 
			{
				return "instrument_legend";
			}
			else if (rbPrivate.Checked == true) 
			{
				return "private_legend";
			}
			// Reached only when no test button is checked. The null result then becomes the
			// pattern "*" in GetFiguresWithSpecificNameStem, so every file in the folder matches.
			return null;
		} /* end of method: GetStemNameFromSelectedRadioButtons() */


		/// <summary>
		/// PopulateListViewWithArrayList()
		/// 
		/// PopulateListViewWithArrayList() takes an arraylist of strings and populates 
		/// the legends listbox control.
		/// </summary>
		/// <param name="figList"></param>
		private void PopulateListViewWithArrayList(ArrayList figList)
		{
			// Clearing first keeps the list from accumulating entries across refills, which happen
			// on activation with no legend selected and on every radio change.
			lvLegends.Items.Clear();

			foreach (String name in figList) 
			{
				lvLegends.Items.Add (name);
			}
		} /* end of method: PopulateListViewWithArrayList() */


		/// <summary>
		/// GetNameOfSelectedItemInListView()
		/// 
		/// GetNameOfSelectedItemInListView returns the name of the entry the user has currently
		/// selected in the legends listbox control.
		/// </summary>
		/// <returns></returns>
		private string GetNameOfSelectedItemInListView()
		{
			// Requires at least one selected item, or indexing [0] throws.
			// lvLegends_SelectedIndexChanged checks SelectedIndices.Count before calling this.
			return lvLegends.SelectedItems[0].Text;
		} /* end of method: GetNameOfSelectedItemInListView() */


		/// <summary>
		/// SelectFirstItemInListView()
		/// 
		/// SelectFirstItemInListView() does what it says, not that it's terribly important.
		/// </summary>
		private void SelectFirstItemInListView()
		{
			// After adding the items to the listview control, force focus on the list box
			// with the .Select() method, then set the item to have selected.
			lvLegends.Select();
			// The guard avoids indexing an empty list when a test has no matching files. In that
			// case the browser keeps showing whatever it last displayed.
			if (lvLegends.Items.Count > 0)
			{
				// Setting Selected raises SelectedIndexChanged, and that is what loads the first
				// legend into the browser.
				lvLegends.Items[0].Selected = true;
			}
		} /* end of method: SelectFirstItemInListView() */


		/// <summary>
		/// DisplayNumberOfItemsListed()
		/// 
		/// DisplayNumberOfItemsListed() informs the user as to how many legends are provided by
		/// the currently selected test.
		/// </summary>
		private void DisplayNumberOfItemsListed() 
		{
			// Only a count of exactly one uses the singular. Zero gives "0 legends".
			if (lvLegends.Items.Count == 1) 
			{
				lblLegends.Text = lvLegends.Items.Count + " legend";
			} 
			else 
			{
				lblLegends.Text = lvLegends.Items.Count + " legends";
			}
		} /* end of method: DisplayNumberOfItemsListed() */


		/// <summary>
		/// FormatURL()
		/// 
		/// FormatURL() turns the displayed name of a legend into the full path of its
		/// graphic file in the legends directory.
		/// </summary>
		/// <param name="oldURL"></param>
		/// <returns></returns>
		private string FormatURL(string oldURL)
		{
			// Reverses the display names made in GetFiguresWithSpecificNameStem, including the
			// space after "Legend". For example, "ATP Legend 3" becomes "atp_legend3", which
			// becomes "<legends folder>atp_legend3.png".
			string url = oldURL;

			// Turn the display name back into the name of the graphic file
			url = url.Replace("ATP Legend ", "atp_legend");
			// Each pattern includes "Legend " with its trailing space. A display name that does
			// not match one of these patterns passes through unchanged.
			url = url.Replace("Commercial Legend ", "commercial_legend");
			url = url.Replace("Instrument Legend ", "instrument_legend");
			url = url.Replace("Private Legend ", "private_legend");
			url = url.Replace("Sport Pilot Legend ", "sportpilot_legend");

			// Make sure file has a .png type
			string ext = ".png";

			// Assemble URL
			url = this.PathToLegendsDirectory + url + ext;
			// The extension is always ".png". The extension of the file found on disk is not kept,
			// because the listing drops it.
			return url;
		} /* end of method: FormatURL() */
		#endregion /* end of region: Helper Methods */

	} /* end of class: LegendsForm() */
} /* end of namespace: obvalor */
