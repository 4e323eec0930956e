// The scene table: which objects and MonoBehaviours each scene holds (what Unity's scene files would hold).
using System;
using System.Collections.Generic;
using Core;
using Managers;
using Module.Activities;
using Module.Battle;
using Module.Broadcast;
using Module.Buy;
using Module.Common;
using Module.DailyTask;
using Module.GemMall;
using Module.Guide;
using Module.Hint;
using Module.Item;
using Module.Login;
using Module.Mail;
using Module.Notice;
using Module.Onlinerewards;
using Module.Ranking;
using Module.RoleInfo;
using Module.Room;
using Module.Set;
using Module.VIP;
using Module.Warhead;
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        private static readonly Type[] MenuModules =
        {
            typeof(LoginModule), typeof(RoomModule), typeof(UserModule), typeof(VIPModule), typeof(ItemModule),
            typeof(CommonModule), typeof(GuideModule), typeof(BuyModule), typeof(MailModule), typeof(SetModule),
            typeof(HintModule), typeof(NoticeModule), typeof(GemMallModule), typeof(WarheadModule),
            typeof(ActivitiesModule), typeof(DailyTaskModule), typeof(OnlinerewardsModule), typeof(BroadcastModule),
            typeof(RankingModule)
        };

        /// <summary>EngineHost.SceneBuilder: builds the named scene's objects.</summary>
        public static void Build(string scene)
        {
            switch (scene)
            {
                case "Logo":
                    Add("Logo", typeof(Logo));
                    break;
                case "Open":
                    // the holder of AudioMgr's tracks (AudioMgr finds it by name and keeps it)
                    if (GameObject.Find("Audios") == null)
                    {
                        new GameObject("Audios");
                    }
                    Add("OpenMgr", typeof(OpenMgr));
                    break;
                case "Load":
                    Add("LoadMgr", typeof(LoadMgr));
                    break;
                case "Menu":
                    // the managers first: MgrLoader's Awake must run before any other script's
                    Add("Managers", typeof(MgrCenter), typeof(MgrLoader));
                    Add("GlobalMono", typeof(GlobalMono));
                    AddCamera("Main Camera", "MainCamera");
                    AddUiRoot();
                    Add("Menu", typeof(Menu));
                    foreach (Type module in MenuModules)
                    {
                        Add(module.Name, module);
                    }
                    break;
                case "Battle":
                    // the three cameras look straight down on the sea from the same place (the aim, the bullets and the
                    // monsters meet on one screen)
                    foreach (GameObject cam in new[] { AddCamera("Main Camera", "MainCamera"), AddCamera("heroCamera", "heroCamera"), AddCamera("feijiCamera", "feijiCamera"), AddCamera("perspCamera", "perspCamera") })
                    {
                        cam.transform.position = new Vector3(0f, 30f, 5f);
                        cam.transform.eulerAngles = new Vector3(90f, 0f, 0f);
                    }
                    AddCamera("TopCamera", null).AddComponent<TopCamera>();
                    AddUiRoot();
                    // the holders, the four seats and the plane the aim is raycast on
                    foreach (string holder in new[] { "Monsters", "SkillsMine", "SkillsOthers", "ParticleSystems" })
                    {
                        new GameObject(holder);
                    }
                    var seats = new GameObject("HeroPos");
                    float[] seatX = { -8f, 8f, 8f, -8f };
                    for (int i = 0; i < 4; i++)
                    {
                        var seat = new GameObject((i + 1).ToString());
                        seat.transform.parent = seats.transform;
                        seat.transform.position = new Vector3(seatX[i], 0f, i < 2 ? -10f : 20f);
                    }
                    var plane = new GameObject("RaycastPlane");
                    plane.layer = LayerMask.NameToLayer("Raycast");
                    plane.AddComponent<BoxCollider>().size = new Vector3(200f, 0.1f, 200f);
                    Add("ParticleSystemMgr", typeof(ParticleSystemMgr));
                    SkillPool pool = Add("SkillPool", typeof(SkillPool)).GetComponent<SkillPool>();
                    pool.pool = new List<Skill>();          // the scene's serialized (empty) lists
                    pool.skillsMine = new List<Skill>();
                    pool.skillsOthers = new List<Skill>();
                    DiamondPool golds = Add("DiamondPool", typeof(DiamondPool)).GetComponent<DiamondPool>();
                    golds.GoldPool = new List<GoldFly>();
                    golds.GemPool = new List<GoldFly>();
                    // the holder of the bosses' missiles (the scene's serialized Battle.bossMissile)
                    Add("Battle", typeof(Battle)).GetComponent<Battle>().bossMissile = new GameObject("BossMissile").transform;
                    Add("BattleModule", typeof(BattleModule));
                    // the hero changes of the room's players (S2C10201, its handler turns the cannons in the Battle)
                    Add("UserModule", typeof(UserModule));
                    // the HUD's gem-mall button (BtnExchangeMallView) acts only while the module exists
                    Add("GemMallModule", typeof(GemMallModule));
                    break;
                default:
                    Debug.LogError("Host: no scene named " + scene);
                    break;
            }
        }

        /// <summary>A scene object with the components, unless one kept from an earlier scene already holds the first.</summary>
        private static GameObject Add(string name, params Type[] components)
        {
            if (UnityEngine.Object.FindObjectOfType(components[0]) != null)
            {
                return null;
            }
            var go = new GameObject(name);
            foreach (Type t in components)
            {
                go.AddComponent(t);
            }
            return go;
        }

        private static GameObject AddCamera(string name, string tag)
        {
            var go = new GameObject(name);
            if (tag != null)
            {
                go.tag = tag;
            }
            go.AddComponent<Camera>();
            return go;
        }

        /// <summary>NGUI's root with its UI camera (layer NGUI); UIMgr puts the windows under it.</summary>
        private static void AddUiRoot()
        {
            int layer = LayerMask.NameToLayer("NGUI");
            var root = new GameObject("UIRoot");
            root.layer = layer;
            root.AddComponent<UIRoot>();
            var cam = new GameObject("Camera");
            cam.layer = layer;
            cam.transform.parent = root.transform;
            cam.AddComponent<Camera>().orthographic = true;
            cam.AddComponent<UICamera>();
        }
    }
}
