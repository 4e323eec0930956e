/*
 * Keeps one MonoBehaviour alive across scene loads that sets the frame rate and turns each left
 * mouse press into a TopCamera effect. It also hosts string-argument callbacks for sharing,
 * purchase refusal, purchase failure and charge requests, handing results to GlobalClient or a
 * message box.
 */
using Core;
using DG.Tweening;
using Game;
using Helpers;
using Networks;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;

public class GlobalMono : MonSingleton<GlobalMono>
{
    public bool IsTestRoom;

    public bool ClearCache;

    public bool DrawPath;

    public string TestUserName;

    private bool autoLogin;

    public bool AutoLogin
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.autoLogin;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.autoLogin = value;
        }
    }

    public GlobalMono()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static GlobalMono GetInstance()
    {
        return MonSingleton<GlobalMono>.Inst;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // Awake runs before any Update, so the FPS cap from GlobalConstants is in place from the
        // first frame. DontDestroyOnLoad keeps this object when scenes change.
        Application.targetFrameRate = GlobalConstants.FPS;
        UnityEngine.Object.DontDestroyOnLoad(MonSingleton<GlobalMono>.Inst);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            TopCamera instance = TopCamera.GetInstance();
            // TopCamera may not exist in every scene, so the press is skipped when it is null.
            if (instance != null)
            {
                instance.ShowDuang(Input.mousePosition);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShareSuccess(string str)
    {
        Core.Singleton<GlobalClient>.Inst.ShareSuccess();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SKRefuse(string str)
    {
        // Tells the user that in-app payment is not allowed and asks them to change settings. The
        // string argument is ignored.
        TipsHelper.ShowMsgbox("检测到不允许应用内付费，请更改设置!", 0, 0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SKBuyFailed(string str)
    {
        // Only clears GlobalClient's loading flag, and the string argument is ignored.
        Core.Singleton<GlobalClient>.Inst.showLoading = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnApplicationPause(bool isPause)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnApplicationQuit()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void TDOnChargeRequest(string str)
    {
        GlobalFunctions.Log(string.Concat("-------------TDOnChargeRequest:", str));
        // Splits the payload on '|' and logs each field. Nothing is written in release builds,
        // because GlobalFunctions.Log is silent there.
        string[] strArrays = str.Split(new char[] { '|' });
        string[] strArrays1 = strArrays;
        for (int i = 0; i < (int)strArrays1.Length; i++)
        {
            GlobalFunctions.Log(string.Concat("----str:", strArrays1[i]));
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void GetDeviceID(string device_id)
    {
    }
}
