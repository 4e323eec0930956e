/*
 * Binds the RoleInfoPanel component of the RoleInfo package to typed fields, so other code can
 * reach its controllers, buttons, text fields, text inputs and loaders by name instead of by child
 * index. CreateInstance builds the component through UIPackage. FairyGUI then calls
 * ConstructFromXML, which lets the base build the children from the package data and afterwards
 * copies selected children into the fields. The fields stay null until that call has returned, so
 * they should only be read on a fully constructed instance.
 */
namespace UIBase.RoleInfo
{
    using Core.Panel;
    using FairyGUI;
    using FairyGUI.Utils;
    public class UIBaseRoleInfoPanel : BasePanel
    {
        /// <summary>
        /// Address of this component inside its UI package, kept as a constant for lookups by
        /// address.
        /// </summary>
        public const string URL = "ui://den2pixmauutf";

        /// <summary>
        /// Controllers are taken in declaration order: m_cSubTab is controller 0 and m_cType is
        /// controller 1.
        /// </summary>
        public FairyGUI.Controller m_cSubTab;
        public FairyGUI.Controller m_cType;
        public FairyGUI.GComponent m_frameInfo;
        public FairyGUI.GButton m_btnSelectHead;
        public FairyGUI.GButton m_btnBindPhone;
        public FairyGUI.GButton m_btnModifyNick;
        public FairyGUI.GButton m_btnModifyPassword;
        public FairyGUI.GTextField m_t1;
        public FairyGUI.GTextField m_txtRank;
        public FairyGUI.GProgressBar m_proExp;
        public FairyGUI.GTextField m_txtUserName;
        public FairyGUI.GTextField m_txtVip;
        public FairyGUI.GTextField m_txtProgress;
        public FairyGUI.GLoader m_imgHead;
        public FairyGUI.GLoader m_imgRank;
        public FairyGUI.GTextField m_t21;
        public FairyGUI.GTextField m_txtLoginAddr;
        public FairyGUI.GComponent m_btnHelp;
        public FairyGUI.GButton m_btnPassWord;
        public FairyGUI.GTextField m_t1_2;
        public FairyGUI.GTextField m_txtUserId;
        public FairyGUI.GTextField m_txtSign;
        public FairyGUI.GButton m_btnEditorSign;
        public FairyGUI.GTextField m_txtSign_2;
        public FairyGUI.GTextField m_txtUserName_2;
        public FairyGUI.GTextField m_txtUserName_3;
        public FairyGUI.GTextInput m_txtPhone;
        public FairyGUI.GTextInput m_txtPwd;
        public FairyGUI.GComponent m_btnChangeAccount;
        public FairyGUI.GTextField m_txtUserName_4;
        public FairyGUI.GTextField m_txtUserName_5;
        public FairyGUI.GTextInput m_txtIdentity;
        public FairyGUI.GTextInput m_txtName;
        public FairyGUI.GComponent m_btnConfirm;
        public FairyGUI.GComponent m_btnToday;
        public FairyGUI.GComponent m_btnHistory;
        /// <summary>
        /// Parameterless constructor, which the FairyGUI object factory needs when it instantiates
        /// an extension type for a package item.
        /// </summary>
        public UIBaseRoleInfoPanel() : base()
        {
        }

        public static UIBaseRoleInfoPanel CreateInstance()
        {
            // The cast succeeds only when the RoleInfoPanel item has been registered with this
            // class through UIObjectFactory.SetPackageItemExtension before this call; otherwise
            // CreateObject yields an object of another type and the cast throws.
            return (UIBaseRoleInfoPanel)UIPackage.CreateObject("RoleInfo", "RoleInfoPanel");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            // Must run first, because the base call creates the children, controllers and
            // transitions from the XML that the GetChildAt and GetControllerAt lookups below read.
            base.ConstructFromXML(xml);

            this.m_cSubTab = this.GetControllerAt(0);
            this.m_cType = this.GetControllerAt(1);
            // Child indices follow the component's display order in the package. Gaps such as 0, 2
            // to 5, 12 and 25 are children that get no field. If children are reordered in the
            // package these indices shift, and a stale index either binds the wrong child or
            // throws InvalidCastException when the types differ.
            this.m_frameInfo = (FairyGUI.GComponent)this.GetChildAt(1);
            this.m_btnSelectHead = (FairyGUI.GButton)this.GetChildAt(6);
            this.m_btnBindPhone = (FairyGUI.GButton)this.GetChildAt(7);
            this.m_btnModifyNick = (FairyGUI.GButton)this.GetChildAt(8);
            this.m_btnModifyPassword = (FairyGUI.GButton)this.GetChildAt(9);
            this.m_t1 = (FairyGUI.GTextField)this.GetChildAt(10);
            this.m_txtRank = (FairyGUI.GTextField)this.GetChildAt(11);
            this.m_proExp = (FairyGUI.GProgressBar)this.GetChildAt(13);
            this.m_txtUserName = (FairyGUI.GTextField)this.GetChildAt(14);
            this.m_txtVip = (FairyGUI.GTextField)this.GetChildAt(15);
            this.m_txtProgress = (FairyGUI.GTextField)this.GetChildAt(16);
            this.m_imgHead = (FairyGUI.GLoader)this.GetChildAt(17);
            this.m_imgRank = (FairyGUI.GLoader)this.GetChildAt(18);
            this.m_t21 = (FairyGUI.GTextField)this.GetChildAt(19);
            this.m_txtLoginAddr = (FairyGUI.GTextField)this.GetChildAt(20);
            // m_btnHelp, m_btnChangeAccount, m_btnConfirm, m_btnToday and m_btnHistory are typed
            // only as GComponent, not GButton, so button members need a further cast.
            this.m_btnHelp = (FairyGUI.GComponent)this.GetChildAt(21);
            this.m_btnPassWord = (FairyGUI.GButton)this.GetChildAt(22);
            this.m_t1_2 = (FairyGUI.GTextField)this.GetChildAt(23);
            this.m_txtUserId = (FairyGUI.GTextField)this.GetChildAt(24);
            this.m_txtSign = (FairyGUI.GTextField)this.GetChildAt(26);
            this.m_btnEditorSign = (FairyGUI.GButton)this.GetChildAt(27);
            this.m_txtSign_2 = (FairyGUI.GTextField)this.GetChildAt(28);
            this.m_txtUserName_2 = (FairyGUI.GTextField)this.GetChildAt(33);
            this.m_txtUserName_3 = (FairyGUI.GTextField)this.GetChildAt(34);
            // m_txtPhone, m_txtPwd, m_txtIdentity and m_txtName are GTextInput children, so the
            // user can edit their text, unlike the GTextField children around them.
            this.m_txtPhone = (FairyGUI.GTextInput)this.GetChildAt(36);
            this.m_txtPwd = (FairyGUI.GTextInput)this.GetChildAt(38);
            this.m_btnChangeAccount = (FairyGUI.GComponent)this.GetChildAt(39);
            this.m_txtUserName_4 = (FairyGUI.GTextField)this.GetChildAt(42);
            this.m_txtUserName_5 = (FairyGUI.GTextField)this.GetChildAt(43);
            this.m_txtIdentity = (FairyGUI.GTextInput)this.GetChildAt(45);
            this.m_txtName = (FairyGUI.GTextInput)this.GetChildAt(47);
            this.m_btnConfirm = (FairyGUI.GComponent)this.GetChildAt(48);
            this.m_btnToday = (FairyGUI.GComponent)this.GetChildAt(51);
            this.m_btnHistory = (FairyGUI.GComponent)this.GetChildAt(52);
        }
    }
}
