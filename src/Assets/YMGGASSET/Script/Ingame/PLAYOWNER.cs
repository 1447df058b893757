// The side a unit or icon belongs to; ME is the player's side too.
public enum PLAYOWNER
{
    PLAYER,
    ENEMY,
    ME = PLAYER,
}
