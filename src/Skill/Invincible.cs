/*
 * Skill effect that gives a living army unit an InvincibleBehaviour timed by Parameter1 and plays
 * a hit effect on it.
 */
using UnityEngine;

namespace Skill
{
    public class Invincible : SkillDispose
    {
        private float m_time;
        private string m_effect;

        public Invincible(SkillMsg msg)
        {
            m_time = msg.GetParameter1();
            m_effect = msg.GetHitEffect();
        }

        public void Dispose(GameObject gobj)
        {
            if (gobj == null)
            {
                return;
            }
            var unit = gobj.GetComponent<StarStrike_ArmyUnit>();
            if (unit == null || unit.currentLife <= 0)
                return;
            // Any existing behaviour is removed so that the new timer replaces it instead of
            // stacking. Destroy takes effect at the end of the frame, so both components exist
            // until then.
            if (gobj.GetComponent<InvincibleBehaviour>() != null)
                Object.Destroy(gobj.GetComponent<InvincibleBehaviour>());
            InvincibleBehaviour invincible = gobj.AddComponent<InvincibleBehaviour>();
            invincible.SetTime(m_time);
            invincible.StartInvincible();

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
