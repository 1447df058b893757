/*
 * Keeps a reference to its own UIPanel, fetched in Awake.
 */
using UnityEngine;

public class yTooltipBox : MonoBehaviour 
{
	public UIPanel MyPanel;

	void Awake()
	{
		MyPanel = GetComponent<UIPanel>();
	}



	void Start ()
	{

	
	}

	void Update ()
	{
	
	}
}
