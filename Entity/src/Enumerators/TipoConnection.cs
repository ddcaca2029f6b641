/*
 * Connection kinds: local (0, the default) or bridge (1).
 */
using System.ComponentModel;

namespace Entity.Enumerators {
    public enum TipoConnection {
        [Description("Local")]
        LOCAL = 0,
        [Description("Bridge")]
        BRIDGE = 1
    }
}
