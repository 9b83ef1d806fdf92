using System.Collections;
using UnityEngine;

namespace UnityEngine
{
	public static class ExtensionMethods
	{
		/// <summary>
		/// Fades obj to alpha val at the given speed with an ease-out-circ curve and no looping.
		/// </summary>
		public static void FadeTo(this GameObject obj, float val, float speed)
		{
			Hashtable fadetoHash = new Hashtable();
			fadetoHash.Add("easetype",iTween.EaseType.easeOutCirc);
			fadetoHash.Add("looptype",iTween.LoopType.none);
			fadetoHash.Add("amount",val);
			fadetoHash.Add("speed",speed);
            iTween.FadeTo(obj, fadetoHash);
    }
	}
}
