using System;
using System.Collections.Generic;
namespace Entity
{
    /// <summary>
    /// Response read from the card-payment terminal. Each property name ends with its tag number,
    /// and every value is kept as raw text.
    /// </summary>
    [Serializable]
    public class ArquivoTEF_Resposta
    {
        public String Comando_000000 { get; set; } //Informa o Código da Transação (Pergunta) a ser realizada. 0. 1 n
        public String Identificacao_001000 { get; set; }// Identificador único para cada solicitação de operação. Este campo é Ecoado da Operação. 0. 1 an20
        public String DocumentoFiscal_002000 { get; set; }// Campo reservado. Este campo é ecoado da Operação. 0. 1 an...20
        public String ValorTotal_003000 { get; set; }// Valor total da transação 0. 1 n12
        public String Moeda_004000 { get; set; }// Important: 0. 1 n1
        public String EntidadeCliente_006000 { get; set; }// Tipo Construção para uso futuro. 1. 1 n2
        public String IdentificadorCliente_007000 { get; set; }// Identificador da entidade informada na tag {006-000}} 1. 1 n..18
        public String Status_009000 { get; set; }// Status da requisição. 0. 1 a..80
        public String RedeAdquirente_010000 { get; set; }// Informa a bandeira do cartão. Importante: 0. 1 n..30
        public String TipoTransacao_011000 { get; set; }// Informa o meio de pagamento.. 0. 1 n..2
        public String NSU_012000 { get; set; }// Número sequencial único que identifica a transação no host. Retornado para operações financeiras, exceto outras operações administrativas. 0. 1 an..20
        public String CodAutorizacao_013000 { get; set; }// Código de autorização da transação. Retornado para operações financeiras, exceto outras operações administrativas.. 0. 1 an..20
        public String TimestampTransacaoHost_015000 { get; set; }// Data e Hora de efetivação da transação no Host. Retornado para operações financeiras, exceto outras operações administrativas. 0. 1 YYYYMMDDhhmmss
        public String TimestampTransacaoLocal_016000 { get; set; }// Data e Hora Local da transação. Retornado para operações financeiras, exceto outras operações administrativas. 0. 1 YYYYMMDDhhmmss
        public String TipoParcelamento_017000 { get; set; }// 0. 1
        public String QtdeParcelas_018000 { get; set; }// Quantidade de parcelas. Campo retonardo nas operações financeiras de forma parcelada. 0. 1 n..3
        public String DataComprovante_022000 { get; set; }// Data de apresentação do comprovante em formato local. Caso não exista data, mais esta tag não será retornada. 0. 1 AAAAMMDD
        public String HoraComprovante_023000 { get; set; }// Hora de apresentação do comprovante em formato local. Caso não exista hora mais esta tag não será retornada. 0. 1 hhmmss
        public String DataPreDatado_024000 { get; set; }// Data para apresentação de comprovante de compra com débito em conta no formato local. Por exemplo: 20061030 apresenta o comprovante na data 30/10/2006. 0. 1 AAAAMMDD
        public String NSUoriginal_025000 { get; set; }// Número ordenado sequencial original da transação 0. 1 n.6
        public String DataHoraOriginal_026000 { get; set; }// Data e hora original da transação em formato local 0. 1 AAAAMMDDhhmmss
        public String CodControle_027000 { get; set; }// Código de controle a ser utilizado para consultas de segurança 0. 1 an..30
        public String TamanhoViaUnica_028000 { get; set; }// Indica o tamanho do campo de comprovante de via única 0. 1 n..4
        /// <summary>
        /// Receipt lines for the tags of the 029 group, one entry per line. The tag 028-000 gives
        /// the count.
        /// </summary>
        public List<String> ViaUnicaComprovante_029XXX { get; set; }// Impressão da via única 0. * a..500
        public String MensagemOperador_030000 { get; set; }// Mensagem informativa a ser direcionada para a PDV 0. 1 a..120
        public String NomeCartao_040000 { get; set; }// Armazena o nome do Cartão de Crédito. 0. 1 a..40
        public String ValorOriginal_707000 { get; set; }// Valor original da transação em moeda local. 0. 1 n12
        public String ValorTroco_708000 { get; set; }// Indica o valor de troco para pagamentos em dinheiro e sua transferência para conta. 0. 1 n12
        public String ValorDesconto_709000 { get; set; }// Indica o valor descontado do crédito ou debitado do cartão. 0. 1 n12
        public String TamanhoCupomReduzido_710000 { get; set; }// Indica o tamanho do campo de cupom reduzido 0. 1 n4
        /// <summary>
        /// One entry per line of the reduced coupon. The count comes from tag 710-000.
        /// </summary>
        public List<String> CupomReduzido_711XXX { get; set; }// Dados reduzidos para identificação da transação. Normalmente são as 4 primeiras linhas do cupom. 0. 1 a..500
        public String TamanhoViaCliente_712000 { get; set; }// Indica o tamanho do campo de via do cliente 0. 1 n4
        /// <summary>
        /// Customer receipt lines. The count comes from tag 712-000.
        /// </summary>
        public List<String> ViaClienteComprovante_713XXX { get; set; }// Via do Cliente Recebida pelo cliente com numeração sequencial 0 * a..500
        public String TamanhoViaEstabelecimento_714000 { get; set; }// Indica o tamanho do campo de via do estabelecimento 0. 1 n4
        /// <summary>
        /// Merchant receipt lines. The count comes from tag 714-000.
        /// </summary>
        public List<String> ViaEstabelecimentoComprovante_715XXX { get; set; }// Via do Estabelecimento - Recebida pelo cliente com numeração sequencial 0 * a..500
        public String NumeroLogicoTerminal_718000 { get; set; }// Retorna o numero lógico do terminal utilizado na operação. 0 1 AN..14
        public String CodigoEstabelecimento_719000 { get; set; }// Retorna o código de estabelecimento da rede. 0 1 an...40
        /// <summary>
        /// Lets the PDV report whether the customer copy was printed.
        /// </summary>
        public String StatusConfirmacao_729000 { get; set; }// Permite ao PDV confirmar se a impressão da via do cliente foi realizada com sucesso. 0 1 n1
        public String Operacao_730000 { get; set; }// Operação 0 1 n1
        public String TipoCartao_731000 { get; set; }// Tipo Cartão 0 1 n1
        public String TipoFinanciamento_732000 { get; set; }// Tipo de Financimento 0 1 n1
        public String ViasComprovante_737000 { get; set; }// Via Comprovante 0 1 n1
        /// <summary>
        /// Marks the end of the record.
        /// </summary>
        public String RegistroFinalizador_999999 { get; set; }
        public String Arquivo { get; set; }

