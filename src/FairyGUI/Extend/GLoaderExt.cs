namespace FairyGUI.Extend
{
    /// <summary> 项目的GLoader扩展, PanelMgr用UIObjectFactory.SetLoaderExtension注册为所有装载器的类型 </summary>
    public class GLoaderExt : GLoader
    {
    }
}
