/*
 * Opens the activation window through its private menu item and checks that its grid shows one row
 * per activation in the manager's table. It then runs the delete handler with no current cell and
 * checks that neither the table nor the grid loses a row.
 */
using System.Reflection;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the activation window's grid.
	/// </summary>
	[TestFixture]
	public class RegistrationGridFormTest
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		[Test]
		public void testGridListsActivationsAndDeleteWithNothingSelectedKeepsThem()
		{
			AppController appController = AppController.SharedInstance();
			appController.Show();
			((MenuItem)typeof(AppController).GetField("miActivation", Private).GetValue(appController)).PerformClick();
			RegistrationGridForm registration = (RegistrationGridForm)appController.ActiveMdiChild;
			DataGridView grid = (DataGridView)typeof(RegistrationGridForm).GetField("dgvRegistration", Private).GetValue(registration);
			int activations = ActivationManagerSqlite.SharedInstance().RegistrationDataTable().Rows.Count;
			Assert.AreEqual(activations, grid.Rows.Count);

			grid.CurrentCell = null;
			// The handler is invoked directly with null sender and arguments, after CurrentCell
			// was cleared above.
			typeof(RegistrationGridForm).GetMethod("btnDelete_Click", Private).Invoke(registration, new object[] { null, null });
			Assert.AreEqual(activations, ActivationManagerSqlite.SharedInstance().RegistrationDataTable().Rows.Count);
			Assert.AreEqual(activations, grid.Rows.Count);
			registration.Close();
		}
	}
}
