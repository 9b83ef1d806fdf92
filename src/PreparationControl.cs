using UnityEngine;

/// 准备界面控制器: joins the ready room (CutControl) to the screens that reset when it is shown (ArmySelectControl).
public class PreparationControl : MonoBehaviour
{
    public delegate void ShowPreparation();

    /// <summary>
    /// Screens register here to be put back when the ready room is shown.
    /// </summary>
    public ShowPreparation showPreparation;

    public void ShowArmy()
    {
        if (showPreparation != null)
        {
            showPreparation();
        }
    }
}
