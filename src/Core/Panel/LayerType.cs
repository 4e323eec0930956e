namespace Core.Panel
{
    /// <summary> 面板层级, 0在最上面 </summary>
    public enum LayerType
    {
        Top = 0,
        Panel = 1,
        Bottom = 2,
        Count = 3,
    }
}
