// The unit's "attack" animation state.
public class yAttackAniState : yAniState
{
}
