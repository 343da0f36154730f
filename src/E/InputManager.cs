/*
 * Lazily created singleton that turns Escape presses and gesture callbacks into Messenger
 * broadcasts. Escape and left or right swipes first go to GUIFrontUIManager, and if it reports
 * them as handled nothing is broadcast. Pinch, long press and tap are forwarded with their gesture
 * object without that check. Update has to be called every frame, since GetKeyDown reports a press
 * only in the frame the key went down.
 */
namespace E
{
    #region InputManager

    public class InputManager
    {
        private static InputManager _instance;

        /// <summary>
        /// Private so that Instance, which creates the object on first access, is the only way to
        /// obtain it.
        /// </summary>
        private InputManager()
        {
        }

        // ReSharper disable once ConvertToAutoProperty
        public static InputManager Instance
        {
            get {
                if (_instance == null)
                {
                    _instance = new InputManager();
                }
                return _instance;
            }
        }

        public void Update()
        {
            // Escape goes through the same handling as a swipe: GUIFrontUIManager first, then a
            // broadcast under a fixed event name.
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
            {
                // UI管理器相关事件不走
                if (GUIFrontUIManager.Instance.AndroidReturnEvent())
                {
                    return;
                }

                if (CheckIsTriggerSwipe()) // 防手抖
                {
                    Messenger.Broadcast("AndroidReturnEvent");
                }
            }
        }

        #region Gesture

        public void SwipeRightEvent()
        {
            // UI管理器相关事件不走
            if (GUIFrontUIManager.Instance.SwipeRightEvent())
            {
                return;
            }

            if (CheckIsTriggerSwipe()) // 防手抖
            {
                Messenger.Broadcast("SwipeRightEvent");
            }
        }

        public void SwipeLeftEvent()
        {
            // UI管理器相关事件不走
            if (GUIFrontUIManager.Instance.SwipeLeftEvent())
            {
                return;
            }

            if (CheckIsTriggerSwipe()) // 防手抖
            {
                Messenger.Broadcast("SwipeLeftEvent");
            }
        }

        /// <summary>
        /// Returns true, so every Escape press or swipe that GUIFrontUIManager does not handle is
        /// broadcast.
        /// </summary>
        private bool CheckIsTriggerSwipe()
        {
            return true;
        }

        /// <summary>
        /// Listeners have to register with the same generic type and name, here PinchGesture and
        /// "PinchEvent", to receive the gesture.
        /// </summary>
        public void PinchEvent(PinchGesture gesture)
        {
            Messenger<PinchGesture>.Broadcast("PinchEvent", gesture);
        }

        public void LongPressEvent(LongPressGesture gesture)
        {
            Messenger<LongPressGesture>.Broadcast("LongPressEvent", gesture);
        }

        public void TapPressEvent(TapGesture gesture)
        {
            Messenger<TapGesture>.Broadcast("TapPressEvent", gesture);
        }
        #endregion
    }

    #endregion InputManager
}
