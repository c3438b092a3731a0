/*
 * Clicks main-window menu items found by their text and checks the captions of the message boxes
 * DialogAnswerer answers. The update check runs against a python3 script on port 8765, first while
 * it listens and then after it is killed. The other tests cover a refused activation code, a score
 * e-mail refused in demo mode, and the e-mail dialog's check for a missing city.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the jobs that call the XML-RPC server, run against the stand-in in stubs/
	/// that obvalor.ini points at, and for the licence check in front of them.
	/// </summary>
	[TestFixture]
	public class RemoteCallsTest
	{
		private static object Field(object form, string name)
		{
			return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>
		/// Searches only the top-level menus and their direct items and returns the first exact
		/// text match, ampersands included, or null, on which PerformClick throws.
		/// </summary>
		private static MenuItem MenuItemWithText(string text)
		{
			foreach (MenuItem menu in AppController.SharedInstance().Menu.MenuItems)
			{
				foreach (MenuItem item in menu.MenuItems)
				{
					if (item.Text == text)
					{
						return item;
					}
				}
			}
			return null;
		}

		[Test]
		public void testCheckForUpdatesShowsTheServersAnswer()
		{
			AppController.SharedInstance().Show();
			// The script path is taken relative to the test assembly's folder, four levels up.
			string server = Path.Combine(Path.GetDirectoryName(typeof(RemoteCallsTest).Assembly.Location), "../../../../stubs/xmlrpc_server.py");
			Process process = Process.Start("python3", "\"" + server + "\" 8765");
			try
			{
				// Polls with a plain TCP connect up to 50 times, 100 ms apart, about five seconds;
				// if the server never listens, the loop ends quietly and the assertion below
				// fails.
				for (int tries = 0; tries < 50; tries++)
				{
					try
					{
						new TcpClient("127.0.0.1", 8765).Close();
						break;
					}
					catch (SocketException)
					{
						System.Threading.Thread.Sleep(100);
					}
				}
				DialogAnswerer answerer = DialogAnswerer.Run(DialogResult.OK, delegate { MenuItemWithText("Check for &Updates").PerformClick(); });
				Assert.AreEqual(new string[] { "No update available" }, answerer.Captions.ToArray());
			}
			finally
			{
				// Kill and WaitForExit run even when the assertion fails, so the port is freed and
				// the second check below meets no server.
				process.Kill();
				process.WaitForExit();
			}
			// With the server stopped, XMLRPCUtilities shows the failure.
			DialogAnswerer failure = DialogAnswerer.Run(DialogResult.OK, delegate { MenuItemWithText("Check for &Updates").PerformClick(); });
			Assert.AreEqual(new string[] { "Error" }, failure.Captions.ToArray());
		}

		[Test]
		public void testWrongActivationCodeIsRefused()
		{
			AppController.SharedInstance().Show();
			MenuItemWithText("&Activation").PerformClick();
			RegistrationGridForm form = (RegistrationGridForm)AppController.SharedInstance().ActiveMdiChild;
			// Counted before and after, so a refused code must leave the number of valid codes
			// unchanged while the validity picture is set.
			int activations = ActivationManagerSqlite.SharedInstance().ValidActivationCodes().Count;
			((TextBox)Field(form, "txtActivationCode")).Text = "abcde fghij klmno pqrst uvwxy";
			((Button)Field(form, "btnActivate")).PerformClick();
			Assert.IsNotNull(((PictureBox)Field(form, "pbActivationValidity")).Image);
			Assert.AreEqual(activations, ActivationManagerSqlite.SharedInstance().ValidActivationCodes().Count);
			form.Close();
		}

		[Test]
		public void testEmailScoreIsRefusedInTheDemoProduct()
		{
			ObvalorQuiz quiz = ObvalorInfoManager.SharedInstance().QuizWithName("Weather Basics Test");
			quiz.StudentLogin = "singleuser";
			quiz.InitializeForQuizSession();
			// Start and stop times are set before the graded descriptor is built and saved, giving
			// the history list an entry; the finally block deletes it.
			quiz.StartTime = DateTime.Now;
			quiz.StopTime = DateTime.Now;
			GradedQuizzesDatabaseManager.SharedInstance().SaveQuizDescriptorToDatabase(quiz.GradedQuizDescriptorXML());
			try
			{
				AppController.SharedInstance().Show();
				MenuItemWithText("Test &Performance History").PerformClick();
				PerformanceHistoryForm form = (PerformanceHistoryForm)AppController.SharedInstance().ActiveMdiChild;
				((ListBox)Field(form, "lbGradedQuizzes")).SelectedIndex = 0;
				DialogAnswerer answerer = DialogAnswerer.Run(DialogResult.OK, delegate { ((Button)Field(form, "btnEmailScore")).PerformClick(); });
				Assert.AreEqual(new string[] { "Demo Mode" }, answerer.Captions.ToArray());
				form.Close();
			}
			finally
			{
				GradedQuizzesDatabaseManager.SharedInstance().DeleteQuizDescriptorWithUniqueID(quiz.UniqueID);
			}
		}

		[Test]
		public void testEmailScoreAsksForAMissingMailingAddressField()
		{
			EmailScoreDialog dialog = new EmailScoreDialog();
			// Every required field but the city is filled, so the city message must be the only
			// one shown.
			foreach (string field in new string[] { "txtStudentName", "txtStudentEmail", "txtMailStreetAddress", "txtMailState", "txtMailZip", "txtMailCountry" })
			{
				((TextBox)Field(dialog, field)).Text = "x";
			}
			MethodInfo send = typeof(EmailScoreDialog).GetMethod("btnSendEmail_Click", BindingFlags.NonPublic | BindingFlags.Instance);
			DialogAnswerer answerer = DialogAnswerer.Run(DialogResult.OK, delegate { send.Invoke(dialog, new object[] { null, null }); });
			Assert.AreEqual(new string[] { "City is a required field." }, answerer.Captions.ToArray());
			// A refused send must leave the dialog open; it is disposed directly since it was
			// never shown.
			Assert.IsFalse(dialog.DialogShouldClose);
			dialog.Dispose();
		}
	}
}
