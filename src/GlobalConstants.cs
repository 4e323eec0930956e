/*
 * Holds game-wide tuning values as public static int and float fields. GlobalMono.Awake reads FPS
 * from here to set the target frame rate.
 */
using Core;
using UnityEngine;

public class GlobalConstants
{
    /// <summary>
    /// These are mutable statics, not const, so any code can reassign them at runtime, and every
    /// later reader sees the new value.
    /// </summary>
    public static int FPS = 30;
    public static int taskCountMax = 3;
    public static int heroTypeGap = 10;
    public static int taskAwardGap = 1000000;
    public static int taskTargetGap = 100;
    public static int insConIdGap = 10000;
    public static int eventIdGap = 10000;
    public static int storyIdGap = 100;
    public static int storyParamGap = 10000;
    public static int insTimeGap = 100;

    public static int skillCountMax = 50;
    public static int ShootCountMax = 20;
    public static int audioTrack = 32;

    public static int dataRecvMax = 200;
    public static float noShootTimeMax = 86400f;
    public static float afkTimeMax = 3f;
    public static int wpCountMax = 100;

    /// <summary>
    /// Both cooldowns are in seconds: 20 * 60 gives 1200.
    /// </summary>
    public static float sortListCD = 20F * 60F;
    public static float giftListCD = 20F * 60F;

    public static int ladderAwardGap = 1000000;
    public static float noInteractTimeMax = 30f;
    public static float waitForDataTimeMax = 10f;
    public static int newPayAwardDayMax = 7;
    public static int storyHeroID = 10000;
    public static int sdCardRemainNeed = 80;

    /// <summary>
    /// 10 * 60 gives 600 seconds.
    /// </summary>
    public static float payPopupCDMax = 10F * 60F;
    public GlobalConstants()
    {
    }
}
