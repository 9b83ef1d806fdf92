/*
 * A button click shows one object and hides another; nothing here switches them back.
 */
using UnityEngine;
/*
 * 组件描述：可按下按钮的控制器，此处用于星系地图中。
 * */
public class ShowHideController : MonoBehaviour
{
    public UIButton btn;
    public GameObject showObj;
    public GameObject hideObj;

    void Start()
    {
        btn.SetValueChangedDelegate(OnBtnClick);
    }

    void OnBtnClick(IUIObject obj)
    {
        showObj.SetActive(true);
        hideObj.SetActive(false);
    }
}
