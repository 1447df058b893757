// On a prototype character's model (the child that carries its Animation): the clips' events arrive here and go on to the yCharacterCtrl above it.
using UnityEngine;

public class yCharacterAniEvent : MonoBehaviour
{
    public yCharacterCtrl MyManager;

    void OnAttack()
    {
        if (MyManager != null)
        {
            MyManager.OnAttack();
        }
    }

    void OnActiveSkill(int ID)
    {
        if (MyManager != null)
        {
            MyManager.OnActiveSkill(ID);
        }
    }

    void OnFootStepEffect()
    {
        if (MyManager != null)
        {
            MyManager.OnFootStepEffect();
        }
    }
}
