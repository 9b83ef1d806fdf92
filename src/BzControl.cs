/*
 * Plays a one-shot eight-frame flipbook on this object's material while AnimationController's
 * Background child is shown. It then hides the background, has SelectIcon change its shader
 * according to isAdd, and destroys itself.
 */
using UnityEngine;

public class BzControl : MonoBehaviour {
    public Texture[] bzPics;
    int i;
    float time=2;
    /// <summary>
    /// Grows by 0.1 every physics step and is subtracted from each countdown reset, so the frames
    /// come ever faster.
    /// </summary>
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
                    if (SelectIcon.ins.isAdd)
                    {
                        SelectIcon.ins.ChangeShaderTypeAdd();
                    }
                    else
                    {
                        SelectIcon.ins.ChangeShaderTypeDel();
                    }
                }
                catch
                {
                }
                // Outside the try, so the object is removed even when the icon change throws.
                this.gameObject.SetActive(false);
                DestroyImmediate(this.gameObject);
            }
            else
            {
                
                gameObject.renderer.material.mainTexture = bzPics[i];
                i++;
                time = 2;
                // For example, the first frame shows on the third step, when minus is 0.5, so time
                // restarts at 1.5.
                time -= minus;
            }
        }
    }

}
