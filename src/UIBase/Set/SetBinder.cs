/*
 * Registers the Set package's two classes as FairyGUI extensions for their resource URLs, so
 * objects created from those resources become instances of these classes.
 */
using FairyGUI;
using System.Runtime.CompilerServices;

namespace UIBase.Set
{
    public class SetBinder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SetBinder()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BindAll()
        {
            // Each URL equals the URL constant of the class it registers. BindAll must run before
            // SetPanel is created, or the casts in CreateInstance fail.
            UIObjectFactory.SetPackageItemExtension("ui://3m08srjwfsae0", typeof(UIBaseSetPanel));
            UIObjectFactory.SetPackageItemExtension("ui://3m08srjwfsae1", typeof(UIBasebarSetMusic));
        }
    }
}
