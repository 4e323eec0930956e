/*
 * Stores the logged-in player's profile and account flags, along with length limits for signature,
 * horn and nickname text.
 */
using Core;

namespace Data.Model.User
{
    public class UserCache : Singleton<UserCache>, ICache
    {
        public const int SignMaxLen = 100;
        public const int HornMaxLen = 100;
        public const int NickNameMaxLen = 14;

        /// <summary>
        /// 玩家用户数据
        /// </summary>
        public UserInfoVo Self = new UserInfoVo();
        
        /// <summary>
        /// 是否绑定了手机
        /// </summary>
        public bool PhoneBinded;

        /// <summary>
        /// 是否有二级密码
        /// </summary>
        public bool HasSafePwd;

        /// <summary>
        /// 玩家个性签名临时缓存
        /// </summary>
        public string SignCache;

        /// <summary>
        /// 玩家小喇叭数量
        /// </summary>
        public int HornNum;

        /// <summary>
        /// 重置玩家数据信息
        /// </summary>
        public void Reset()
        {
            // Self gets a new instance rather than cleared fields, so anything still holding the
            // old Self keeps the old values; HornNum is not touched here.
            Self = new UserInfoVo();
            PhoneBinded = false;
            HasSafePwd = false;
            SignCache = null;
        }
        
    }
    
    /// <summary>
    /// Rank is checked against WarheadCache.OpenRank when WarheadCache.IsOpen decides whether that
    /// feature is open.
    /// </summary>
    public class UserInfoVo
    {
        public string Name;

        public int Face;

        public int Rank;
    }
}
