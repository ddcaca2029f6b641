using System;
using System.ComponentModel;

namespace Entity.Enumerators {
    /// <summary>
    /// This is a flags enum, so members combine bitwise. ALL equals ZenvafenPedido | IFood.
    /// </summary>
    [Flags]
    public enum ModuloBridge {
        [Description("None")]
        None = 0,
        [Description("ZenvafenPedido")]
        ZenvafenPedido = 1,
        [Description("ZenvafenPedido")]
        CcmPedido = ZenvafenPedido,
        [Description("IFood")]
        IFood = 2,
        ALL = 3
    }
}
