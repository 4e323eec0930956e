/*
 * Plain holder for one public integer, ShootCount, which starts at zero.
 */
namespace Data.Model.Battle
{
    public class BattlerVo
    {
        public int ShootCount;
    }
}
