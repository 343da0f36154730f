/*
 * Drives a month-grid date picker built from NGUI widgets. Start finds the child controls, wires
 * their click listeners and clones a template cell until the grid holds 42 cells, then
 * RefreshCalendar fills those cells from _dateTime. Each navigation or reset handler changes
 * _dateTime first and then calls RefreshCalendar, so _dateTime is the state the grid is drawn
 * from. During a refresh each cell's GameObject name is rewritten to a year:month/day key, which
 * BtnItemClick later parses back into a date. A chosen date leaves through SelectTime and the
 * CreateTime broadcast, and BtnOkClick also passes it to callBack, before the panel is closed
 * through the front UI manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Calendar : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so Instance returns the most recently awakened Calendar and is null before any
    /// Awake has run.
    /// </summary>
    static Calendar _instance;
    public static Calendar Instance { get { return _instance; } }
    /// <summary>
    /// Holds the last picked date as unpadded year-month-day text, written by BtnItemClick and
    /// BtnOkClick just before the CreateTime broadcast.
    /// </summary>
    public string SelectTime;

    /// <summary>
    /// year and month mirror the displayed month; RefreshCalendar rewrites them at the end of every
    /// refresh, and they stay 0 until the first refresh.
    /// </summary>
    public int year = 0;
    public int month = 0;
    /// <summary>
    /// Six rows of seven cells cover any month: a 31-day month whose first day lands in the last
    /// column takes cells 6 to 36, which is still within six rows.
    /// </summary>
    const int _totalDateNum = 42;

    /// <summary>
    /// Template cell that Start clones 41 times; it must contain Btn and Num children, because the
    /// click wiring and the refresh look them up by name.
    /// </summary>
    public Transform Item;
    
    /// <summary>
    /// Parent of every cell; each clone is reparented under it so its localPosition is measured
    /// from here.
    /// </summary>
    GameObject _dateObj;


    /// <summary>
    /// 响应 日期 回调
    /// </summary>
    public Action<DateTime> callBack;

    //绑定日期组件
    UILabel _yearNumLabel;
    UILabel _monthNumLabel;

    int _year;
    int _month;
    int _day;

    /// <summary>
    /// Cells in grid order, with index 0 at the top-left; the list stays empty until Start runs,
    /// and RefreshCalendar returns early while it is empty.
    /// </summary>
    List<GameObject> _dateItems = new List<GameObject>();
    /// <summary>
    /// Date that selects the shown month and feeds the header labels; BtnOkClick also uses its day
    /// as the fallback when no cell toggle is on.
    /// </summary>
    DateTime _dateTime;
    //当前日期
    int _curDay;

    /// <summary>
    /// 获取日期
    /// </summary>
    public DateTime DateResult { get { return _dateTime; } }

    #region ============================= 生命周期 ==================================

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Every child is looked up once by name; if one is missing, FindChild returns null and the
    /// following .gameObject throws.
    /// </summary>
    void Start()
    {
        //Calendar/YearPageCtrl
        GameObject yearObj = transform.FindChild("YearPageCtrl").gameObject;
        _yearNumLabel = yearObj.transform.FindChild("Num").gameObject.GetComponent<UILabel>();

        //Calendar/MonthPageCtrl
        GameObject monthObj = transform.FindChild("MonthPageCtrl").gameObject;
       
        _monthNumLabel = monthObj.transform.FindChild("Num").gameObject.GetComponent<UILabel>();
        GameObject monPrev = monthObj.transform.FindChild("Prev").gameObject;
        UIEventListener monPrevEventListener = UIEventListener.Get(monPrev);
        // Prev and Next share one handler, which tells them apart by the clicked object's name, so
        // these children must keep exactly those names.
        monPrevEventListener.onClick = MonthPageClick;

        GameObject monNext = monthObj.transform.FindChild("Next").gameObject;
        UIEventListener monNextEventListener = UIEventListener.Get(monNext);
        monNextEventListener.onClick = MonthPageClick;

        //Calendar/BtnReset
        GameObject btnReset = transform.FindChild("BtnReset").gameObject;
        UIEventListener btnResetEventListener = UIEventListener.Get(btnReset);
        btnResetEventListener.onClick = BtnResetClick;
        //Calendar/BtnX
        GameObject btnX = transform.FindChild("BtnX").gameObject;
        UIEventListener btnXEventListener = UIEventListener.Get(btnX);
        btnXEventListener.onClick = BtnXClick;
        //Calendar/BtnOk
        GameObject btnOk = transform.FindChild("BtnOk").gameObject;
        UIEventListener btnOkEventListener = UIEventListener.Get(btnOk);
        btnOkEventListener.onClick = BtnOkClick;

        //Calendar/Dates
        _dateObj = transform.FindChild("Dates").gameObject;
        // Item1 is the existing first cell and anchors the grid; its localPosition is the origin
        // for all the clones.
        GameObject item1 = _dateObj.transform.FindChild("Item1").gameObject;
        GameObject btn1 = item1.transform.FindChild("Btn").gameObject;
        UIEventListener btn1EventListener = UIEventListener.Get(btn1);
        btn1EventListener.onClick = BtnItemClick;
        Vector3 itemOffsetPos = item1.transform.localPosition;

        _dateItems.Clear();
        // Item1 is always index 0, and the clones follow as indices 1 to 41.
        _dateItems.Add(item1);

        for (int i = 1; i < _totalDateNum; i++)
        {
            GameObject item = GameObject.Instantiate(Item.gameObject) as GameObject;
            // The names Item2 to Item42 are temporary, since RefreshCalendar overwrites every cell
            // name with its date key.
            item.name = "Item" + (i + 1);
            item.transform.parent = _dateObj.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localRotation = Quaternion.identity;
            // The column is i % 7 with cells 91 units apart, and the row is i / 7 with rows 88
            // units down; for i = 8 that is column 1, row 1, so x = offset.x + 91 and y = offset.y
            // - 88.
            item.transform.localPosition = new Vector3(i % 7 * 91 + itemOffsetPos.x, itemOffsetPos.y - i / 7 * 88, itemOffsetPos.z);
            //添加按钮事件
            GameObject btn = item.transform.FindChild("Btn").gameObject;
            UIEventListener btnEventListener = UIEventListener.Get(btn);
            btnEventListener.onClick = BtnItemClick;

            _dateItems.Add(item);
        }

        _dateTime = DateTime.Now;
        // _curDay starts as today's day number, so on the first draw today's cell is the one that
        // skips the white button reset.
        _curDay = _dateTime.Day;
        RefreshCalendar();
        
    }
#endregion

    //*****************刷新日历**********************
    public void RefreshCalendar()
    {
        // Steps back Day - 1 days to the first of the shown month; for example, a _dateTime on the
        // 15th moves back 14 days.
        DateTime dateTimeTemp = _dateTime.AddDays(-(_dateTime.Day - 1));
       
        //匹配日历起始位置
        int dayNum = GetDays(dateTimeTemp.DayOfWeek);
        // dayNum is the number of leading cells before day 1 in a Sunday-first grid, and tempNum
        // starts at -dayNum so that it reaches 0 exactly at cell dayNum. For a month starting on
        // Wednesday, dayNum is 3: cells 0 to 2 take the previous month's last three days and cell
        // 3 shows 1.
        int tempNum = -dayNum;
        //过期的日期计数器
        int curOverNum = 0;
        // All 42 cells are rewritten on every refresh, so no name or label from the previous month
        // survives; curOverNum counts the trailing cells that belong to the next month.
        for (int i = 0; i < _totalDateNum; i++)
        {
            // Guards against a refresh that runs before Start has built the cells.
            if (_dateItems.Count == 0)
                return;

            // Each cell is first reset to visible with a 36-point gray number; the branches below
            // then hide or recolor it.
            _dateItems[i].gameObject.SetActive(true);
            UILabel numLabel = _dateItems[i].transform.FindChild("Num").gameObject.GetComponent<UILabel>();
            numLabel.fontSize = 36;
            numLabel.color = new Color(130f / 255f, 130f / 255f, 130f / 255f);
            if (i >= dayNum)
            {
                DateTime dateTime = dateTimeTemp.AddDays(tempNum);

                //同一个月份
                if (dateTime.Month == dateTimeTemp.Month)
                {
                    // Here tempNum + 1 equals dateTime.Day, because tempNum counts days from the
                    // first of the month.
                    numLabel.text = (tempNum + 1) + "";
                    tempNum++;

                    // _curDay is compared by day number only, so the cell with that number skips
                    // the white reset in any month that is shown.
                    if (dateTime.Day != _curDay)
                    {
                        UISprite sprite = _dateItems[i].transform.FindChild("Btn").gameObject.GetComponent<UISprite>();
                        sprite.color = Color.white;
                        UILabel label = _dateItems[i].transform.FindChild("Num").GetComponent<UILabel>();
                        label.color = new Color(130f / 255f, 130f / 255f, 130f / 255f);
                    }
                    // BtnItemClick parses this year:month/day key, so any change to the format
                    // must be matched in that parser.
                    _dateItems[i].name = dateTime.Year + ":" + dateTime.Month + "/" + dateTime.Day;
                }
                //不属于同一个月份，刷新为下个月份的日期
                else
                {
                    // Trailing cells number the next month from 1; for a 30-day month starting on
                    // Wednesday, cells 33 to 41 show 1 to 9.
                    numLabel.text = (curOverNum + 1) + "";
                    _dateItems[i].name = dateTime.Year + ":" + dateTime.Month + "/" + (curOverNum + 1).ToString();
                    curOverNum++;
                    // A next-month cell stays visible and enabled only when its date is earlier
                    // than today; cells dated today or later are hidden.
                    if (DateTime.Compare(System.DateTime.Today, dateTime) > 0)
                    {
                        UIButton button = _dateItems[i].transform.FindChild("Btn").gameObject.GetComponent<UIButton>();
                        button.isEnabled = true;
                    }
                    else
                    {
                        _dateItems[i].gameObject.SetActive(false);
                    }
                }

            }
            else
            {
                UIButton btn = _dateItems[i].transform.FindChild("Btn").gameObject.GetComponent<UIButton>();

                // Leading cells get previous-month dates because tempNum is still negative here;
                // tempNum -1 is the last day of that month.
                DateTime dateTime = dateTimeTemp.AddDays(tempNum);
                numLabel.text = dateTime.Day + "";
                _dateItems[i].name = dateTime.Year + ":" + dateTime.Month + "/" + dateTime.Day;
                tempNum++;
                if (DateTime.Compare(_dateTime, System.DateTime.Today) < 0)
                {
                    numLabel.color = new Color(130f / 255f, 130f / 255f, 130f / 255f);
                }
                      // Leading cells are always hidden once their name and label are set, which
                      // leaves blanks before day 1.
                      _dateItems[i].gameObject.SetActive(false);
            }
        }

        // The header labels come from _dateTime, and BtnOkClick reads them back to build the
        // picked date.
        _yearNumLabel.text = _dateTime.Year + "";
        _monthNumLabel.text = _dateTime.Month + "";

        year = _dateTime.Year;
        month = _dateTime.Month;

    }

    /// <summary>
    /// Returns the 0-6 column of a weekday with Sunday as 0, which matches the numeric DayOfWeek
    /// values; the default path also returns 0.
    /// </summary>
    int GetDays(DayOfWeek day)
    {
        switch (day)
        {
            case DayOfWeek.Monday:
                {
                    return 1;
                }
            case DayOfWeek.Tuesday:
                {
                    return 2;
                }
            case DayOfWeek.Wednesday:
                {
                    return 3;
                }
            case DayOfWeek.Thursday:
                {
                    return 4;
                }
            case DayOfWeek.Friday:
                {
                    return 5;
                }
            case DayOfWeek.Saturday:
                {
                    return 6;
                }
            case DayOfWeek.Sunday:
                {
                    return 0;
                }
            default:
                break;
        }
        return 0;
    }
    //刷新年
    void YearPageClick(GameObject obj)
    {
        // Picks the direction by the clicked object's name, as MonthPageClick does; AddYears moves
        // a leap day to the 28th when the target year is not a leap year.
        if ("Prev" == obj.name)
        {
            _dateTime = _dateTime.AddYears(-1);
        }
        else if ("Next" == obj.name)
        {
            _dateTime = _dateTime.AddYears(1);
        }
        RefreshCalendar();
    }
    //刷新月
    void MonthPageClick(GameObject obj)
    {
        // Prev and Next move one month. AddMonths clamps the day to the target month's length, so
        // the 31st moved into a 30-day month becomes the 30th. Any other name only redraws.
        if ("Prev" == obj.name)
        {
            
            _dateTime = _dateTime.AddMonths(-1);
        }
        else if ("Next" == obj.name)
        {
           
            _dateTime = _dateTime.AddMonths(1);
        }
        else if ("Home" == obj.name)
        {
            // Home jumps to January of the same year; from month 5 it adds -4 months.
            _dateTime = _dateTime.AddMonths(-(_dateTime.Month - 1));
        }
        else if ("End" == obj.name)
        {
            // End jumps to December of the same year; from month 5 it adds 7 months.
            _dateTime = _dateTime.AddMonths(12 - _dateTime.Month);
        }
        RefreshCalendar();
    }
    //日期重置
    void BtnResetClick(GameObject obj)
    {
        // Only _dateTime goes back to now; _curDay keeps the last clicked day number.
        _dateTime = DateTime.Now;
        RefreshCalendar();
    }
    //日期取消 关闭日历
    void BtnXClick(GameObject obj)
    {
        // Back to today, so the calendar reopens on the current month.
        _dateTime = DateTime.Now;
        RefreshCalendar();
        E.GUIFrontUIManager.Instance.CloseUI<E.UICtrlCalendarPanel>(false);
    }
    //日期确定
    void BtnOkClick(GameObject obj)
    {
        // Falls back to the shown day when no cell toggle is on; otherwise the first checked
        // toggle in grid order sets the day.
        int tempDay = _dateTime.Day;
        for (int i = 0; i < _totalDateNum; i++)
        {
            UIToggle toggle = _dateItems[i].transform.FindChild("Btn").gameObject.GetComponent<UIToggle>();
            if (toggle.value)
            {
                UILabel lablNum = _dateItems[i].transform.FindChild("Num").gameObject.GetComponent<UILabel>();
                // The day comes from the cell's label text, not its name key, so int.Parse needs
                // the label to hold plain digits.
                tempDay = int.Parse(lablNum.text);
                break;
            }
        }
        // Builds year-month-day from the header labels with month and day padded to two digits, so
        // month 3 and day 7 become 03 and 07; DateTime.Parse then reads the result.
        string startTime = string.Format("{0}-{1}-{2}", _yearNumLabel.text, int.Parse(_monthNumLabel.text).ToString("d2"), tempDay.ToString("d2"));
        _dateTime = DateTime.Parse(startTime);
        // callBack gets the picked date before _dateTime is reset to now below; a null callBack is
        // skipped.
        if (callBack != null)
        {
            callBack(_dateTime);
        }
        // SelectTime is unpadded, unlike the parsed string: month 3 and day 7 are written as 3 and
        // 7.
        SelectTime = string.Format("{0}-{1}-{2}", _dateTime.Year, _dateTime.Month, _dateTime.Day);
        Messenger<string>.Broadcast("CreateTime", SelectTime);
        // After the callback the calendar returns to today, so it reopens on the current month.
        _dateTime = DateTime.Now;
        RefreshCalendar();
        E.GUIFrontUIManager.Instance.CloseUI<E.UICtrlCalendarPanel>(false);
    }
    //日期事件，点击切换日期
    void BtnItemClick(GameObject obj)
    {
        // Reads the date from the parent cell's name, the key set by RefreshCalendar; a key ending
        // in :3/7 is split on ':' and then on '/' into month 3 and day 7.
        string[] nameArray = obj.transform.parent.name.Split(':');
        string[] timeArray = nameArray[1].Split('/');

        int year = int.Parse(nameArray[0]);
        int month = int.Parse(timeArray[0]);
        int day = int.Parse(timeArray[1]);
        // The clicked day number becomes the one that skips the white button reset on later
        // refreshes.
        _curDay = day;
        // A cell from a neighbouring month gives its own date too.
        _dateTime = new DateTime(year, month, day);
        // This path leaves _dateTime on the clicked date and does not invoke callBack; only
        // SelectTime and the CreateTime broadcast carry the choice.
        SelectTime = string.Format("{0}-{1}-{2}",_dateTime.Year,_dateTime.Month ,_dateTime.Day);
        Messenger<string>.Broadcast("CreateTime",SelectTime);
       E.GUIFrontUIManager.Instance.CloseUI<E.UICtrlCalendarPanel>(false);
    }
}
