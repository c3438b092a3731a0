/*
 * Builds the file system locations and service URLs used by the program from one shared instance.
 * Local paths are composed from the executable's startup folder, the machine-wide or per-user data
 * folders, and fixed folder and file names held in private fields. The paths are recomputed on
 * every get, and no getter checks whether a path exists, except the help folder, which checks one
 * candidate. The URL properties read optional keys from the ini dictionary held by AppController
 * and fall back to built-in defaults.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace obvalor
{
	/// <summary>
	/// PathManager keeps track of where things are in the file system.
	/// </summary>
	internal class PathManager
	{

		/// <summary>
		/// These names are joined to base folders by the properties below, so renaming one moves
		/// every path built from it.
		/// </summary>
		private string QuestionDatabaseFolderName = "db";
		private string ContextSensitiveHelpFolderName = "csh";
		private string ContentFolderName = "content";
		private string Cx3eFolderName = "cx3e";
		private string FigsFolderName = "figs";
		private string LegendsFolderName = "legends";
		private string HtmlHelpFolderName = "htmlhelp";
		private string SupportFilesFolderName = "supportfiles";
		private string SupportFilesProductFolderName = "PWD";
		private string FalconDbFileName = "falcon.db";
		private string PersistenceDbFileName = "persistence.db";
		private string ActTimestampDbFileName = "8FAC882770B8C8B3A1591FDC6FA569A6.db";
		private string UpdatesFolderName = "updates";
		private string ManufacturerName = "WELVALIX";

		/// <summary>
		/// This is the platform separator, a backslash on Windows, used for all manual string
		/// joins.
		/// </summary>
		private char dirsep = System.IO.Path.DirectorySeparatorChar;

		/// <summary>
		/// The constructor is private, so the static instance is the only object, and it is reached
		/// through SharedInstance.
		/// </summary>
		private PathManager()
		{
		}

		/// <summary>
		/// The runtime creates this instance once, when the class is first used.
		/// </summary>
		private static readonly PathManager instance = new PathManager();

		public static PathManager SharedInstance() { return instance; }

		public string PathToApplicationFolder										// /obvalor/online4
		{
			get { return System.Windows.Forms.Application.StartupPath; }
		}

		public string PathToCommonApplicationData
		{
			get {
				// This returns the same value as PathToApplicationDataFolder, because only one
				// instance exists.
				return PathManager.SharedInstance().PathToApplicationDataFolder;
			}
		}

		public string PathToApplicationDataFolder									// $CommonApplicationData$/WELVALIX
		{
			get
			{
				// For example, if CommonApplicationData is C:\ProgramData, the result is
				// C:\ProgramData followed by a separator and the manufacturer folder name.
				return System.Environment.GetFolderPath
					(System.Environment.SpecialFolder.CommonApplicationData)
						+ dirsep + ManufacturerName;
			}
		}

		public string PathToPersistenceDatabase										// $CommonApplicationData$/WELVALIX/persistence.db
		{
			get 
			{
				return PathToApplicationDataFolder + dirsep + PersistenceDbFileName;
			}
		}

		public string PathToActTimestampDatabase										// $Local Application Data$/8FAC882770B8C8B3A1591FDC6FA569A6.db
		{
			get 
			{
				// The base is the current user's local application data folder, unlike the
				// persistence database, which is machine-wide.
				return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData)
					+ dirsep + ActTimestampDbFileName;
			}
		}

		public string PathToQuestionsDatabase										// /obvalor/online4/questions.db
		{
			get
			{
				return PathToApplicationFolder + dirsep + "questions.db";
			}
		}

		public string PathToUserSpecificApplicationData								// /DocumentsAndSettings/username/local/settings...
		{
			get
			{
				return Application.UserAppDataPath;
			}
		}

		public string PathToSupportFilesFolder										// /obvalor/online4/supportfiles/PWD/
		{
			get
			{
				// The result ends with a separator, so PathToContentFolder appends its name
				// directly, for example <app>\supportfiles\PWD\content.
				return PathToApplicationFolder + dirsep + SupportFilesFolderName + dirsep + SupportFilesProductFolderName + dirsep;
			}
		}

		public string PathToContentFolder											// /obvalor/online4/supportfiles/PWD/content
		{
			get
			{
				return PathToSupportFilesFolder + ContentFolderName;
			}
		}

		public string PathToCSHFolder
		{
			get
			{
				// The content\csh folder is preferred when it exists. Otherwise the code falls
				// back to supportfiles\PWD\csh without checking that this folder exists either.
				string search_path = System.IO.Path.Combine(this.PathToContentFolder, this.ContextSensitiveHelpFolderName);
				if (System.IO.Directory.Exists(search_path)) { return search_path; }
				return System.IO.Path.Combine(this.PathToSupportFilesFolder, this.ContextSensitiveHelpFolderName);
			}
		}

		public string PathToQuestionDatabaseFolder									// /obvalor/online4/db
		{
			get
			{
				return PathToApplicationFolder + dirsep + QuestionDatabaseFolderName;
			}
		}

		public string PathToCx3eHtmlFile
		{
			get
			{
				return System.IO.Path.Combine(this.PathToApplicationFolder, this.Cx3eFolderName + System.IO.Path.DirectorySeparatorChar + "index.html");
			}
		}

        public string PathToFigsFolder												// /obvalor/online4/figs/
        {
            get
            {
                // The trailing separator lets PathToLegendsFolder append directly, giving
                // <app>\figs\legends\.
                return this.PathToApplicationFolder
                        + this.dirsep.ToString() + this.FigsFolderName + this.dirsep.ToString();
            }
        }


        public string PathToLegendsFolder											// /obvalor/online4/figs/legends/
		{
			get
			{
				return PathToFigsFolder + LegendsFolderName + dirsep;
			}
		}

		public string PathToHtmlHelpFolder											// /obvalor/online4/htmlhelp/
		{
			get
			{
				return PathToApplicationFolder + dirsep + HtmlHelpFolderName + dirsep;
			}
		}

        public string PathToFalconDatabase                                      // /obvalor/online4/falcon.db
        {
            get
            {
                return PathToApplicationFolder + dirsep + FalconDbFileName;
            }
        }

		
		public ArrayList PathsForQuizDatabases()
		{
			// Directory.GetFiles returns full paths and throws DirectoryNotFoundException if the
			// db folder is missing.
			return new ArrayList(Directory.GetFiles(PathToQuestionDatabaseFolder, "*.db"));
		}
		
		public string PathForQuizDatabaseWithName(string databaseName)
		{
			// The name is appended as given, with no extension added and no check that the file
			// exists.
			return PathToQuestionDatabaseFolder + dirsep + databaseName;
		}

		/// get the url for the cgi folder
		public string UrlForCgiFolder
		{
			get
			{
				
				// A null dictionary or an absent key both lead to the default URL.
				if ((AppController.SharedInstance().IniFileInfoDict != null) && 
					(AppController.SharedInstance().IniFileInfoDict.ContainsKey("URLForCGIFolder"))) 
				{ 
					return AppController.SharedInstance().IniFileInfoDict["URLForCGIFolder"]; 
				}
				else { return "http://online.example";  }
			}
		}

		/// get the path to the updates folder							// $UserSpecificApplicationData/updates
		public string PathToUpdatesFolder
		{
			get 
			{
				// Application.UserAppDataPath is per user, so each Windows account gets its own
				// updates folder.
				return this.PathToUserSpecificApplicationData + dirsep + UpdatesFolderName;
			}
		}

		/// the path to the obvalor exe, e.g., c:\obvalor\online4\obvalor.exe
		public string PathToObvalorExe
		{
			get
			{
				// Unlike PathToApplicationFolder, this value includes the executable's file name.
				return Application.ExecutablePath;
			}
		}

		/// url for remote procedure calls
		public string UrlForRemoteProcedureCalls
		{
			get
			{
				if ((AppController.SharedInstance().IniFileInfoDict != null) && 
					(AppController.SharedInstance().IniFileInfoDict.ContainsKey("RemoteProcedureCallURL"))) 
				{ 
					return AppController.SharedInstance().IniFileInfoDict["RemoteProcedureCallURL"]; 
				}
				else { return "http://online.example/api/xmlrpc";  }
			}
		}


        public string UrlForSchoolRemoteProcedureCalls
        {
            get
            {
                // Without its own key, this falls back to UrlForRemoteProcedureCalls, which may in
                // turn fall back to its default, so school calls go to the general endpoint unless
                // configured separately.
                if ((AppController.SharedInstance().IniFileInfoDict != null) &&
                    (AppController.SharedInstance().IniFileInfoDict.ContainsKey("SchoolRemoteProcedureCallURL")))
                {
                    return AppController.SharedInstance().IniFileInfoDict["SchoolRemoteProcedureCallURL"];
                }
                else { return this.UrlForRemoteProcedureCalls; }
            }
        }
    }
}
