/*
 * Skill effect that instantly kills an army unit other than the Hero, with bosses resisting by
 * chance. It then plays a hit effect and sends a JN033 effect from the target to a point above the
 * releaser.
 */
using UnityEngine;

namespace Skill
{
    public class Death : SkillDispose
    {
        private int m_probability;
        private string m_effect;

        public Death(SkillMsg msg)
        {
            m_probability = (int)msg.GetParameter1();
            m_effect = msg.GetHitEffect();
        }

        public void Dispose(GameObject gobj, GameObject releaser)
        {
            if (gobj == null)
            {
                return;
            }
            // For a boss the roll is 1 to 100, so a probability of 30 lets it through on rolls 1
            // to 30, a 30% chance. Other units skip the roll.
            var unit = gobj.GetComponent<StarStrike_ArmyUnit>();
            // BOSS 機率判斷
            if (unit != null && unit.m_IsBoss && Random.Range(1, 101) > m_probability)
            {
                return;
            }
            if (unit == null || unit.currentLife <= 0 || gobj.name.Equals("Hero"))
                return;
            unit.ReceiveDamage(unit.returnCurrentLife());
            var effect = Resources.Load(m_effect) as GameObject;
            if (effect != null)
            {
                SkillEffect.PlayHitEffectByGameObject(effect, gobj);
            }
            else
                Debug.LogError("No have " + m_effect);
            GameObject flyEffect = Object.Instantiate((GameObject)Resources.Load("JN033"), GameElement.GetElement.GetCenter(gobj), Quaternion.identity) as GameObject;
            // releaser must not be null. The effect travels to 10 units above the releaser's
            // position.
            flyEffect.GetComponent<EffectBehaviour>().SetStartToEnd(gobj.transform.position, releaser.transform.position + new Vector3(0, 10, 0));
        }

        public void Dispose(GameObject gobj)
        {

        }
    }
}
