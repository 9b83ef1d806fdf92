using UnityEngine;

/// <summary>
/// The battle HUD's move buttons. _CanMove lets the player move the Hero; the tutorial sets it.
/// While a move button is held the Hero walks that way at its own speed, with _HeroMoving set;
/// let go, it stands.
/// </summary>
public class HUDManager : MonoBehaviour
{
    public static bool _CanMove;
    /// <summary>Walks the Hero back (-x).</summary>
    public UIButton backButton;
    /// <summary>Walks the Hero forward (+x).</summary>
    public UIButton forwardButton;
    public StarStrike_ArmyUnit hero;

    void Update()
    {
        int direction = !_CanMove || hero == null ? 0 : Held(backButton) ? -1 : Held(forwardButton) ? 1 : 0;
        if (direction != 0)
        {
            hero._HeroMoving = true;
            hero.transform.position = hero.transform.position + new Vector3(direction * hero.speed * Time.deltaTime, 0f, 0f);
        }
        else if (hero != null && hero._HeroMoving)
        {
            hero.Stand();
        }
    }

    static bool Held(UIButton button)
    {
        return button.controlState == UIButton.CONTROL_STATE.ACTIVE;
    }
}
