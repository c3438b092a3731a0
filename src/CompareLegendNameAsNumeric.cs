using System;
using System.Collections;
using System.Text.RegularExpressions;

public class CompareLegendNameAsNumeric : IComparer
{
	public int Compare(object obj1, object obj2)
	{
		if (!(obj1 is System.String) || !(obj2 is System.String)) {
			throw new ArgumentException("Both parameters must be of type StringDictionary.");
		}
		string objString1 = (string)obj1;
		string objString2 = (string)obj2;
		// Strips every run of non-digits, so "Figure 12b" and "12" both compare as 12 and count as
		// equal.
		Regex findNumbersOnly = new Regex(@"\D+");
		// Throws FormatException when a name has no digits at all, and OverflowException when its
		// digits exceed Int32. For example, "10" sorts after "9" here, unlike ordinal order.
		int string1 = Int32.Parse(findNumbersOnly.Replace(objString1, ""));
		int string2 = Int32.Parse(findNumbersOnly.Replace(objString2, ""));
		if (string1 == string2) {
			return 0;
		} else if (string1 > string2) {
			return 1;
		} else {
			return -1;
		}
	}
}
