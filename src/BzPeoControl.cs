/*
 * Plays an eight-frame flipbook on this object's material while AnimationController's Background
 * child is shown. It then hides the background, calls ArmySelectControl's SetFal or
 * ChangeShaderAdd according to isAdd while ignoring any exception, and destroys itself.
 */
using UnityEngine;

public class BzPeoControl : MonoBehaviour {
    public Texture[] bzPics;
    int i;
    float time=4;
    float minus=0.2f;
    void  Start (){
		GameObject.Find("AnimationController").transform.Find("Background").gameObject.SetActive(true);
	}
    void FixedUpdate()
    {
        time-=1;
        minus+=0.1f;
        if (time < 0&&i<=8)
        {
            if (i == 8)
            {
				GameObject.Find("AnimationController").transform.Find("Background").gameObject.SetActive(false);
                try
                {
                    if (!ArmySelectControl.ins.isAdd)
                    {
                        ArmySelectControl.ins.SetFal();
                    }
                    else
                    {
                        ArmySelectControl.ins.ChangeShaderAdd();
                    }
                }
                catch
                {
                }
                // Runs after the try, so the object is removed even if the ArmySelectControl call
                // throws.
                this.gameObject.SetActive(false);
                DestroyImmediate(this.gameObject);
            }
            else
            {
                
                gameObject.renderer.material.mainTexture = bzPics[i];
                i++;
                time = 4;
                // For example, the first frame shows on the fifth step, when minus is 0.7, so the
                // countdown restarts at 3.3 and each later gap is shorter.
                time -= minus;
            }
        }
    }
}
