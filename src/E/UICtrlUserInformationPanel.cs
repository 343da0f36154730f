/*
 * Shows a user record requested from InformationData. Open sends the request, and the record
 * arrives as an "OnUpdateUserInformation" broadcast, which fills nine labels while the panel is
 * open. The set button opens the settings panel through InformationManager.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// 用户信息界面
    /// </summary>
    [UICtrlBase]
    public class UICtrlUserInformationPanel : UICtrlViewRelateBase<UIViewUserInformationPanel>
    {

        #region 字段
        private IUserInfo _data;

        #endregion


        #region 初始化
        public UICtrlUserInformationPanel()
        {
        }

        public override void Awake()
        {
            base.Awake();
            // Subscribed once; the handler drops records that arrive before Init or while the
            // panel is closed.
            this.AddListener<IUserInfo>("OnUpdateUserInformation", OnUpdateUserInformation);
        }

        public override bool Init()
        {
            if (!base.Init()) { return false; }
            // Parented under InformationManager rather than the management screen.
            _uiTrans.parent = InformationManager.Instance.UITrans;
            _cachedView.uictrl = this;
            return true;
        }

        /// <summary>
        /// 通过调用GUIManager的OpenUI函数调起本界面时执行此函数
        /// </summary>
        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim)) { return false; }

            // The labels are filled only when the reply is broadcast, not here.
            AppManager.Instance.InformationData.SendGetUserInformation();
            return true;
        }

        public override void Update()
        {
            base.Update();
            if (!_uiPanel || !_isOpen) { return; }

        }

        #endregion

        #region 事件

        /// <summary>
        /// 刷新界面信息
        /// </summary>
        /// <param name="info"></param>
        public void OnUpdateUserInformation(IUserInfo info)
        {
            // Ignored before Init or while the panel is closed.
            if (!_isInit || !_isOpen) { return; }
            if (info != null)
            {
                // Fills fewer fields than the detail panel, with no signed state, account time, or
                // unreviewed and unsigned counts.
                _data = info;
                _cachedView.UserAccount.text = _data.userAccount;

                _cachedView.UserName.text = _data.userName;

                _cachedView.UserPhone.text = _data.userPhone;

                _cachedView.UserGrade.text = _data.userGrade;

                _cachedView.AccAccount.text = _data.recommendAccount;

                _cachedView.Reviewed.text = _data.reviewedState;

                _cachedView.MyOtherUserNum.text = _data.myUserNum.ToString();

                _cachedView.OneGrade.text = _data.oneGradeNum.ToString();

                _cachedView.TwoGrade.text = _data.twoGradeNum.ToString();
            }
        }


        #region 监听
        public void OnReturnClickHandler()
        {
        }

        public void OnSetClickHandler()
        {
            // Switching to the settings panel is left to InformationManager.
            InformationManager.Instance.OpenSetPanel();
        }

        #endregion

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
