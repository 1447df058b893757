using UnityEngine;

public class PopupMonsterInfo : MonoBehaviour {

    public yWaveSettingMenu WaveManager;
    
    public GameObject DividBtnObj;
    public GameObject UpgradeBtnObj;

    public UILabel LabelUseSoulStone; // 업그레이드 비용 표시 UILabel

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void ClickDivideButton()
    {
        WaveManager.DivideMonster(this.gameObject);
    }

    public void ClickUpgradeButton()
    {
        WaveManager.UpradeMonster(this.gameObject);
    }

    public void ClickCancleButton()
    {
        this.gameObject.SetActive(false);
    }
}
