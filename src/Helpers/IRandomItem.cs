namespace Helpers
{
    /// <summary>
    /// 可按权重随机抽取的条目(RandomHelper)
    /// </summary>
    public interface IRandomItem
    {
        int GetWeight();
    }
}
