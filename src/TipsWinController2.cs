/*
 * Clicking any background button plays a click sound and then hides every tip window; all buttons
 * share this handler, which ignores which one was pressed.
 */
using UnityEngine;

public class TipsWinController2 : MonoBehaviour {
    public UIButton[] bgBtn;
    public UIButton[] tipsWin;

    void Start()
    {
        if(bgBtn != null)
        {
            for (int i = 0; i < bgBtn.Length; i++)
            {
                bgBtn[i].SetValueChangedDelegate(OnBtnClick);
                
            }

        }
    }

    public void OnBtnClick(IUIObject obj)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        if(tipsWin != null)
        {
            for (int i = 0; i < tipsWin.Length; i++)
            {
                tipsWin[i].gameObject.SetActive(false);
            }
        }
    }
   
}
