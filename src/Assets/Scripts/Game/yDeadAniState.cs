// The unit's "dead" animation state.
public class yDeadAniState : yAniState
{
}
