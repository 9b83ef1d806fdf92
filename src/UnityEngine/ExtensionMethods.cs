using System.Collections;
using UnityEngine;

namespace UnityEngine
{
	public static class ExtensionMethods
	{
		/// <summary>
		/// Fades obj to the given alpha at the given speed with an ease-out-circ curve and no looping.
		/// </summary>
		public static void FadeTo(this GameObject obj, float alpha, float speed)
		{
			Hashtable fadetoHash = new Hashtable();
			fadetoHash.Add("easetype",iTween.EaseType.easeOutCirc);
			fadetoHash.Add("looptype",iTween.LoopType.none);
			fadetoHash.Add("amount",alpha);
			fadetoHash.Add("speed",speed);
            iTween.FadeTo(obj, fadetoHash);
    }
	}
}
