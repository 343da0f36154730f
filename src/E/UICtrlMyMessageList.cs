/*
 * Controls one row of the message list: assigning Data rewrites the id and title labels, or hides
 * the row's object when the data is null. The panel places rows using the fixed Height.
 */
using UnityEngine;


namespace E
{
    public class UICtrlMyMessageList : UICtrlViewItemBase<UIViewMyMessageList>
    {
        private IMessageInfo _data;
        public IMessageInfo Data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateItem();
            }
        }
        
        /// <summary>
        /// Both branches give 100, so rows are spaced 100 units apart whatever they hold.
        /// </summary>
        public int Height
        {
            get
            {
                if(_data == null)
                    return 100;
                else
                    return 100;
            }
        }
        
        public override bool Init(Transform parent, Vector3 pos)
        {
            if(!base.Init(parent, pos))
                return false;
            _cachedView.uictrl = this;
            return true;
        }
        
        /// <summary>
        /// Non-null data only rewrites the labels; this method never reactivates a row it has
        /// hidden.
        /// </summary>
        public void UpdateItem()
        {
            if(_data != null)
            {
                _cachedView.MessageId.text = _data.mid.ToString();
                _cachedView.MessageTitle.text = _data.title;
            }
            else
                _uiTrans.gameObject.SetActive(false);
        }
        
        public void OnClickItemHandler()
        {
        }
    }
}
