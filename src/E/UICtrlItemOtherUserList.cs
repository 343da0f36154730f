/*
 * Drives one row of a user list; the list panels reuse these rows from a pool. Setting Data
 * redraws the labels and numbers the row by the user's position in ManageData's shared list.
 * Clicking the row stores the user and opens the detail panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    public class UICtrlItemOtherUserList : UICtrlViewItemBase<UIViewItemOtherUserList>
    {
        #region 字段
        private IUserInfo _data;
        #endregion
        #region 属性
        public IUserInfo Data
        {
            get { return _data; }
            set
            {
                _data = value;
                // Every assignment redraws, so a pooled row reused for another user refreshes its
                // labels.
                UpdateItem();               
            }
        }

        /// <summary>
        /// Row height the panels use to stack rows; it is 100 whether or not data is set.
        /// </summary>
        public int Height
        {
            get
            {
                if (_data == null)
                {
                    return 100;
                }
                return 100;
            }
        }


        #endregion
        #region 接口
        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos)) { return false; }
            // Back-reference so that the view can forward the row click.
            _cachedView.uictrl = this;
            return true;
        }

        public void UpdateItem()
        {
            if (_data != null)
            {
                _cachedView.UserAccount.text = _data.userAccount;
                _cachedView.UserName.text = _data.userName;
                _cachedView.UserGrade.text = _data.userGrade;
                List<IUserInfo> otherUsers = AppManager.Instance.ManageData.MyOtherUserList;
                // Linear search by uid; the label shows the 1-based position, so the third entry
                // shows 3. If the uid is absent, the label keeps its old text.
                for (int i = 0; i < otherUsers.Count; ++i)
                {
                    if (otherUsers[i].uid == _data.uid)
                    {
                        _cachedView.UserId.text = (i + 1).ToString();
                        break;
                    }
                }
                return;
            }
            // A null user hides the row.
            _uiTrans.gameObject.SetActive(false);
        }
        #endregion
        #region 监听
        public void OnClickItemHandler()
        {
            AppManager.Instance.ManageData.SendGetUserDetails(_data);
        } 
        #endregion
    }
}
