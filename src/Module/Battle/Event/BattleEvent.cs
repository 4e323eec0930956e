/*
 * Holds the string keys for battle events, each set to its member name with the prefix
 * "BattleEvent_".
 */
namespace Module.Battle.Event {
    /// <summary>
    /// These are const, so callers compile the string values into their own code rather than
    /// reading them here.
    /// </summary>
    public class BattleEvent {
        public const string SwitchWeapon = "BattleEvent_SwitchWeapon";
        public const string JumpToVipPanel = "BattleEvent_JumpToVipPanel";
        public const string ReEnterDjs = "BattleEvent_ReEnterDjs";
        public const string CloseSwitchWeaponPanel = "BattleEvent_CloseSwitchWeaponPanel";
        public const string DropDiamond = "BattleEvent_DropDiamond";
        public const string ReEnterDjsResp = "BattleEvent_ReEnterDjsResp";
    }
}
