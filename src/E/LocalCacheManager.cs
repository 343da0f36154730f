/*
 * Stores string values under string keys in a single JSON object kept in one text file under
 * Application.persistentDataPath. Saving reads the whole file, sets one key and rewrites the file;
 * reading parses the whole file and returns the value, or an empty string. The constants are key
 * names callers pass in.
 */
using UnityEngine;
using System;
using System.IO;
using LitJson;

namespace E
{
    public class LocalCacheManager
    {
        // 首页-系统通知（时间戳）
        public const string SYSNOTICE = "SYSNOTICE";
        // 首页-服务/报修再次进入保留之前输入的关键字
        public const string RECENTVISIT = "RECENTVISIT";
        // 首页-动态主页缓存
        public const string VLIST = "DONGTAILIST";
        public const string NEWDONGTAI = "NEWDONGTAI";
        // 动态详情界面评论缓存
        public const string DONGTAICOMMENT = "DONGTAICOMMENT";
        // 动态详情界面字号大小
        public const string FONTSIZE = "FONTSIZE";
        // 资讯界面
        public const string INFORMATIONLIST = "INFORMATIONLIST";
        // 全屏图片
        public const string FULLSCREENPIC = "FULLSCREENPIC";

	    /// <summary>
	    /// Creates the file when it is missing. Otherwise it parses the current content, where an
	    /// empty file becomes an empty object, and reopens the file with append false so the new
	    /// JSON replaces it. Other keys are kept, and saving an existing key overwrites it.
	    /// </summary>
	    public static void SaveLocalInfo(string key, string value)
	    {
            // GetLocalInfo builds the same path, so both methods have to change together.
            string path = Application.persistentDataPath + "//dallanor.txt";
	        FileInfo fileInfo = new FileInfo(path);
	        StreamWriter sw;
	        JsonData jsonObj = new JsonData();
	        if (!fileInfo.Exists)
	        {
	            sw = fileInfo.CreateText();
	        }
	        else
	        {
                StreamReader sr = new StreamReader(path);
                string jsonStr = sr.ReadToEnd();
                jsonObj = string.IsNullOrEmpty(jsonStr) ? new JsonData() : JsonMapper.ToObject(jsonStr);
                sr.Close();
                sr.Dispose();
                sw = new StreamWriter(path, false);
	        }
            jsonObj[key] = value;
            sw.Write(jsonObj.ToJson());
	        sw.Close();
	        sw.Dispose();
	    }

        /// <summary>
        /// A missing file is created holding this key with an empty value, and empty is returned.
        /// When the key is absent, the JsonData indexer throws, and the catch turns that into an
        /// empty string.
        /// </summary>
        public static string GetLocalInfo(string key)
        {
            string path = Application.persistentDataPath + "//dallanor.txt";
            FileInfo fileInfo = new FileInfo(path);
            if (!fileInfo.Exists)
            {
                SaveLocalInfo(key, string.Empty);
                return string.Empty;
            }
            JsonData jsonObj = new JsonData();
            StreamReader sr = new StreamReader(path);
            string jsonStr = sr.ReadToEnd();
            jsonObj = string.IsNullOrEmpty(jsonStr) ? new JsonData() : JsonMapper.ToObject(jsonStr);
            sr.Close();
            sr.Dispose();
            try
            {
                return jsonObj[key].ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
