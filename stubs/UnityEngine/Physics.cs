// Stands in for the Unity engine's physics: plain 2D boxes, x and y only, each the size of its
// object's localScale around its position.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        const float Gravity = -9.81f;
        // Boxes this close count as touching, as Unity's contact offset does.
        const float ContactOffset = 0.01f;

        public Vector3 velocity;
        private readonly HashSet<Collider> touching = new HashSet<Collider>();

        /// <summary>Mass 1: an impulse adds to the velocity.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }

        /// <summary>
        /// Falls, is pushed out of solid boxes along the axis of least overlap, and sends
        /// OnTriggerEnter/OnTriggerExit to both objects when it starts or stops touching a trigger.
        /// </summary>
        internal void Step(List<GameObject> live)
        {
            velocity.y += Gravity * Time.deltaTime;
            transform.position += velocity * Time.deltaTime;
            Collider mine = GetComponent<Collider>();
            List<Collider> others = new List<Collider>();
            foreach (GameObject o in live)
                if (o != gameObject)
                    foreach (Component part in o.components)
                        if (part is Collider other && other.enabled)
                            others.Add(other);

            foreach (Collider other in others)
            {
                if (other.isTrigger || mine.isTrigger) continue;
                Vector3 d = Gap(other, out Vector3 reach);
                float overlapX = reach.x - Math.Abs(d.x), overlapY = reach.y - Math.Abs(d.y);
                if (overlapX <= 0 || overlapY <= 0) continue;
                if (overlapX < overlapY)
                {
                    transform.position.x += Math.Sign(d.x) * overlapX;
                    velocity.x = 0;
                }
                else
                {
                    transform.position.y += Math.Sign(d.y) * overlapY;
                    velocity.y = 0;
                }
            }

            HashSet<Collider> now = new HashSet<Collider>();
            foreach (Collider other in others)
            {
                Vector3 d = Gap(other, out Vector3 reach);
                if ((other.isTrigger || mine.isTrigger) && Math.Abs(d.x) <= reach.x + ContactOffset && Math.Abs(d.y) <= reach.y + ContactOffset)
                    now.Add(other);
            }
            touching.RemoveWhere(other =>
            {
                if (now.Contains(other)) return false;
                gameObject.Send("OnTriggerExit", other);
                other.gameObject.Send("OnTriggerExit", mine);
                return true;
            });
            foreach (Collider other in now)
            {
                if (!touching.Add(other)) continue;
                gameObject.Send("OnTriggerEnter", other);
                other.gameObject.Send("OnTriggerEnter", mine);
            }
        }

        // From the other box's centre to this one's, and how far apart two touching centres lie.
        Vector3 Gap(Collider other, out Vector3 reach)
        {
            Vector3 a = transform.localScale, b = other.transform.localScale;
            reach = new Vector3(Math.Abs(a.x) + Math.Abs(b.x), Math.Abs(a.y) + Math.Abs(b.y), 0) * 0.5f;
            return transform.position - other.transform.position;
        }
    }
}
