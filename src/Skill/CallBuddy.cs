/*
 * Skill effect that, on a successful roll, summons one of the player's slotted units 7 units left
 * of the Hero and plays an effect there. Slots are read from PlayerPrefs keys slot0_mark to
 * slot4_mark. A non-empty mark is parsed as the index into the HUD's warrior prefabs. The target
 * passed to Dispose is not used.
 */
using UnityEngine;

namespace Skill
{
    public class CallBuddy : SkillDispose
    {

        private float m_probability;
        private string m_effect;

        public CallBuddy(SkillMsg msg)
        {
            m_probability = msg.GetParameter1();
            m_effect = msg.GetHitEffect();
        }

        public void Dispose(GameObject gobj)
        {
            // The roll is 1 to 99, so a probability of 30 passes 30 times in 99. Empty is checked
            // here so that the slot loop below can end.
            if (UnityEngine.Random.Range(1, 100) <= m_probability && !Empty())
            {
                InGameUIDemo hud = GameObject.Find("In Game EZGUI").GetComponent<InGameUIDemo>();
                int slot = UnityEngine.Random.Range(0, 5);
                string mark = PlayerPrefs.GetString("slot" + slot + "_mark");
                // Rerolls slot 0 to 4 until it hits a filled one. A filled slot exists because
                // Empty returned false.
                while (mark.Equals(string.Empty))
                {
                    slot = UnityEngine.Random.Range(0, 5);
                    mark = PlayerPrefs.GetString("slot" + slot + "_mark");
                }
                GameObject effect = Resources.Load(m_effect) as GameObject;
                if (effect != null)
                {
                    SkillEffect.PlayHitEffectByPosition(effect, GameElement.GetElement.GetCenter(GameObject.Find("Hero")) + new Vector3(-7f, 0f, 0f));
                }
                else
                    Debug.LogError("No have " + m_effect);
                StarStrike_UnitCreatorAction.SummonByPosition(hud.warriorPrefabs[int.Parse(mark)],
            GameElement.GetElement.GetCenter(GameObject.Find("Hero")) + new Vector3(-7f, 0f, 0f), 10);
            }
        }

        public void Dispose(GameObject gobj, GameObject releaser)
        {
        }

        bool Empty()
        {
            for (int i = 0; i < 5; i++)
            {
                if (!PlayerPrefs.GetString("slot" + i + "_mark").Equals(string.Empty))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
