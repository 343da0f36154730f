/*
 * Builds the app's runtime on one GameObject. Awake sets the static Instance, attaches the
 * networking, scheduler, gesture and config components, and creates the message and manage data
 * holders. Start sets the status and navigation bar states and opens the login UI. Update drives
 * the resource and input managers each frame. Other classes reach the shared data and the server
 * addresses through Instance, so it must have woken before they use it.
 */
using UnityEngine;
namespace E
{
    public class AppManager : MonoBehaviour
    {

        public const float MARKET_DATA_REFRESH_INTERVAL =3.0f;
        public const float UserNoticeInfo_Refresh_Interval = 20.0f;
        public const float NOTICE_REFRESH_INTERVAL = 120.0f;
        public static AppManager Instance;

    

        [SerializeField]
        private ManageData _manageData;

        [SerializeField]
        private CommissiomData _commissionData;

        [SerializeField]
        private MessageData _messageData;
        
        [SerializeField]
        private InformationData _informationData;
        public MessageData MessageData
        {
            get
            {
                return _messageData;
            }
        }

        [SerializeField]
        private SwipeRecognizer _swipeRecognizer;
        public SwipeRecognizer SwipeRecognizer
        {
            get
            {
                return _swipeRecognizer;
            }
        }
     

        [HideInInspector]
        public bool AllDzpCanRefresh = false;

        public UIAtlas Atlas;

        /// <summary>
        /// Base address that AppConfig and HttpNetworkManager extend with "/" and a path.
        /// </summary>
        public string GameIP = "127.0.0.1:8080/S/";
        public string AssetIP = "127.0.0.1:8080/e/";


        public ManageData ManageData
        {
            get
            {
                return _manageData;
            }
        }

        /// <summary>
        /// Returns only the serialized field, since Awake does not create commission data.
        /// </summary>
        public CommissiomData CommissiomData
        {
            get
            {
                return _commissionData;
            }
        }

        public InformationData InformationData
        {
            get
            {
                return _informationData;
            }
        }

        void Awake()
        {
             Instance = this;
            gameObject.AddComponent<JobScheduler>();
            gameObject.AddComponent<HttpNetworkManager>();
            // Kept so the SwipeRecognizer property can return it.
            _swipeRecognizer= gameObject.AddComponent<SwipeRecognizer>();
            gameObject.AddComponent<PinchRecognizer>();
            gameObject.AddComponent<LongPressRecognizer>();
            gameObject.AddComponent<TapRecognizer>();
            // AddComponent runs AppConfig's Awake, so AppConfig.Instance is set from here on.
            gameObject.AddComponent<AppConfig>();
            // These replace whatever the Inspector assigned to the two fields.
            _messageData = new MessageData();
            _manageData = new ManageData();
            gameObject.GetComponent<LongPressRecognizer>().Duration = 0.01f;
            Application.targetFrameRate = 60;
            AsyncImageDownload.CreateSingleton();
        }

        void Start()
        {
            ApplicationChrome.statusBarState = ApplicationChrome.States.TranslucentOverContent;
            ApplicationChrome.navigationBarState = ApplicationChrome.States.Hidden;
            GUIFrontUIManager.Instance.OpenUI<UICtrlLogin>(null, false);
        }



        public void UICtrlMarketIndexPanelUpdate()
        {
         
           
        }




        void Update()
        {
            ResourceManager.Instance.Update();

            InputManager.Instance.Update();
        }

    }
}
