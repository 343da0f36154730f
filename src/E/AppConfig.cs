/*
 * Downloads a config file from the game server into the app's persistent data folder, and parses
 * INI-style bytes into a flat key-value map. AppManager adds this component, and its Awake sets
 * the static instance and the target path. LoadConfigData must run as a coroutine and builds its
 * URL from AppManager.Instance.GameIP. ParseIni takes any byte array and does not depend on the
 * download.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Collections;

namespace E
{
    public class AppConfig : MonoBehaviour
    {

        private static AppConfig _instance;

        string path;
        private AppConfig() { }
        public static AppConfig Instance { get { return _instance; } }

     


        void Awake()
        {
            _instance = this;
            // Unity gives persistentDataPath only after construction, so it is read here.
            path = Application.persistentDataPath + "/" + "Config/config.eph";
        }

        /// <summary>
        /// Coroutine, to be started with StartCoroutine. The URL is GameIP followed by
        /// "/config.eph".
        /// </summary>
        public IEnumerator LoadConfigData()
        {
            WWW data = new WWW(AppManager.Instance.GameIP + "/config.eph");
            yield return data;
            if (data == null || data.isDone == false)
                yield return null;
            // On a download error nothing is written, so any earlier file stays as it was.
            if (!string.IsNullOrEmpty(data.error))
            {
                Debug.LogError(string.Format("LoadingClientConfig Failed:{0}", data.error));
                data.Dispose();
                yield break;

            }
            // File.WriteAllBytes does not create folders: the Config folder is made first.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data.bytes);
            data.Dispose();

        }


        /// <summary>
        /// Reads the bytes as UTF-8 and puts the keys of every section into one dictionary, so
        /// section names are lost. Lines before the first "[" header are skipped. For example,
        /// "[a]", "x = 1", "; c", "y=2" gives x → "1" and y → "2".
        /// </summary>
        public Dictionary<string, string> ParseIni(byte[] data)
        {

            Dictionary<string, string> dicStr = new Dictionary<string, string>();
            try
            {
                using (MemoryStream ms = new MemoryStream(data))
                using (StreamReader sr = new StreamReader(ms, Encoding.UTF8))
                {
                    String line = sr.ReadLine();
                    while (line != null)
                    {
                        if (line.StartsWith("["))
                        {
                            // When this loop stops on a new header, the outer loop sees that line
                            // start with "[" and enters the next section without reading another
                            // line.
                            while ((line = sr.ReadLine()) != null)
                            {
                                if (line == string.Empty || line.StartsWith(";"))
                                    continue;



                                // Blank lines were skipped above, so Substring(0, 1) always has a
                                // character here.
                                if (line.Substring(0, 1) == "[")
                                    break;

                                int splitIndex1 = line.IndexOf('=');

                                if (splitIndex1 < 0)
                                {
                                    TKLog.LogError(line + " don't have =");
                                    break;
                                }
                                // The line is split at the first '=', so a value may itself
                                // contain '='. Both sides are trimmed.
                                String key = line.Substring(0, splitIndex1).Trim();
                                if (dicStr.ContainsKey(key))
                                {
                                    TKLog.LogError(key + " is exist!");
                                    break;
                                }
                                dicStr[key] = line.Substring(splitIndex1 + 1).Trim();
                            }
                            continue;

                        }
                        line = sr.ReadLine();

                    }
                }
            }
            catch (Exception e)
            {
                // On any exception, the entries read so far are still returned.
                TKLog.Log(e);
            }
            return dicStr;

        }


    }
}
