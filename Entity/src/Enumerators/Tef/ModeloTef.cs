namespace Entity.Enumerators.Tef {
    /// <summary>
    /// None is 0 with an empty label. Paygo and PayGoApi are distinct integrations with separate
    /// labels.
    /// </summary>
    public enum ModeloTef {
        [System.ComponentModel.Description("")]
        None,
        [System.ComponentModel.Description("GetCard")]
        GetCard,
        [System.ComponentModel.Description("Cappta")]
        Cappta,
        [System.ComponentModel.Description("PayGo")]
        Paygo,
        [System.ComponentModel.Description("Multiplus")]
        Multiplus,
        [System.ComponentModel.Description("PayGo Api")]
        PayGoApi,
        // Other spelling of PayGoApi.
        [System.ComponentModel.Description("PayGo Api")]
        ApiPayGo = PayGoApi,
        [System.ComponentModel.Description("PayGo Api")]
        PAY_E_GO_API = PayGoApi,
        // Its TEF runs through the PayGo Web library (PGWebLib).
        [System.ComponentModel.Description("PayGo")]
        BRASIL_PROMOVENDAS = Paygo,
        // TecBan's TecFácil 4.2, which the sale window's TEF waits on apart from the others.
        [System.ComponentModel.Description("TecBan TecFácil")]
        TECBAN_TECFACILv4_2 = 6
    }
}
