using UnityEngine;

namespace E
{
    /// <summary>
    /// Base of the list row controllers that UIItemPool keeps.
    /// </summary>
    public abstract class BaseUICtrlItem
    {
        protected Transform _uiTrans;

        public Transform UITrans { get { return _uiTrans; } }

        public bool Visible
        {
            get { return _uiTrans.gameObject.activeSelf; }
            set { _uiTrans.gameObject.SetActive(value); }
        }

        /// <summary>
        /// Returns false when already done.
        /// </summary>
        public virtual bool Init(Transform parent, Vector3 pos)
        {
            return _uiTrans == null;
        }
    }
}
