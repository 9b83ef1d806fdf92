/*
 * Hands out increasing ids per instance; the first call returns 1.
 */
using UnityEngine;

public class UnitIDManager : MonoBehaviour {
	
	private int UnitID;
	
	public int GetUnitID()
	{
		UnitID ++;
		return UnitID;
	}
}
