// Stand-in for the NGUI plug-in (not available here): the widgets hold what the app sets and draw
// nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
    public float alpha = 1f;
    public Color color = Color.white;

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public virtual void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public int fontSize = 20;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;

    /// <summary>
    /// Takes the size of the texture.
    /// </summary>
    public override void MakePixelPerfect()
    {
        if (mainTexture != null)
        {
            width = mainTexture.width;
            height = mainTexture.height;
        }
    }
}

public class UIPanel : MonoBehaviour
{
}

public class UIAtlas : MonoBehaviour
{
}

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        Center
    }
}
