/*
 * Names the request kinds that providers pass to addRequestParameters and that
 * ProviderFactory.makeFactory switches on.
 */
namespace ApiDroid
{
    /// <summary>
    /// Values are implicit and follow declaration order, from LIST_GARCONS = 0 to IncluirObsItem =
    /// 30, so inserting a member renumbers every later one, while appending leaves existing numbers
    /// unchanged.
    /// </summary>
    public enum RequestType
    {
        LIST_GARCONS,
        START_LOGIN,
        LISTA_MESAS,
        LISTA_COMANDAS_ASSOCIADAS,
        MOVIMENTO_ABERTO_BY_MESA_E_FILIAL, 
        MOVIMENTO_BY_IDE,       
        LIST_CLASSE,
        LIST_SUBCLASSE,
        LIST_GRUPO,
        LIST_FAMILIA,
        LIST_PRODUTO,
        GET_CLASS_MERCAD,
        LANCAR_PRIMEIRO_ITEM,
        LANCAR_DEMAIS_ITENS,
        GET_MOVIMENTO_PRODUTO,
        LIST_ADICIONAIS_BY_PRODUTO,
        VALID_INCLUIR_ADICIONAL,
        INCLUIR_ADICIONAL,
        CANCELAR_ITEM,
        GET_MESA_BY_NUMERO,
        REMOVER_ADICIONAL,
        IMPRIME_ITEM_APOS_SELECAO,
        IMPRIME_ITENS_APOS_SAIR_DA_MESA,
        SET_MESA_CONFERENCIA,
        CONNECT_COMANDA_MESA,
        DISCONNECT_COMANDA_MESA,
        ListCombinadosByProduto,
        IncluirCombinado,
        PrintMessagemCozinha,
        ListAreasImpressao,
        IncluirObsItem
    }
}
