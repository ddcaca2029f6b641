/*
 * Holds the Portuguese user messages for stock and sales movements as public string constants, so
 * other code can refer to a message by name instead of repeating its text. The members carry no
 * logic, state or order of use. Each is a C# const, so its value is copied into every assembly
 * that reads it when that assembly is compiled, and a changed text only reaches those assemblies
 * after they are rebuilt. Most entries word a rule about a movement's state, such as being saved,
 * posted, of the right type or with matching totals, while a few are progress texts rather than
 * errors.
 */
namespace ConstantManager.Exceptions
{
    /// <summary>
    /// The class is not static, but it has only const members, which are implicitly static, so
    /// callers read them as MovimentoExceptionConstant.NAME and an instance gives access to nothing
    /// more.
    /// </summary>
    public class MovimentoExceptionConstant
    {
        /// <summary>
        /// Names mix upper snake case and Pascal case, as SequenciaNaoExiste or
        /// MovimentoJaDesefetivado show. Callers bind to the exact identifier, so renaming a member
        /// means updating each reference, while editing only the text keeps them compiling.
        /// </summary>
        public const string PRODUTO_FABRICADO_ENTRADA_ESTOQUE = "Não é permitido adicionar item fabricado em movimento de entrada com estoque.";
        public const string LANCAMENTO_KIT = "Não é permitido lançamento de Kit.";
        public const string MOVIMENTO_NAO_ENCONTRADO = "Não foi possível identificar o movimento selecionado.";
        /// <summary>
        /// Reads as a status text, saying the movement is being updated, rather than an error;
        /// CARREGANDO_DADOS_MOVIMENTO further down is another such text.
        /// </summary>
        public const string ATUALIZANDO_MOVIMENTO = "Atualizando movimento.";
        public const string OPERACAO_PADRAO_NAO_CONFIGURADA = "Operação padrão não configurada na tela de Entrada.";
        public const string SequenciaNaoExiste = "Sequência não existe.";
        public const string SEQUENCIA_NAO_CORRESPONDE_ENTRADA = "Sequência não corresponde a uma entrada.";
        /// <summary>
        /// Three near-identical wordings of the posted rule exist: this one, MOVIMENTO_EFETIVADO
        /// here and OPERACAO_EFETIVADA in OperacaoExceptionConstant. They are separate constants,
        /// so rewording one leaves the others unchanged.
        /// </summary>
        public const string OPERACAO_JA_EFETIVADA = "Operação já efetivada não é permitido alterar";
        /// <summary>
        /// GRAVAR_SEQUENCIA asks the user to save a sequence before going on, while
        /// GRAVAR_ALTERACAO asks them to save a sequence's pending edits;
        /// MovimentoJaTeveAlteracaoGraveAntesProsseguir near the end says the same of a movement.
        /// </summary>
        public const string GRAVAR_SEQUENCIA = "Grave a sequência antes";
        public const string GRAVAR_ALTERACAO = "Sequência teve alterações, grave antes de prosseguir";
        public const string PRODUTO_NAO_ENCONTRADO = "Não foi possível encontrar um produto com esse código digitado";
        /// <summary>
        /// The text tells the user to press the up arrow to choose the grid variant, so it names a
        /// key binding set outside this class; if that shortcut changes, this wording goes stale
        /// without any compile error.
        /// </summary>
        public const string DEFINIR_GRADE = "Produto de grade pressione seta para cima para escolher a grade";
        public const string INFORMAR_VALOR = "Informe o valor total do item";
        public const string INFORMAR_QUANTIDADE = "Informe a quantidade do item";
        public const string MOVIMENTO_EFETIVADO = "Movimento já efetivado.";
        public const string REMOVER_LINHAS = "Não existem linhas a remover";
        public const string OPERACAO_NAO_PERMITE_NFE = "Operação não permite a emissão de NF-e";
        public const string SEQUENCIA_DESEFETIVADA = "Sequência desefetivada não é possível enviar Nota Fiscal";
        public const string AUTORIZA_IMPRESSAO_NF = "Nota Fiscal deve estar Autorizada para impressão";
        public const string SELECIONE_IMPRESSORA = "Selecione uma impressora!";
        public const string ENCONTRE_GRAVE_SEQUENCIA = "Encontre ou grave uma sequência antes";
        public const string NF_DEVE_AUTORIZAR = "Nota Fiscal deve estar Autorizada";
        public const string AUTORIZA_CANCELAR_NF = "Nota Fiscal deve estar Autorizada para ser cancelada";
        public const string NF_AUTORIZADA_CANCELADA_PARA_EXPORTAR = "Nota Fiscal deve estar Autorizada ou Cancelada para ser exportada";
        public const string CARTAO_CORRECAO = "Só é permitido emitir Carta de Correção para notas Autorizadas";
        public const string EFETIVAR_OPERACAO = "A operação precisa estar efetivada para imprimir o cupom";
        public const string FinanceiroEfetivadoCarne = "O movimento precisa ter financeiro efetivado para imprimir o carnê";
        public const string CUPOM_FISCAL = "Cupom Fiscal já emitido para essa operação";
        /// <summary>
        /// Its text matches PedidoExceptionConstant.MOVIMENTO_NAO_E_PEDIDO word for word despite
        /// the different name; the two are independent constants.
        /// </summary>
        public const string MOVIMENTO_SELECIONADO = "O movimento selecionado não é um pedido de compra";
        public const string OPERACAO_DEVE_EFETIVAR = "A operação deve estar efetivada para ser desfeita";
        /// <summary>
        /// Same text as PedidoExceptionConstant.OPERACAO_OBRIGATORIO, kept as a separate constant.
        /// </summary>
        public const string OPERACAO_OBRIGATORIO = "Operação é obrigatório";
        public const string INFORMAR_FUNCIONARIO = "Informe um funcionário";
        public const string SELECIONAR_TABELA_PRECO = "Selecione uma tabela de preço";
        public const string INFORMAR_TABELA_CUSTO_XML = "É necessário informar uma tabela de custo padrão antes de importar o XML";
        public const string GRAVAR_MOVIMENTO = "Grave o movimento antes";
        public const string SELECIONAR_REGISTRO = "Selecione um registro.";
        public const string NAO_GEROU_TRANSFERENCIA = "Não foi possível gerar a transferência";
        public const string SELECIONAR_FORNECEDOR = "Selecione um fornecedor";
        public const string NAO_E_POSSIVEL_ALTERAR_MOVIMENTOS_COM_BAIXA_ESTOQUE_AO_GRAVAR = "Não é possível alterar movimentos com baixa de estoque ao gravar";
        public const string DATA_OS_NAO_INFORMADA = "Selecione um típo de data para a busca de Ordens de serviço";
        /// <summary>
        /// Gives both a cause and a remedy: the final total disagrees, possibly because the sale
        /// was changed on another terminal, and the user should reload it.
        /// </summary>
        public const string TOTAL_DIVERGENTE = "Total final divergente. A venda pode ter sido alterada em outro terminal, tente recarrega-la.";
        public const string SELECIONE_MOVIMENTO_NA_ABA_MOVIMENTO = "Selecione um movimento na aba de Movimentos";
        public const string CARREGANDO_DADOS_MOVIMENTO = "Carregando dados do movimento...";
        public const string PRODUTO_BLOQUEADO_PARA_MOVIMENTACAO = "Produto bloqueado para movimentação";
        public const string SEQUENCIA_NAO_PERTENCE_FILIAL_LOGADA = "Sequência não pertence a filial logada.";
        public const string DIGITE_NUMERO_SEQUENCIA_VALIDO = "Digite um número de sequência válido";
        public const string NAO_POSSIVEL_DETERMINAR_COMPORTAMENTO_LANC_ITEM = "Não foi possível determinar o comportamento do lançamento de itens";
        /// <summary>
        /// DATA_ACERTO_INVALIDA and the next entry are opposite cases of one date rule: a
        /// settlement date is required for loan-type operations and is only expected on loan-type
        /// movements, so both a missing and a superfluous date have a message.
        /// </summary>
        public const string DATA_ACERTO_INVALIDA = "É necessário informar a data de acerto para operações do tipo empréstimo";
        public const string DATA_ACERTO_SOMENTE_PARA_EMPRESTIMO = "Só é necessário preencher a data de acerto para movimentos do tipo empréstimo";
        public const string DESCONTO_NAO_PODE_SER_NEGATIVO = "Desconto não pode ser negativo.";
        public const string TIPO_MOVIMENTACAO_NAO_IDENTIFICADO = "Não foi possível identificar o tipo de movimentação";
        /// <summary>
        /// MODO_RECEBIMENTO_ATIVADO and MODO_TROCA_ATIVO share one shape, refusing a function while
        /// receiving mode or exchange mode is on; MODO_RECEBIMENTO_NAO_POSSIVEL_ATIVAR covers
        /// failing to turn receiving mode on.
        /// </summary>
        public const string MODO_RECEBIMENTO_ATIVADO = "Modo recebeimento ativado, não é permitido executar essa função.";
        public const string CANCELAMENTO_SERVIDOR_PENDENTE = "Necessário cancelar a liberação no servidor para poder editar o movimento.";
        public const string NAO_PERMITE_FAZER_TROCASIMPLIFICADA = "Usuário não tem autorização para Troca Avulsa.";
        public const string MODO_TROCA_ATIVO = "Modo troca ativado, não é permitido executar essa função.";
        public const string NAO_PERMITE_DEVOLVER_SEM_PERMISSAO_RECEBER = "Não permite devolver itens sem a permissão de receber movimento.";
        /// <summary>
        /// MOVIMENTO_MESCLADO and MOVIMENTO_CANCELADO end with the same refusal to alter, one for a
        /// movement merged into another table or order slip and one for a cancelled movement.
        /// </summary>
        public const string MOVIMENTO_MESCLADO = "Movimento mesclado para outra mesa/comanda. Não é possível alterar";
        public const string MOVIMENTO_CANCELADO = "Movimento cancelado. Não é possível alterar";
        public const string NAO_PERMITE_MESA_VENDA_ABERTA = "Não é possivel adicionar mesas em uma venda já iniciada";
        public const string NAO_PERMITE_OPERACAO_MESA_ASSOCIADA = "Operação inválida para mesas com comandas associadas.";
        /// <summary>
        /// This and the next entry compare per-product discount and interest totals by payment
        /// method against the methods entered; the two that follow forbid negative totals of the
        /// same kinds.
        /// </summary>
        public const string TOTAL_DESCONTO_PRODUTO_NAO_IGUAL_FORMA_PAGAMENTO = "Total de desconto por forma de pagamento dos produtos não confere com as formas lançadas.";
        public const string TOTAL_JUROS_PRODUTO_NAO_IGUAL_FORMA_PAGAMENTO = "Total de juros por forma de pagamento dos produtos não confere com as formas lançadas.";
        public const string TOTAL_JUROS_NAO_PODE_NEGATIVO = "Total de juros aplicado não pode ser negativo.";
        public const string TOTAL_DESCONTO_NAO_PODE_NEGATIVO = "Total de desconto aplicado não pode ser negativo.";
        public const string SELECIONAR_CLIENTE = "Selecione um cliente";
        /// <summary>
        /// Words a minimum-value rule without stating the minimum, so the threshold can't be read
        /// from this text.
        /// </summary>
        public const string DESCONTO_NAO_PERMITIDO_MOV_VALOR_INFERIOR_MINIMO = "Desconto não permitido para movimento de valor inferior ao mínimo.";
        public const string VENDEDOR_OBRIGATORIO = "Vendedor é obrigatório";
        public const string DATA_MOVIMENTO_INVALIDA = "Data do movimento inválido.";
        public const string TIPO_OPERACAO_NAO_COMPATIVEL = "Tipo de operação selecionada não corresponde a operação a ser realizada";
        public const string TIPO_MOVIMENTO_INCORRETO = "Tipo da movimentação incorreto, entre em contato com o suporte";
        public const string TIPO_OPERACAO_INCORRETO = "Tipo de operação incorreto, verifique com o suporte";
        public const string OPERACAO_NAO_ORCAMENTO = "Operação atual não é do tipo Orçamento.";
        public const string OPERACAO_NAO_RESERVA = "Operação atual não é do tipo Reserva.";
        public const string OPERACAO_BAIXA_RETORNO_RESERVA_CONFIG = "As operações de retorno de reserva e baixa de reserva devem ser configuradas.";
        public const string PRODUTO_FABRICADO_RESERVA = "Essa operação não pode ser transformada em venda, pois possui itens fabricados";
        public const string OPERACAO_BLOQUEADA_DELIVERY_ATIVO = "Operação bloqueada para movimentos em processo de delivery.";
        public const string ENTRADA_DUPLICADA_NOTA_FISCAL = "Já foi feito uma entrada referente a esta nota fiscal.";
        public const string OPERACAO_NAO_PERMITE_NFSE = "Operação não permite a emissão de NFS-e";
        public const string NFSE_SEM_SERVICO = "Não é possível enviar uma NFS-e sem serviços informados.";
        public const string NFSE_COM_PRODUTOS = "Não é possível enviar uma NFS-e com produtos informados.";
        public const string NFSE_COM_TRIBUTACAO_VARIADA = "Não é possível enviar uma NFS-e com produtos de tribuitações diferentes.";
        public const string PRODUTO_FATURAMENTO_PENDENTE = "Não é possivel lançar esse produto com dados do faturamento pendente.";
        public const string EDITAR_IMPOSTO_ITEM_JA_INCLUIDO = "Só é possível editar o imposto de um item ainda não incluso no movimento.";
        public const string MOVIMENTO_POSSUI_ITEMS_LIMPAR = "Movimento possui itens ativos ou removidos, obrigatório limpar a tela para importar um xml.";
        public const string TROCA_NAO_PERMITIDA_PARA_ESSA_OPERACAO = "Operação para troca precisa de Financeiro e Estoque.";
        public const string CLIENTE_COMISSIONADO_IGUAL = "Cliente comissionado já informado.";
        public const string OPERACAO_BLOQUEADA_MODO_BRIDGE = "Operação bloqueada para movimentos gerados em modo bridge.";
        /// <summary>
        /// Requires a sequence outside bridge mode, the counterpart of
        /// OPERACAO_BLOQUEADA_MODO_BRIDGE above, which blocks operations on movements made in that
        /// mode; MovimentoOsExceptionConstant.EXCEPTION_MOVIMENTO_OS_CODIGO_OS says the same of
        /// service-order codes.
        /// </summary>
        public const string SEQUENCIA_OBRIGATORIA_MODO_BRIDGE = "Sequencia é obrigatório fora do modo Bridge";
        public const string NAO_FOI_GERADO_IDENTIFICADOR = "Não foi gerado o identificador para o movimento.";
        public const string MovimentoJaDesefetivado = "Sequencia já foi desefetivada.";
        public const string DESMEMBRAMENTO_ITENS_RELACIONADOS = "Não é possível desmembrar itens que possuem relacionados (adicional, kit e combinado).";
        public const string MOVIMENTO_JA_POSSUI_FILHO = "Este movimento já gerou um movimento filho . Favor recarregá-lo!";
        public const string SELECIONE_AO_MENOS_UM_ITEM = "Selecione pelo menos 1 item do movimento principal.";
        public const string NFSE_EMITENTE_SEM_INSCRICAO_MUNICIPAL = "Não é possível enviar uma NFS-e com o emitente sem Inscrição Municipal.";
        /// <summary>
        /// The two final-value texts describe two lower bounds: not below the original total, and
        /// not 0 or less. So a final value of 0 falls under the second text even when the original
        /// total is also 0.
        /// </summary>
        public const string VALOR_FINAL_MOVIMENTO_MENOR_QUE_TOTAL_ORIGINAL = "Valor final do movimento não pode ser menor que o valor total original.";
        public const string VALOR_FINAL_NEGATIVO_OU_ZERADO = "Valor final não pode ser menor ou igual a 0.";
        public const string COMISSAO_NEGATIVA = "Comissão não pode ser menor que zero.";
        public const string MODO_RECEBIMENTO_NAO_POSSIVEL_ATIVAR = "Não é possível ativar o modo recebimento.";
        public const string CLIENTE_NECESSARIO_PARA_GERENCIAR_ENDERECOS = "É necessário setar um cliente para informar os endereços.";
        public const string ENTREGA_ENDERECO_COM_CLIENTE_INCORRETO = "O endereço de entrega não pertence ao cliente informado no movimento.";
        public const string COBRANCA_ENDERECO_COM_CLIENTE_INCORRETO = "O endereço de cobrança não pertence ao cliente informado no movimento.";
        public const string INFORME_UF_PLACA_FRETE = "Informe a UF da placa no frete";
        public const string PLANO_CONTA_FRETE = "Configure antes um plano de conta para frete";
        public const string MOVIMENTO_SEM_FRETE = "Movimento sem frete";
        public const string MOVIMENTO_SEM_VALOR_FRETE = "Movimento sem valor de frete";
        public const string SEM_ITENS_NO_MOVIMENTO = "Não há itens lançados no movimento";
        public const string VALOR_PESO_LIQUIDO_NEGATIVO = "O peso líquido não pode ser negativo";
        public const string VALOR_PESO_BRUTO_NEGATIVO = "O peso bruto não pode ser negativo";
        /// <summary>
        /// The 999 million cap exists only in this wording; nothing in the class enforces it, so if
        /// the real limit changes, this text must be edited by hand.
        /// </summary>
        public const string ValorRecebidoMaiorQueMilhao = "Valor recebido maior que 999 milhões.";
        /// <summary>
        /// Points the user to two other front ends for posting a delivery movement, so the text
        /// depends on product names kept outside this code.
        /// </summary>
        public const string ImpossivelEfetivarDeliveryMibevio = "Não é possível efetivar um movimento de delivery no E-Trade. Utilize o Gourmet ou o PDV.";
        public const string NaoTemDocReferenciado = "Nota Fiscal de Devolução deve ter documento referenciado";
        public const string NaoPodeAdicioarItemAbaixoDoValorDeTabela = "Este usuário não pode adicionar itens com preço abaixo da tabela.";
        public const string MovimentoEstoqueEfetivadoNaoPodeUsarFormaComCliente = "Movimento com estoque efetivado não pode usar forma com pedir cliente.";
        public const string ObrigatorioMotivoParaCancelar = "Obrigatório motivo para cancelar item.";
        public const string EfetueConferenciaAntes = "Sem permissão para efetiver sem conferir itens.";
        public const string ItensFabricadosSemBaixaDeEstoque = "Não é possível adicionar itens fabricados sem baixa de estoque por ordem de produção.";
        /// <summary>
        /// MovimentoDiferenteDoTipoSaida, MovimentoDiferenteDoTipoMdfe and
        /// MovimentoDiferenteDoTipoEntrada are parallel type mismatches for output, MDF-e and entry
        /// movements; SEQUENCIA_NAO_CORRESPONDE_ENTRADA words the entry case for a sequence.
        /// </summary>
        public const string MovimentoDiferenteDoTipoSaida = "Movimento não corresponde a uma saída.";
        public const string MovimentoDiferenteDoTipoMdfe = "Movimento não corresponde a uma MDF-e.";
        public const string MovimentoDiferenteDoTipoEntrada = "Movimento não corresponde a uma Entrada.";
        public const string MovimentoJaTeveAlteracaoGraveAntesProsseguir = "Movimento teve alterações, grave antes de prosseguir.";
        public const string MovimentoDesefetivadoOuApagado = "Movimento desefetivado ou apagado!";
    }
}
