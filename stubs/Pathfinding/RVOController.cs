// Stand-in for the A* Pathfinding Project 4.0 (Aron Granberg), Pathfinding.RVO: RVOController and MovementPlane.
// No RVO simulation runs and agents do not avoid each other: the controller steers straight at the target set by
// SetTarget, at min(speed, maxSpeed), and CalculateMovementDelta gives the step for a time without overshooting it.
// The step lies in the movement plane (its elevation component is 0). A locked or disabled controller does not move.
using System;
using UnityEngine;

namespace Pathfinding.RVO
{
    public enum MovementPlane
    {
        XZ,
        XY
    }

    public class RVOController : MonoBehaviour
    {
        // A locked agent stays where it is.
        public bool locked;

        bool hasTarget;
        Vector2 target;
        float speed;

        public MovementPlane movementPlane { get; set; } = MovementPlane.XZ;

        public Vector2 To2D(Vector3 p)
        {
            if (movementPlane == MovementPlane.XY)
                return new Vector2(p.x, p.y);
            return new Vector2(p.x, p.z);
        }

        public Vector3 To3D(Vector2 p, float elevationCoordinate)
        {
            if (movementPlane == MovementPlane.XY)
                return new Vector3(p.x, p.y, elevationCoordinate);
            return new Vector3(p.x, elevationCoordinate, p.y);
        }

        // Head for pos at speed (units per second), never faster than maxSpeed.
        public void SetTarget(Vector3 pos, float speed, float maxSpeed)
        {
            target = To2D(pos);
            this.speed = Mathf.Max(0f, Mathf.Min(speed, maxSpeed));
            hasTarget = true;
        }

        // The movement for deltaTime seconds from the transform's position toward the target.
        public Vector3 CalculateMovementDelta(float deltaTime)
        {
            if (!hasTarget || locked || !enabled || deltaTime <= 0f)
                return Vector3.zero;
            Vector2 toTarget = target - To2D(transform.position);
            float distance = toTarget.magnitude;
            float step = speed * deltaTime;
            if (distance < 0.00001f || step <= 0f)
                return Vector3.zero;
            if (step < distance)
                toTarget = toTarget * (step / distance);
            return To3D(toTarget, 0f);
        }

        // Move at the velocity vel (units per second); Move(Vector3.zero) stops the agent.
        [Obsolete("Set a target with SetTarget and move by CalculateMovementDelta instead")]
        public void Move(Vector3 vel)
        {
            Vector2 velocity = To2D(vel);
            float magnitude = velocity.magnitude;
            if (magnitude < 0.00001f)
            {
                hasTarget = false;
                speed = 0f;
                return;
            }
            // A target far along the velocity: the agent keeps going that way at that speed.
            target = To2D(transform.position) + velocity * (100000f / magnitude);
            speed = magnitude;
            hasTarget = true;
        }
    }
}
