/*
 * Picks the monster list for the current game mode and looks monsters up by id in it.
 */
namespace Helpers
{
    using Core;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public static class BattleHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Monster> GetMonsters()
        {
            switch (GameMgr.curMode)
            {
                case 1: return EndlessMgr.GetInstance().allMonsters;
                case 2: return StoryMgr.GetInstance().allMonsters;
                case 3: return BombMgr.GetInstance().allMonsters;
            }
            // Any mode other than 1, 2 or 3 gets a fresh empty list, so callers can loop without a
            // null check. Modes 1 to 3 return the manager's own list.
            return new List<Monster>(1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Monster GetMonster(int id, List<Monster> mons = null)
        {
            if (mons == null)
            {
                mons = GetMonsters();
            }
            for (int i = 0; i < mons.Count; i++)
            {
                // This is a linear scan: if ids repeat, the first match wins, and null means no
                // match.
                if (mons[i].id == id)
                {
                    return mons[i];
                }
            }
            return null;
        }
    }
}
