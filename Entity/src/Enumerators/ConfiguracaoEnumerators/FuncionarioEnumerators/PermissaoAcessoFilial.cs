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
        Consultar = Relatorio, Relatorios = Relatorio,
        LANCAMENTO_FINANCEIRO = Acessar,
        // The entries report reads a branch; the log report accepts any branch the user may open.
        Ver = Relatorio, Qualquer_filial = Acessar,
        NENHUMA_CONTA = Relatorio,
        }
}
