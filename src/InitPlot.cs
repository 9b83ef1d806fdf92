/*
 * Component whose Start method is empty; it holds no fields or logic.
 */
using UnityEngine;

public class InitPlot : MonoBehaviour {

	void Start () {
	}
}
