/*
 * Per-name console logging for Unity, filtered through a shared static whitelist keyed by logger
 * name plus "&" plus level. Constructing a DefaultLogger registers its name and seeds whitelist
 * entries from the Default* flags as they stand at that moment, so later flag changes affect only
 * loggers created afterwards. Each level method passes a level string to Log, which drops the
 * message unless its key is whitelisted, then formats it and routes it to the matching
 * UnityEngine.Debug call. SetLogPrintByName adds or removes whitelist keys at runtime for one or
 * all registered names, while NoneLogger accepts the same calls and discards them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Log
{
    public class DefaultLogger : ILogger
    {
        /// <summary>
        /// Read only by the constructor; Info and Debug are both enabled by DefaultShow.
        /// </summary>
        public static bool DefaultShow = false;
        public static bool DefaultShowWarning = false;
        public static bool DefaultShowError = true;
        private readonly string mName;

        // Info, Debug, Warning, Error
        private static string[] mLogLevelType = { "Info", "Debug", "Warning", "Error" };

        /// <summary>
        /// Only the presence of a key matters: Log checks ContainsKey, and hiding removes the key
        /// rather than storing false.
        /// </summary>
        private static readonly Dictionary<string, bool> WhiteList = new Dictionary<string, bool>();

        /// <summary>
        /// Holds every name a DefaultLogger was built with and expands "$all" below; two loggers
        /// with the same name share one entry and the same whitelist keys.
        /// </summary>
        private static readonly Dictionary<string, bool> LogMap = new Dictionary<string, bool>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        static DefaultLogger()
        {
        }

        public DefaultLogger(string name)
        {
            mName = name;
            LogMap[name] = true;
            if (DefaultShow)
            {
                WhiteList[name + "&Info"] = true;
                WhiteList[name + "&Debug"] = true;
            }
            if (DefaultShowWarning)
            {
                WhiteList[name + "&Warning"] = true;
            }
            if (DefaultShowError)
            {
                WhiteList[name + "&Error"] = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogInfo(string msg, string path = null)
        {
            Log(mLogLevelType[0], msg, path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogDebug(string msg, string path = null)
        {
            Log(mLogLevelType[1], msg, path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogWarning(string msg, string path = null)
        {
            Log(mLogLevelType[2], msg, path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogError(string msg, string path = null)
        {
            Log(mLogLevelType[3], msg, path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Log(string type, string msg, string path)
        {
            // Example: a logger named "Net" logging a warning checks the key "Net&Warning".
            var path2 = mName + "&" + type;
            if (!WhiteList.ContainsKey(path2))
            {
                return;
            }

            var tempMsg = type + " path=" + mName;
            if (!string.IsNullOrEmpty(path))
            {
                tempMsg += "." + path;
            }

            // Example: name "Net", path "Socket", level Warning gives "[Warning path=Net.Socket
            // t=" followed by the current time of day, then "]:" and the message.
            tempMsg = string.Format("[{0} t={1}]:{2}", tempMsg, DateTime.Now.TimeOfDay, msg);
            // Info and Debug both fall through to Debug.Log.
            switch (type)
            {
                case "Warning":
                    Debug.LogWarning(tempMsg);
                    break;
                case "Error":
                    Debug.LogError(tempMsg);
                    break;
                default:
                    Debug.Log(tempMsg);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetLogPrintByName(string name, string type, bool show)
        {
            string[] name2;
            // "$all" covers only names registered so far; loggers created later start with just
            // their default entries.
            if (name == "$all")
            {
                name2 = LogMap.Keys.ToArray();
            }
            else
            {
                name2 = new string[] { name };
            }

            string[] type2;
            if (type == "$all")
            {
                type2 = mLogLevelType;
            }
            else
            {
                type2 = new string[] { type };
            }

            // The check passes if at least one requested type equals a level name, so "$all"
            // always passes.
            bool isContain = false;
            for (int i = 0; i < type2.Length; ++i)
            {
                string str0 = type2[i];
                for (int j = 0; j < mLogLevelType.Length; j++)
                {
                    if (str0 == mLogLevelType[j])
                    {
                        isContain = true;
                        break;
                    }
                }
            }

            if (!isContain)
            {
                Debug.LogError("只能输入Info，Debug，Warning，Error中的一个");
                return;
            }

            for (int i = 0; i < name2.Length; ++i)
            {
                string str1 = name2[i];
                for (int j = 0; j < type2.Length; j++)
                {
                    string str0 = type2[j];
                    var tempPath = str1 + "&" + str0;
                    // Showing adds the key even if the name was never registered; hiding skips
                    // keys that are absent.
                    if (show)
                    {
                        WhiteList[tempPath] = true;
                    }
                    else
                    {
                        if (WhiteList.ContainsKey(tempPath))
                        {
                            WhiteList.Remove(tempPath);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Implements ILogger with empty bodies, so every call through it is discarded.
    /// </summary>
    public class NoneLogger : ILogger
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogInfo(string msg, string path = null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogDebug(string msg, string path = null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogWarning(string msg, string path = null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogError(string msg, string path = null)
        {
        }
    }
}
