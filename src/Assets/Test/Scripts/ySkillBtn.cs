/*
 * Cooldown button: its sprite refills over Cooldowntime seconds. When clicked, or when TestKey is
 * pressed, with a full bar, it empties the bar and calls the hero method named by CallFunction
 * through SendMessage.
 */
using UnityEngine;

public class ySkillBtn : MonoBehaviour {


    public KeyCode TestKey;
    public yHeroCtrl MyManager;
    public string CallFunction;

    public float Cooldowntime = 1.0f;
    public UISprite MyActionSprite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (MyActionSprite.fillAmount < 1)
        {
            // E.g. a Cooldowntime of 2 adds 0.5 per second, so the bar is full again after 2 s.
            MyActionSprite.fillAmount += Time.deltaTime * (1 / Cooldowntime);
        }

        if (Input.GetKeyDown(TestKey))
            OnClick();
	
	}

    void OnClick()
    {
        if (MyManager.PossibleActiveSkill() == false)
            return;


        // Only a full bar fires, and only when the hero is not already using a skill.
        if (MyActionSprite.fillAmount == 1)
        {
            MyActionSprite.fillAmount = 0;
            MyManager.SendMessage(CallFunction);
        }

    }
}
