/*
 * On start, keeps this component's object alive across scene loads.
 */
using UnityEngine;

/// 不可被销毁控制器
public class DontDestroyController : MonoBehaviour
{

    void Start()
    {
        DontDestroyOnLoad(this);
    }
}
