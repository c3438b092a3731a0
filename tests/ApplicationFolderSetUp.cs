using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Under dotnet test, Application.StartupPath is the test host's folder, not the one that
	/// holds obvalor.exe and its data; the data is linked there for the run.
	/// </summary>
	[SetUpFixture]
	public class ApplicationFolderSetUp
	{
		private static readonly string[] names = { "falcon.db", "questions.db", "figs", "htmlhelp", "supportfiles", "cx3e", "obvalor.ini" };

		[OneTimeSetUp]
		public void LinkApplicationData()
		{
			string from = Path.GetDirectoryName(typeof(AppController).Assembly.Location);
			foreach (string name in names)
			{
				if (from != Application.StartupPath && (File.Exists(Path.Combine(from, name)) || Directory.Exists(Path.Combine(from, name))))
				{
					Process.Start("ln", string.Format("-sfn \"{0}\" \"{1}\"", Path.Combine(from, name), Path.Combine(Application.StartupPath, name))).WaitForExit();
				}
			}
		}
	}
}
