using System.Collections;

namespace obvalor
{
	/// <summary>
	/// The TestMapEntry rows of one quiz, in chapter order.
	/// </summary>
	public class TestMapEntryList : ArrayList
	{
	}
}
