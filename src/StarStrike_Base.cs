using UnityEngine;

/// <summary>
/// A side's base ("JerryBase" for the player, the panda: its life is the panda's blood of the forest
/// configuration). When its life reaches 0 its side has lost: JERRY_BASE_DESTROYED or
/// TOM_BASE_DESTROYED is posted. Needs CenterOffset and a body collider.
/// </summary>
public class StarStrike_Base : MonoBehaviour, StarStrike_Targetable
{
    public Owner owner;
    public int currentLife;

    void Start()
    {
        // Listed with its side, so skills that pick from the side's list can reach it.
        if (owner == Owner.JERRY)
        {
            currentLife = Initial.GetPandaBlood("ForrestConfiguration");
            CharacterList.getCharacterList().addJerrys(gameObject);
        }
        else
        {
            CharacterList.getCharacterList().addToms(gameObject);
        }
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public bool IsAlive()
    {
        return currentLife > 0;
    }

    public void ReceiveDamage(int damage)
    {
        if (currentLife <= 0)
        {
            return;
        }
        currentLife = Mathf.Max(currentLife - damage, 0);
        if (currentLife == 0)
        {
            StarStrike_EventManagerInstance.GetInstance().PostEvent(
                new StarStrike_Event<StarStrike_EventType, StarStrike_AttachmentKey>(
                    owner == Owner.JERRY ? StarStrike_EventType.JERRY_BASE_DESTROYED : StarStrike_EventType.TOM_BASE_DESTROYED));
        }
    }
}
