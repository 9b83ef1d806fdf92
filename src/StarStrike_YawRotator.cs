/*
 * Spins the object about its Z axis by angularVelocity degrees each frame, so its speed follows
 * the frame rate.
 */
using UnityEngine;

//主角旋转 配合冰钟
class StarStrike_YawRotator : MonoBehaviour
{
    private Transform selfTransform;
    //角速度
    public float angularVelocity = 10f;

    void Start()
    {
        selfTransform = transform;
    }

    void Update()
    {
            selfTransform.Rotate( 0f,  0f,  angularVelocity);  
    }
}
