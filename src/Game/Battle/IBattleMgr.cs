namespace Game.Battle
{
    /// <summary>
    /// 战斗模式管理(无尽/剧情/轰炸)的共同接口，Battle通过它找怪物
    /// </summary>
    public interface IBattleMgr
    {
        Monster GetMonByCfgId(int cfgId);

        Monster GetMonByType(int type);

        void RemoveMon(Monster mon);
    }
}
