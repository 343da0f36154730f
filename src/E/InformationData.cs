using UnityEngine;

namespace E
{
    /// <summary>
    /// 我的信息数据
    /// </summary>
    [System.Serializable]
    public class InformationData : DataBase
    {
        /// <summary>
        /// 获取我的个人信息
        /// </summary>
        public void SendGetUserInformation()
        {
            HttpNetworkManager.Instance.SendGetUserInformation();
        }

        /// <summary>
        /// The profile goes to the my-information panel through "OnUpdateUserInformation".
        /// </summary>
        public void UpdateUserDetails(PK_SC_GetUserDetails msg)
        {
            Messenger<IUserInfo>.Broadcast("OnUpdateUserInformation", msg.info);
        }

        /// <summary>
        /// 退出登录: closes what the sign-in opened and shows the login screen again. Log out is
        /// offered on the Information tab only.
        /// </summary>
        public void UpdateOutLogin()
        {
            GUIManager.Instance.CloseUI<InformationManager>(false);
            GUIManager.Instance.CloseUI<UICtrlMainTag>(false);
            // The screens over the tabs close and the data holders forget the account, so the next
            // sign-in opens every tab afresh, as the first one did.
            GUIFrontUIManager.Instance.CloseUI<UICtrlUserDetailsPanel>(false);
            GUIFrontUIManager.Instance.CloseUI<UICtrlUserCommissionDetailsPanel>(false);
            // The search screens' own Return resets their forms and search flags.
            if (GUIManager.Instance.GetUI<UICtrlSearchDetailsResultPanel>() != null)
            {
                GUIManager.Instance.GetUI<UICtrlSearchDetailsResultPanel>().OnReturnClickHandler();
            }
            if (GUIManager.Instance.GetUI<UICtrlSearchUserDetailsPanel>() != null)
            {
                GUIManager.Instance.GetUI<UICtrlSearchUserDetailsPanel>().OnReturnClickHandler();
            }
            if (GUIManager.Instance.GetUI<UICtrlSearchCommissionDetail>() != null)
            {
                GUIManager.Instance.GetUI<UICtrlSearchCommissionDetail>().OnReturnClickHandler();
            }
            if (CommissionManager.Instance != null)
            {
                CommissionManager.Instance.isSearch = false;
                GUIManager.Instance.CloseUI(CommissionManager.Instance._curOpenPanel, false);
            }
            AppManager.Instance.ManageData.Clear();
            AppManager.Instance.CommissiomData.Clear();
            AppManager.Instance.MessageData.Clear();
            GUIFrontUIManager.Instance.OpenUI<UICtrlLogin>(null, false);
        }

        public override void Clear()
        {

        }
    }
}
