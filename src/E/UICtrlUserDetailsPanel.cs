/*
 * Shows one user's full details on the management screen. ManageData.SendGetUserDetails stores the
 * chosen user and opens this panel. Open reads that user back through OtherUser and copies its
 * fields into the labels, and Return closes the panel.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 用户详情界面
    /// </summary>
    [UICtrlBase]
    public class UICtrlUserDetailsPanel : UICtrlViewRelateBase<UIViewUserDetailsPanel>
    {
        #region 字段

        private IUserInfo _data;

        #endregion
        #region 初始化
        public UICtrlUserDetailsPanel()
        {
        }

        public override void Awake()
        {
            base.Awake();
        }

        public override bool Init()
        {
            if (!base.Init()) { return false; }
            // Placed under the management screen's transform.
            _uiTrans.parent = ManageManager.Instance.UITrans;
            _cachedView.uictrl = this;
            return true;
        }

        /// <summary>
        /// 通过调用GUIManager的OpenUI函数调起本界面时执行此函数
        /// </summary>
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim)) { return false; }
            // Read on every Open, so the panel shows the user stored just before it opened; a null
            // user leaves the previous labels in place.
            _data = AppManager.Instance.ManageData.OtherUser;
            if (_data != null)
            {
                OnUpdateUserDetails(_data);
            }
            return true;
        }

        public override void Update()
        {
            base.Update();
            if (!_uiPanel || !_isOpen) { return; }

        }

        #endregion
        #region 刷新
        /// <summary>
        /// 刷新界面信息
        /// </summary>
        /// <param name="info"></param>
        public void OnUpdateUserDetails(IUserInfo info)
        {
            // Ignored before Init or while the panel is closed.
            if (!_isInit || !_isOpen) { return; }
            if (info != null)
            {
                // Thirteen labels are filled: text fields are copied as they are, and counts are
                // converted with ToString.
                _data = info;
                _cachedView.UserAccount.text = _data.userAccount;

                _cachedView.UserName.text = _data.userName;

                _cachedView.UserPhone.text = _data.userPhone;

                _cachedView.UserGrade.text = _data.userGrade;

                _cachedView.AccAccount.text = _data.recommendAccount;

                _cachedView.timeInfo.text = _data.accountTime;

                _cachedView.Reviewed.text = _data.reviewedState;

                _cachedView.Signed.text = _data.signedState;

                _cachedView.MyOtherUserNum.text = _data.myUserNum.ToString();

                _cachedView.OneGrade.text = _data.oneGradeNum.ToString();

                _cachedView.TwoGrade.text = _data.twoGradeNum.ToString();

                _cachedView.UnReviewedNum.text = _data.unReviewedNum.ToString();

                _cachedView.UnSignedNum.text = _data.unSignedNum.ToString();
            }
        }
        #endregion
        #region 事件
        /// <summary>
        /// 返回
        /// </summary>
        public void OnReturnClickHandler()
        {
            // Closed through GUIFrontUIManager, the same manager that opens it.
            GUIFrontUIManager.Instance.CloseUI(this, false);
        }

        /// <summary>
        /// EUIManager打开界面后，按下Android返回键回调
        /// </summary>
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
            
        }

        /// <summary>
        /// 右划手势处理
        /// </summary>
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
            }
        } 
        #endregion


    }

}
