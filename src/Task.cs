/*
 * Defines serializable TaskData rows for a BaseCfg table; most fields are scalars.
 */
using Data.CfgData.CfgFile;
using System;

[Serializable]
public class TaskData
{
    public int id;

    public int type;

    public int time;

    public int restype;

    public int rescount;

    public int hero;

    public int pet;

    /// <summary>
    /// target, award and ui are arrays that stay null until they are filled.
    /// </summary>
    public int[] target;

    public string[] award;

    public string[] ui;

    public string progresstarget;

    public string name;

    public int difficulty;

    public string guidehead;

    public string guidecontent;
}

public class DesiTaskData : BaseCfg<TaskData> {}
