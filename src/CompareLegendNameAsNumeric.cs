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
		// Strips every run of non-digits and then the leading zeros, so "Figure 12b" and "12" both
		// compare as 12 and count as equal.
		Regex findNumbersOnly = new Regex(@"\D+");
		// The digits are compared as text, the longer number being the larger, so a name with no
		// digits sorts first and any count of digits compares. For example, "10" sorts after "9"
		// here, unlike ordinal order.
		string string1 = findNumbersOnly.Replace(objString1, "").TrimStart('0');
		string string2 = findNumbersOnly.Replace(objString2, "").TrimStart('0');
		if (string1 == string2) {
			return 0;
		} else if (string1.Length > string2.Length || (string1.Length == string2.Length && String.CompareOrdinal(string1, string2) > 0)) {
			return 1;
		} else {
			return -1;
		}
	}
}
