/*
 * Declares plain field-only data classes for a ranked user entry and a timed sort record.
 */
using UnityEngine;

public class SortListRank
{
	public int user_id;
	public string user_name;
	public int user_face;
	public int user_rank;
	public int user_rank_point;
	public int user_vip_lv;
}

public class MySortInfo
{
	public int sort;
	public float awardTime;// 发放时间
	public float CD;// 冷却
}
