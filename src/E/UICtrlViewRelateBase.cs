using UnityEngine;

namespace E
{
    /// <summary>
    /// A controller with a view of its own: Init puts a copy of the view "UI/" + TView's name under
    /// the UI root.
    /// </summary>
    public abstract class UICtrlViewRelateBase<TView> : UICtrlBase where TView : MonoBehaviour
    {
        protected TView _cachedView;

        public override bool Init()
        {
            if (!base.Init())
                return false;
            GameObject go = NGUITools.AddChild(GUIManager.Instance.CachedUIRoot.gameObject, (GameObject)Resources.Load("UI/" + typeof(TView).Name));
            _cachedView = go.GetComponent<TView>();
            _uiTrans = go.transform;
            _uiPanel = go.GetComponent<UIPanel>();
            return true;
        }
    }
}
