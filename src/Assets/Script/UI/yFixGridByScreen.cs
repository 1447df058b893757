using UnityEngine;

public class yFixGridByScreen : MonoBehaviour {

	public UIPanel MyPanel;

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Each cell takes one full panel window, so there is one item per screen.
	/// </summary>
	void Awake()
	{
		var grid = GetComponent<UIGrid>();

		grid.cellWidth = MyPanel.GetWindowSize().x;
		grid.cellHeight = MyPanel.GetWindowSize().y;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
