// The monster card of a dungeon or endless wave preview (prefab UI/DungeonUnitIcon): its icon, grade, level and cost; its users fill them.
using UnityEngine;

public class DungeonUnitIcon : MonoBehaviour
{
    public UILabel MyLevelLabel;
    public UILabel MyCostLabel;
    public UISprite MyGrade;
    public UISprite MyIcon;
    public UILabel MyLabel;
}
