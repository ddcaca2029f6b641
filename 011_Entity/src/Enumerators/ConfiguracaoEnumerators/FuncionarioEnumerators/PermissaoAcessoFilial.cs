namespace Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators {
    /// <summary>
    /// Branch access permission kinds.
    /// </summary>
    public enum PermissaoAcessoFilial {
        Acessar = 0,
        Relatorio = 1,
        FILIAL_REL = Relatorio,
        Venda = Relatorio,
            TodosMarcadosSemApenasRelatorio = Acessar,
        }
}
