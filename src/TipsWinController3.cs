/*
 * Clicking any button swaps which objects are visible. After a sound, it either waits for the door
 * to close or swaps at once, activating every show object and then deactivating every hide object.
 */
using UnityEngine;
using EnumController;

public class TipsWinController3 : MonoBehaviour
{
    public UIButton[] btn;
    public GameObject[] showGameObject;
    public GameObject[] hideGameObject;

    public bool isShowAnim;
    public BtnType btnType = BtnType.None;
    
    void Start()
    {
        if (btn != null)
        {
            for (int i = 0; i < btn.Length; i++)
            {
                btn[i].SetValueChangedDelegate(OnBtnClick);
            }
        }
    }

    public void OnBtnClick(IUIObject obj)
    {
        AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
        if (isShowAnim)
        {
            DoorController.instance.CloseDoor(OnCompelete_OnBtnClick);
        }
        else
        {
            OnCompelete_OnBtnClick();
        }

        // This call is made in the same click and does not wait for the door callback.
        CutControl.instance.SetDisabled(btnType);
    }

    void OnCompelete_OnBtnClick()
    {
        if (showGameObject != null)
        {
            for (int i = 0; i < showGameObject.Length; i++)
            {
                // Showing runs before hiding, so an object listed in both arrays ends up inactive.
                showGameObject[i].SetActive(true);
            }
        }
        if (hideGameObject != null)
        {
            for (int i = 0; i < hideGameObject.Length; i++)
            {
                hideGameObject[i].SetActive(false);
            }
        }

    }
}
