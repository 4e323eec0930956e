/*
 * Serializable event record with a float lifemin and lifemax pair, monster and event type ints and
 * three string parameters; DesiLifeEventData wraps it.
 */
using System;

[Serializable]
public class LifeEventData
{
    public int id;
    public string prefab;
    public float lifemin;
    public float lifemax;
    public int monster;
    public int eventtype;
    public string parameter1;
    public string parameter2;
    public string parameter3;
}

public class DesiLifeEventData : Data.CfgData.CfgFile.BaseCfg<LifeEventData>
{
}
