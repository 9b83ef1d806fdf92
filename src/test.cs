/*
 * Prints the screen size and scales oo from a base of 103 by 65 by the ratio of the screen to a
 * 1280x800 design, each axis on its own, so aspect is not kept.
 */
using UnityEngine;

public class test : MonoBehaviour {

    float designWidth = 1280;
    float designHeight = 800;
    float xscale;
    float yscale;

    public GameObject oo;    

    // Use this for initialization
    void Start()
    {
        print(Screen.width);
        print(Screen.height);

        xscale = Screen.width / designWidth;
        yscale = Screen.height / designHeight;
        // Example: at 1920x1080, xscale 1.5 and yscale 1.35 give (154.5, 1, 87.75); the height
        // ratio drives z.
        oo.transform.localScale = new Vector3(xscale * 103f, 1, yscale * 65);        
    }



    // Update is called once per frame
    void Update()
    {

    }
}
