/*
 * Swaps the texture through bzPics entries 0 to 6 on fixed-update ticks, holding each one longer
 * than the last, then removes the object.
 */
using UnityEngine;

public class YellowBzControl : MonoBehaviour 
{
	public Texture[] bzPics;
	private int i;
	private float time = 1.3f;
	private float minus = 0.2f;
	
	void FixedUpdate() 
	{
		time--;
		minus += 0.1f;
		if(time< 0 && i<=7)
		{
			if(i==7)
			{
				gameObject.SetActive(false);
				DestroyImmediate(gameObject);
			}
			else
			{
				gameObject.renderer.material.mainTexture = bzPics[i];
				i++;
				time = 1.3f; 
				time = time + minus;
			}
		}
	}
}
