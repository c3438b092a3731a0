/*
 * Shuffles an ArrayList in place, walking down from the last slot and swapping each one with a
 * random slot at or before it; lists with fewer than two items stay unchanged.
 */
using System;
using System.Collections;

public class ArrayListAdditions
{
	// Fisher-Yates shuffle
	public static void Shuffle(ref ArrayList arrayListToShuffle)
	{
		Random r = new Random();
		int LAST_POS = arrayListToShuffle.Count - 1;
		for(int i=LAST_POS;i>0;i--)
		{
			int j = r.Next(i + 1);
			if (j != i)
			{
				object tmp = arrayListToShuffle[i];
				arrayListToShuffle[i] = arrayListToShuffle[j];
				arrayListToShuffle[j] = tmp;
			}
		}
	}
} // end of class ArrayListAdditions
