namespace Core.Module
{
    /// <summary> 模块的加载方式 </summary>
    public enum ModuleLoadType
    {
        Sync = 0,
        // 同步加载, 没有单独的代码包
        SyncNoCode = 1,
    }
}
