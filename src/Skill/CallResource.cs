/*
 * Skill effect that scatters pairs of water-resource drops around the target's center x and plays
 * a hit effect on the target.
 */
using UnityEngine;

namespace Skill
{
    public class CallResource : SkillDispose
    {

        private int m_count;
        private string m_effect;

        public CallResource(SkillMsg msg)
        {
            // Parameter1 is truncated to a whole count, so 5.8 becomes 5.
            m_count = (int)msg.GetParameter1();
            m_effect = msg.GetHitEffect();
        }

        public void Dispose(GameObject gobj)
        {
            Call("DropsWaterResource 1", m_count, GameElement.GetElement.GetCenter(gobj).x, 10);
            GameObject effect = Resources.Load(m_effect) as GameObject;
            if (effect != null)
            {
                SkillEffect.PlayHitEffectByGameObject(effect, gobj);
            }
        }

        public void Dispose(GameObject gobj, GameObject releaser)
        {
        }

        // 召喚
        void Call(string name, int count, float center, float range)
        {
            GameObject drop;
            // Spawns count/2 pairs, so an odd count drops one; for example count 5 with range 10
            // gives offsets ±2 and ±4.
            for (int i = 0; i < count / 2; i++)
            {
                // Only x is set; y and z keep the prefab's position. A count of 0 or 1 runs no
                // pair, so nothing spawns and range/count is never evaluated.
                drop = Object.Instantiate(Resources.Load(name)) as GameObject;
                drop.transform.position = new Vector3(center + (i + 1) * (range / count), drop.transform.position.y, drop.transform.position.z);

                drop = Object.Instantiate(Resources.Load(name)) as GameObject;
                drop.transform.position = new Vector3(center - (i + 1) * (range / count), drop.transform.position.y, drop.transform.position.z);
            }
        }
    }
}
