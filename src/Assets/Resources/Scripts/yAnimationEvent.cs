/*
 * Forwards each callback it receives to MyManager through SendMessage, so the manager needs a
 * method of the forwarded name. Nothing is sent when no manager is assigned, and OnFootStep does
 * nothing.
 */
using UnityEngine;

public class yAnimationEvent : MonoBehaviour {

    public MonoBehaviour MyManager;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The forwarded name differs here: OnDeadEffect reaches the manager as OnDeathEffect.
    /// </summary>
    void OnDeadEffect()
    {
        if (MyManager != null)
        {
            MyManager.SendMessage("OnDeathEffect");
        }
    }

    void OnAttack()
    {
        if (MyManager != null)
        {
            MyManager.SendMessage("OnAttack");
        }
    }

    void OnSkillStart()
    {
        if (MyManager != null)
        {
            MyManager.SendMessage("OnSkillStart");
        }
    }

    void OnSkill01()
    {
        if (MyManager != null)
        {
            MyManager.SendMessage("OnSkill01");
        }
    }

    void OnFootStep()
    {
    }
}
