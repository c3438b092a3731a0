using System;
using System.Collections.Specialized;

namespace obvalor
{
	/// <summary>
	/// A string-to-string map, such as chapter number to question count; a missing key reads as null.
	/// </summary>
	[Serializable]
	public class DRARONIAStringDictionary : StringDictionary
	{
	}
}
