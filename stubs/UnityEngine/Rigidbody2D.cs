// Stand-in for Unity's Rigidbody2D and ForceMode2D (not Unity): forces integrated each fixed step; no gravity, collisions or joints.
namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity; // degrees per second
        public float mass = 1f;
        public Vector2 centerOfMass; // in the body's own (unscaled) space
        public float drag;
        public float angularDrag = 0.05f;
        public bool isKinematic;
        public bool fixedAngle;

        Vector2 mForce;
        float mTorque;
        bool mMoving;
        Vector2 mMoveTarget;

        public Vector2 position
        {
            get { return transform.position; }
            // The Transform is written at once, whereas Unity moves the body and updates the
            // Transform only after the next physics step.
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set
            {
                float turn = value - transform.eulerAngles.z;
                transform.rotation = Quaternion.AngleAxis(turn, Vector3.forward) * transform.rotation;
            }
        }

        public Vector2 worldCenterOfMass
        {
            get { return position + (Vector2)(transform.rotation * (Vector3)centerOfMass); }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else mForce += force;
        }

        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(transform.rotation * (Vector3)relativeForce, mode);
        }

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            AddForce(force, mode);
            Vector2 r = position - worldCenterOfMass;
            AddTorque(r.x * force.y - r.y * force.x, mode);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic || fixedAngle) return;
            // The angular impulse is divided by mass here, whereas Unity divides it by the body's
            // rotational inertia. AddForceAtPosition inherits this through its call to AddTorque.
            if (mode == ForceMode2D.Impulse) angularVelocity += torque / mass * Mathf.Rad2Deg;
            else mTorque += torque;
        }

        public void MovePosition(Vector2 target)
        {
            mMoving = true;
            mMoveTarget = target;
        }

        // One fixed step of this body, from the world pose it had when the step began.
        internal void Integrate(float dt, Vector3 startPos, Quaternion startRot)
        {
            if (!isKinematic)
            {
                velocity += mForce / mass * dt;
                velocity *= 1f / (1f + dt * drag);
                if (!fixedAngle)
                {
                    angularVelocity += mTorque / mass * Mathf.Rad2Deg * dt;
                    angularVelocity *= 1f / (1f + dt * angularDrag);
                }
            }
            mForce = Vector2.zero;
            mTorque = 0f;

            Vector2 p = mMoving ? mMoveTarget : (Vector2)startPos + velocity * dt;
            mMoving = false;
            transform.position = new Vector3(p.x, p.y, startPos.z);
            transform.rotation = fixedAngle ? startRot
                : Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * startRot;
        }
    }
}
