/*
 * Registers each Room package item address with the class that wraps it, so FairyGUI instantiates
 * those classes instead of plain components when the items are created. BindAll has to run before
 * any of these items is built, whether through CreateInstance or UIPackage.CreateObject, because
 * the factory picks the type at creation time. The CreateInstance casts in the Room classes depend
 * on this registration.
 */
namespace UIBase.Room
{
    using FairyGUI;
    public class RoomBinder
    {

        public RoomBinder() : base()
        {
        }

        public static void BindAll()
        {
            // Each address matches the URL constant of its class, for example
            // UIBaseBtnClassics.URL for UIBaseBtnClassics.
            UIObjectFactory.SetPackageItemExtension("ui://6oh2bnb5auee6c", typeof(UIBaseCutSceneAnimation));
            UIObjectFactory.SetPackageItemExtension("ui://6oh2bnb5fbky7n", typeof(UIBaseHornInputTextPanel));
            UIObjectFactory.SetPackageItemExtension("ui://6oh2bnb5ixvs2g", typeof(UIBaseBtnRoom1));
            UIObjectFactory.SetPackageItemExtension("ui://6oh2bnb5ixvs2h", typeof(UIBaseBtnRoom2));
            UIObjectFactory.SetPackageItemExtension("ui://6oh2bnb5ixvs2i", typeof(UIBaseBtnRoom3));
            UIObjectFactory.SetPackageItemExtension("ui://6oh2bnb5kgm47p", typeof(UIBaseFunctionMenu));
            UIObjectFactory.SetPackageItemExtension("ui://6oh2bnb5ma7x6n", typeof(UIBaseBtnNewbieGift));
            UIObjectFactory.SetPackageItemExtension("ui://6oh2bnb5odls7b", typeof(UIBaseSmallWarheadRanks));
            UIObjectFactory.SetPackageItemExtension("ui://6oh2bnb5p6432", typeof(UIBaseRoomListPanel));
            UIObjectFactory.SetPackageItemExtension("ui://6oh2bnb5p643u", typeof(UIBaseBtnQuickStart));
            UIObjectFactory.SetPackageItemExtension("ui://6oh2bnb5przy7m", typeof(UIBaseDantouRank));
            UIObjectFactory.SetPackageItemExtension("ui://6oh2bnb5rcay6a", typeof(UIBaseBtnClassics));
            UIObjectFactory.SetPackageItemExtension("ui://6oh2bnb5rcay6b", typeof(UIBaseBtnDjs));
            UIObjectFactory.SetPackageItemExtension("ui://6oh2bnb5szgv85", typeof(UIBaseWarheadTip));
        }
    }
}
