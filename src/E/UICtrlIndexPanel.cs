/*
 * Draws the home dashboard's seven-day line chart from AppManager's IndexChartList. Open sends a
 * request for chart data and draws at once with what is cached, and the "UpdateIndexChartInfo"
 * broadcast registered in Awake redraws it. Each draw hides the common tips panel and reloads a
 * background texture. It then rounds the largest count up to a multiple of five for the axis,
 * labels four ticks, and places seven points joined by six rotated line sprites. If the broadcast
 * arrives while this panel is closed or not initialized, it opens the main tab bar instead of
 * drawing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [UICtrlBase]
    public class UICtrlIndexPanel : UICtrlViewRelateBase<UIViewIndexPanel>
    {
        public override void Awake()
        {
            base.Awake();
            AddListener("UpdateIndexChartInfo", UpdateIndexChartInfo);
            SetAnimInfoMsgDialog();
        }
        
        public override bool Init()
        {
            if(!base.Init())
                return false;
            // The panel's transform goes under the home tab host, which is found through
            // UserManager.Instance.
            _uiTrans.parent = UserManager.Instance.UITrans;
            _cachedView.uictrl = this;
            return true;
        }
        
        public override bool Close(bool ignoreAnim)
        {
            if(!base.Close(ignoreAnim))
                return false;
            return true;
        }
        
        public override bool Open(object value, bool ignoreAnim)
        {
            if(!base.Open(value, ignoreAnim))
                return false;
            HttpNetworkManager.Instance.SendGetIndexChartInfo();
            UpdateIndexChartInfo();
            return true;
        }
        
        public override void Update()
        {
            base.Update();
            if(!_isInit || !_isOpen)
            {
                return;
            }
        }
        
        public void UpdateIndexChartInfo()
        {
            if(!_isInit || !_isOpen)
            {
                GUIManager.Instance.OpenUI<UICtrlMainTag>(null, false);
                return;
            }
            GUIFrontUIManager.Instance.CloseUI<UICtrlCommonTips>(false);
            List<IndexChart> indexChartList = AppManager.Instance.ManageData.IndexChartList;
            string uri = "http://images.example/6.3youshitouyan2.jpg";
            // The texture stays hidden until the load callback runs, so it appears only once the
            // load has finished.
            _cachedView.texture.gameObject.SetActive(false);
            ResourceManager.Instance.RetrieveUIMaterial(uri, _cachedView.texture, () =>
            {
                _cachedView.texture.gameObject.SetActive(true);
            }, null, false);
            // The chart draws seven days; with fewer it is left as it was.
            if(indexChartList.Count < 7)
                return;
            //每天的总值
            List<int> dayCounts = new List<int>();
            for(int i = 0;i < indexChartList.Count;i ++)
            {
                dayCounts.Add(indexChartList[i].count);
            }
            //排列
            dayCounts.Sort();
            int max = dayCounts[dayCounts.Count - 1];
            // Example: a largest count of 23 has remainder 3, so 2 is added and the axis top is
            // 25; a count that is already a multiple of five, zero included, is kept.
            if(max % 5 != 0)
            {
                max += 5 - max % 5;
            }
            for(int i = 0;i < 4;i ++)
            {
                // Ticks sit at quarters of the top using integer division: for a top of 25 they
                // read 6, 12, 18 and 25.
                _cachedView.averageVale[i].text = (max*(i + 1)/4).ToString();
            }
            // Scale maps the axis top to a height of 280; a zero top uses 1 to avoid dividing by
            // zero.
            float scale = max / 280f;
            if(scale == 0)
            {
                scale = 1;
            }
            
            // Each of the six passes sets one day's time and value labels, lifts its point and
            // line to count/scale, and aims the line at the next day's point; with a top of 25 the
            // scale is 25/280, so a count of 10 sits at about y 112.
            for(int i = 0;i < 6;i ++)
            {
                _cachedView.times[i].text = indexChartList[i].time;
                _cachedView.showValue[i].text = indexChartList[i].count.ToString();
                //坐标点
                _cachedView.pionts[i].localPosition = new Vector3(_cachedView.pionts[i].localPosition.x, indexChartList[i].count/scale,0);
                //线
                _cachedView.lines[i].transform.localPosition = new Vector3(_cachedView.lines[i].transform.localPosition.x, indexChartList[i].count/scale,0);
                // Points are taken as 80 units apart horizontally, so the line length is the
                // hypotenuse between neighbouring points.
                float width = 80f;
                float height = (indexChartList[i].count/scale) - (indexChartList[i + 1].count/scale);
                // A positive height means the next point is lower, and the line is turned by the
                // negative angle so it slopes down to it. Example: heights 112 then 56 give a
                // height of 56, an angle of about 35 degrees and a width of round(sqrt(56²+80²)+1)
                // = round(98.65) = 99.
                float angle = Mathf.Atan2(height, width) * Mathf.Rad2Deg;
                float hypotenuse = Mathf.Sqrt(Mathf.Pow(height,2f) + Mathf.Pow(width,2f)) + 1;
                if (hypotenuse < 0f)
                    hypotenuse = 0f;
                _cachedView.lines[i].width = Mathf.RoundToInt(hypotenuse);
                _cachedView.lines[i].transform.localEulerAngles = new Vector3(0f, 0f, -angle);
            }
            // The seventh day gets a value label and a point but no line; time labels are set only
            // for the first six days.
            _cachedView.showValue[6].text = indexChartList[6].count.ToString();
            //坐标点
            _cachedView.pionts[6].localPosition = new Vector3(_cachedView.pionts[6].localPosition.x, indexChartList[6].count/scale,0);
        }
        
        public void OnClickMyActivity()
        {
        }
        
        public void OnClickIntegral()
        {
        }
        
        public void OnClickCreateAccount()
        {
        }
         
        public void OnClickDallaNor()
        {
        }
    }
}
