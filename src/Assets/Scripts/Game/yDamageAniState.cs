// The unit's "damage" animation state.
public class yDamageAniState : yAniState
{
}
