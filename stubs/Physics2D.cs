// Stand-in for Unity's 2D physics (UnityEngine): bodies moved by gravity and velocity, and circle
// colliders whose overlaps Engine.cs turns into OnTriggerEnter2D.
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;

        /// <summary>Force acts over one physics step, Impulse at once; only a Dynamic body moves.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (bodyType == RigidbodyType2D.Dynamic)
                velocity = velocity + force * ((mode == ForceMode2D.Force ? Engine.frameTime : 1) / mass);
        }
    }

    /// <summary>A circle around its object's position.</summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
    }

    public class WheelJoint2D : Behaviour { }
    public struct JointMotor2D { }
}
