// The Treasure (inventory) panel of the main menu: it shows the user's treasure points, which the reward boxes raise.
using UnityEngine;

public class InventorySettingMenu : MonoBehaviour
{
    public UserInfo User;
    public UILabel LabelTresaurePoint;

    void Start()
    {
        User = DB.Instance.USER;
        LabelTresaurePoint.text = User.UserHaveProperty.UserTreasurePoint.ToString();
    }
}
