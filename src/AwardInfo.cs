/// <summary>
/// Per-user award values, a nullable array of which LoadResult receives.
/// </summary>
public class AwardInfo
{
    public int user_id;
    public int medal;
    public int gold;
    public int rank_point;
}
