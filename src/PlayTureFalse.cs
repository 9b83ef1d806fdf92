/*
 * Keeps a play flag reachable through a static handle; SetCanPlayTrue sets it back to true three
 * seconds later through Invoke.
 */
using UnityEngine;

public class PlayTureFalse : MonoBehaviour
{
    public static PlayTureFalse ins;
    public bool isCanPlay = true; 
    void Start()
    {
        ins = this;
    }
    public void SetCanPlayTrue()
    {
        Invoke("Set", 3);
    }
    public void Set()
    {
        isCanPlay = true;
    }
    
}
