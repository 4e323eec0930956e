using Core;

namespace Module.VIP
{
    public partial class VIPModule
    {
        /// <summary>
        /// 刷新等级标签：战斗中在自己的炮台上显示新的会员徽章
        /// </summary>
        private void UpdateVipLev(int vipLevel)
        {
            if (!MonSingleton<global::Battle>.IsExist())
            {
                return;
            }
            GlobalClient client = Singleton<GlobalClient>.Inst;
            MonSingleton<global::Battle>.Inst.UpdateVipBadge(vipLevel, client.GetMirrorPos(client.posID), true);
        }
    }
}
