/*
 * Maps Common package resource URLs to their typed wrapper classes in FairyGUI's UIObjectFactory.
 * After BindAll runs, creating any of these resources yields an instance of the mapped class. This
 * applies whether the resource is created directly or as a child built inside another component.
 * Without the mapping, the wrapper casts in CreateInstance and in parents' ConstructFromXML would
 * throw.
 */
using FairyGUI;

namespace UIBase.Common
{
    public class CommonBinder
    {
        public CommonBinder()
        {
        }

        /// <summary>
        /// Must run before any listed resource is created, because objects built earlier keep their
        /// plain FairyGUI types. Each call sets one key, so calling BindAll again only rewrites the
        /// same mappings.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilk6qd53q", typeof(UIBaseBoxGoods));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilk94t666f", typeof(UIBaseBtnExit2));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkakrl66p", typeof(UIBaseTips));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkd63n2u", typeof(UIBaseTextCom));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkdf3e31", typeof(UIBaseRedDot));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkgyvp4z", typeof(UIBaseBtnTab));
            // UIBaseBoxResource1 derives from GLabel rather than GComponent. The mapped type must
            // extend the kind of object the package item describes.
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkhl0nr", typeof(UIBaseBoxResource1));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkhln251", typeof(UIBaseImageBtn));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkhv5u2c", typeof(UIBasePopupTips));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkj4yy2b", typeof(UIBaseTextTips));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkjmqv65z", typeof(UIBaseImageBtn2));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkjqzq663", typeof(UIBaseImageBtn3));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkjs854j", typeof(UIBaseSliderNum));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkjs854n", typeof(UIBaseSliderNumCommon));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkk8ge4w", typeof(UIBaseNumericUpDown));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilklgic4b", typeof(UIBaseMsgBoxPanel));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkmkwy32", typeof(UIBaseInfoFrame));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilknhxu68o", typeof(UIBaseHornInfo));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkorsb2z", typeof(UIBaseUserInfoTopBar));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkqjot66z", typeof(UIBaseMarqueeText));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkr39g66m", typeof(UIBaseGuide));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkr39g66o", typeof(UIBaseIpTips));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkuglb674", typeof(UIBaseComboBoxPopup));
            // Entries are sorted by URL. Order has no effect, since each registration is an
            // independent key in the factory.
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkze43668", typeof(UIBaseBtnOnlineReward));
        }
    }
}
