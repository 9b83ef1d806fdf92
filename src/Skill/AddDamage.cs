/*
 * Skill effect that gives a living army unit a timed attack bonus and plays a hit effect on it.
 */
using UnityEngine;

namespace Skill
{
    public class AddDamage : SkillDispose
    {

        private float m_addDamage;
        private float m_time;
        private string m_effect;

        public AddDamage(SkillMsg msg)
        {
            // Parameter1 is the bonus amount, and Parameter2 is the delay in seconds before the
            // behaviour takes the bonus off.
            m_addDamage = msg.GetParameter1();
            m_time = msg.GetParameter2();
            m_effect = msg.GetHitEffect();
        }

        public void Dispose(GameObject gobj)
        {
            if (gobj == null)
                return;
            var unit = gobj.GetComponent<StarStrike_ArmyUnit>();
            if (unit == null || unit.currentLife <= 0)
                return;
            // Each call adds a separate AddDamageBehaviour, so repeated casts stack and each one
            // expires on its own timer.
            AddDamageBehaviour bonus = gobj.AddComponent<AddDamageBehaviour>();
            bonus.SetAdd(m_addDamage);
            bonus.SetTime(m_time);
            bonus.Add();

            var effect = Resources.Load(m_effect) as GameObject;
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
