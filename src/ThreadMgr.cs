using System;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 后台线程：把耗时的活放到线程池里跑
/// </summary>
public static class ThreadMgr
{
    public static void RunAsync(Action action)
    {
        Task.Run(delegate
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        });
    }
}
