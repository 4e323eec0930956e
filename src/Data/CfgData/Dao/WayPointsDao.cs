/*
 * Builds cached per-path waypoint data from the raw point arrays that DataMgr supplies, then works
 * out where a mover ends up after covering speed times time along a path. GetPoints turns each
 * point into a WayPointInfo that holds the distance and unit direction to the next point.
 * GetWpByTime and GetPosByTime both read through GetPoints, so the first successful query for a
 * path fills the cache.
 */
using Core;
using Data.CfgData.CfgFile;
using System.Collections.Generic;
using UnityEngine;

namespace Data.CfgData.Dao
{
    public class WayPointsDao : Singleton<WayPointsDao>
    {
        /// <summary>
        /// Keyed by path id and created on first use; a null result from DataMgr is never stored,
        /// so a missing path is looked up again on every call.
        /// </summary>
        private Dictionary<int, WayPointInfo[]> mMap;

        public WayPointInfo[] GetPoints(int pathId)
        {
            if (mMap == null)
            {
                mMap = new Dictionary<int, WayPointInfo[]>();
            }
            if (mMap != null && mMap.ContainsKey(pathId))
            {
                return mMap[pathId];
            }
            var points = DataMgr.Inst.GetWayPoints(pathId);
            if (points == null)
            {
                return null;
            }
            var res = new WayPointInfo[points.Length];
            var total = points.Length;
            for (var i = 0; i < total; i++)
            {
                var info = new WayPointInfo();
                info.Point = points[i];
                var nextIndex = i + 1;
                if (nextIndex < total)
                {
                    var next = points[nextIndex];
                    info.NextDest = Vector3.Distance(info.Point, next);
                    var dir = next - info.Point;
                    info.Normalized = dir.normalized;
                }
                else
                {
                    // The last point has no successor, so it gets a zero segment length and zero
                    // direction, which lets the walks below end on it.
                    info.NextDest = 0f;
                    info.Normalized = Vector3.zero;
                }
                res[i] = info;
            }

            mMap[pathId] = res;
            return res;
        }

        /// <summary>
        /// Returns the index whose outgoing segment contains the travelled distance, e.g. segments
        /// 3 and 4 from index 0 with dist 4: 4-3=1, then 1-4=-3, so index 1 is returned.
        /// </summary>
        public int GetWpByTime(int pathId, int curWayPoint, float speed, float time)
        {
            var points = GetPoints(pathId);
            if (points == null)
            {
                return curWayPoint;
            }
            if (curWayPoint < 0)
            {
                return curWayPoint;
            }
            if (curWayPoint >= points.Length)
            {
                return curWayPoint;
            }
            var dist = time * speed;
            var index = curWayPoint;
            while (index < points.Length)
            {
                var curPoint = points[index];
                dist -= curPoint.NextDest;
                if (dist < 0)
                {
                    return index;
                }
                index++;
            }

            // Reached when the distance covers the whole path, since the final zero-length segment
            // never drives dist below zero.
            return points.Length - 1;
        }

        public bool GetPosByTime(int pathId, int startWayPoint, float speed, float time, out int endWayPoint, out Vector3 pos)
        {
            var points = GetPoints(pathId);
            if (points == null)
            {
                endWayPoint = startWayPoint;
                pos = Vector3.zero;
                return false;
            }
            if (startWayPoint < 0 || startWayPoint >= points.Length)
            {
                endWayPoint = startWayPoint;
                pos = Vector3.zero;
                return false;
            }
            var finished = false;
            var total = time * speed;
            var dist = 0f;
            endWayPoint = startWayPoint;
            var curPoint = new WayPointInfo();
            var index = startWayPoint;
            while (index < points.Length)
            {
                endWayPoint = index;
                curPoint = points[index];
                dist += curPoint.NextDest;
                // With segments 3 and 4 and total 5: dist 3, then 7 > 5, over is 2, so dist
                // becomes 2 units into segment 1.
                if (dist > total)
                {
                    var over = dist - total;
                    dist = curPoint.NextDest - over;
                    finished = true;
                    break;
                }
                index++;
            }

            if (finished)
            {
                pos = curPoint.Point + (curPoint.Normalized * dist);
                return true;
            }
            // The whole path was covered, so the mover rests on the last point.
            pos = curPoint.Point;
            return true;
        }
    }
}
