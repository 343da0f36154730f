/*
 * One row of a commission list. Setting Data redraws its four labels, or hides the row when given
 * null. A click asks CommissiomData to fetch that entry's details.
 */
using UnityEngine;
using E;

namespace E
{
    public class UICtrlItemCommission : UICtrlViewItemBase<UIViewItemCommission>
    {

        ICommissionInfo _data;
        public UICtrlItemCommission()
        {
        
        }

        public ICommissionInfo Data
        {
            set
            {
                _data = value;
                UpdateItem();

            }

            get
            {
                return _data;
            }
        }

        /// <summary>
        /// Gives 100 whether or not data is set; the list panels use it as the row spacing.
        /// </summary>
        public int Height
        {
            get
            {
                if (_data == null)
                    return 100;

                return 100;
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (base.Init(parent, pos) == false)
                return false;

            _cachedView.uictrl = this;
            return true;
        }

        public void UpdateItem()
        {
            if (_data != null)
            {
                // myId is the 1-based position that the list panel assigns before setting Data.
                _cachedView.UserId.text = _data.myId.ToString();
                _cachedView.UserAccount.text = _data.userAccount;
                _cachedView.Money.text = _data.money;
                _cachedView.UserGrade.text = _data.userGrade;
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }

        public void OnClickItemHandler()
        {
            AppManager.Instance.CommissiomData.SendGetCommissionDetails(_data);
        }
    }
}
