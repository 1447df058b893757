/*
 * Drives an RVO-avoiding agent along A* paths. RecalculatePath asks the Seeker for a path to the
 * stored target, and OnPathComplete keeps the result and skips waypoints the agent already passed.
 * Update hands the RVOController a follow target and speed, then moves and rotates the transform
 * by the controller's delta. Repaths recur on a randomised timer while no request is pending, and
 * Stop or Movespeed 0 skips all of Update.
 */
using System.Collections.Generic;
using Pathfinding;
using Pathfinding.RVO;
using UnityEngine;

[RequireComponent(typeof(Seeker))]
public class yAstarNavigation : MonoBehaviour
{
    private Seeker MySeeker;
    private RVOController MyController;

    public float Movespeed = 3.0f;

    public bool Movable = true;
    /// <summary>
    /// False while a path request is in flight, so the repath timer in Update never overlaps
    /// requests.
    /// </summary>
    bool canSearchAgain = true;
    private Vector3 CurrentTargetPos;
    public float repathRate = 1f;
    public float moveNextDist = 1;
    public float slowdownDistance = 1f;

    int wp;
    List<Vector3> vectorPath;
    float nextRepath;
    Vector3 target;
    Path path;

    public Vector3 Destination
    {
        get
        {
            return path.vectorPath[path.vectorPath.Count - 1];
        }
    }



    public void Stop()
    {
        // Update returns early while Movable is false and sets no new target, so the zero move
        // here is what halts the controller.
        Movable = false;
        if (MyController != null)
        {
            MyController.Move(Vector3.zero);
        }
    }

    public void Resume()
    {
        Movable = true;
    }

    public void OnDead()
    {
        MyController.enabled = false;
    }
    public void SetDestination(Transform t, bool bStop = false)
    {
        target = t.position;
        RecalculatePath();

        if (MyController != null)
        {
            MyController.locked = bStop;
        }
    }
  

    /**Immediately start calculation of a new path from the current position*/
    public void RecalculatePath()
    {
        canSearchAgain = false;
        // With repathRate 1, the next repath falls between 0.5 and 1.5 seconds from now.
        nextRepath = Time.time + repathRate * (Random.value + 0.5f);
        MySeeker.StartPath(transform.position, target, OnPathComplete);
    }

    /**Called when a requested path has finished calculation.
	 * \param _p The generated path. If it is not null, this script will set its vectorPath variable to the path variable of this script.
	 * 
	 * \see #path
	 * \see #vectorPath
	 */
    public void OnPathComplete(Path _p)
    {
        ABPath p = _p as ABPath;
        canSearchAgain = true;

        // The previous path's claim is released before it is replaced, and the new one is claimed
        // so the path pool keeps it while in use.
        if (path != null)
        {
            path.Release(this, false);
        }
        path = p;

        p.Claim(this);

        if (p.error)
        {
            wp = 0;
            vectorPath = null;
            return;
        }

        // The agent may have moved since the request. The original start point, flattened to the
        // agent's height, and the current position bound the stretch already walked.
        Vector3 orig = p.originalStartPoint;
        Vector3 pos = transform.position;

        orig.y = pos.y;

        float dist = (pos - orig).magnitude;

        wp = 0;
        vectorPath = p.vectorPath;

        if (moveNextDist > 0)
        {
            float t = 0;
            // That stretch is sampled every 0.6 × moveNextDist, and each sample pushes wp past
            // waypoints within moveNextDist, never past the last. The wp-- undoes the do-while's
            // first increment. With dist 0, only the original start is sampled.
            while (t <= dist)
            {
                wp--;
                Vector3 point = orig + (pos - orig) * t;

                Vector3 waypoint;
                do
                {
                    wp++;
                    waypoint = vectorPath[wp];

                } while ((MyController.To2D(point - waypoint)).sqrMagnitude < (moveNextDist * moveNextDist) && wp != vectorPath.Count - 1);
                t += moveNextDist * 0.6f;
            }
        }


    }

    void ReachedPath()
    {
    }
    void Awake()
    {
        MySeeker = GetComponent<Seeker>();
        MyController = GetComponent<RVOController>();
    }
    // Use this for initialization
    void Start()
    {
    }



    public void Update()
    {

        if (Movespeed == 0f || !Movable)
        {
            return;
        }

        if (Time.time >= nextRepath && canSearchAgain)
        {
            RecalculatePath();
        }



        Vector3 nextPosition = transform.position;

        if (vectorPath == null || vectorPath.Count == 0 || vectorPath.Count <= 1)
        {
            MyController.SetTarget(nextPosition, Movespeed, Movespeed);
        }
        else
        {
            // Besides skipping reached waypoints, the wp == 0 test forces wp to at least 1, so
            // vectorPath[wp - 1] below is valid.
            while (((MyController.To2D(nextPosition - vectorPath[wp])).sqrMagnitude < (moveNextDist * moveNextDist) && wp != vectorPath.Count - 1) || wp == 0)
            {
                wp++;
            }

            Vector3 startPoint = vectorPath[wp - 1];
            Vector3 endPoint = vectorPath[wp];

            // This finds the fraction along the current segment where a circle of radius
            // moveNextDist around the agent crosses it, clamped so the follow point stays on the
            // segment.
            var factor = VectorMath.LineCircleIntersectionFactor(MyController.To2D(transform.position), MyController.To2D(startPoint), MyController.To2D(endPoint), moveNextDist);

            factor = Mathf.Clamp01(factor);

            Vector3 followPosistion = Vector3.Lerp(startPoint, endPoint, factor);

            // The sum is the remaining path length in the movement plane: agent to follow point,
            // to segment end, then every later segment.
            float dist = (MyController.To2D(followPosistion - nextPosition)).magnitude + (MyController.To2D(followPosistion - endPoint)).magnitude;
            for (int i = wp; i < vectorPath.Count - 1; i++)
            {
                dist += (MyController.To2D(vectorPath[i + 1] - vectorPath[i])).magnitude;
            }

            Vector3 followPoint = (followPosistion - nextPosition).normalized * dist + nextPosition;

            // Speed drops only near the end: with slowdownDistance 1 and dist 0.4, speed is 0.4 ×
            // Movespeed.
            float speed = Mathf.Clamp01(dist / slowdownDistance) * Movespeed;

            Debug.DrawLine(transform.position, followPosistion, Color.red);

            MyController.SetTarget(followPoint, speed, Movespeed);
        }

        Vector3 position = transform.position;
        Vector3 movementDelta = MyController.CalculateMovementDelta(yGametime.Instance.GameTimeDelta);
        transform.position = (position + movementDelta);

        

        //Applying rotations is somewhat complex. It's not as simple as directly setting it because RVOController does not do any extra rotation calculations
        if (Time.deltaTime > 0 && movementDelta.magnitude / Time.deltaTime > 0.01f)
        { //Make sure we are not trying to look in a zero direction, that would give errors
            Quaternion currentRotation = transform.rotation;
            // The up vector is the movement plane's normal, and on an XY plane the extra Euler
            // rotation corrects the facing.
            var desiredRotation = Quaternion.LookRotation(movementDelta, MyController.To3D(Vector2.zero, 1));

            if (MyController.movementPlane == MovementPlane.XY)
            {
                desiredRotation *= Quaternion.Euler(-90, 180, 0);
            }
            transform.rotation = Quaternion.Slerp(currentRotation, desiredRotation, Time.deltaTime * 5);
        }
    }
}
