using UnityEngine;

/// <summary>
/// A battle HUD button (warrior or spell) on a UIButton. A press runs its action when the button
/// is not Disabled; then the cooldown starts again. The cooldown runs only while CanLoadCD.
/// Disabled follows the cooldown and the action each frame, but a Disabled set from outside (the
/// tutorial frees the button while the game is paused) holds until the next press.
/// </summary>
public class ActionButton : MonoBehaviour
{
    public StarStrike_ConditionalAction action;
    public StarStrike_CountdownTimer cooldownTimer = new StarStrike_CountdownTimer(0f);
    public bool CanLoadCD = true;
    public GameObject childIcon;
    private bool disabled;
    private bool held;

    public bool Disabled
    {
        get { return disabled; }
        set { disabled = value; held = true; }
    }

    void Start()
    {
        GetComponent<UIButton>().AddValueChangedDelegate(OnPress);
    }

    void Update()
    {
        if (CanLoadCD)
        {
            cooldownTimer.Update();
        }
        if (!held)
        {
            disabled = action == null || !cooldownTimer.HasElapsed() || !action.CanBeExecuted();
        }
    }

    void OnPress(IUIObject obj)
    {
        held = false;
        if (disabled)
        {
            return;
        }
        action.Execute();
        cooldownTimer.Reset();
    }
}
