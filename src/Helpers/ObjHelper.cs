/*
 * Builds an empty list of a runtime-chosen type through reflection, optionally with a preset
 * capacity, and returns it as an IList.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Helpers
{
	public class ObjHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IList GetListObj(Type listType, int capacity = -1)
        {
            // Any capacity below 1, including the default -1, uses the parameterless constructor.
            if (capacity < 1)
            {
                return Activator.CreateInstance(listType) as IList;
            }
            return Activator.CreateInstance(listType, capacity) as IList;
        }
	}
}
