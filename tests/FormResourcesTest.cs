/*
 * Builds every Form type in the program's assembly that has a resources entry named after it,
 * using a constructor that may be non-public. Exactly 23 such forms are expected.
 */
using System;
using System.Windows.Forms;

using NUnit.Framework;

namespace obvalor
{
	/// <summary>
	/// Test fixture for the windows' resources.
	/// </summary>
	[TestFixture]
	public class FormResourcesTest
	{
		[Test]
		public void testEveryFormWithResourcesCanBeBuilt()
		{
			int built = 0;
			foreach (string name in typeof(AppController).Assembly.GetManifestResourceNames())
			{
				// Names that match no type give null and are skipped.
				Type type = typeof(AppController).Assembly.GetType(name.Replace(".resources", ""));
				if (type != null && type.IsSubclassOf(typeof(Form)))
				{
					((Form)Activator.CreateInstance(type, true)).Dispose();
					built++;
				}
			}
			Assert.AreEqual(23, built);
		}
	}
}
