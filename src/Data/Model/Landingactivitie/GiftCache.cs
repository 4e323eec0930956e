/*
 * Holds a shared list of integer gift entries that Reset empties.
 */
using System.Collections.Generic;
using Core;
using Data.CfgData.Dao;
using Data.Model.Landingactivitie;

namespace Data.Model.Landingactivitie
{
    public class GiftCache : Singleton<GiftCache> , ICache
    {
       
        public List<int> GiftsCacheList = new List<int>();
        public void Reset()
        {
            GiftsCacheList.Clear();
        }
    }
}
