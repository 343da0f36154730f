/*
 * Static helpers for an NGUI interface: widget bounds as rectangles, corner tests that turn an
 * overlap into a normalized sub-rectangle, epoch-millisecond and date comparisons, amounts
 * shortened with 万 and 亿 units, relative-time labels, and splitting HTML text from its img tags.
 * The methods share no state, so any can be called alone. GetTRUNC and GetFRACPART are meant to be
 * shown side by side: for 123456 the first gives "12" and the second ".34万".
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System;

public class CommonTools
{

    /// <summary>
	/// Calculates the bounds of the object, relative to the parent.
	/// </summary>
	public static Rect GetRectFormWidget(UIWidget target, Transform parent = null)
	{
		// Bounds are measured in the space of the given parent, else of the widget's own parent,
		// else of the widget itself when it is a root; z is dropped when the Rect is built.
		Bounds b;
		if (parent == null)
		{
			if (target.cachedTransform.parent == null)
			{
				b = NGUIMath.CalculateRelativeWidgetBounds(target.cachedTransform);
			}
			else
			{
				b = NGUIMath.CalculateRelativeWidgetBounds(target.cachedTransform.parent, target.cachedTransform);
			}
		}
		else
		{
			b = NGUIMath.CalculateRelativeWidgetBounds(parent, target.cachedTransform);
		}
		return Rect.MinMaxRect(b.min.x, b.min.y, b.max.x, b.max.y);
	}

	/// <summary>
	/// Corners of small are tested in a fixed order, and the first one inside round decides the
	/// result. An overlap with no corner of small inside round, such as small enclosing round,
	/// yields NotCross.
	/// </summary>
	public static CrossType Cross(Rect round, Rect small)
	{
		Vector2 v2 = new Vector2();
		v2.x = small.xMin;
		v2.y = small.yMin;
		if (round.Contains(v2))
		{
			return CrossType.TopLeft;
		}
		v2.x = small.xMin;
		v2.y = small.yMax;
		if (round.Contains(v2))
		{
			return CrossType.BoomLeft;
		}
		v2.x = small.xMax;
		v2.y = small.yMin;
		if (round.Contains(v2))
		{
			return CrossType.TopRight;
		}
		v2.x = small.xMax;
		v2.y = small.yMax;
		if (round.Contains(v2))
		{
			return CrossType.BoomRight;
		}
		return CrossType.NotCross;
	}

	/// <summary>
	/// Returns the part of small lying inside round, in small's own 0..1 coordinates as (xMin,
	/// yMin, xMax, yMax). Example TopLeft: small spans 0..10 on both axes and round reaches x 4 and
	/// y 6, giving (0, 0, 0.4, 0.6). A zero-width or zero-height small gives infinite or NaN
	/// components.
	/// </summary>
	public static Vector4 CrossRect(Rect round, Rect small, CrossType type)
	{
		Vector4 vec4 = new Vector4();
		if (type == CrossType.TopLeft)
		{
			vec4.x = 0;
			vec4.y = 0;
			vec4.z = (round.xMax - small.xMin) / small.width;
			vec4.w = (round.yMax - small.yMin) / small.height;
			return vec4;
		}
		if (type == CrossType.BoomLeft)
		{
			vec4.x = 0;
			vec4.z = (round.xMax - small.xMin) / small.width;
			vec4.y = 1 - (small.yMax - round.yMin) / small.height;
			vec4.w = 1;
			return vec4;
		}
		if (type == CrossType.TopRight)
		{
			vec4.y = 0;
			vec4.w = (round.yMax - small.yMin) / small.height;
			vec4.x = 1 - (small.xMax - round.xMin) / small.width;
			vec4.z = 1;
			return vec4;
		}
		if (type == CrossType.BoomRight)
		{
            vec4.x = 1 - (small.xMax - round.xMin) / small.width;
			vec4.z = 1;
			vec4.y = 1 - (small.yMax - round.yMin) / small.height;
			vec4.w = 1;
			return vec4;
		}
        if (type == CrossType.NotCross)
        {
            return Vector4.zero;
        }
        return new Vector4(0, 0, 1, 1);
	}

    /// <summary>
    /// True only when all four corners of small lie inside round; the first corner outside ends the
    /// test.
    /// </summary>
    public static bool Contain(Rect round, Rect small)
    {
        Vector2 v2 = new Vector2();
        v2.x = small.xMin;
        v2.y = small.yMin;
        if (!round.Contains(v2))
        {
            return false;
        }
        v2.x = small.xMin;
        v2.y = small.yMax;
        if (!round.Contains(v2))
        {
            return false;
        }
        v2.x = small.xMax;
        v2.y = small.yMin;
        if (!round.Contains(v2))
        {
            return false;
        }
        v2.x = small.xMax;
        v2.y = small.yMax;
        if (!round.Contains(v2))
        {
            return false;
        }
        return true;
    }



    //时间转换
    public static DateTime getDateTime(long ms)
    {
        // ms counts milliseconds from 1970-01-01, and the result is shifted by a fixed eight hours
        // whatever the device's time zone.
        DateTime time = new DateTime(1970, 1, 1);
        time = time.AddMilliseconds(ms);
        time = time.AddHours(8);
        return time;
    }
    /// <summary>
    /// 比较时间 动态的
    /// </summary>
    public static int CompareDate(DateTime time1, DateTime time2)
    {
        // Orders by calendar day only, so two moments on the same date compare as 0.
        if (time1.Year != time2.Year)
        {
            return
                time1.Year > time2.Year ? 1 : -1;
        }
        else if (time1.DayOfYear != time2.DayOfYear)
        {
            return
                time1.DayOfYear > time2.DayOfYear ? 1 : -1;
        }
        return 0;
    }
    /// <summary>
    /// 比较时间 今日24小时的
    /// </summary>
    public static int CompareDateMin(DateTime time1, DateTime time2)
    {
        // Orders by hour and minute only, ignoring date and seconds, so 23:10 on one day counts as
        // later than 08:00 on the next.
        if (time1.Hour != time2.Hour)
        {
            return
                time1.Hour > time2.Hour ? 1 : -1;
        }
        else if (time1.Minute != time2.Minute)
        {
            return
                time1.Minute > time2.Minute ? 1 : -1;

        }

        return 0;
    }

    private static string ProfitGetWan(double num)
    {
        // From 100000 up the value is shown in units of ten thousand, rounded to two places:
        // 123456 gives "12.35万". Below that it is only rounded: 99999.456 gives "99999.46".
        if (Math.Abs(num) >= 100000)
        {
            return Math.Round(num * 1.0f / 10000.0f, 2) + "万";
        }
        else
        {
            return Math.Round(num, 2).ToString();
        }
    }
    public static string ProfitGetYi(double num)
    {
        // From a hundred million up the 亿 unit is used, e.g. 250000000 gives "2.5亿"; smaller
        // values fall through to the 万 rule.
        if (Math.Abs(num) >= 100000000)
        {
            return Math.Round(num * 1.0f / 100000000.0f, 2) + "亿";
        }
        else
        {
            return ProfitGetWan(num);
        }
    }


    public static string GetTRUNC(double num)
    {
        // Returns the whole part in the unit ProfitGetYi would pick, cut rather than rounded:
        // 123456 gives "12", 987654321 gives "9". NaN fails every test and yields an empty string.
        if (Math.Abs(num) >= 100000000)
        {
            return Math.Truncate(num * 1.0f / 100000000.0f).ToString();
        }
        else if (Math.Abs(num) >= 100000 && Math.Abs(num) < 100000000)
        {
            return Math.Truncate(num * 1.0f / 10000.0f).ToString();
        }
        else if (Math.Abs(num) < 100000)
        {
            return Math.Truncate(num).ToString();
        }
        else return string.Empty;
    }
    public static string GetFRACPART(double num)
    {
        if (Math.Abs(num) >= 100000000)
        {
            // Substring(1,3) keeps the point and two digits of the fraction; the fraction is cut,
            // not rounded. The sign stays with GetTRUNC, so the fraction is taken as positive.
            return Math.Abs((num * 1.0f / 100000000.0f) - Math.Truncate(num * 1.0f / 100000000.0f)).ToString("0.0000000").Substring(1, 3) + "亿";
        }
        else if (Math.Abs(num) >= 100000 && Math.Abs(num) < 100000000)
        {
            return Math.Abs((num * 1.0f / 10000.0f) - Math.Truncate(num * 1.0f / 10000.0f)).ToString("0.0000000").Substring(1, 3) + "万";
        }
        else if (Math.Abs(num) < 100000)
        {
            // The fraction is rounded to two places and padded to three characters: 0.5 prints as
            // "0.5" and becomes ".50", 0 becomes ".00", and a fraction rounding up to 1 also
            // becomes ".00".
            string s = Math.Round(Math.Abs(num - Math.Truncate(num)), 2).ToString();
            if (s.Length == 1 || s.Length == 2)
                s = ".00";
            else if (s.Length == 3)
                s = s.Substring(1, 2) + "0";
            else
                s = s.Substring(1, 3);

            return s;
        }
        return string.Empty;
    }

    public static string GetSomeString(int length, string s)
    {
        if (s.Length > length)
        {
            return s.Substring(0, length);
        }
        return s;
    }

    public static string GetDateTime(DateTime date)
    {
        DateTime fromDate = DateTime.Now;
        TimeSpan t1 = new TimeSpan(fromDate.Ticks);
        TimeSpan t2 = new TimeSpan(date.Ticks);
        // The gap is absolute, so a future date is labelled like a past one. Only the largest unit
        // is shown: 25 hours gives "1天前", 90 minutes "1小时前", under a minute "刚刚".
        TimeSpan t3 = t1.Subtract(t2).Duration(); //两个时间相差的时间间隔
        if (t3.Days > 0)
        {
            return t3.Days + "天前";
        }
        else if (t3.Hours > 0)
        {
            return t3.Hours + "小时前";
        }
        else if (t3.Minutes > 0)
        {
            return t3.Minutes + "分钟前";
        }
        return "刚刚";
    }

    /// <summary>
    /// 取得HTML中所有图片的 URL。
    /// </summary>
    /// <param name="sHtmlText">HTML代码</param>
    /// <returns>图片的URL列表</returns>
    public static string[] GetHtmlImageUrlList(string sHtmlText)
    {
        // 定义正则表达式用来匹配 img 标签
        Regex regImg = new Regex(@"<img\b[^<>]*?\bsrc[\s\t\r\n]*=[\s\t\r\n]*[""']?[\s\t\r\n]*(?<imgUrl>[^\s\t\r\n""'<>]*)[^<>]*?/?[\s\t\r\n]*>", RegexOptions.IgnoreCase);

        // 搜索匹配的字符串
        MatchCollection matches = regImg.Matches(sHtmlText);
        // URLs come back in document order, one per img tag with a src; no match gives an empty
        // array.
        int i = 0;
        string[] sUrlList = new string[matches.Count];
        // 取得匹配项列表
        foreach (Match match in matches)
            sUrlList[i++] = match.Groups["imgUrl"].Value;

        return sUrlList;
    }

    /// <summary>
    /// 取得除去图片的文本
    /// </summary>
    /// <param name="sHtmlText"></param>
    /// <returns></returns>
    public static string[] GetHtmlContentList(string sHtmlText)
    {
        // 用分隔符替换 img 标签
        string str = Regex.Replace(sHtmlText, @"<img.*?src=(['""]?)(?<url>[^'"" ]+)(?=\1)[^>]*>", m =>
        {
            return "*_#";
        });

        // Empty pieces are dropped, so leading, trailing or adjacent images leave no empty entries
        // and the pieces need not line up one-to-one with GetHtmlImageUrlList.
        return str.Split(new string[] { "*_#" }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// 取出第一段
    /// </summary>
    public static string GetFirstPara(string str)
    {
        // Returns the first non-empty line; for input with none, such as "\n\n" or an empty
        // string, the input itself is returned.
        string[] strs = str.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        if (strs.Length > 0)
        {
            return strs[0];
        }
        return str;
    }
}
