namespace Entity.Enumerators {
    /// <summary>
    /// Application view kinds. Principal is the default.
    /// </summary>
    public enum ViewTipo {

        Principal = 0,

        Mdfe = 1,

        Gourmet = 2,

        Transporte = 3
    }
}
