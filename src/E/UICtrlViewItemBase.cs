using UnityEngine;

namespace E
{
    /// <summary>
    /// A row with a view of its own: Init puts a copy of the view "UI/" + TView's name under parent
    /// at pos.
    /// </summary>
    public abstract class UICtrlViewItemBase<TView> : BaseUICtrlItem where TView : MonoBehaviour
    {
        protected TView _cachedView;

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
                return false;
            GameObject go = NGUITools.AddChild(parent.gameObject, (GameObject)Resources.Load("UI/" + typeof(TView).Name));
            go.transform.localPosition = pos;
            _cachedView = go.GetComponent<TView>();
            _uiTrans = go.transform;
            return true;
        }
    }
}
