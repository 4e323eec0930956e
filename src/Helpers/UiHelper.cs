/*
 * Finds a child of a GameObject by Transform path and returns its component of type T, or null
 * when no child matches.
 */
using UnityEngine;
using Core.Panel;
using Module.Common.View;
using Module.Buy;

namespace Helpers
{
	public static class UiHelper
	{
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public static T GetCompByPath<T>( this GameObject gameObj, string path ) where T:MonoBehaviour
		{
			Transform tf = gameObj.transform.Find( path );
			if ( tf == null )
				return null;
			return tf.GetComponent<T>();
		}
	}
}
