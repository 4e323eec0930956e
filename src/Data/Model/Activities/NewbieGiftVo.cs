/*
 * Mutable record of two float timers and a bought flag, which Reset returns to zero, zero and
 * false.
 */
using Data.Model.Base;


namespace Data.Model.Activities
{
    public class NewbieGiftVo
    {
        public float CountDownTime;
        public float OnGetCDTime;
        public bool IsBought;

        public NewbieGiftVo()
        {
        }

        public void Reset()
        {
            CountDownTime = 0;
            OnGetCDTime = 0;
            IsBought = false;
        }
    }
}
