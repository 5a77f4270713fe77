// Stand-in for the Xplode cross-promotion ad SDK: says which promotion would show.
using System;
using UnityEngine;

namespace Iddiction
{
	public static class Xplode
	{
		public static void PresentPromotion(string breakpoint, Action onShown, Action onDismissed)
		{
			Debug.Log("Xplode: promotion " + breakpoint + " would show");
		}
	}
}
