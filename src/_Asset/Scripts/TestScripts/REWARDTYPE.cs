// The kinds of reward, as the reward lists name them.
public enum REWARDTYPE
{
    Monster,
    Gold,
    Mine,
    Wood,
    Gas,
    Diamond,
    SoulStone,
    ActionKey,
    NormalBox,
    RareBox,
    UniqueBox,
    ArtifactBox,
}
