/*
 * Holds an ordered list of army units in which each unit appears at most once. Units are appended
 * at the back and read from index 0. They can be removed from the front, by index, or by value.
 * Queue returns the same list object, so changes made through it bypass the duplicate check in
 * Enqueue.
 */
using UnityEngine;
using System.Collections;

    /// <summary>
    /// 敌方目标队列。
    /// </summary>
    class StarStrike_TargetQueue
    {
        private Owner owner;
        /// <summary>
        /// ArrayList keeps insertion order, so index 0 is always the oldest unit still enqueued.
        /// </summary>
        private ArrayList queue;

        public StarStrike_TargetQueue(Owner owner)
        {
            this.owner = owner;
            queue = new ArrayList();
        }

        public void Enqueue(StarStrike_ArmyUnit unit)
        {
            // Enqueueing a unit that is already present does nothing, so the unit keeps its
            // earlier place in line.
            if (queue.Contains(unit))
            {
                return;
            }
            queue.Add(unit);
        }

        public void Remove(StarStrike_ArmyUnit unit)
        {
            if (queue.Contains(unit))
            {
                queue.Remove(unit);
            }
        }

        public StarStrike_ArmyUnit Front()
        {
            StarStrike_Assertion.Assert(queue.Count > 0, "There are no enqueued target units.");
            // The cast is needed because ArrayList stores plain objects.
            return (StarStrike_ArmyUnit) queue[0];
        }

        public void Dequeue()
        {
            StarStrike_Assertion.Assert(queue.Count > 0, "There are no enqueued target units.");
            Dequeue(0);
        }

        /// <summary>
        /// The assertion only checks that the list is non-empty. An index at or past Count still
        /// makes RemoveAt throw ArgumentOutOfRangeException.
        /// </summary>
        public void Dequeue(int index)
        {
            StarStrike_Assertion.Assert(queue.Count > 0, "There are no enqueued target units.");
            queue.RemoveAt(index);
        }

        public void Clear()
        {
            queue.Clear();
        }

        public bool IsEmpty()
        {
            return queue.Count == 0;
        }

        public int Count
        {
            get { return queue.Count; }
        }

        public bool Contain(StarStrike_ArmyUnit targetable)
        {
            if (queue.Contains(targetable))
            {
                return true;
            }
            return false;
        }

        public ArrayList Queue
        {
            get { return queue; }
        }
    }
