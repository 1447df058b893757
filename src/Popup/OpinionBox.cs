/*
 * Hides its object on a sideways drag: a press arms a flag, the first drag event after it stores
 * that event's delta, and later drag events compare their delta against the stored one.
 */
using UnityEngine;
using System;

public class OpinionBox : MonoBehaviour {

    public GameObject WaveSettingObj;

   

    public bool isFirstTouch = false;
    public Vector2 FirstPosition = new Vector2();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnPress(bool isPress)
    {
        if (isPress)
        {            
            isFirstTouch = true;
               
        }
        else
	    {               
            isFirstTouch = false;
        }
    }

    public void OnDrag(Vector2 delta)
    {
        if (isFirstTouch)
        {
            Debug.Log(">>> First Touch !!!!");
            FirstPosition = delta;
            isFirstTouch = false;
        }
       else
        {
              float distance = 0f;


             
                distance = Math.Abs(Vector2.Distance(FirstPosition, delta));
                Debug.Log(">>> Drag Distance = " + distance);

                // Example: a stored delta of (1,0) and a later (8,2) differ by about 7.3, above 5,
                // and the horizontal gap 7 exceeds the vertical 2, so the object is deactivated.
                if (distance > 5f)
                {
                    float HorizonDist = Math.Abs( FirstPosition.x - delta.x);
                    float VerticalDist = Math.Abs(FirstPosition.y - delta.y);
                    if (HorizonDist > VerticalDist)
                    {
                        Debug.Log(">>> Horizon Scroll !!!!");
                        this.gameObject.SetActive(false);
                    }    
                   
                }
        }
    }
}
