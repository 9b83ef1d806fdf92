/*
 * Skill effect that tries to switch an army unit to the other side. A roll above m_probability, a
 * boss or the Hero object makes it fail and play the "_1" variant of the hit effect. Otherwise a
 * living unit gets the normal effect and is turned to face the other way. It is also taken out of
 * targeting, moved between the TOM and JERRY lists of CharacterList and counted in the kill tally,
 * and its center offset is mirrored.
 */
using UnityEngine;

namespace Skill
{
    public class Charm : SkillDispose
    {

        private int m_probability;
        private string m_effect;

        public Charm(SkillMsg msg)
        {
            m_probability = (int)msg.GetParameter1();
            m_effect = msg.GetHitEffect();
        }

        public void Dispose(GameObject gobj)
        {
            if (gobj == null)
            {
                return;
            }
            var unit = gobj.GetComponent<StarStrike_ArmyUnit>();
            if (unit == null)
            {
                return;
            }
            // BOSS, hero及沒命 --> 沒魅惑
            if (Random.Range(1, 100) > m_probability || unit.m_IsBoss ||  gobj.name.Equals("Hero"))
            {
                // The roll is 1 to 99, so an m_probability of 99 or more never fails on the roll.
                // Failures show the effect name with _1 appended.
                var effect = Resources.Load(m_effect + "_1") as GameObject;
                if (effect != null)
                {
                    SkillEffect.PlayHitEffectByGameObject(effect, gobj);
                }
                else
                    Debug.LogError("No have " + m_effect + "_1");
                return;
            }
            if (unit == null || unit.currentLife <= 0)
                return;
            var effect2 = Resources.Load(m_effect) as GameObject;
            if (effect2 != null)
            {
                SkillEffect.PlayHitEffectByGameObject(effect2, gobj);
            }
            else
                Debug.LogError("No have " + m_effect);
            Change(unit);

            // 對調偏移量
            CenterOffset offset = gobj.GetComponent<CenterOffset>();
            if (offset != null)
            {
                // x 10 with offset 1.5 becomes x 13 with offset -1.5, so position plus offset
                // stays at 11.5 after the flip.
                gobj.transform.position = gobj.transform.position + new Vector3(2 * offset.m_offset_x, 0, 0);
                offset.m_offset_x = -offset.m_offset_x;
            }
        }

        public void Dispose(GameObject gobj, GameObject releaser)
        {
        }

        public void Change(StarStrike_ArmyUnit armyUnit)
        {
            armyUnit.PlayAnimation("Idle", false);
            // Negating the x scale turns the unit to face the opposite side.
            armyUnit.gameObject.transform.localScale = new Vector3(-armyUnit.gameObject.transform.localScale.x, armyUnit.gameObject.transform.localScale.y, armyUnit.gameObject.transform.localScale.z);
            // Every JERRY unit's behaviour is told to RemoveUnit this one, and then the unit's own
            // behaviour is cleared, before its owner changes.
            for (int i = 0; i < CharacterList.getCharacterList().GetJerryCount(); i++)
            {
                if (CharacterList.getCharacterList().GetJerryByIndex(i)!=null && CharacterList.getCharacterList().GetJerryByIndex(i).GetComponent<StarStrike_ArmyUnit>() != null)
                {
                    CharacterList.getCharacterList().GetJerryByIndex(i).GetComponent<StarStrike_ArmyUnit>().behaviour.RemoveUnit(armyUnit);
                }
            }
            armyUnit.behaviour.ClearUnit();
            if (armyUnit.owner == Owner.TOM)
            {
                armyUnit.owner = Owner.JERRY;
                CharacterList.getCharacterList().delToms(armyUnit.gameObject);
                CharacterList.getCharacterList().addJerrys(armyUnit.gameObject);
                armyUnit.m_objCurrentForward = GameObject.Find("RotationForward");
                // 殺敵數改變
                GameObject.Find("KillEnemiesManager").GetComponent<KillEnemiesManager>().KillEnemy();
                
                // The last TOM id is recorded only on the TOM-to-JERRY switch.
                CharacterList.m_lastTomID = armyUnit.m_ID;
            }
            else
            {
                armyUnit.owner = Owner.TOM;
                CharacterList.getCharacterList().delJerrys(armyUnit.gameObject);
                CharacterList.getCharacterList().addToms(armyUnit.gameObject);
                armyUnit.m_objCurrentForward = GameObject.Find("RotationBackward");
                // 殺敵數改變
                GameObject.Find("KillEnemiesManager").GetComponent<KillEnemiesManager>().KillEnemyAdd();
                
            }
        }
    }
}
