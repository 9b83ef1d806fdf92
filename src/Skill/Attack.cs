using UnityEngine;

namespace Skill
{
    /// <summary>
    /// Skill that deals a fixed damage value, capped at the target's remaining life.
    /// </summary>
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
            // Integer division: value/100 is 0 for values under 100, so for example 50 sets the
            // damage to 50 and ignores the current damage.
            m_Damage = value + m_Damage * (value / 100);
            Debug.Log(m_Damage);
        }

        public void AddDamageValue(float value, float baseValue)
        {
            // Adds value percent of baseValue; for example 20 and 150 add 30, with the fraction
            // cut off.
            m_Damage = m_Damage + (int)(value * (baseValue / 100));
        }

        public void Dispose(GameObject gobj)
        {
            if (gobj == null)
            {
                return;
            }
            // The base is found by its object name and uses StarStrike_Base instead of an army
            // unit.
            if (gobj.name.Equals("JerryBase"))
            {
                var hb = gobj.GetComponent<StarStrike_Base>();
                if (hb == null || hb.currentLife <= 0)
                    return;
                int currentLife = hb.currentLife;
                // Damage is capped at current life, so life never drops below zero.
                if (m_Damage > currentLife)
                {
                    hb.ReceiveDamage(currentLife);
                }
                else
                {
                    hb.ReceiveDamage(m_Damage);
                }
            }
            else
            {
                var hp = gobj.GetComponent<StarStrike_ArmyUnit>();
                if (hp == null || hp.currentLife <= 0)
                    return;
                int currentLife = hp.returnCurrentLife();
                if (m_Damage > currentLife)
                {
                    hp.ReceiveDamage(currentLife);
                }
                else
                {
                    hp.ReceiveDamage(m_Damage);
                }
            }
            GameObject g = Resources.Load(m_effect) as GameObject;
            if (g != null)
            {
                SkillEffect.PlayHitEffectByGameObject(g, gobj);
            }
            else
                Debug.LogError("No have " + m_effect);
        }

        public void Dispose(GameObject gobj, GameObject releaser)
        {
        }
    }
}
