// Stand-in for the A* Pathfinding Project 4.0 (Aron Granberg): Seeker, Path, ABPath, OnPathDelegate and VectorMath.
// No graph is built or searched: every path is the straight line [start, end] and never fails. As in the real
// library the path comes back later, not inside StartPath: the Seeker hands it to the callback in its own Update of
// a later frame. A new request replaces one still waiting, whose callback is then never called.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        // The points to walk through, in world space.
        public List<Vector3> vectorPath = new List<Vector3>();

        public bool error { get; internal set; }

        // Pooling in the real library; nothing to count here.
        public void Claim(object o)
        {
        }

        public void Release(object o, bool silent = false)
        {
        }
    }

    public class ABPath : Path
    {
        // The start point as it was asked for.
        public Vector3 originalStartPoint;
    }

    public class Seeker : MonoBehaviour
    {
        ABPath pending;
        OnPathDelegate pendingCallback;
        int requestFrame;

        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            ABPath p = new ABPath();
            p.originalStartPoint = start;
            p.vectorPath.Add(start);
            p.vectorPath.Add(end);
            pending = p;
            pendingCallback = callback;
            requestFrame = Time.frameCount;
            return p;
        }

        void Update()
        {
            // Here the callback always comes in the first Update of a later frame. In the real
            // library, how long it takes depends on the search and its threads.
            if (pending == null || Time.frameCount <= requestFrame)
                return;
            ABPath p = pending;
            OnPathDelegate callback = pendingCallback;
            pending = null;
            pendingCallback = null;
            if (callback != null)
                callback(p);
        }
    }

    public static class VectorMath
    {
        // The factor t along linePoint1 -> linePoint2 (0 at linePoint1, 1 at linePoint2) where the line leaves the
        // circle: the larger of the two crossings. If the line misses the circle, the factor of the line's point
        // closest to the centre; if the two points coincide, 1. t may lie outside [0, 1].
        public static float LineCircleIntersectionFactor(Vector2 circleCenter, Vector2 linePoint1, Vector2 linePoint2, float radius)
        {
            Vector2 segment = linePoint2 - linePoint1;
            float length = segment.magnitude;
            if (length < 0.00001f)
                return 1f;
            Vector2 dir = segment / length;
            Vector2 toCenter = circleCenter - linePoint1;
            // Distance along the line to the point nearest the centre, and the squared half chord beyond it.
            float along = toCenter.x * dir.x + toCenter.y * dir.y;
            float halfChordSq = radius * radius - (toCenter.sqrMagnitude - along * along);
            float halfChord = halfChordSq > 0f ? Mathf.Sqrt(halfChordSq) : 0f;
            return (along + halfChord) / length;
        }
    }
}
