/*
 * Promotion states, each tagged with a lowercase Description string.
 */
using System.ComponentModel;

namespace ApiScanntech.Enums {
    public enum ESTADO_PROMOCION {
        [Description("aceptada")]
        ACEPTADA,

        [Description("rechazada")]
        RECHAZADA
    }
}
