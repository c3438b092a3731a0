/*
 * Opens the reference windows and checks the file each WebBrowser is sent to, read back from a
 * BrowserAddressRecorder attached to the form's private browser field. Field reads private
 * instance fields by name through reflection, and OpenFromMenu clicks a private menu item on the
 * shared AppController. A recorder only sees navigations made after it is attached, so each test
 * attaches it first and then makes the window navigate again, or attaches it before the window is
 * shown. The legends test adds copies of atp_legend1.png to the figures folder and deletes them in
 * its finally block.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the legends, learning statement codes, testing centers and help windows.
	/// Mono's WebBrowser draws no HTML, so each is checked by the address it navigates to.
	/// </summary>
	[TestFixture]
	public class ReferenceWindowsTest
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		/// <summary>
		/// If the runtime type has no private instance field of that name, GetField returns null
		/// and GetValue throws NullReferenceException.
		/// </summary>
		private static object Field(object o, string name)
		{
			return o.GetType().GetField(name, Private).GetValue(o);
		}

		/// <summary>
		/// Returns ActiveMdiChild, so the menu item must open its window as an MDI child of the
		/// controller and make it active.
		/// </summary>
		private static Form OpenFromMenu(string item)
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			((MenuItem)Field(appController, item)).PerformClick();
			return appController.ActiveMdiChild;
		}

		[Test]
		public void testLegendsListEachFamilyInNumberOrderAndShowTheFirst()
		{
			string figs = PathManager.SharedInstance().PathToFigsFolder;
			// These copies give the ATP family legends 1, 2 and 10; a text sort would put "10"
			// before "2", so the expected order checks that legends sort by number.
			File.Copy(figs + "atp_legend1.png", figs + "atp_legend10.png", true);
			File.Copy(figs + "atp_legend1.png", figs + "atp_legend2.png", true);
			try
			{
				Form legends = OpenFromMenu("miLegends");
				BrowserAddressRecorder browser = BrowserAddressRecorder.Attach((WebBrowser)Field(legends, "webBrowser1"));
				ListView list = (ListView)Field(legends, "lvLegends");
				// Each row pairs a radio button's field name with its file prefix; checking a
				// button must show that family's legend1.
				string[,] families = { { "rbCommercial", "commercial" }, { "rbInstrument", "instrument" }, { "rbPrivate", "private" }, { "rbATP", "atp" } };
				for (int i = 0; i < 4; i++)
				{
					((RadioButton)Field(legends, families[i, 0])).Checked = true;
					Assert.AreEqual(figs + families[i, 1] + "_legend1.png", browser.Address);
				}
				// Expects legend1, legend2 and legend10 after the loop leaves ATP checked.
				Assert.AreEqual(3, list.Items.Count);
				Assert.AreEqual("ATP Legend 2", list.Items[1].Text);
				Assert.AreEqual("ATP Legend 10", list.Items[2].Text);
				// The first item is deselected first, so that only the third is selected when the
				// address is read.
				list.Items[0].Selected = false;
				list.Items[2].Selected = true;
				Assert.AreEqual(figs + "atp_legend10.png", browser.Address);
				// A legend with no number sorts first.
				File.Copy(figs + "atp_legend1.png", figs + "atp_legend.png", true);
				((RadioButton)Field(legends, "rbPrivate")).Checked = true;
				((RadioButton)Field(legends, "rbATP")).Checked = true;
				// Switching families and back rebuilds the list, so it now holds four items, with
				// atp_legend.png shown as "ATP Legend " with a trailing space.
				Assert.AreEqual("ATP Legend ", list.Items[0].Text);
				Assert.AreEqual("ATP Legend 10", list.Items[3].Text);
				legends.Close();
			}
			finally
			{
				// File.Delete does not throw for a missing file, so this cleanup still runs if the
				// test failed before atp_legend.png was made.
				File.Delete(figs + "atp_legend10.png");
				File.Delete(figs + "atp_legend2.png");
				File.Delete(figs + "atp_legend.png");
			}
		}

		[Test]
		public void testReferencePagesNavigateToTheirFiles()
		{
			// The menu shows the page before a recorder can be put in, so it is shown once more.
			string support = PathManager.SharedInstance().PathToSupportFilesFolder;
			SMKCForm smkc = (SMKCForm)OpenFromMenu("miLearningStatementCodes");
			BrowserAddressRecorder browser = BrowserAddressRecorder.Attach((WebBrowser)Field(smkc, "webBrowser1"));
			// The menu click already navigated, so DisplayHTML is called again for the recorder to
			// see it.
			smkc.DisplayHTML();
			Assert.AreEqual(support + "lsc_defs.html", browser.Address);
			Assert.IsTrue(File.Exists(browser.Address));
			smkc.Close();

			FAATestingCentersForm centers = (FAATestingCentersForm)OpenFromMenu("miTestingCenters");
			browser = BrowserAddressRecorder.Attach((WebBrowser)Field(centers, "webBrowser1"));
			centers.DisplayHTML();
			Assert.AreEqual(support + "FAATestingCenters.html", browser.Address);
			Assert.IsTrue(File.Exists(browser.Address));
			centers.Close();
		}

		[Test]
		public void testHelpTabsAndContextSensitiveHelpNavigateToTheirPages()
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			// Every tab navigates on Load, so the recorders go in before the window is shown as the
			// Help menu shows it (AppControllerTest opens it from the menu).
			HelpForm help = new HelpForm();
			string[] tabs = { "UserGuideBrowser", "ProductSupportBrowser", "FAATestCentersBrowser", "SMKCBrowser", "TestInstructionsBrowser", "PreparationFilesBrowser" };
			BrowserAddressRecorder[] browsers = new BrowserAddressRecorder[6];
			for (int i = 0; i < 6; i++)
			{
				browsers[i] = BrowserAddressRecorder.Attach((WebBrowser)Field(help, tabs[i]));
			}
			help.MdiParent = appController;
			help.Show();
			for (int i = 0; i < 6; i++)
			{
				// Every tab is expected to show stub.html from the support folder; the tab name is
				// passed as the failure message.
				Assert.AreEqual(PathManager.SharedInstance().PathToSupportFilesFolder + "stub.html", browsers[i].Address, tabs[i]);
			}
			help.Close();

			// The Study Session window's help button shows its page in the help window's first tab.
			typeof(ChooseQuizForm).GetMethod("buttonCreateStudy_Click", Private).Invoke(ChooseQuizForm.SharedInstance(), new object[] { null, null });
			Form define = appController.ActiveMdiChild;
			MethodInfo helpClick = define.GetType().GetMethod("pbHelp_Click", Private);
			helpClick.Invoke(define, new object[] { null, null });
			// The first help click creates contextSensitiveHelpForm, so the recorder can only be
			// attached before the second click.
			BrowserAddressRecorder userGuide = BrowserAddressRecorder.Attach((WebBrowser)Field(appController.contextSensitiveHelpForm, "UserGuideBrowser"));
			((TabControl)Field(appController.contextSensitiveHelpForm, "HelpTabControl")).SelectedIndex = (int)HelpForm.HelpPageIndices.SMKC;
			helpClick.Invoke(define, new object[] { null, null });
			Assert.AreEqual(Path.Combine(PathManager.SharedInstance().PathToCSHFolder, "DefineStudySession.html"), userGuide.Address);
			Assert.IsTrue(File.Exists(userGuide.Address));
			Assert.AreEqual(0, ((TabControl)Field(appController.contextSensitiveHelpForm, "HelpTabControl")).SelectedIndex);
			define.Close();
			appController.contextSensitiveHelpForm.Close();
		}
	}
}
