// Stand-in for the NGUI plug-in (not available here): adding children and measuring widgets.
using UnityEngine;

public static class NGUITools
{
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        // Unlike NGUI, which also resets the child's local position, rotation and scale, this stub
        // only reparents the child and copies the layer.
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.parent = parent.transform;
        go.layer = parent.layer;
        return go.AddComponent<T>();
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }
}

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        return CalculateRelativeWidgetBounds(trans, trans);
    }

    /// <summary>
    /// The bounds of the active widgets under content, relative to relativeTo (positions and
    /// scales; rotation is not applied).
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        bool any = false;
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        Vector3 origin = Position(relativeTo);
        foreach (UIWidget w in Widgets(content))
        {
            // Each widget counts as centred on its transform, so NGUI's pivot setting is ignored
            // here.
            Vector3 center = Position(w.transform) - origin;
            Vector3 half = new Vector3(w.width * 0.5f, w.height * 0.5f);
            if (!any)
                b = new Bounds(center, Vector3.zero);
            any = true;
            b.Encapsulate(center - half);
            b.Encapsulate(center + half);
        }
        return b;
    }

    private static Vector3 Position(Transform t)
    {
        if (t.parent == null)
            return t.localPosition;
        Vector3 s = t.parent.localScale, p = t.localPosition;
        return Position(t.parent) + new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
    }

    private static System.Collections.Generic.IEnumerable<UIWidget> Widgets(Transform t)
    {
        if (!t.gameObject.activeInHierarchy)
            yield break;
        UIWidget w = t.GetComponent<UIWidget>();
        if (w != null)
            yield return w;
        for (int i = 0; i < t.childCount; i++)
        {
            foreach (UIWidget child in Widgets(t.GetChild(i)))
                yield return child;
        }
    }
}
