/*
 * Controller for a background collider used by group UI. A static counter tracks how many
 * instances have been initialized and not yet destroyed, and each Init or Destroy broadcasts
 * OnGroupColliderBgStateChange with true or false. Init makes the collider a trigger and sizes the
 * sprite and box to 2048 square.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 群组用collider,处理不知道如何关闭群组的问题
    /// </summary>
    [UICtrlBaseAttribute]
    public class UICtrlGroupColliderBg : UICtrlViewRelateBase<UIViewGroupColliderBg>
    {
        private BoxCollider _collider;
        private static int _activeCount = 0;

        public static bool HasActiveInstance{
            get { return _activeCount > 0; }
        }

        /// <summary>
        /// A failed base Init returns before the counter changes, but Destroy decrements on every
        /// call, so each Destroy has to pair with a successful Init to keep HasActiveInstance
        /// right.
        /// </summary>
        public override bool Init()
        {
            if (!base.Init())
            { 
                return false;
            }

            _isOpen = true;
            _uiCloseType = EUICloseType.Destroy;
            _collider = _cachedView.ColliderBg.GetComponent<Collider>() as BoxCollider;
            _collider.isTrigger = true;

            SetBgOnce();
            _activeCount++;
            Messenger<bool>.Broadcast("OnGroupColliderBgStateChange",true);

            return true;
        }

        private void SetBgOnce()
        {
            // Both dimensions get 2048, so the sprite and the box collider always match in size.
            int halfUIScreenWidth = 2048;
            int halfUIScreenHeight = 2048;
            if (_cachedView.ColliderBg != null)
            {
                _cachedView.ColliderBg.width = halfUIScreenWidth;
                _cachedView.ColliderBg.height = halfUIScreenHeight;
            }
            if (_collider != null)
            {
                _collider.size = new Vector3(halfUIScreenWidth,halfUIScreenHeight);
            }
        }

        public void SetAlpha(float value)
        {
            if (IsInit == false)
            {
				return;
            }
            // Clamped to the range 0.1 to 1, so 0 becomes 0.1. Calls made before Init are ignored.
            _cachedView.ColliderBg.alpha = Mathf.Clamp(value,0.1f,1);
        }

        public override void Destroy()
        {
            _activeCount--;
            Messenger<bool>.Broadcast("OnGroupColliderBgStateChange",false);
            base.Destroy(); 
        }
    }
}
