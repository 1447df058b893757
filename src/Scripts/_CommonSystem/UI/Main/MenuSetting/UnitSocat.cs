// A deck socket of the wave setting menu: it holds one unit icon, or shows its empty-socket button when blank, and takes the chosen unit when tapped while ready.
using UnityEngine;

public class UnitSocat : MonoBehaviour
{
	public yWaveSettingMenu WaveMenu;
	public int SocetNum;			// this socket's index in WaveMenu.UnitSocetList, the deck slot it shows
	public GameObject UnitIcon;		// the UI/UnitIcon in this socket, null when blank
	public GameObject BtnSocet;		// the empty-socket button, shown while blank
	public bool IsBlank;
	public bool IsInputReady;		// a unit is chosen and may be put here

	public void OnInputReady(bool isOn)
	{
		IsInputReady = isOn;
	}

	//NGUI: a tap on the socket
	void OnClick()
	{
		if(IsInputReady)
		{
			// -1 means no deck icon is being moved, so the chosen unit comes from the rest list.
			if(WaveMenu.InputMoveSocetNum == -1)
			{
				//a unit chosen from the rest list
				WaveMenu.AddToList(SocetNum);
			}
			else
			{
				//a deck icon moved from another socket
				WaveMenu.ChangeToList(SocetNum);
				// The icon sub menu is hidden only after a socket-to-socket move.
				WaveMenu.IconSubMenu.gameObject.SetActive(false);
			}

			// Clears the chosen unit and turns IsInputReady off on every socket, so the next tap
			// is not taken as a placement.
			WaveMenu.OnWaveInputState(null, null, false, false);
		}
		else if(IsBlank)
		{
			//an empty socket takes a delay time card
			WaveMenu.SetTimerCard(SocetNum);
		}
	}
}
