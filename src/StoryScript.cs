/*
 * Defines serializable StoryData rows mixing name strings and integers, tabled through the empty
 * BaseCfg subclass DesiStoryData.
 */
using Data.CfgData.CfgFile;
using System;

[Serializable]
public class StoryData
{
    public int id;

    public string prefab;

    public string sprite;

    public int side;

    public int parameter;

    public string content;
}

public class DesiStoryData : BaseCfg<StoryData> {}
