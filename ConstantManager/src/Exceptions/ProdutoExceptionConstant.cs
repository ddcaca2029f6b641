/*
 * Keeps the Portuguese message texts for product registration, sales, labels, scales, tributary
 * units and product import as const strings. The upper block uses upper snake case, and the import
 * texts after the blank lines use PascalCase, which makes no difference to callers. Every value is
 * a complete message without placeholders, so callers show it unchanged. Since const values are
 * inlined at compile time, an edited text reaches only the callers that are recompiled.
 */
namespace ConstantManager.Exceptions
{
    public class ProdutoExceptionConstant
    {
        public const string PRODUTO_SEM_CLASSE_IMPOSTO = "Produto sem classe de imposto.";
        public const string PERCENTUAL_COMISSAO_INVALIDO = "Percentual de comissão inválido.";
        public const string VALOR_COMISSAO_INVALIDO = "Valor de comissão inválido.";
        public const string MAXIMO_COMBINACOES_INVALIDO = "Maximo de combinações inválido.";
        public const string PRODUTO_NAO_ENCONTRADO = "Não foi possível identificar o produto selecionado.";
        public const string CODIGO_NAO_ENCONTRADO = "Não foi possível encontrar um produto com esse código digitado";
        /// <summary>
        /// Tells the user to press the up arrow to pick the grid variant; the
        /// ProducaoExceptionConstant text of the same name matches except for the period after
        /// "grade".
        /// </summary>
        public const string PRODUTO_COM_GRADE = "Produto de grade. Pressione seta para cima para escolher a grade.";
        public const string PRODUTO_SEM_GRADE = "Este produto não possui grade.";
        /// <summary>
        /// Begins in lower case, unlike its neighbours, so it shows without a leading capital when
        /// used on its own.
        /// </summary>
        public const string PRODUTOS_NAO_ENCONTRADOS = "produtos não encontrados.";
        /// <summary>
        /// This text and PRODUTO_ADICIONAL_E_FABRICADO state exclusive product flags: by the text,
        /// being manufactured rules out being disaggregated or being an add-on.
        /// </summary>
        public const string PRODUTO_DESAGREGADO_E_FABRICADO = "Não é permitido a um produto ser fabricado e desagregado.";
        public const string TIPO_BUSCA_NAO_IDENTIFICADO = "Não foi possível identificar o tipo de busca para o produto.";
        public const string SELECIONE_PRODUTO_FABRICACAO = "Selecione um produto para fabricação.";
        public const string TIPO_PRODUTO_INCORRETO = "O produto não pode ser adicionado pois seu tipo está incorreto.";
        public const string DESCONTO_SUPERIOR_AO_PERMITIDO = "Desconto superior ao permitido pelo cadastro do produto.";
        public const string VENDA_INSUMO = "Não é permitido a venda de insumos!";
        public const string VENDA_COUVERT = "Não é permitido a venda de produtos marcados como couvert!";
        public const string PRODUTO_BLOQUEADO_PARA_VENDA = "O produto selecionado está bloqueado para movimentos de venda.";
        public const string PRODUTO_NAO_INFORMADO = "Informe o produto.";
        public const string QUANTIDADE_NAO_INFORMADA = "Informe a quantidade.";
        public const string ESTOQUE_INSUFICIENTE = "Produto não possui estoque suficiente";
        public const string PRODUTO_SEM_ADICIONAIS = "Produto não possui adicionais.";
        public const string SELECIONE_PRODUTO = "Selecione um produto.";
        public const string SELECIONE_APENAS_UM_PRODUTO = "Selecione apenas um produto.";
        public const string EAN_INVALIDO = "EAN inválido.";
        public const string EAN_BLOQUEADO = "Já existe um produto cadastrado com esse EAN.";
        public const string LINHA_INVALIDA = "Linha inválida";
        public const string NAO_CARREGA_GRAFICO_SEM_CODIGO = "Grave ou encontre um produto para gerar os gráficos.";
        public const string COMPOSICAO_KIT_NAO_CADASTRADA = "O produto do tipo kit não tem classificações cadastradas.";
        public const string IMPRIMIR_ETIQUETA_INATIVO = "Não é possível gerar etiqueta para um produto inativo.";
        public const string ADICIONAR_INATIVO_GRID_ETIQUETA = "Não é possível incluir um produto inativo.";
        public const string ETIQUETA_PRODUTO_GRADE = "Só é possível imprimir etiquetas de produtos de grade pela tela de grade de produtos.";
        public const string SINCRONIZAR_IFOOD_SEM_CLASSIFICACAO = "Necessário preencher a Classificação Mercadológica para produtos marcados para sincronizar com iFood.";
        /// <summary>
        /// The closing ":(" is part of the string and is shown to the user along with the sentence.
        /// </summary>
        public const string HISTORICO_INDISPONIVEL = "Desculpe, mas atualmente o histórico está indisponível para produtos do tipo serviço :(";
        public const string HISTORICO_PRODUTOS_COMPOSICAO_SEM_PRODUCAO = "Não é permitido consultar histórico de produtos com composição e sem ordem de produção.";
        /// <summary>
        /// By the text, the product import character and the code character must differ; picking
        /// ";" for both is the case this message describes.
        /// </summary>
        public const string CARACTER_IMPORTACAO_PRODUTO_NAO_PODE_SER_IGUAIS = "Caracter de importação de produto e código não podem ser iguais";
        /// <summary>
        /// This text and the next five cover weighing: weight confirmation only for fractional
        /// products exported to the scale, a scale code other than 0, a weight that matches the
        /// label, and a prompt to weigh.
        /// </summary>
        public const string CONFIRMAR_PESO_INVALIDO = "Confirmação de peso só é possível para produtos fracionados e exportáveis para balança.";
        public const string NAO_FOI_POSSIVEL_CONFIRMAR_PESO = "Não foi possível confirmar o peso do produto. Verifique a balança.";
        public const string PRODUTO_ADICIONAL_E_FABRICADO = "Não é permitido a um produto ser fabricado e adicional.";
        public const string NAO_EXPORTA_BALANCA = "Produto não está configurado como exportar para balança.";
        public const string PRODUTO_BALANCA_SEM_CODIGO = "Código do produto da balança não pode ser 0.";
        public const string PRODUTO_FORA_MARGEM_ERRO = "Peso incompatível com a etiqueta.";
        public const string EFETUE_PESAGEM = "Efetue a pesagem do produto.";
        public const string UNIDADE_TRIBUTAVEL_OBRIGATORIA = "Unidade tributável é obrigatória";
        public const string FATOR_UNIDADE_TRIBUTAVEL_OBRIGATORIA = "Fator da unidade tributável é obrigatório";
        /// <summary>
        /// This text and the next two state sell-by-dimension rules: no conversion factor alongside
        /// it, a fractional product is required, and it is not allowed for products sold by price.
        /// </summary>
        public const string PRODUTO_COM_FATOR_E_DIMENSAO = "Um produto não pode ter fator de conversão e venda por dimensão ao mesmo tempo";
        public const string VENDA_DIMENSAO_SOMENTE_FRACIONADO = "Produtos com venda por dimensão precisam ser fracionados.";
        public const string VENDA_DIMENSAO_VENDA_POR_PRECO = "Não é permitida venda por dimensão para produtos vendidos por preço.";

        /// <summary>
        /// Blank lines set it apart from the neighbouring groups; it is the only required-name text
        /// in the class.
        /// </summary>
        public const string NOME_PRODUTO_OBRIGATORIO = "Nome é obrigatório";

        /// <summary>
        /// These two prompts ask for two separate characters: one splits the import fields, the
        /// other splits the additional codes.
        /// </summary>
        public const string InformeCaracterUsadoSepararCampos = "Informe o caracter usado para separar os campos.";
        public const string InformeCaracterUsadoCamposAdicionais = "Informe o caracter usado para separar os códigos adicionais.";
        public const string OrigemNaoEncontrada = "Origem do produto não encontrada.";
        public const string ImportProdutoCodigoObrigatorio = "Código do produto é obrigatorio para realizar a importação dos dados.";
        public const string CodigoPrincipalInvalido = "Código principal inválido";
        public const string SelecioneCamposAntesImportar = "Selecione os campos antes de importar.";
        /// <summary>
        /// Distinct from CodigoPrincipalInvalido above: that text reports an invalid main code,
        /// this one a main code already registered to another product.
        /// </summary>
        public const string CodigoPrincipalJaExistente = "Código principal já cadastrado para outro produto.";


    }
}
