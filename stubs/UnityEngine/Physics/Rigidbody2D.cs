// Stand-in for Unity's Rigidbody2D: its velocity moves the object each fixed step, with no gravity
// and no collision response; FreezePositionX/Y hold that axis.
using System;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static,
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public RigidbodyConstraints2D constraints;

        internal void Step(float deltaTime)
        {
            if (bodyType == RigidbodyType2D.Static)
            {
                return;
            }
            float x = (constraints & RigidbodyConstraints2D.FreezePositionX) != 0 ? 0 : velocity.x;
            float y = (constraints & RigidbodyConstraints2D.FreezePositionY) != 0 ? 0 : velocity.y;
            transform.position = transform.position + new Vector3(x, y, 0) * deltaTime;
        }
    }
}
