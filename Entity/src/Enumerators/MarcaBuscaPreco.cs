using System.ComponentModel;

namespace Entity.Enumerators {
    /// <summary>
    /// Price checker terminal brands. The values start at 1.
    /// </summary>
    public enum MarcaBuscaPreco {
        [Description("GERTEC")]
        Gertec = 1,
        [Description("SWEDA")]
        Sweda = 2,
        // CommonBLL's "-m" start argument: the first and the last brand.
        [Description("GERTEC")]
        Minimo = Gertec,
        [Description("SWEDA")]
        Maximo = Sweda
    }
}
