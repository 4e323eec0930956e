/*
 * Holds one serializable configuration row of public fields, exposing its integer id as the key
 * required by IExcel<int>.
 */
namespace Data.CfgData.Excel
{
    [System.Serializable]
    public class VipExcel : IExcel<int>
    {
        public int id;
        public float extrarank;
        public int needpay;
        public int hero;
        public string description;
        public int gift;
        public int djsbonus;
        public string awarditem;
        public string vipdescription;
        public int givingcost;

        /// <summary>
        /// Returns id unchanged, so two rows with the same id give the same key.
        /// </summary>
        public int GetKey()
        {
            return this.id;
        }
    }
}
