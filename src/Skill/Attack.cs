/*
 * Skill effect that deals a fixed amount of damage to one target, either the JERRY base or an army
 * unit, and plays a hit effect on it. Missing or dead targets are skipped.
 */
using UnityEngine;

namespace Skill
{
    public class Attack : SkillDispose
    {

        private int m_Damage;
        private string m_effect;

        public Attack(SkillMsg msg)
        {
            m_Damage = msg.GetDamage();
            m_effect = msg.GetHitEffect();
        }

        public void AddDamageValue(int value)
        {
            m_Damage = value + m_Damage * (value / 100);
            Debug.Log(m_Damage);
        }

        public void AddDamageValue(float value, float baseValue)
        {
            // Adds value percent of baseValue, truncated: value 15 and baseValue 33 give 0.33 × 15
            // = 4.95, so damage grows by 4.
            m_Damage = m_Damage + (int)(value * (baseValue / 100));
        }

        public void Dispose(GameObject gobj)
        {
            if (gobj == null)
            {
                return;
            }
            // The base object carries StarStrike_Base instead of an army unit, so it is matched by
            // name first.
            if (gobj.name.Equals("JerryBase"))
            {
                var baseUnit = gobj.GetComponent<StarStrike_Base>();
                if (baseUnit == null || baseUnit.currentLife <= 0)
                    return;
                int currentLife = baseUnit.currentLife;
                // Damage is capped at the remaining life: 120 damage against 80 life sends 80.
                if (m_Damage > currentLife)
                {
                    baseUnit.ReceiveDamage(currentLife);
                }
                else
                {
                    baseUnit.ReceiveDamage(m_Damage);
                }
            }
            else
            {
                var unit = gobj.GetComponent<StarStrike_ArmyUnit>();
                if (unit == null || unit.currentLife <= 0)
                    return;
                int currentLife = unit.returnCurrentLife();
                if (m_Damage > currentLife)
                {
                    unit.ReceiveDamage(currentLife);
                }
                else
                {
                    unit.ReceiveDamage(m_Damage);
                }
            }
            // The hit effect plays only after damage was applied, because dead or missing targets
            // have already returned.
            GameObject effect = Resources.Load(m_effect) as GameObject;
            if (effect != null)
            {
                SkillEffect.PlayHitEffectByGameObject(effect, gobj);
            }
            else
                Debug.LogError("No have " + m_effect);
        }

        public void Dispose(GameObject gobj, GameObject releaser)
        {
        }
    }
}
