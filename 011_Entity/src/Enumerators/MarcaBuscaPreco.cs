using System.ComponentModel;

namespace Entity.Enumerators {
    /// <summary>
    /// Price checker terminal brands. The values start at 1.
    /// </summary>
    public enum MarcaBuscaPreco {
        [Description("GERTEC")]
        Gertec = 1,
        [Description("SWEDA")]
        Sweda = 2
    }
}
