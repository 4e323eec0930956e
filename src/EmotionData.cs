/*
 * Serializable record of an id and three strings; DesiEmotionData binds BaseCfg to it.
 */
using System;

[Serializable]
public class EmotionData
{
    public int id;
    public string icon;
    public string audio;
    public string content;
}

public class DesiEmotionData : Data.CfgData.CfgFile.BaseCfg<EmotionData>
{
}
