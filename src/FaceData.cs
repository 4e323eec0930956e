/*
 * Serializable record with an id, icon, int condition and description; DesiFaceData wraps it.
 */
using System;

[Serializable]
public class FaceData
{
    public int id;
    public string icon;
    public int condition;
    public string description;
}

public class DesiFaceData : Data.CfgData.CfgFile.BaseCfg<FaceData>
{
}
