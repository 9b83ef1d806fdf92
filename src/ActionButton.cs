using UnityEngine;

/// <summary>
/// A battle HUD button (warrior or spell) on a UIButton. A press runs its action when the button
/// is not Disabled; then the cooldown starts again. The cooldown runs only while CanLoadCD.
/// </summary>
public class ActionButton : MonoBehaviour
{
    public StarStrike_ConditionalAction action;
    public StarStrike_CountdownTimer cooldownTimer = new StarStrike_CountdownTimer(0f);
    public bool CanLoadCD = true;
    public bool Disabled;
    public GameObject childIcon;

    void Start()
    {
        GetComponent<UIButton>().SetValueChangedDelegate(OnPress);
    }

    void Update()
    {
        if (CanLoadCD)
        {
            cooldownTimer.Update();
        }
        Disabled = action == null || !cooldownTimer.HasElapsed() || !action.CanBeExecuted();
    }

    void OnPress(IUIObject obj)
    {
        if (Disabled)
        {
            return;
        }
        action.Execute();
        cooldownTimer.Reset();
    }
}
