/*
 * Maps hero ids and VIP levels to FairyGUI resource URLs for icons and name images.
 */
using FairyGUI;
using System.Runtime.CompilerServices;

namespace Helpers
{
    public class HeroHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HeroHelper()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHeroIcon(int id)
        {
            string str;
            // Only ids 1 to 7 have an icon URL. Any other id, including 0 or a negative, yields an
            // empty string, so callers must test for it before loading.
            switch (id)
            {
                case 1:
                    {
                        str = "ui://3vho0ilkck3840";
                        break;
                    }
                case 2:
                    {
                        str = "ui://3vho0ilkck383z";
                        break;
                    }
                case 3:
                    {
                        str = "ui://3vho0ilkck383y";
                        break;
                    }
                case 4:
                    {
                        str = "ui://3vho0ilkck383x";
                        break;
                    }
                case 5:
                    {
                        str = "ui://3vho0ilkck383w";
                        break;
                    }
                case 6:
                    {
                        str = "ui://3vho0ilkck383v";
                        break;
                    }
                case 7:
                    {
                        str = "ui://3vho0ilkck383u";
                        break;
                    }
                default:
                    {
                        str = string.Empty;
                        break;
                    }
            }
            return str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHeroName(int vipLv)
        {
            // Builds the item name by appending the level to a fixed prefix in the Battle package,
            // so vipLv 3 looks up img_pt_nameV3. The result is an image URL, not display text.
            return UIPackage.GetItemURL("Battle", "img_pt_nameV" + vipLv);
        }
    }
}
