/*
 * Each time the object is enabled, calls ExControl.ins.JudgeIndex(1) once, deferred to the next
 * Update.
 */
using UnityEngine;

public class ExchangeMaterController : MonoBehaviour
{
    private bool startMove;

    void OnEnable()
    {
        startMove = true;
    }

    void Update()
    {
        if (startMove)
        {
            startMove = false;
            ExControl.ins.JudgeIndex(1);
        }
    }
}
