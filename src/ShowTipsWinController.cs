/*
 * Any background button, when clicked, activates every tip window at once, because all buttons
 * share one handler that ignores which one was pressed.
 */
using UnityEngine;

public class ShowTipsWinController : MonoBehaviour
{
    public UIButton[] bgBtn;
    public UIButton[] tipsWin;

    void Start()
    {
        if (bgBtn != null)
        {
            for (int i = 0; i < bgBtn.Length; i++)
            {
                bgBtn[i].SetValueChangedDelegate(OnBtnClick);
            }
        }
    }

    public void OnBtnClick(IUIObject obj)
    {
        if(tipsWin != null)
        {
            for (int i = 0; i < tipsWin.Length; i++)
            {
                tipsWin[i].gameObject.SetActive(true);
            }
        }
    }
}
