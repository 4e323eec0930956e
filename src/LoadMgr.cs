/*
 * Loading-scene driver that pauses the network manager for as long as it exists. If GameMgr names
 * a target scene, it unloads asset bundles and loads that scene asynchronously. Otherwise Update
 * waits until resources are ready, then starts the SDK or initialises directly. Initialising
 * preloads base UI prefabs and opens the Menu scene.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Core;
using System.Collections.Generic;

public class LoadMgr : MonoBehaviour
{
    AsyncOperation async;

    void Awake()
    {
        // OnDestroy undoes this, so the pause covers exactly the lifetime of the loading scene.
        Managers.NetMgr.Inst.Pause = true;
    }
    void Start()
    {
        if (GameMgr.loadSceneName != null)
            StartCoroutine(LoadScene());
    }
    void QwSDKCallBack(int resultCode, string resultDesc)
    {
        Debug.Log("QwSDKCallBack, resultCode:[" + resultCode + "],resultDesc:[" + resultDesc + "]");
        // Only result code 0 continues; any other code leaves the loader waiting.
        if (resultCode == 0)
            InitGame();
    }
    void NotifyInitFinishResult(U3DTypeEvent evt)
    {
        Debug.Log("Init typeSDK success.");
        InitGame();
    }
    void InitGame()
    {
        StartCoroutine(LoadObject());
    }
    IEnumerator SyncRes()
    {
        StartCoroutine(ResMgr.GetInstance().SyncRes());
        yield return 0;
    }
    IEnumerator LoadObject()
    {
        if (ResMgr.GetInstance().loadFromAssetBundle)
        {
            string[] paths = ResMgr.GetInstance().GetAllPaths("Prefabs/UI/base");
            // Loads one prefab per frame, so five base paths take five frames before Menu loads.
            for (var i = 0; i < paths.Length; ++i)
            {
                var path = paths[i];
                ResMgr.GetInstance().LoadBase(path);
                yield return 0;
            }
        }
        GameMgr.hasPreLoad = true;
        ResMgr.GetInstance().resSyncCountTotal = 0;
        // Loading Menu destroys this object, which triggers OnDestroy and unpauses the network.
        Application.LoadLevel("Menu");
        yield return 0;
    }
    IEnumerator LoadScene()
    {
        ResMgr.GetInstance().DestroyLoadAssetBundles(true);
        this.async = Application.LoadLevelAsync(GameMgr.loadSceneName);
        // Clearing the name means a later LoadMgr goes through the preload path instead of
        // repeating this load.
        GameMgr.loadSceneName = null;
        yield return this.async;
    }
    void Update()
    {
        if (GameMgr.hasPreLoad)
            return;
        // Without asset bundles this passes on the first frame; otherwise it waits for hasSyncRes
        // to reach 1.
        if (!ResMgr.GetInstance().loadFromAssetBundle || GameMgr.hasSyncRes == 1)
        {
            GameMgr.hasSyncRes = 1;
            // Set before starting init, so later frames return early and init is never started
            // twice.
            GameMgr.hasPreLoad = true;
            if (MonSingleton<TypeSDKModule>.Inst.UseSDK)
            {
                // With the SDK, InitGame waits for its init-finished event.
                U3DTypeSDK.Instance.AddEventDelegate(TypeEventType.EVENT_INIT_FINISH, this.NotifyInitFinishResult);
                U3DTypeSDK.Instance.InitSDK();
            }
            else
            {
                this.InitGame();
            }
        }
    }
    void OnDestroy()
    {
        Managers.NetMgr.Inst.Pause = false;
    }

    void OnGUI()
    {
        
    }
}
