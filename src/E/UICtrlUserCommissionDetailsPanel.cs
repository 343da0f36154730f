/*
 * Controller for one commission's detail screen. Open takes CommissiomData.CommissionInfo and
 * copies its fields into seven labels. Return closes the screen through GUIFrontUIManager.
 */
using UnityEngine;
using E;


namespace E
{
    [UICtrlBase]
    public class UICtrlUserCommissionDetailsPanel : UICtrlViewRelateBase<UIViewUserCommissionDetailsPanel>
    {



        ICommissionInfo _data;

        public UICtrlUserCommissionDetailsPanel()
        {

        }

        public override void Awake()
        {
            base.Awake();
        }

        public override bool Init()
        {
            if (base.Init() == false)
                return false;

            _uiTrans.parent = CommissionManager.Instance.UITrans;

            _cachedView.uictrl = this;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (base.Open(value, ignoreAnim) == false)
                return false;

            _data = AppManager.Instance.CommissiomData.CommissionInfo;

            // With no info, the labels keep what they last showed.
            if (_data != null)
            {
                OnUpdateUserDetails(_data);
            }
            
            return true;
        }

        public override void Update()
        {
            base.Update();
            if (!_uiPanel || _isOpen == false)
                return;



        }

        /// <summary>
        /// Also stores info as the current entry, so it can refresh an already open panel.
        /// </summary>
        public void OnUpdateUserDetails(ICommissionInfo info)
        {
            _data = info;
            _cachedView.userAccount.text = _data.userAccount;
            _cachedView.userName.text = _data.userName;
            _cachedView.userphone.text = _data.userPhone;
            _cachedView.userGrade.text = _data.userGrade;
            _cachedView.time.text = _data.date; 
            _cachedView.chargePeople.text = _data.chargePeopel;
            _cachedView.chargeMoney.text = _data.money;
        }


       

        public void OnReturnClickHandler()
        {
            // Closes just this panel; the screen under it is left as it was.
            GUIFrontUIManager.Instance.CloseUI(this);
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {

            }
        }
    }
}
