/*
 * Collects search criteria for the user list: three text inputs, two dates picked through a
 * calendar panel, and three choice labels mapped to numeric codes. A query rejects an all-default
 * form and saves the criteria on ManageManager with IsSearch set. It then asks ManageData for the
 * first 20 matching rows, and that reply opens the result panel. The date buttons remember which
 * field is being picked, and "CreateTime" broadcasts write the date text into that field. Both
 * Return and clear reset the form to empty fields and "全部".
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlSearchUserDetailsPanel : UICtrlViewRelateBase<UIViewSearchUserDetailsPanel>
    {
        #region 字段

        private IUserInfo _data;

        #endregion
        #region 初始化

        public override void Awake()
        {
            base.Awake();
            // Date strings arrive by broadcast, and CreateTime writes them only while this panel
            // is open.
            this.AddListener<string>("CreateTime", CreateTime);
        }

        public override bool Init()
        {
            if (!base.Init()) { return false; }
            _uiTrans.parent = ManageManager.Instance.UITrans;
            _cachedView.uictrl = this;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim)) { return false; }          
            return true;
        }

        /// <summary>
        /// Picks which field the next CreateTime fills: true after the start-date button, false
        /// after the end-date button. It starts false, so a date arriving before either button
        /// fills the end date.
        /// </summary>
        private bool IsStartTime;

        public override void Update()
        {
            base.Update();
            if (!_uiPanel || !_isOpen) { return; }
        }

        public void OnChaXunClickHandler()
        {
            // Rejects the search when every field is empty and every choice means "全部" (codes 2, 2
            // and 5).
            if(_cachedView.UserAccount.value == string.Empty && _cachedView.UserName.value == string.Empty && _cachedView.UserPhone.value == string.Empty && _cachedView.startTime.text == string.Empty && _cachedView.endTime.text == string.Empty && ReviewedCommon(_cachedView.Reviewed.text) == 2 && SignedCommon(_cachedView.Signed.text) == 2 && GradeCommon(_cachedView.UserGrade.text) == 5)
            {
                UITipsManager.Instance.ShowMsg("查询条件不能全部为空");
                return;
            }
            // Criteria are saved before the request, so the reply sees IsSearch and later pages
            // reuse the same values.
            SearchValue();
            // No callback is passed; ManageData opens the result panel when rows arrive.
            AppManager.Instance.ManageData.SendSearchUserDetails(_cachedView.UserAccount.value, _cachedView.UserName.value, _cachedView.UserPhone.value, _cachedView.startTime.text, _cachedView.endTime.text, ReviewedCommon(_cachedView.Reviewed.text), SignedCommon(_cachedView.Signed.text), GradeCommon(_cachedView.UserGrade.text));
        }

        /// <summary>
        /// Review codes: 已审核 gives 1 and 未审核 gives 0, while 全部 or any other text gives 2.
        /// </summary>
        public int ReviewedCommon(string str)
        {
            switch (str)
            {
                case "全部":
                    return 2;

                case "已审核":
                    return 1;
                case "未审核":
                    return 0;
                default:
                    return 2;
            }
           
        }

        /// <summary>
        /// Sign codes: 已签约 gives 1 and 未签约 gives 0, while 全部 or any other text gives 2.
        /// </summary>
        public int SignedCommon(string str)
        {
            switch (str)
            {
                case "全部":
                    return 2;
                case "已签约":
                    return 1;
                case "未签约":
                    return 0;
                default:
                    return 2;
            }
        }

        /// <summary>
        /// Grade codes: 普通用户 0, 二级代理 1, 一级代理 2, 金牌代理 3; 全部 and any other text give 5. Example: 一级代理
        /// maps to 2.
        /// </summary>
        public int GradeCommon(string str)
        {
            switch (str)
            {
                case "全部":
                    return 5;
                  
                case "普通用户":
                    return 0;
                   
                case "二级代理":
                    return 1;
                case "一级代理":
                    return 2;
                case "金牌代理":
                    return 3;
                default:
                    return 5;
            }
        }

        /// <summary>
        /// Each choice goes through the same mapping as the request, so the saved values match the
        /// sent ones.
        /// </summary>
        public void SearchValue()
        {
            ManageManager.Instance.IsSearch = true;
            ManageManager.Instance.UserAccount = _cachedView.UserAccount.value;
            ManageManager.Instance.UserName = _cachedView.UserName.value;
            ManageManager.Instance.UserPhone = _cachedView.UserPhone.value;
            ManageManager.Instance.startTime = _cachedView.startTime.text;
            ManageManager.Instance.endTime = _cachedView.endTime.text;
            ManageManager.Instance.Reviewed = ReviewedCommon(_cachedView.Reviewed.text);
            ManageManager.Instance.Signed = SignedCommon(_cachedView.Signed.text);
            ManageManager.Instance.UserGrade = GradeCommon(_cachedView.UserGrade.text);
        }
        #endregion
        #region 事件
        /// <summary>
        /// 返回
        /// </summary>
        public void OnReturnClickHandler()
        {
            // Resets the fields to their defaults before closing, so the next open starts blank,
            // and clears the search flag, as the result panel's return does.
            if (!_uiPanel || !_isOpen) { return; }
            ManageManager.Instance.IsSearch = false;
            _cachedView.UserAccount.value = string.Empty;

            _cachedView.UserName.value = string.Empty;

            _cachedView.UserPhone.value = string.Empty;

            _cachedView.startTime.text = string.Empty;

            _cachedView.endTime.text = string.Empty;

            _cachedView.Reviewed.text = "全部";

            _cachedView.Signed.text = "全部";

            _cachedView.UserGrade.text = "全部";
            GUIFrontUIManager.Instance.CloseUI(this, false);
        }

        public void OnStartTimeClickHandler()
        {
            if (!_uiPanel || !_isOpen) { return; }
            // Set before opening the calendar, so the returned date lands in the start field.
            IsStartTime = true;
            GUIFrontUIManager.Instance.OpenUI<UICtrlCalendarPanel>();
        }

        public void OnEndTimeClickHandler()
        {
            if (!_uiPanel || !_isOpen) { return; }
            IsStartTime = false;
            GUIFrontUIManager.Instance.OpenUI<UICtrlCalendarPanel>();
        }
        public void CreateTime(string str)
        {
            if (!_uiPanel || !_isOpen) { return; }
            if (IsStartTime)
            {
                _cachedView.startTime.text = str;
            }
            else
            {
                _cachedView.endTime.text = str;
            }
        }
        /// <summary>
        /// Resets the form the same way as Return, but leaves the panel open and IsSearch
        /// unchanged.
        /// </summary>
        public void OnCleatClickHandler()
        {
            _cachedView.UserAccount.value = string.Empty;

            _cachedView.UserName.value = string.Empty;

            _cachedView.UserPhone.value = string.Empty;

            _cachedView.startTime.text = string.Empty;

            _cachedView.endTime.text = string.Empty;

            _cachedView.Reviewed.text = "全部";

            _cachedView.Signed.text = "全部";

            _cachedView.UserGrade.text = "全部";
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
