/*
 * Controller for the commission search form. Search checks that at least one criterion is filled,
 * marks CommissionManager as searching, stores the criteria through CopyDetail and requests
 * results from 0 with 20 per page. The two calendar buttons open a calendar panel and remember
 * which date label to fill; the chosen date comes back through the "CreateTime" event. Return and
 * Clear both empty the form.
 */
using UnityEngine;
using E;


namespace E
{
    [UICtrlBase]
    public class UICtrlSearchCommissionDetail : UICtrlViewRelateBase<UIViewSearchCommissiomDetail>
    {
        private ICommissionInfo info;
        private static System.Collections.Generic.Dictionary<string, int> bs;
        private static System.Collections.Generic.Dictionary<string, int> bt;
        /// <summary>
        /// Set by the calendar buttons and read by CreateTime. True fills the start date, and false
        /// (the default) fills the end date.
        /// </summary>
        private bool isStart = false;
        public UICtrlSearchCommissionDetail()
        {

        }

        public override void Awake()
        {
            base.Awake();
            // The calendar panel answers through this event with the chosen date string.
            AddListener<string>("CreateTime", CreateTime);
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


            return true;
        }

        public override bool Close(bool ignoreAnim = false)
        {
            return base.Close(ignoreAnim);
        }



        public override void Update()
        {
            base.Update();

            if (!_uiPanel || _isOpen == false)
                return;


        }


        public void OnSearchClickHandler()
        {
            if (!_uiPanel || _isOpen == false)
                return;

            // The text inputs are checked by value and the date, grade and type labels by text. A
            // single filled field lets the search go ahead.
            if (string.IsNullOrEmpty(_cachedView.userAccount.value) &&
                string.IsNullOrEmpty(_cachedView.userName.value) &&
                string.IsNullOrEmpty(_cachedView.userPhone.value) &&
                string.IsNullOrEmpty(_cachedView.startTime.text) && 
                string.IsNullOrEmpty(_cachedView.endTime.text) && 
                string.IsNullOrEmpty(_cachedView.userGrade.text) &&
                string.IsNullOrEmpty(_cachedView.showType.text))
            {
                UITipsManager.Instance.ShowMsg("查询条件不能全部为空");

            }
            else
            {
                CommissionManager.Instance.isSearch = true;
                // Stored before the request, so the results screen's Open finds these criteria.
                CopyDetail();
                AppManager.Instance.CommissiomData.SendGetSearchCommissionList(_cachedView.userAccount.value, _cachedView.userName.value,
                _cachedView.userPhone.value, _cachedView.startTime.text, _cachedView.endTime.text, UserGrade(_cachedView.userGrade.text).ToString(), ShowType(_cachedView.showType.text).ToString(),0,20, null);
            }
         

        }


        public void CopyDetail()
        {
            // Order matters: the results screen reads indices 0–6 in this order. Index 5 holds the
            // grade code and index 6 the show type code, both as strings.
            string[] list = new string[7]{ _cachedView.userAccount.value,_cachedView.userName.value,_cachedView.userPhone.value,_cachedView.startTime.text,_cachedView.endTime.text,UserGrade(_cachedView.userGrade.text).ToString(),ShowType(_cachedView.showType.text).ToString()};
            AppManager.Instance.CommissiomData._curSearchCommissionDetail = list;

        }

        /// <summary>
        /// Maps the grade label text to a request code. Both "全部" and any unknown or empty text
        /// give 5, so an unset label requests the same as that option.
        /// </summary>
        public int UserGrade(string str)
        {
            int code;
            switch (str)
            {

                case "全部":

                    code = 5;
                    break;
                case "普通用户":

                    code = 0;
                    break;
                case "二级代理":

                    code = 1;
                    break;
                case "一级代理":
                    code = 2;
                    break;
                case "金牌代理":
                    code = 3;
                    break;
                default:
                    code = 5;
                    break;
            }
            return code;
        }


        /// <summary>
        /// Unknown or empty text gives 0, the same as the first option.
        /// </summary>
        public int ShowType(string str)
        {
            int code;
            switch (str)
            {

                case "交易汇总":

                    code = 0;
                    break;
                case "交易明细":

                    code = 1;
                    break;
                default:
                    code = 0;
                    break;
            }
            return code;
        }

        public void OnReturnClickHandler()
        {
            if (!_uiPanel || _isOpen == false)
                return;

            // All fields are cleared after switching back, so the next visit starts with an empty
            // form, and no search flag is left set.
            CommissionManager.Instance.isSearch = false;
            CommissionManager.Instance.OpenCommissionPanel();

            _cachedView.userAccount.value = null;
            _cachedView.userName.value = null;
            _cachedView.userPhone.value = null;
            _cachedView.startTime.text = null;
            _cachedView.endTime.text = null;
            _cachedView.userGrade.text = null;
            _cachedView.showType.text = null;
        }

        /// <summary>
        /// Calendar replies after this fill the start date.
        /// </summary>
        public void OnStartCalenderClickHandler()
        {
            if (!_uiPanel || _isOpen == false)
                return;

            isStart = true;
            GUIFrontUIManager.Instance.OpenUI<UICtrlCalendarPanel>();
        }

        public void OnEndCalenderClickHandler()
        {
            if (!_uiPanel || _isOpen == false)
                return;

            isStart = false;
            GUIFrontUIManager.Instance.OpenUI<UICtrlCalendarPanel>();
        }

        /// <summary>
        /// Example: after the start-date button, a reply of str lands in startTime; after the
        /// end-date button it lands in endTime.
        /// </summary>
        public void CreateTime(string str)
        {
            if (!_uiPanel || _isOpen == false)
                return;


            if (isStart == true)
            {
                _cachedView.startTime.text = str;
            }
            else
            {
                _cachedView.endTime.text = str;
            }


        }

        /// <summary>
        /// Same clearing as Return, but it stays on the form and leaves the search flag as it is.
        /// </summary>
        public void OnClearClickHandelr()
        {
            if (!_uiPanel || _isOpen == false)
                return;

            _cachedView.userAccount.value = null;
            _cachedView.userName.value = null;
            _cachedView.userPhone.value = null;
            _cachedView.startTime.text = null;
            _cachedView.endTime.text = null;
            _cachedView.userGrade.text = null;
            _cachedView.showType.text = null;

           
        }

        /// <summary>
        /// The Android back key goes through the same handler as a left swipe.
        /// </summary>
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
