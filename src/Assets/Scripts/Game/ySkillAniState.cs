// The unit's "skill" animation state.
public class ySkillAniState : yAniState
{
}
