// Stand-in for Unity's Game Center platform (UnityEngine.SocialPlatforms.GameCenter), which MenuBattle imports but
// does not call: the banner setting is blank.
namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        /// <summary>
        /// The value is dropped here. In Unity it decides whether Game Center shows its own banner
        /// when an achievement completes.
        /// </summary>
        public static void ShowDefaultAchievementCompletionBanner(bool value)
        {
        }
    }
}
