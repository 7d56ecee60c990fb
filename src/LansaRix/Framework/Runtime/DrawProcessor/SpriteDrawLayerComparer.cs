/*
 * Orders sprites ascending by drawLayer___DoNotAccessExternally, for sorts that take an IComparer.
 */
using UnityEngine;

namespace LansaRix.Framework.Runtime.DrawProcessor
{
	/// <summary>
	/// Compares sprites by draw layer.
	/// </summary>
	[System.Serializable]
	public class SpriteDrawLayerComparer : System.Collections.Generic.IComparer<Sprite>
	{
		public int Compare(Sprite x, Sprite y)
		{
			// With x at layer 5 and y at layer 3 this returns 1, so x sorts after y.
			if ( x.drawLayer___DoNotAccessExternally > y.drawLayer___DoNotAccessExternally )
			{
				return 1;
			}
			else if ( x.drawLayer___DoNotAccessExternally < y.drawLayer___DoNotAccessExternally )
			{
				return -1;
			}
			else return 0;
		}
	}
}
