/*
 * Holds three settable integers, RoundID, TriggeringTime and PlotID, and ToString prints all three
 * by name.
 */
using UnityEngine;

public class RoundPlotMessage {
	public int RoundID {
		get;
		set;
	}

	public int TriggeringTime {
		get;
		set;
	}

	public int PlotID {
		get;
		set;
	}

	public override string ToString()
	{
		return string.Format("RoundID = {0}, TriggeringTime = {1}, PlotID = {2}", RoundID, TriggeringTime, PlotID);
	}

}
