using UnityEngine;

// A unit animation state whose entry and exit the unit listens to: it calls Enter and Exit as the animator enters and leaves it.
public class yAniState : StateMachineBehaviour
{
    public MyDelegate Enter;
    public MyDelegate Exit;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Either delegate may be unset when no unit has bound this state. The call is then
        // skipped.
        if (Enter != null)
        {
            Enter();
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Exit != null)
        {
            Exit();
        }
    }
}
