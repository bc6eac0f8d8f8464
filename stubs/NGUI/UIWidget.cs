// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UISlider, UIInput) and NGUITools:
// they hold what the game sets; the player stand-in prints labels and sprites.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

/// Text input: once selected, text typed on the keyboard goes into it and shows on its label.
public class UIInput : MonoBehaviour
{
    public UILabel label;
    private string mValue = "";
    private bool selected;

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }

    public bool isSelected
    {
        get { return selected; }
        set { selected = value; }
    }

    void Update()
    {
        if (!selected) return;
        string typed = Input.inputString;
        if (string.IsNullOrEmpty(typed)) return;
        string v = mValue;
        foreach (char c in typed)
        {
            if (c == '\b') { if (v.Length > 0) v = v.Substring(0, v.Length - 1); }
            else if (c != '\n' && c != '\r') v += c;
        }
        value = v;
    }
}

public static class NGUITools
{
    /// Instantiates the prefab as a child of the parent, at the parent's origin.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }
}
