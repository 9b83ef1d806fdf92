using UnityEngine;


public class AdTimer : MonoBehaviour
{
    

    void Awake()
    {
        // Keeps the GameObject this component is on alive across scene loads.
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void WaitAndCloseAd(float waitTime)
    {
    }
}
