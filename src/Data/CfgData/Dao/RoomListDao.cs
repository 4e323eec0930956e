/*
 * Serves the "data_roomlist" table. It can look up the room whose key is GameMgr.curRoom or pick a
 * room uniformly at random.
 */
using UnityEngine;
using Data.CfgData.CfgFile;

namespace Data.CfgData.Dao
{
    public class RoomListDao : BaseDao<RoomListDao, int, DesiRoomListData, RoomListData>
    {
        public override string GetName()
        {
            return "data_roomlist";
        }

        public RoomListData GetCurRoom()
        {
            // Uses GameMgr.curRoom as the key of the current room row.
            return GetCfg(GameMgr.curRoom);
        }

        public RoomListData GetRandomRoom()
        {
            RoomListData[] cfgs = GetCfgs();
            // Requires at least one row. With none, Random.Range(0, 0) returns 0 and the index is
            // out of range.
            RoomListData cfg = cfgs[Random.Range(0, cfgs.Length)];
            return cfg;
        }
    }

}
