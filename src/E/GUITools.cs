using UnityEngine;

namespace E
{
    /// <summary>
    /// Layers, the UI size and pixel snapping.
    /// </summary>
    public static class GUITools
    {
        /// <summary>
        /// The UI root keeps a fixed height; its width follows the screen's aspect.
        /// </summary>
        public const int UIRootHeight = 1280;

        public static int GetUIPixelHeightRelativeToScreen()
        {
            return UIRootHeight;
        }

        public static int GetUIPixelWidthRelativeToScreen()
        {
            return Mathf.RoundToInt(UIRootHeight * (float)Screen.width / Screen.height);
        }

        /// <summary>
        /// Rounds x and y to whole pixels, and z too when roundZ is set.
        /// </summary>
        public static Vector3 MakePixelPerfect(Vector3 pos, bool roundZ)
        {
            return new Vector3(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), roundZ ? Mathf.RoundToInt(pos.z) : pos.z);
        }

        public static void SetLayerIncludeChild(Transform trans, SceneLayer layer, bool includeChild)
        {
            trans.gameObject.layer = (int)layer;
            for (int i = 0; includeChild && i < trans.childCount; i++)
                SetLayerIncludeChild(trans.GetChild(i), layer, true);
        }
    }
}
