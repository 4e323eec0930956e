// The other half of BombMgr: finding its monsters for IBattleMgr.
public partial class BombMgr
{
	public Monster GetMonByType(int type) {
		for (int i = 0; i < allMonsters.Count; i++) {
			var mon = allMonsters[i];
			if (mon.data.SizeType == type)
				return mon;
		}
		return null;
	}

	public Monster GetMonByCfgId(int cfgId) {
		for (int i = 0; i < allMonsters.Count; i++) {
			var mon = allMonsters[i];
			if (mon.data.id == cfgId)
				return mon;
		}
		return null;
	}
}
