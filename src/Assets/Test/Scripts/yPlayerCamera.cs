/*
 * Keeps the camera relative to the player. WASD pans it within a fixed box, zoom requests set a
 * pending MoveDist toward a target distance, and shake requests store vertical or horizontal shake
 * parameters. Zoom calls made while MoveDist is still nonzero are queued in MyReserveActionlist.
 */
using UnityEngine;
using System.Collections.Generic;

public class yPlayerCamera : MonoBehaviour {


	List<MyDelegate> MyReserveActionlist = new List<MyDelegate>();


	public Transform MyPlayer;


	public float MyDistance;
	
	float MyOrgDistance;
    Transform MyTransform;

    Vector3 MyForward;


    


    float MoveDist = 0;



    int ZoomState = 0;

    void Start()
    {
        MyTransform = transform;
        MyOrgPos = MyTransform.localPosition;

        MyForward = MyPlayer.position - MyTransform.position;
        MyForward.Normalize();

        // The original distance is the reference both zoom targets are measured from.
        MyOrgDistance = MyDistance = Vector3.Distance(MyTransform.position , MyPlayer.position);
    }

    void Update()
    {
		if (MyPlayer != null)
		{
			Vector3 Pos = MyTransform.position;

			if( Input.GetKey(KeyCode.A ))
			{
				Pos.x -= 0.1f;
			}
			if( Input.GetKey(KeyCode.D ))
			{
				Pos.x += 0.1f;
			}
			if( Input.GetKey(KeyCode.W ))
			{
				Pos.z += 0.1f;
			}
			if( Input.GetKey(KeyCode.S ))
			{
				Pos.z -= 0.1f;
			}

			// Clamps x to [-15,15] and z to [-40,-20] world units.
			if( Pos.x > 15 )
			{
				Pos.x = 15;
			}
			if( Pos.x < -15 )
			{
				Pos.x = -15;
			}
			if( Pos.z > -20 )
			{
				Pos.z = -20;
			}
			if( Pos.z < -40 )
			{
				Pos.z = -40;
			}

            MyTransform.position = Pos;

		
		}
    }

    Vector3 MyOrgPos;
    public void OnZoomIn()
    {
        if (MoveDist != 0)
        {
            MyReserveActionlist.Add(OnZoomIn);
            return ;
        }

        // Repeated zoom-ins are ignored.
        if (ZoomState == 1)
            return;

        ZoomState = 1;
        // This is the distance left to reach 1.5 units closer than the original; from an original
        // distance of 10 it is 10 - 8.5 = 1.5.
        MoveDist = MyDistance - (MyOrgDistance - 1.5f);
    }
    public void OnZoomOut()
    {
        if (MoveDist != 0)
        {
			MyReserveActionlist.Add(OnZoomOut);
            
            return ;
        }

        if (ZoomState == 0)
            return;

        ZoomState = 0;
        MoveDist = MyDistance - MyOrgDistance;
    }

    float fShakePower;
    float fCurPower;
    float fShakeDir;
    float fShakeHeight;
    float fShakePowerX;
    float fCurPowerX;
    float fShakeDirX;
    public void OnShake(int Type = 0)
    {
        if (Type == 0)
        {
            // Type 0 is a vertical shake of power 10 around the current local height; type 1 is a
            // weaker horizontal shake of power 2.
            fCurPower = fShakePower = 10;
            fShakeDir = -1;
            fShakeHeight = MyTransform.localPosition.y;
        }
        else if (Type == 1)
        {
            fCurPowerX = fShakePowerX = 2;
            fShakeDirX = -1;
        }
    }
}
