/*
 * Adds commands to the in-game debug console for testers: Awake registers every CommandHandler
 * method on this object, and Start waits for MgrCenter to finish before listening for GM replies
 * (S2C11001). Commands change the server address, log filters, test login id and panels, or send
 * GM command text to the server as C2S11001 messages. Test looks up a named preset and sends a
 * batch of GM commands through a coroutine, where a trailing " d:N" delays one command by N
 * seconds. Most commands hide the console when they finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Core.Window;
using Opencoding.CommandHandlerSystem;
using Opencoding.Console;
using Protocol.Share;
using UnityEngine;

public class ConsoleHandler : MonoBehaviour
{
    Regex mGmRegex;

    void Awake()
    {
        //注册本对象的命令处理
        CommandHandlers.RegisterCommandHandlers(this);
    }

    void Start()
    {
        Debug.Log("服务器IP：" + Managers.NetMgr.GetSerIp());
        // The listener is added only after the manager center reports init done, through
        // NetMgr.Inst.
        Core.MonSingleton<Core.MgrCenter>.Inst.WaitForInit(InitListener);
    }

    void InitListener()
    {
        Managers.NetMgr.Inst.AddMsgListener<S2C11001>(GmHandler, 0, false, false);
    }

    void GmHandler(S2C11001 msg)
    {
        // A result of 0 means the GM command worked; any other value is logged as the failure
        // code.
        if (msg.Result == 0)
        {
            Debug.Log("GM命令成功");
        }
        else 
        {
            Debug.LogError("GM命令失败:" + msg.Result);
        }
    }

    /// <summary>
    /// 手机命令行，<color=red> {=TestId:<id>} </color>设置回放的玩家,<color=red>Close</color> 关闭窗口
    /// </summary>
    [CommandHandler(Description = "关闭调试面板")]
    void Close()
    {
        DebugConsole.IsVisible = false;
    }

    [CommandHandler(Description = "设置服务器IP")]
    void SetIp(string ipAddr)
    {
        // A host without ':' gets the default port 10080, while a "host:10280" value keeps its own
        // port.
        if(ipAddr.IndexOf(":", StringComparison.Ordinal) < 0)
        {
            ipAddr = ipAddr + ":10080";
        }
        Managers.NetMgr.SecondIp = ipAddr;
        Debug.Log("服务器IP：" + ipAddr);
        Close();
    }

    [CommandHandler(Description = "用人名设置服务器IP")]
    void SetIpByName(IpNameEnum ipName)
    {
        // Each named entry maps to a fixed address; entries without a port get 10080 from SetIp,
        // and any value not listed uses the default case.
        switch (ipName)
        {
            case IpNameEnum.强总:
                SetIp("192.168.2.165");
                break;
            case IpNameEnum.春风:
                SetIp("192.168.2.175");
                break;
            case IpNameEnum.内部测试服:
                SetIp("192.168.2.111:10280");
                break;
            case IpNameEnum.外网:
                SetIp("play.server.example");
                break;
            case IpNameEnum.外网测试服:
                SetIp("203.0.113.10:10280");
                break;
            default:
                SetIp("203.0.113.20:10280");
                break;
        }
    }

    [CommandHandler(Description = "清理记录的服务器IP")]
    void ClearIp()
    {
        PlayerPrefs.DeleteKey("ip");
        Close();
    }

    [CommandHandler(Description = "设置Log的显示， name=$all为全部log, type=$all为全部类型，type只能输入Info，Debug，Warning，Error")]
    void SetLogPrint(string name, string type, bool show)
    {
        Log.DefaultLogger.SetLogPrintByName(name, type, show);
    }

    [CommandHandler(Description = "设置默认的Log显示")]
    void SetDefLogPrint(DefLogType type, bool show)
    {
        // All only changes DefaultShow; Warning and Error also push the setting to every named
        // logger through "$all", and any other value does nothing.
        switch (type)
        {
            case DefLogType.All:
                Log.DefaultLogger.DefaultShow = show;
                break;
            case DefLogType.Warning:
                Log.DefaultLogger.DefaultShowWarning = show;
                Log.DefaultLogger.SetLogPrintByName("$all", "Warning", show);
                break;
            case DefLogType.Error:
                Log.DefaultLogger.DefaultShowError = show;
                Log.DefaultLogger.SetLogPrintByName("$all", "Error", show);
                break;
        }
    }
    /// <summary>
    /// Built lazily and shared by all instances; it maps a preset name to a batch id, and only
    /// "bomb" (id 0) exists.
    /// </summary>
    static Dictionary<string, int> dk;
    [CommandHandler(Description = "测试玩法")]
    void Test(string cmd)
    {
        if (dk == null)
        {
            dk = new Dictionary<string, int>(1);
            dk.Add("bomb", 0);
        }
        int lvl;
        // A null or unknown name just closes the console and sends nothing.
        if (cmd == null || !dk.TryGetValue(cmd, out lvl))
        {
            Close();
            return;
        }

        if (lvl == 0)
        {
            // The " d:30" suffix makes the coroutine wait 30 seconds before sending that command.
            Gm(new string[]
            {
                "battle_test",
                "gen_monster 39 79",            //杀人蜂
                "gen_monster 806 130 d:30",    //小巨龙
                "gen_monster 803 177",    //巨白鲸1
                "gen_monster 809 123",    //嘤嘤怪
                "gen_monster 112 28",    //糯米蛇
            });
        }
        Close();
    }
    
    void Gm(string[] cmds)
    {
        StartCoroutine(GmBat(cmds));
    }

    IEnumerator GmBat(string[] cmds)
    {
        if (mGmRegex == null)
        {
            // Matches a trailing " d:<digits>" at the end of the command; it is built once and
            // cached in mGmRegex.
            mGmRegex = new Regex(" d:(\\d+)$", RegexOptions.Singleline);
        }
        for (int i = 0; i < cmds.Length; i++)
        {
            string cmdOrg = cmds[i];
            int time = 0;
            Match match = mGmRegex.Match(cmdOrg);
            if (match.Success)
            {
                // For "gen_monster 806 130 d:30" this gives time 30 and sends "gen_monster 806
                // 130"; if parsing fails, time stays 0, so there is no wait, but the suffix is
                // still removed.
                int.TryParse(match.Groups[1].Value, out time);
                cmdOrg = cmdOrg.Substring(0, match.Index);
            }
            if (time > 0)
            {
                // Commands are sent one after another, so a delay also holds back every later
                // command in the batch; stopping this MonoBehaviour stops the rest.
                yield return new WaitForSeconds(time);
            }
            var msg = new C2S11001();
            msg.Cmd = cmdOrg;
            Managers.NetMgr.Inst.SendMsg(msg);
        }
    }

    [CommandHandler(Description = "使用GM命令")]
    void Gm(string cmd, string param1="", string param2="", string param3="", string param4="", string param5="")
    {
        var msg = new C2S11001();
        // Unused parameters stay empty but their spaces remain, e.g. cmd "add_item" and param1 "5"
        // give "add_item 5" followed by four spaces.
        msg.Cmd = cmd + " " + param1 + " " + param2 + " " + param3 + " " + param4 + " " + param5;
        Managers.NetMgr.Inst.SendMsg(msg);
    }

    [CommandHandler(Description = "强制使用测试ID登陆，不输入参数则清空")]
    void SetTestId(string id = null)
    {
        // With no argument the id is null, which clears the forced test login name.
        GlobalMono.GetInstance().TestUserName = id;
        Close();
    }

    [CommandHandler(Description = "强制更新房间玩家人数")]
    void UpdatePlayerCount()
    {
        Module.Room.RoomModule.Inst.RequestOnlineCount();
        Close();
    }

    [CommandHandler(Description = "打开某个窗口")]
    void OpenPanel(string panelName)
    {
        // Only success is logged; if the panel fails to open nothing is reported and the console
        // stays open.
        if(Core.Singleton<Core.Panel.PanelMgr>.Inst.OpenPanel(panelName, null))
        {
            Debug.Log("打开界面成功");
        }
    }

    [CommandHandler(Description = "得到设备ID")]
    void DeviceId()
    {
        Opencoding.LogHistory.LogHistory.Instance.LogMessage("DeviceId = " + DeviceIdMgr.GetDeviceId(), Opencoding.LogHistory.LogHistoryLogType.Log);
    }
}
