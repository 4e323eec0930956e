/*
 * Registers each Hint panel type against its package URL, so UIPackage.CreateObject builds these
 * classes instead of plain components.
 */
using FairyGUI;

namespace UIBase.Hint
{
    /// <summary>
    /// Binder for Hint
    /// </summary>
    public class HintBinder
    {
        /// <summary>
        /// Must run before any Hint CreateInstance call, because that call's cast throws
        /// InvalidCastException otherwise.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UIBaseRewardresultsPanel.URL, typeof(UIBaseRewardresultsPanel));
            UIObjectFactory.SetPackageItemExtension(UIBasePaysuccessPanel.URL, typeof(UIBasePaysuccessPanel));
            UIObjectFactory.SetPackageItemExtension(UIBaseAwardpopPanel.URL, typeof(UIBaseAwardpopPanel));
            UIObjectFactory.SetPackageItemExtension(UIBaseGoldshortageTipsPanel.URL, typeof(UIBaseGoldshortageTipsPanel));
        }
    }
}
