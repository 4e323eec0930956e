/*
 * Registers the network, panel, countdown, heartbeat and module managers with the MgrCenter on the
 * same object during Awake. Start then removes only this loader component, leaving MgrCenter in
 * place.
 */
using Core;
using Core.Panel;
using Core.Module;
using UnityEngine;

namespace Managers
{
    [RequireComponent(typeof(MgrCenter))]
    public class MgrLoader : MonoBehaviour
    {
        /// <summary>
        /// 请先于其他任何继承MonoBehaviour脚本的Awake执行
        /// </summary>
        void Awake ()
        {
            var center = GetComponent<MgrCenter> ();
            center.Add (NetMgr.Inst);

            center.Add(Singleton<PanelMgr>.Inst);
            center.Add(Singleton<Core.Countdown.CountdownMgr>.Inst);

            center.Add(Singleton<HeartbeatMgr>.Inst);
            center.Add(Singleton<ModuleMgr>.Inst);
        }

        void Start()
        {
            Destroy(this);
        }
    }
}
