/*
 * Sends HTTP requests to the game server and routes the JSON replies. SendHttpRequest turns a
 * request's Encode string, led by the device id and phone type, into parallel name and value
 * lists. It then starts SendFormUrl, which posts them as a form to GameIP plus the request's
 * action. A reply is first tried as protocol messages: an object with an integer protocolId is
 * built by HttpMessageHandler and processed, and otherwise the request's Decode gets the raw text.
 * The request's MsgBackAction runs after every attempt, whether or not it failed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    public class HttpNetworkManager : MonoBehaviour
    {

        public delegate void DataBackDelegate(string data);

        private static HttpNetworkManager _instance;
        protected Timer _pingTimer = new Timer();

        /// <summary>
        /// Maps two fixed keys to the field and content lists. All three are reused across calls
        /// and cleared after each send.
        /// </summary>
        Dictionary<string, List<string>> formDic = new Dictionary<string, List<string>>();
        private List<string> field = new List<string>();
        private List<string> content = new List<string>();

        // 网络提示
        private float networkTipTime = -300f;


        public HttpNetworkManager()
        {
            
        }

        public void Awake()
        {
            _instance = this;
        }

        void Start()
        {
        }

        void Update()
        {
            
        }

        public static HttpNetworkManager Instance
        {
            get { return _instance; }
        }


        /// <summary>
        /// Example: Encode gives "a=1&amp;b=2", so body is
        /// "?uid=D&amp;phonetype=1&amp;a=1&amp;b=2". Splitting on '?' gives two parts, and the
        /// second part yields the pairs uid, phonetype, a and b. An empty Encode leaves only uid
        /// and phonetype.
        /// </summary>
        public void SendHttpRequest(BaseHttpRequest request)
        {
            string prefix="?uid=" + SystemInfo.deviceUniqueIdentifier +"&phonetype=1";
            string body = request.Encode() == string.Empty ? prefix : prefix + "&" + request.Encode();
            string[] items = body.Split(new char[] { '?' });
            // Only two parts when neither the device id nor the encoded text contains '?'.
            if (items.Length == 2)
            {
                string[] keyAndValue = items[1].Split(new char[] { '&' });
                int count = keyAndValue.Length;
                for (int i = 0; i < count; i++)
                {
                    string[] attrAndValue = keyAndValue[i].Split(new char[] { '=' });
                    // Pairs with no '=' or more than one are dropped, so the name and value lists
                    // stay the same length.
                    if (attrAndValue.Length == 2)
                    {
                        // The first pair stores the shared list in formDic; later pairs only
                        // append to it.
                        if (formDic.ContainsKey("字段"))
                        {
                            field.Add(attrAndValue[0]);
                        }
                        else
                        {
                            field.Add(attrAndValue[0]);
                            formDic.Add("字段", field);
                        }
                        if (formDic.ContainsKey("值"))
                        {
                            content.Add(attrAndValue[1]);
                        }
                        else
                        {
                            content.Add(attrAndValue[1]);
                            formDic.Add("值", content);
                        }



                    }



                }

            }
            StartCoroutine(SendFormUrl(AppManager.Instance.GameIP+"/"+ request.action, formDic, request));

            // Clearing here is possible because StartCoroutine runs SendFormUrl at once up to its
            // first yield. By then the WWWForm already holds copies of every field.
            formDic.Clear();
            field.Clear();
            content.Clear();



        }

        System.Collections.IEnumerator SendFormUrl(string url, Dictionary<string, List<string>> dic, BaseHttpRequest request)
        {
            WWWForm form = new WWWForm();
            // This needs the "字段" entry to exist. uid and phonetype supply it whenever the '?'
            // split yields two parts. Encode escapes free text, so it is unescaped here.
            int count = dic["字段"].Count;
            for (int i = 0; i < count; i++)
            {
                form.AddField(dic["字段"][i], Uri.UnescapeDataString(dic["值"][i]));
            }
            WWW data = new WWW(url, form);
            yield return data;

            // A failed request skips Decode, but MsgBackAction below still runs, so the UI can end
            // its loading state.
            if (data.error != null)
            {
                // The no-network tip shows only when the device is offline, and at most once per
                // 300 seconds of real time.
                if (Application.internetReachability == NetworkReachability.NotReachable && Time.realtimeSinceStartup - networkTipTime > 300)
                {
                    networkTipTime = Time.realtimeSinceStartup;
                    UITipsManager.Instance.ShowMsg("没有网络连接");
                }
               
            }
            else
            {
                // A success resets the timer, so the next offline failure shows the tip at once.
                networkTipTime = -300f;

                if (!string.IsNullOrEmpty(data.text))
                {
                   
                    // 只有是返回是表格的数据才需要请求后解析数据
                    if (!HandleResponseMsg(data.text))
                    {
                        if (request != null)
                        {
                            request.Decode(data.text);


                        }
                    }
                }
            }
            // The response is disposed before the callback, so the callback has only what Decode
            // stored.
            data.Dispose();

            if (request != null && request.MsgBackAction != null)
            {
                request.MsgBackAction();
            }


        }

        /// <summary>
        /// Plain GET with no form fields. The callback gets the body only on success with non-empty
        /// text and is never called on error.
        /// </summary>
        public void SendHttpUrl(string url, Action<string> resp)
        {
            StartCoroutine(SendHttpUrlProcess(url, resp));
        }

        /// <summary>
        /// Same reply handling as SendFormUrl, but as a GET to the URL as given.
        /// </summary>
        System.Collections.IEnumerator SendReqProcess(string url, BaseHttpRequest request)
        {
          
            WWW data = new WWW(url);

            yield return data;

            if (data.error != null)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable && Time.realtimeSinceStartup - networkTipTime > 300)
                {
                    networkTipTime = Time.realtimeSinceStartup;
                    UITipsManager.Instance.ShowMsg("没有网络连接");
                }

               

            }
            else
            {
                networkTipTime = -300f;

                if (!string.IsNullOrEmpty(data.text))
                {

                    // 只有是返回是表格的数据才需要请求后解析数据
                    if (!HandleResponseMsg(data.text))
                    {
                        if (request != null)
                        {
                            request.Decode(data.text);


                        }
                    }
                }
            }
            data.Dispose();

            if (request != null && request.MsgBackAction != null)
            {
                request.MsgBackAction();
            }


        }

        System.Collections.IEnumerator SendHttpUrlProcess(string url, Action<string> response)
        {
            WWW data = new WWW(url);

            yield return data;

            // Errors are dropped silently, with no tip and no callback.
            if (data.error != null)
            {
            }
            else
            {
                if (!string.IsNullOrEmpty(data.text))
                {
                    if (response != null)
                    {
                        response(data.text);
                    }

                }

            }
            data.Dispose();


        }

        /// <summary>
        /// 退出登录
        /// </summary>
        public void SendOutLogin()
        {
            PK_CS_OutLogin send = new PK_CS_OutLogin();
            SendHttpRequest(send);
        }

      
        /// <summary>
        /// Returns true when the reply was handled as protocol messages. An array always returns
        /// true, whatever each element gives. Text that is not JSON throws JsonException and
        /// returns false, so the request's Decode parses it instead.
        /// </summary>
        bool HandleResponseMsg(string res)
        {
            try
            {
                LitJson.JsonData jd = LitJson.JsonMapper.ToObject(res);

                if (jd.IsArray)
                {
                    for (int i = 0; i < jd.Count; i++)
                    {
                        HandlerOneMessage(jd[i]);
                    }
                }
                else
                {
                    return HandlerOneMessage(jd);
                }
                                return true;
            }
            catch (LitJson.JsonException e)
            {
                UnityEngine.Debug.Log(e.StackTrace);
                return false;
            }



        }

      

        bool HandlerOneMessage(LitJson.JsonData data)
        {
            LitJson.JsonData msgIdData = data["protocolId"];
            // Only an integer protocolId is dispatched. For a single message, false hands the reply
            // to the request's Decode; an array ignores it.
            if (msgIdData.IsInt)
            {
                // ToString of an integer JsonData gives its digits, so this parse yields the same
                // number.
                int msgId = int.Parse(msgIdData.ToString());


                // An id that Handle does not know gives null. The method still returns true, so
                // Decode is skipped for it.
                BaseHttpResponse msg = HttpMessageHandler.Handle(msgId);
                if (msg != null)
                {
                    msg.DecodeJson(data);
                    msg.ProcessMsg();
                }


                return true;
            }



            return false;



        }

        /// <summary>
        /// 登录
        /// </summary>
        public void SendLoginClick(string sysid, string account, string mima)
        {
            PK_CS_UserLogin send = new PK_CS_UserLogin();
            send.sysId = sysid;
            send.account = account;
            send.mima = mima;
            SendHttpRequest(send);
        }



        


        public void SendGetMyOtherUserList(string UserAccount, string UserName, string UserPhone, string startTime, string endTime, int Reviewed, int Signed, int UserGrade, int id, int num, Action action = null)
        {
            PK_CS_GetMyOtherUser send = new PK_CS_GetMyOtherUser();
            send.UserAccount = UserAccount;
            send.UserName = UserName;
            send.UserPhone = UserPhone;
            send.startTime = startTime;
            send.endTime = endTime;
            send.Reviewed = Reviewed;
            send.Signed = Signed;
            send.UserGrade = UserGrade;
            send.id = id;
            send.num = num;
            // Runs after the reply has been handled, or after a failure.
            send.MsgBackAction = action;
            SendHttpRequest(send);

        }

        /// <summary>
        /// 获取我的个人信息
        /// </summary>
        public void SendGetUserInformation()
        {
            PK_CS_GetUserDetails send = new PK_CS_GetUserDetails();
            SendHttpRequest(send);
        }

        /// <summary>
        /// 获取消息
        /// </summary>
        public void SendGetMyMessageList(int id, Action action = null)
        {
            PK_CS_GetMyMessageList send = new PK_CS_GetMyMessageList();
            send.id = id;
            send.MsgBackAction = action;
            SendHttpRequest(send);
        }


        public void SendGetIndexChartInfo()
        {
            PK_CS_GetIndexChartInfo send = new PK_CS_GetIndexChartInfo();

            SendHttpRequest(send);
        }


        public void SendGetCommissionList(string userAccount, string userName, string userPhone, string startTime, string endTime,string userGrade,string showType, int id,int num, Action action = null)
        {
            PK_CS_GetCommission send = new PK_CS_GetCommission();
            send.MsgBackAction = action;
            send.userAccount = userAccount;
            send.userName = userName;
            send.userPhone = userPhone;
            send.startTime = startTime;
            send.endTime = endTime;
            send.userGrade = userGrade;
            send.showType = showType;
            send.id = id;
            send.num = num;

            SendHttpRequest(send);
        }


        /// <summary>
        /// 意见反馈
        /// </summary>
        public void SendProposal(string content)
        {
            PK_CS_Proposal send = new PK_CS_Proposal();
            send.content = content;
            SendHttpRequest(send);
        }

        public void SendGetCommissionDetails()
        {
            PK_CS_GetCommissionDetails send = new PK_CS_GetCommissionDetails();
            SendHttpRequest(send);
        }
    }

}
