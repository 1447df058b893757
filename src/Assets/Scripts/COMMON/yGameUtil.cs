using UnityEngine;

// Helpers shared by the battle and the menus: chance rolls, whether a unit still fights, the UI root's size, a two-button popup.
public class yGameUtil : MonoBehaviour
{
    private static yGameUtil instance;

    public static yGameUtil Instance
    {
        get
        {
            if (null == instance)
            {
                instance = FindObjectOfType(typeof(yGameUtil)) as yGameUtil;
            }
            if (null == instance)
            {
                GameObject go = new GameObject("GameUtil");
                instance = go.AddComponent<yGameUtil>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    // True with the chance num out of outOf.
    public bool ProbCalculator(int num, int outOf)
    {
        return Random.Range(0, outOf) < num;
    }

    // A target still fights while it exists and has not been laid on a corpse layer (yUnitCtrl.OnDead moves the dead there).
    public bool IsTargetLive(GameObject target)
    {
        if (target == null || !target.activeInHierarchy)
        {
            return false;
        }
        return target.layer != LayerMask.NameToLayer("EnemyCorpse") && target.layer != LayerMask.NameToLayer("PlayerCorpse");
    }

    // The UI root's size: its height, and the width the screen's shape gives it.
    public Vector2 WINDOW_SIZE
    {
        get
        {
            UIRoot root = FindObjectOfType<UIRoot>();
            float height = root == null ? Screen.height : root.manualHeight;
            return new Vector2(height * Screen.width / Screen.height, height);
        }
    }

    public float WINDOW_WIDTH
    {
        get { return WINDOW_SIZE.x; }
    }

    public float WINDOW_HEIGHT
    {
        get { return WINDOW_SIZE.y; }
    }

    // A popup with a title, a text and two buttons, under parent; each button calls back and closes it.
    public void CreatePopup_towbutton(Transform parent, string title, string text, MyDelegate ok, MyDelegate cancel)
    {
        GameObject go = Instantiate(Resources.Load("UI/PopupCommonNotice2")) as GameObject;
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        PopupCommonNotice2 popup = go.GetComponent<PopupCommonNotice2>();
        popup.LabelName.text = title;
        popup.LabelDescript.text = text;
        popup.YesFunc = () => ok();
        popup.NoFunc = () => cancel();
    }
}
