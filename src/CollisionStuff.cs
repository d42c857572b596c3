using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Sprite_testing
{
    /// <summary>
    /// To store collision events
    /// </summary>
    class CollisionUnite
    {
        /// <summary>
        /// To get or set the first collider
        /// </summary>
        public DynamicSprite EntityA
        {
            get { return m_EntityA; }
            set { m_EntityA = value; }
        }
        /// <summary>
        /// To get or set the second collider
        /// </summary>
        public DynamicSprite EntityB
        {
            get { return m_EntityB; }
            set { m_EntityB = value; }
        }

        private DynamicSprite m_EntityA = null;
        private DynamicSprite m_EntityB = null;

        public CollisionUnite()
        {
            m_EntityA = null;
            m_EntityB = null;
        }

        public CollisionUnite(DynamicSprite NewEntityA, DynamicSprite NewEntityB)
        {
            m_EntityA = NewEntityA;
            m_EntityB = NewEntityB;
        }
    }
    /// <summary>
    /// To manage collision events
    /// </summary>
    static class CollisionManager
    {
        static Queue<CollisionUnite> CollisionEventList = new Queue<CollisionUnite>();

        public static void AddCollisionUnite(CollisionUnite NewCollsionUnite)
        {
            // Contains uses the queue's equality check on the event object, and a null event is
            // not queued.
            if (!CollisionEventList.Contains(NewCollsionUnite) && NewCollsionUnite != null)
            {
                CollisionEventList.Enqueue(NewCollsionUnite);
            }
        }

        /// <summary>
        /// A pair that is already queued, found again in another shared area, is not queued twice.
        /// </summary>
        public static void AddCollisionUnite(DynamicSprite NewEntityA, DynamicSprite NewEntityB)
        {
            if (!CollisionEventList.Any(Unite => Unite.EntityA == NewEntityA && Unite.EntityB == NewEntityB))
            {
                CollisionEventList.Enqueue(new CollisionUnite(NewEntityA, NewEntityB));
            }
        }

        /// <summary>
        /// Every queued pair is notified in both directions, so each entity learns about the other.
        /// </summary>
        public static void ExecuteCollisionEvent()
        {

            foreach (CollisionUnite collision in CollisionEventList)
            {
                collision.EntityA.OnCollide(collision.EntityB);
                collision.EntityB.OnCollide(collision.EntityA);

            }
            // The queue is emptied after dispatch, so each pair is reported for one frame only.
            CollisionEventList.Clear();
        }
    }
}
