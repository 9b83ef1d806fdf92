/*
 * Lazily creates one shared instance on first Instance access, adding no data beyond the empty
 * base.
 */
using UnityEngine;

public class RoundPlotExcelManager : DateBaseExcel {
	private static RoundPlotExcelManager _instance;

	#region част

	public static RoundPlotExcelManager Instance {
		get {
			if (_instance == null) {
				_instance = new RoundPlotExcelManager();
			}
			return _instance;
		}
	}
	#endregion

}
