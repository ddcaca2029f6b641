/*
 * Stores Portuguese message texts about product compositions and their inputs and losses as const
 * strings, each a full sentence without placeholders. Several texts state composition rules: a
 * product cannot be its own input or loss, manufactured products are excluded as losses, and the
 * disaggregation percentage has a 100% limit. Because const values are compiled into callers,
 * edits need the callers rebuilt.
 */
namespace ConstantManager.Exceptions
{
    public class ProdutoComposicaoExceptionConstant
    {
        public const string CODIGO_PRODUTO_OBRIGATORIO = "O código do produto a fabricar é obrigatório";
        public const string COMPOSICAO_SEM_INSUMOS = "É necessário informar ao menos um insumo para a composição";
        public const string IMPOSSIVEL_APAGAR_COMPOSICAO_RELACIONADA_MOVIMENTO = "Não é possível apagar a composição pois o produto em questão está relacionado com um ou mais movimentos";
        public const string INSUMO_OBRIGATORIO = "O insumo é obrigatório";
        public const string INSUMO_FABRICADO = "Não é possível adicionar produtos fabricados como insumos";
        public const string PRODUTO_BLOQUEADO_PARA_COMPOSICAO = "Produto encontra-se bloqueado para composição.";
        public const string COMPOSICOES_NAO_ENCONTRADAS = "Não foram encontradas composições";
        /// <summary>
        /// The text sets the manufacturing estimate's lower bound at greater than 0, so by the text
        /// a value of exactly 0 does not qualify.
        /// </summary>
        public const string ESTIMATIVA_OBRIGATORIA = "A estimativa de fabricação deve ser maior que 0";
        public const string OPCAO_ALTERAR_COMPOSICAO_INCORRETA = "Só é possível alterar composições no momento da venda que não baixam estoque via ordem de produção";
        public const string OPCAO_BAIXA_ESTOQUE_INCORRETA_PARA_SERVICOS = "Não é possível baixar estoque via ordem de produção para serviços";
        public const string TIPO_OBRIGATORIO = "Tipo de composição é obrigatório.";
        /// <summary>
        /// The text names 100% as the disaggregation percentage limit, so a value such as 100.5%
        /// falls under this message while 100% itself does not.
        /// </summary>
        public const string LIMITE_PERCENTUAL_ULTRAPASSADO = "Limite do percentual da desagregação (100%) foi ultrapassado.";
        public const string IMPOSSIVEL_PRODUTO_NA_PROPRIA_COMPOSICAO = "Não é possível lançar o produto da composição como insumo dele mesmo";
        public const string PRODUTOS_FABRICADOS_SOMENTE_COM_BAIXA = "Só é possível incluir produtos fabricados que possuem baixa por ordem de produção";
        public const string SELECIONE_COMPOSICAO_PARA_IMPRESSAO = "Selecione uma composição para impressão";
        public const string PERDA_OBRIGATORIA = "O produto de perda é obrigatório";
        public const string IMPOSSIVEL_PERDA_NA_PROPRIA_COMPOSICAO = "Não é possível lançar o produto da desagregação como perda dele mesmo.";
        public const string IMPOSSIVEL_FABRICADOS_COMO_PERDA = "Não é possível incluir produtos fabricados como perda.";
        public const string SEM_COMPOSICAO_EFETUE_CADASTRO = "Não há composição para o produto selecionado. Vá até a tela de composições e efetue o cadastro";
        public const string COMPOSICAO_POR_ORDEM_FABRICACAO = "Não permite abrir composição por ordem de produção";
        public const string COMPOSICAO_NAO_CARREGADA = "Composição não encontrada";
        public const string COMPOSICAO_NAO_PERMITE_ALTERAR = "Composição não pode ser alterada";
        /// <summary>
        /// Uses PascalCase, unlike the rest of the class; the naming style changes nothing about
        /// how the constant is referenced or compiled.
        /// </summary>
        public const string NaoPermiteItemFabricadoSemOrdemProducao = "Não permite item fabricado sem ser por ordem de produção.";
    }
}
