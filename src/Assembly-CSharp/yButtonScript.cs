/*
 * Activates the assigned ActionObject when OnAction is called, and does nothing if none is
 * assigned.
 */
using UnityEngine;


public class yButtonScript : MonoBehaviour
{
    public GameObject ActionObject;

	void Start()
	{
		
	}

	void Update()
	{
		
	}

    public void OnAction()
    {
        if (ActionObject != null)
        {
            ActionObject.SetActive(true);
        }
    }
}
