/// <summary>
/// Plain mutable data holder of six public fields, with no validation or behavior.
/// </summary>
public class DjsRankItemInfo
{
	public int Uin;

	public string Name;

	public short FaceId;

	public int Score;

	public short Rank;

	public short Vip;
}
