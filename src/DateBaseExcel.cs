/*
 * Empty abstract base class with a protected constructor, extended by the lazily created managers
 * below.
 */
using UnityEngine;

public abstract class DateBaseExcel {

	#region Constructor
	protected DateBaseExcel() {
		
	}
	#endregion	
}
