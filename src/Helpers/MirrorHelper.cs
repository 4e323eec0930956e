/*
 * Sets a transform's world position, negating z first when the global client reports mirror mode.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace Helpers
{
	public static class MirrorHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Set(Transform trans, Vector3 pos)
        {
            if (Core.Singleton<GlobalClient>.Inst.IsMirror())
            {
                // Example: z of 5 becomes -5; pos is a struct copy, so the caller's vector is
                // unchanged.
                pos.z = pos.z * -1;
            }
            trans.position = pos;
        }
	}
}
