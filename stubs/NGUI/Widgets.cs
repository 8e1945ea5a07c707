// Replacement for the NGUI 3 user-interface library, written from what the game calls: widgets
// (labels, sprites, textures) that keep their text, sprite name, colour, alpha and fill, toggles,
// inputs, progress bars, grids, buttons and the scroll view. Nothing is drawn; the host prints them.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] Color mColor = Color.white;
    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
    public float fillAmount = 1;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

/// <summary>Setting it on clears the toggles of the other children of its parent. A click checks
/// or unchecks a lone toggle and checks one of a group.</summary>
public class UIToggle : MonoBehaviour
{
    [SerializeField] bool mValue;

    void OnClick() { value = !value || group; }

    bool group
    {
        get
        {
            foreach (Transform sibling in transform.parent)
                if (sibling != transform && sibling.GetComponent<UIToggle>() != null) return true;
            return false;
        }
    }

    public bool value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            if (!value || transform.parent == null) return;
            foreach (Transform sibling in transform.parent)
            {
                UIToggle other = sibling.GetComponent<UIToggle>();
                if (other != null && other != this) other.mValue = false;
            }
        }
    }
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback call;
    public EventDelegate(Callback call) { this.call = call; }
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.call();
    }
}

/// <summary>A changed value runs onChange.</summary>
public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            EventDelegate.Execute(onChange);
        }
    }
}

/// <summary>On repositionNow lays its active children, by name, in cells of a row (or of lines of maxPerLine).</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200, cellHeight = 200;
    public int maxPerLine;
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        List<Transform> cells = new List<Transform>();
        foreach (Transform t in transform) if (t.gameObject.activeSelf) cells.Add(t);
        cells.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < cells.Count; i++)
        {
            int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
            cells[i].localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}
