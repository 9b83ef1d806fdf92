/*
 * PlotExcelManager is a lazily created singleton with no data of its own; PlotManager.ShowPlotView
 * has an empty body.
 */
using UnityEngine;

public class PlotExcelManager : DateBaseExcel {
	private static PlotExcelManager _instance;
	#region част
	
	public static PlotExcelManager Instance {
		get {
			if (_instance == null) {
				_instance = new PlotExcelManager();
			}
			return _instance;
		}
	}
	#endregion
}

public class PlotManager {
	private bool test;

	#region Update
	public void ShowPlotView(int round, int triggeringTime) {

	}
	#endregion
}
