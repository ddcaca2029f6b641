namespace Entity.Enumerators {
    /// <summary>
    /// Application view kinds. Principal is the default.
    /// </summary>
    public enum ViewTipo {

        Principal = 0,

        Mdfe = 1,

        Gourmet = 2,

        Transporte = 3,

        // The staff windows' names: the list opened from the other staff screens is the main one.
        VIEW_MDFE = Mdfe, VIEW_GOURMET = Gourmet, VIEW_TRANSPORTE = Transporte,
        view = Principal, List = Principal, Cadastro = Principal, Novo = Principal, VIEW_MANUTENCAO = Principal,
        // The Gourmet and transport screens' names (Gourmet_View opens with Delivery, TransporteView with Visualizar; home of MibeVio is TransporteView).
        Delivery = Gourmet, Visualizar = Transporte, MibeVio = Transporte, NAVEGACAO = Principal
    }
}
