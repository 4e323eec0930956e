/*
 * Picks one item from a list slice at random, with odds proportional to each item's weight. It
 * first sums the weights, then walks the running total.
 */
using System.Collections;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace Helpers
{
	public class RandomHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IRandomItem GetRandomByList(IList list, int start = 0, int end = int.MaxValue)
        {
            // end is clamped to Count, but start is used as given.
            if (end > list.Count)
            {
                end = list.Count;
            }
            IRandomItem temp = null;
            int tatolWeight = 0;
            for (var i = start; i < end; i++)
            {
                temp = list[i] as IRandomItem;
                // Entries that are not IRandomItem add no weight in either pass and are never
                // returned.
                if (temp != null)
                {
                    tatolWeight += temp.GetWeight();
                }
            }
            if (tatolWeight > 0)
            {
                // pos lies in [0, total). With weights 2 and 3 and pos 3, the running sum reaches
                // 2 and then 5, so the second item is returned.
                int pos = Random.Range(0, tatolWeight);
                tatolWeight = 0;
                for (var i = start; i < end; i++)
                {
                    temp = list[i] as IRandomItem;
                    if (temp == null)
                    {
                        continue;
                    }
                    tatolWeight += temp.GetWeight();
                    if (pos < tatolWeight)
                    {
                        return temp;
                    }
                }
            }
            // Reached when the range is empty or the total weight is not positive.
            return null;
        }
	}
}
