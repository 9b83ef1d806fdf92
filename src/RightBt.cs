/*
 * On mouse release, moves the army selection one place to the right, showing the move from the
 * current index to the next; it stops at index 8.
 */
using UnityEngine;

public class RightBt : MonoBehaviour {

    public ArmySelectControl _ArmySelectControl;
	void Start () {
	
	}
	

	void Update () {
	
	}

    void OnMouseUp() {
        if (ArmySelectControl.m_nCurrenIndex < 8) {
            _ArmySelectControl.ShowArmy(ArmySelectControl.m_nCurrenIndex, ArmySelectControl.m_nCurrenIndex + 1, ArmySelectControl.delay);
            ArmySelectControl.m_nCurrenIndex++;
        }
    }
}
