/*
 * Defines a serializable row of integers only, tabled by DesiStoryContentData.
 */
using Data.CfgData.CfgFile;
using System;

[Serializable]
public class StoryContentData
{
    public int id;

    public int time;

    public int eventid;

    public int monster;

    public int path;
}

public class DesiStoryContentData : BaseCfg<StoryContentData> {}
