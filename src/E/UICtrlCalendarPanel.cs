/*
 * Controller for the calendar panel: Init links its cached view back to it, Open adds nothing to
 * the base behavior, and OnClickHandler closes the panel through the front UI manager.
 */
namespace E
{
    using UnityEngine;

    [UICtrlBase]
    public class UICtrlCalendarPanel : UICtrlViewRelateBase<UIViewCalendarPanel>
    {
        public int id;
        public override bool Open(object value,bool ignoreAnim)
        {
            if (!base.Open(value,ignoreAnim))
            {
                return false;
            }
            return true;
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }

            _cachedView.uictrl = this;
            return true;
        }


        public void OnClickHandler()
        {
            GUIFrontUIManager.Instance.CloseUI(this, false);
        }
    }
}
