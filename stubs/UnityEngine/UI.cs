// Stand-in for Unity's UI package (UnityEngine.UI): only Selectable, the type of one unused field in ShopSettingMenu.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
    }
}