        /// <summary>
        /// Every field starts empty rather than null and every list starts empty, so tags that were
        /// not returned read as "".
        /// </summary>
        public ArquivoTEF_Resposta()
        {
            Comando_000000 = String.Empty;
            Identificacao_001000 = String.Empty;
            DocumentoFiscal_002000 = String.Empty;
            ValorTotal_003000 = String.Empty;
            Moeda_004000 = String.Empty;
            EntidadeCliente_006000 = String.Empty;
            IdentificadorCliente_007000 = String.Empty;
            Status_009000 = String.Empty;
            RedeAdquirente_010000 = String.Empty;
            TipoTransacao_011000 = String.Empty;
            NSU_012000 = String.Empty;
            CodAutorizacao_013000 = String.Empty;
            TimestampTransacaoHost_015000 = String.Empty;
            TimestampTransacaoLocal_016000 = String.Empty;
            TipoParcelamento_017000 = String.Empty;
            QtdeParcelas_018000 = String.Empty;
            DataComprovante_022000 = String.Empty;
            HoraComprovante_023000 = String.Empty;
            DataPreDatado_024000 = String.Empty;
            NSUoriginal_025000 = String.Empty;
            DataHoraOriginal_026000 = String.Empty;
            CodControle_027000 = String.Empty;
            TamanhoViaUnica_028000 = String.Empty;
            ViaUnicaComprovante_029XXX = new List<String>();
            MensagemOperador_030000 = String.Empty;
            NomeCartao_040000 = String.Empty;
            ValorOriginal_707000 = String.Empty;
            ValorTroco_708000 = String.Empty;
            ValorDesconto_709000 = String.Empty;
            TamanhoCupomReduzido_710000 = String.Empty;
            CupomReduzido_711XXX = new List<String>();
            TamanhoViaCliente_712000 = String.Empty;
            ViaClienteComprovante_713XXX = new List<String>();
            TamanhoViaEstabelecimento_714000 = String.Empty;
            ViaEstabelecimentoComprovante_715XXX = new List<String>();
            NumeroLogicoTerminal_718000 = string.Empty;
            CodigoEstabelecimento_719000 = string.Empty;
            StatusConfirmacao_729000 = string.Empty;
            Operacao_730000 = string.Empty;
            TipoCartao_731000 = string.Empty;
            TipoFinanciamento_732000 = string.Empty;
            ViasComprovante_737000 = string.Empty;
            RegistroFinalizador_999999 = String.Empty;
            Arquivo = String.Empty;
        }
    }
}
