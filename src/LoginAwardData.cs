/*
 * Serializable record pairing an id with an int award; DesiLoginAwardData wraps it.
 */
using System;

[Serializable]
public class LoginAwardData
{
    public int id;
    public int award;
}

public class DesiLoginAwardData : Data.CfgData.CfgFile.BaseCfg<LoginAwardData>
{
}
