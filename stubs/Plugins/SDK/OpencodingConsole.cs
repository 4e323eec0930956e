// Stand-in for the Opencoding Console asset (in-game debug console): inert; registering handlers and hiding the console do nothing, log lines go to the log.
using System;
using UnityEngine;

namespace Opencoding.CommandHandlerSystem
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public class CommandHandlerAttribute : Attribute
    {
        public string Description { get; set; }
    }

    public static class CommandHandlers
    {
        public static void RegisterCommandHandlers(object obj)
        {
        }
    }
}

namespace Opencoding.Console
{
    public static class DebugConsole
    {
        public static bool IsVisible { get; set; }
    }
}

namespace Opencoding.LogHistory
{
    public enum LogHistoryLogType
    {
        Log,
        Warning,
        Error,
    }

    public class LogHistory
    {
        private static readonly LogHistory mInstance = new LogHistory();

        public static LogHistory Instance
        {
            get { return mInstance; }
        }

        public void LogMessage(string message, LogHistoryLogType type)
        {
            Debug.Log("Console: " + message);
        }
    }
}
