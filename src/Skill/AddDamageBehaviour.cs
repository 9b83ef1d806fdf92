/*
 * Applies an attack bonus to the army unit on the same object and takes it off after a delay.
 * SetAdd and SetTime must be called before Add, which reads both; without an army unit nothing is
 * applied.
 */
using UnityEngine;

namespace Skill
{
    public class AddDamageBehaviour : MonoBehaviour
    {

        private StarStrike_ArmyUnit m_armyUnit;

        private float m_add;
        private float m_time;

        public void SetAdd(float add)
        {
            m_add = add;
        }

        public void SetTime(float time)
        {
            m_time = time;
        }

        public void Add()
        {
            m_armyUnit = GetComponent<StarStrike_ArmyUnit>();
            if (m_armyUnit != null)
            {
                m_armyUnit.m_objSkill.AddAttackValue(m_add, m_armyUnit.m_Damage);
                Invoke("SubHurt", m_time);
            }
        }

        void SubHurt()
        {
            // The reversal passes the unit's m_Damage as read at this moment, then removes this
            // component.
            m_armyUnit.m_objSkill.AddAttackValue(-m_add, m_armyUnit.m_Damage);
            Destroy(this);
        }
    }
}
