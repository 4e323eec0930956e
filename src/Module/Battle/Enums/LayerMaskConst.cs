/*
 * Builds, once in the static constructor, a single bit mask that joins the layers named "FeiJi"
 * and "Chuan".
 */
using UnityEngine;

namespace Module.Battle.Enums {
    public static class LayerMaskConst {
        public static int FjAndChuan;
        static LayerMaskConst() {
            // Shift binds tighter than OR, so each layer index becomes one bit before the two are
            // merged.
            FjAndChuan = 1 << LayerMask.NameToLayer("FeiJi") | 1 << LayerMask.NameToLayer("Chuan");
        }
    }
}
