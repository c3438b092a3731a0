using System;
using System.IO;
using System.Windows.Forms;

namespace obvalor
{
	/// <summary>
	/// The program's main window: the MDI container that every other window opens in.
	/// </summary>
	public class AppController : System.Windows.Forms.Form
	{
		public static NotificationCenter gNotificationCenter = new NotificationCenter();
		public static Random gRand = new Random();
		public static Form gMdiParent;
		private static AppController instance;

		public HelpForm contextSensitiveHelpForm;
		private IObvalorProduct activeObvalorProduct = ProductFactory.CreateProduct(ProductFactory.ProductType.DEMO);
		private DRARONIAStringDictionary iniFileInfoDict;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AppController()
		{
			InitializeComponent();
			instance = this;
			gMdiParent = this;
			iniFileInfoDict = ReadIniFile(Path.Combine(PathManager.SharedInstance().PathToApplicationFolder, "obvalor.ini"));

			// The persistence databases are made before anything opens them.
			Directory.CreateDirectory(Path.GetDirectoryName(PathManager.SharedInstance().PathToPersistenceDatabase));
			PersistenceManager.SharedInstance().CreateDatabaseIfNecessary();
			PersistenceManager.SharedInstance().CreateActivationTimestampDatabaseIfNecessary();
		}

		public static AppController SharedInstance()
		{
			if (instance == null)
			{
				new AppController();
			}
			return instance;
		}

		/// <summary>
		/// The product being studied; with nothing activated it is the demo product.
		/// </summary>
		public IObvalorProduct ActiveObvalorProduct
		{
			get { return activeObvalorProduct; }
			set { activeObvalorProduct = value; }
		}

		public string BuildID
		{
			get { return Application.ProductVersion; }
		}

		/// <summary>
		/// The key=value lines of obvalor.ini beside obvalor.exe, or null when there is no such file.
		/// </summary>
		public DRARONIAStringDictionary IniFileInfoDict
		{
			get { return iniFileInfoDict; }
		}

		private static DRARONIAStringDictionary ReadIniFile(string path)
		{
			if (!File.Exists(path))
			{
				return null;
			}
			DRARONIAStringDictionary dict = new DRARONIAStringDictionary();
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
				{
					dict[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
			}
			return dict;
		}

		public void OpenContextSensitiveHelpForm()
		{
			if (contextSensitiveHelpForm == null || contextSensitiveHelpForm.IsDisposed)
			{
				contextSensitiveHelpForm = new HelpForm();
				contextSensitiveHelpForm.MdiParent = this;
			}
			contextSensitiveHelpForm.Show();
			contextSensitiveHelpForm.Activate();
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
			// 
			// AppController
			// 
			this.ClientSize = new System.Drawing.Size(1024, 740);
			this.IsMdiContainer = true;
			this.Name = "AppController";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Obvalor";
			this.Load += new System.EventHandler(this.AppController_Load);
		}
		#endregion

		private void AppController_Load(object sender, System.EventArgs e)
		{
			ChooseQuizForm chooseQuizForm = ChooseQuizForm.SharedInstance();
			chooseQuizForm.MdiParent = this;
			chooseQuizForm.Show();
		}

		[STAThread]
		static void Main() 
		{
			Application.EnableVisualStyles();
			Application.Run(AppController.SharedInstance());
		}
	}
}
