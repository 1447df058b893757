// Stand-in for NGUI (Tasharen's UI kit): the widgets the game uses, holding their state. Nothing is drawn;
// the Player's `show` prints the active labels' texts and sprites' names.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }

    public Color color { get; set; } = Color.white;
    public Pivot pivot { get; set; } = Pivot.Center;
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    public virtual void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
    public int fontSize { get; set; } = 16;
}

public class UIAtlas : MonoBehaviour
{
}

public class UISprite : UIWidget
{
    public string spriteName { get; set; } = "";
    public UIAtlas atlas { get; set; }
    float fill = 1f;

    public float fillAmount
    {
        get { return fill; }
        set { fill = Mathf.Clamp01(value); }
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}

public class UIPanel : MonoBehaviour
{
    public float alpha { get; set; } = 1f;
    public Vector2 clipOffset { get; set; }
    public Vector4 baseClipRegion { get; set; } = new Vector4(0f, 0f, Screen.width, Screen.height);

    public float height
    {
        get { return baseClipRegion.w; }
    }

    public void SetRect(float x, float y, float w, float h)
    {
        baseClipRegion = new Vector4(x, y, w, h);
    }

    public Vector2 GetViewSize()
    {
        return new Vector2(baseClipRegion.z, baseClipRegion.w);
    }

    public Vector2 GetWindowSize()
    {
        UIRoot root = FindObjectOfType<UIRoot>();
        float h = root == null ? Screen.height : root.manualHeight;
        return new Vector2(h * Screen.width / Screen.height, h);
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

// A text field: its value shows in its label.
public class UIInput : MonoBehaviour
{
    UILabel label;
    string text = "";

    public string value
    {
        get { return text; }
        set
        {
            text = value;
            if (label == null)
                label = GetComponentInChildren<UILabel>();
            if (label != null)
                label.text = value;
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;
    public UIWidget backgroundWidget;
    float current = 1f;

    public float value
    {
        get { return current; }
        set
        {
            current = Mathf.Clamp01(value);
            UISprite sprite = foregroundWidget as UISprite;
            if (sprite != null)
                sprite.fillAmount = current;
        }
    }
}

public class UISlider : UIProgressBar
{
}

// A scroll view: a drag along its axis moves its panel by the drag and the panel's clip region back by as much, so
// that the content follows the finger.
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical
    }

    public Movement movement = Movement.Horizontal;

    public void Drag(Vector2 delta)
    {
        Vector2 move = movement == Movement.Horizontal ? new Vector2(delta.x, 0f) : new Vector2(0f, delta.y);
        transform.localPosition += new Vector3(move.x, move.y, 0f);
        UIPanel panel = GetComponent<UIPanel>();
        panel.clipOffset -= move;
    }
}

// Passes the drags on its object's collider to its scroll view.
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void OnDrag(Vector2 delta)
    {
        if (enabled && scrollView != null)
            scrollView.Drag(delta);
    }
}

// A localized label: shows Localization's text for its key.
public class UILocalize : MonoBehaviour
{
    string current;

    public string key
    {
        get { return current; }
        set
        {
            current = value;
            if (enabled)
                OnLocalize();
        }
    }

    void OnEnable()
    {
        OnLocalize();
    }

    void OnLocalize()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(current))
            label.text = Localization.Get(current);
    }
}

// A button that shows (or hides) its target object when clicked.
public class UIButtonActivate : MonoBehaviour
{
    public GameObject target;
    public bool state = true;

    void OnClick()
    {
        if (target != null)
            target.SetActive(state);
    }
}
