/*
 * Runs the bottom tab bar that switches between five main screens. ChangeMainTag closes the
 * current screen through GUIManager, re-enables its button and sets its sprite back to the "1"
 * variant. It then opens the chosen screen, disables that tab's button and shows its "2" sprite.
 * Open selects the User tab and points the swipe recognizer at this view, and the static Instance
 * is set to the controller that most recently ran Awake.
 */
using System.Collections.Generic;

namespace E
{
    [UICtrlBase]
    public class UICtrlMainTag : UICtrlViewRelateBase<UIViewMainTag>
    {
        public static UICtrlMainTag Instance;
        private IMainTag _curMainTag;
        public IMainTag CurMainTag { get { return _curMainTag; } }

        public override void Awake()
        {
            base.Awake();
            Instance = this;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Filled in Init with Add, which throws on a key that is already present, so Init must run
        /// only once per controller.
        /// </summary>
        private Dictionary<IMainTag, UIButton> _buttonDic = new Dictionary<IMainTag, UIButton>();

        public override bool Init()
        {
            if(!base.Init())
                return false;
            _buttonDic.Add(IMainTag.Manage, _cachedView.ManageButton);
            _buttonDic.Add(IMainTag.Commision, _cachedView.CommisionButton);
            _buttonDic.Add(IMainTag.User, _cachedView.UserButton);
            _buttonDic.Add(IMainTag.Message, _cachedView.MessageButton);
            _buttonDic.Add(IMainTag.Information, _cachedView.InformationButton);
            _cachedView.uictrl = this;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if(!base.Open(value, ignoreAnim))
                return false;
            // The current tab is not reset on close, so reopening while User is still current
            // returns early in ChangeMainTag and does not reopen UserManager.
            OnUserClickHandler();
            AppManager.Instance.SwipeRecognizer.EventMessageTarget = _cachedView.gameObject;
            return true;
        }

        public void OnManageClickHandler()
        {
            ChangeMainTag(IMainTag.Manage);
        }

        public void OnCommisionClickHandler()
        {
            ChangeMainTag(IMainTag.Commision);
        }

        public void OnUserClickHandler()
        {
            ChangeMainTag(IMainTag.User);
        }

        public void OnMessageClickHandler()
        {
            ChangeMainTag(IMainTag.Message);
        }

        public void OnInformationClickHandler()
        {
            ChangeMainTag(IMainTag.Information);
        }

        private void ChangeMainTag(IMainTag tag)
        {
            // Clicking the active tab does nothing, and its button is disabled anyway by the step
            // below.
            if (_curMainTag == tag)
                return;
            
            // With no current tab there is no screen to close and no button to re-enable.
            if(_curMainTag != IMainTag.None)
            {
                if(_buttonDic.ContainsKey(_curMainTag))
                    _buttonDic[_curMainTag].isEnabled = true;
                switch(_curMainTag)
                {
                    case IMainTag.User:
                        GUIManager.Instance.CloseUI<UserManager>(false);
                        _cachedView.UserSprite.spriteName = "zhuye1";
                        break;
                    case IMainTag.Manage:
                        GUIManager.Instance.CloseUI<ManageManager>(false);
                        _cachedView.ManageSprite.spriteName = "User1";
                        break;
                    case IMainTag.Commision:
                        GUIManager.Instance.CloseUI<CommissionManager>(false);
                        _cachedView.CommsionSprite.spriteName = "Commision1";
                        break;
                    case IMainTag.Message:
                        GUIManager.Instance.CloseUI<MessageManager>(false);
                        _cachedView.MessageSprite.spriteName = "Message1";
                        break;
                    case IMainTag.Information:
                        GUIManager.Instance.CloseUI<InformationManager>(false);
                        _cachedView.InformationSprite.spriteName = "information1";
                        break;
                }
            }

            // Disabling the chosen tab's button keeps it from being pressed again until another
            // tab is selected.
            if(_buttonDic.ContainsKey(tag))
                _buttonDic[tag].isEnabled = false;
            // A tag without a case here opens nothing, but it still becomes current.
            switch(tag)
            {
                case IMainTag.User:
                    GUIManager.Instance.OpenUI<UserManager>(null, true);
                    _cachedView.UserSprite.spriteName = "zhuye2";
                    break;
                case IMainTag.Manage:
                    GUIManager.Instance.OpenUI<ManageManager>(null, true);
                    _cachedView.ManageSprite.spriteName = "User2";
                    break;
                case IMainTag.Commision:
                    GUIManager.Instance.OpenUI<CommissionManager>(null, true);
                    _cachedView.CommsionSprite.spriteName = "Commision2";
                    break;
                case IMainTag.Message:
                    GUIManager.Instance.OpenUI<MessageManager>(null, true);
                    _cachedView.MessageSprite.spriteName = "Message2";
                    break;
                case IMainTag.Information:
                    GUIManager.Instance.OpenUI<InformationManager>(null, true);
                    _cachedView.InformationSprite.spriteName = "information2";
                    break;
            }
            // The tag is recorded only after the new screen opens, so the closing step above
            // always works on the previous tab.
            _curMainTag = tag;
        }
    }
}
