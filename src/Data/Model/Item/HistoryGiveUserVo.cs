/*
 * Keeps the last five user ids that items were given to, newest first, plus an id-to-name map, and
 * saves both to PlayerPrefs as one comma-joined string. RecodeUserName fills the map and
 * RecodeUserId reorders the slots through BackUserIdArr. Write reads both through GetUserInfo, so
 * a name should be recorded before the id insert that triggers a save.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Data.Model.Item
{
    public class HistoryGiveUserVo
    {
        //userId : userName
        private Dictionary<string, string> mId2NameMap = new Dictionary<string, string>();

        /// <summary>
        /// Slot 0 is the newest id, unused slots stay null, and every loop here assumes exactly
        /// five slots.
        /// </summary>
        public string[] UserIdArr = new string[5];

        public void RecodeUserName(string userId, string userName)
        {
            if(string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(userName))
                return;

            mId2NameMap[userId] = userName;
        }

        /// <summary>
        /// Example: [A,B,C,null,null] given C finds it at index 2 and yields [C,A,B,null,null]. An
        /// id already in slot 0 changes nothing. Only a new id reaches Write; it shifts all slots
        /// up one and drops slot 4.
        /// </summary>
        public void RecodeUserId(string userId)
        {
            if (string.IsNullOrEmpty(userId))
                return;

            string[] tempArr = UserIdArr;
            int index = 4;
            while (index >= 0)
            {
                string tempId = tempArr[index];

                if (tempId == userId)
                {
                    if (index <= 0)
                        return;

                    BackUserIdArr(1, index);
                    tempArr[0] = userId;
                    return;
                }

                --index;
            }

            BackUserIdArr(1, 4);
            tempArr[0] = userId;
            Write();
        }

        /// <summary>
        /// Walks from endIndex down so each value is moved before it is overwritten. The slot below
        /// startIndex keeps its old value for the caller to replace.
        /// </summary>
        private void BackUserIdArr(int startIndex, int endIndex)
        {
            if (startIndex < 1)
            {
                UserIdArr[0] = null;
                startIndex = 1;
            }

            int index = endIndex;
            while (index >= startIndex)
            {
                UserIdArr[index] = UserIdArr[index - 1];

                --index;
            }
        }

        public string GetUserNameById(string userId)
        {
            string userName;
            // An unknown id leaves userName null.
            mId2NameMap.TryGetValue(userId, out userName);

            return userName;
        }

        /// <summary>
        /// Example: slots A (named n) and B (no name) give "A,n,B". Slot 0 is always appended, and
        /// later empty slots are skipped.
        /// </summary>
        private void Write()
        {
            StringBuilder sb = new StringBuilder(5);
            sb.Append(GetUserInfo(0));

            int index = 1;
            for (; index < 5; ++index)
            {
                string userInfo = GetUserInfo(index);
                if(string.IsNullOrEmpty(userInfo))
                    continue;

                sb.Append(",").Append(userInfo);
            }

            PlayerPrefs.SetString("HistoryGiveUserVo", sb.ToString());
        }

        private string GetUserInfo(int index)
        {
            string userId = UserIdArr[index];
            if (string.IsNullOrEmpty(userId))
                return string.Empty;

            string userName = GetUserNameById(userId);
            if (string.IsNullOrEmpty(userName))
                return userId;

            return userId + "," + userName;
        }
    }

}
