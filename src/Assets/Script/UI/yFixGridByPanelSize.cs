/*
 * Fits as many whole cells as the window width allows on each grid line, then shifts the grid so
 * the leftover width is split evenly on both sides.
 */
using UnityEngine;

public class yFixGridByPanelSize : MonoBehaviour {

	UIGrid MyGrid;

	// Use this for initialization
	void Start () {
	
	}

	void Awake()
	{
		MyGrid = GetComponent<UIGrid>();
		MyGrid.maxPerLine = (int)(yGameUtil.Instance.WINDOW_WIDTH / MyGrid.cellWidth);
		
		float Gap = yGameUtil.Instance.WINDOW_WIDTH % MyGrid.cellWidth;
		
		var pos = this.transform.localPosition;
		pos.x = -yGameUtil.Instance.WINDOW_WIDTH / 2 + Gap / 2 + 2;
		this.transform.localPosition = pos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
