using UnityEngine;

/// <summary>
/// The battle HUD's move buttons. _CanMove lets the player move the Hero: off in the first
/// tutorial battle (guide step 1) until GuideStep1 sets it, on in every other battle.
/// While a move button is held the Hero walks that way at its own speed, with _HeroMoving set and,
/// unless the guide says dontHideHeroCollider, his range collider hidden; let go, he stands and it
/// is shown again, so an enemy already in his reach enters it.
/// </summary>
public class HUDManager : MonoBehaviour
{
    public static bool _CanMove;
    /// <summary>Walks the Hero back (-x).</summary>
    public UIButton backButton;
    /// <summary>Walks the Hero forward (+x).</summary>
    public UIButton forwardButton;
    public StarStrike_ArmyUnit hero;

    void Start()
    {
        _CanMove = GuideInstance.Instance.GetGuideStep() != 1;
    }

    void Update()
    {
        int direction = !_CanMove || hero == null ? 0 : Held(backButton) ? -1 : Held(forwardButton) ? 1 : 0;
        if (direction != 0)
        {
            hero._HeroMoving = true;
            RangeCollider().enabled = GuideInstance.Instance.dontHideHeroCollider;
            hero.transform.position = hero.transform.position + new Vector3(direction * hero.speed * Time.deltaTime, 0f, 0f);
        }
        else if (hero != null && hero._HeroMoving)
        {
            hero.Stand();
            RangeCollider().enabled = true;
        }
    }

    Collider RangeCollider()
    {
        return hero.transform.Find("RangeCollider2").collider;
    }

    static bool Held(UIButton button)
    {
        return button.controlState == UIButton.CONTROL_STATE.ACTIVE;
    }
}
