/*
 * Instance returns the component whose Awake ran last, since each Awake overwrites the static
 * reference, and it is null before any Awake.
 */
using UnityEngine;

namespace E
{
    public class FYDebug : MonoBehaviour
    {
        private static FYDebug _instance;
        public static FYDebug Instance
        {
            get
            {
                return _instance;
            }
        }        

        void Awake()
        {
            _instance = this;
        }

        public void Log(string log)
        {
        }
    }
}
