namespace Entity.Enumerators.EstoqueEnumerators.ClasseImpostoOperacaoEnumerators {
    /// <summary>
    /// Tax relief reasons. The values skip 2 and 13 to 15, so do not renumber them.
    /// </summary>
    public enum MotivoDesoneracao {
        Taxi = 1,
        UsoAgropecuaria = 3,
        FrotistaLocadora = 4,
        DiplomaticoConsular = 5,
        UtilitariosMotocicleta = 6,
        Suframa = 7,
        VendaOrgaoPublico = 8,
        Outros = 9,
        DeficienteCondutor = 10,
        DeficienteNaoCondutor = 11,
        OrgaoDesenvAgropecuario = 12,
        Rio = 16,
        // ImendesBLL sets it on an exempted rule that names no reason.
        Imendes = Outros
    }
}
