using System;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// Request sent to the card-payment terminal. Each property name ends with its tag number, and
    /// every value is text.
    /// </summary>
    [Serializable]
    public class ArquivoTefSolicitacao
    {
        public String Comando_000000 { get; set; } // Informa o Código da Transação (Pergunta) a ser realizada. 1 1 n..3
        public String Identificacao_001000 { get; set; }// Identificador único para cada solicitação de operação. Este campo deve ser ecoado para as demais respostas. 1 1 an..41
        public String DocumentoFiscal_002000 { get; set; }// Campo reservado. 0 1 an..20
        public String ValorTotal_003000 { get; set; }// Valor total da transação 0 1 n.12
        public String Moeda_004000 { get; set; }// Tipo de Moeda 0 1 n.1
        public String CMC7_005000 { get; set; }// Identificador do número do CMC7 do cheque passado. 0 1 n..30
        public String EntidadeCliente_006000 { get; set; }// Tipo Entidade do Cliente. Tipo Construção para uso futuro. 0 1 n2
        public String IdentificadorCliente_007000 { get; set; }// Informa o CPF ou CGC do cliente já com os caracteres formatadores se houver. 0 1 n....18
        public String DataCheque_008000 { get; set; }// Informa a Data do Cheque no Formato YYYYMMDD. 0 1 n..8
        public String Status_009000 { get; set; }// Campo preenchido pela Automação com o status de confirmação da resposta anterior. 0 1 a..80
        public String RedeAdquirente_010000 { get; set; }// Rede Financeira adquirente. 0 1 n..3
        public String TipoTansacao_011000 { get; set; }// Tipo de transação 0 1 n..2
        public String NSU_012000 { get; set; }// Número sequencial único que identifica o número de transação no host. Retornado para operações financeiras, exceto outras operações administrativas. 0 1 an..20
        public String CodAutorizacao_013000 { get; set; }// Código de autorização da transação. Retornado para operações financeiras, exceto outras operações administrativas. 0 1 an..20
        public String TipoParcelamento_017000 { get; set; }// Tipo de parcelamento 0 1 n..1
        public String QtdeParcelas_018000 { get; set; }// Quantidade de Parcelas. 0 1 n..3
        public String DataComprovante_022000 { get; set; }// Data de apresentação do comprovante no formato YYYYMMDD. 0 1 n8
        public String HoraComprovante_023000 { get; set; }// Hora de apresentação do comprovante no formato hhmmss. 0 1 n6
        public String DataPreDatado_024000 { get; set; }// Data para apresentação no formato YYYYMMDD. 0 1 n8
        public String CodControle_027000 { get; set; }// Código de controle a ser utilizado para consultas de segurança. 0 1 an..30
        public String Banco_033000 { get; set; }        // Código do banco extraido da matriz CMC7 no campo 005000
        public String Agencia_034000 { get; set; }      // Agência, extraída da matriz CMC7 no campo 005000
        public String AgenciaDC_035000 { get; set; }    // Dígito Verificador da agência, extraído da matriz CMC7 no campo 005000
        public String ContaCorrente_036000 { get; set; }// Número da conta corrente extraída da matriz CMC7 no campo 005000.
        public String ContaCorrenteDC_037000 { get; set; } //Dígito verificador da conta corrente extraída da matriz CMC7 no campo 005000.
        public String NumCheque_038000 { get; set; }    // Número do cheque extraído da matriz CMC7 no campo 005000
        public String NumChequeDC_039000 { get; set; }  // Dígito verificador do numero do cheque extraído da matriz CMC7 no campo 005000.
        public String Modalidade_500000 { get; set; }   // Informa a modalidade Crédito, Débito ou Private Label  que deverá ser aceita para a passagem do cartão. 
        public String NomeSoftware_701000 { get; set; }
        public String IndiceEstabelecimento_702000 { get; set; }//Matriz onde o campo possui o serial do Empresa. 0 1 n1
        public String CapacidadeAutomacao_706000 { get; set; }  //Capacidades com o TEF 0 1 n3
        /// <summary>
        /// Filled only when tag 715-000 has thirteen characters and tag 901-000 is "1".
        /// </summary>
        public String EmpresaAutomacao_716000 { get; set; }//Quando o campo 715000 possuir treze caracteres e o campo 901000 estiver com valor “1” , essa tag deverá ser preenchida. 0 1 an40
        public String DataHoraFiscal_717000 { get; set; }//Formato: YYYYMMDDhhmmss. Data e hora do documento fiscal 0 1 YYYYMMDDhhmmss
        public String DadosAdicionais1_722000 { get; set; }//Dados diversos. Tags para definição do ambiente de execução.. 0 1 an..40
        public String DadosAdicionais2_723000 { get; set; }//Dados diversos. 0 1 
        public String DadosAdicionais3_724000 { get; set; }//Dados diversos. 0 1 
        public String DadosAdicionais4_725000 { get; set; }//Dados diversos. 0 1 
        public String IdiomaCliente_726000 { get; set; }//Utilizado para informar o idioma desejado pelo cliente para o terminal de captura. 0 1 n2
        public String TaxaServico_727000 { get; set; }//Corresponde à taxa de serviço, caso o estabelecimento coloque a opção de inclusão. 0 1 n12
        public String TaxaEmbarque_728000 { get; set; }//Corresponde à venda de uma passagem aérea. 0 1 n12
        public String Operacao_730000 { get; set; }       // 0 1 n..2
        public String TipoCartao_731000 { get; set; }     // 1 n..1
        public String TipoFinanciamento_732000 { get; set; }  // 0 1 n..1
        /// <summary>
        /// Standard value is "2".
        /// </summary>
        public String VersaoInterface_733000 { get; set; }//Campo padrão igual a ‘2’ . 0 1 n1
        public String NomeAutomacao_735000 { get; set; }//Informa-se o nome da Automação com assinatura da DLL de comunicação para referência do Host. 0 1 an..40
        /// <summary>
        /// Pattern "R:m.n", with m and n each two digits.
        /// </summary>
        public String VersaoAutomacao_736000 { get; set; }//Versão da Automação. Padrão: “R:m.n” com m e n com dois dígitos. 0 1 n..8
        public String RegistroCertificacao_738000 { get; set; }// Registro de certificação para Visa, Construção do campo conforme manual no item : VISA – Registro de Certificação. 0 1 an..99
        public String IndiceRedeAdquirente_739000 { get; set; }//Se o estabelecimento trabalha com mais que uma rede adquirente, informar neste campo o índice da rede que o operador deseja. 0 1 n1
        /// <summary>
        /// Identifies the payment channel, not only the modality.
        /// </summary>
        public String FormaDePagamento_749000 { get; set; }     // Este campo passa a identificar o canal de pagamento, ao invés de apenas a modalidade.
        public String RegistroFinalizador_999999 { get; set; }

        /// <summary>
        /// The 800-xxx tags follow the same text convention as the numbered tags above.
        /// </summary>
        public String TipoTransacao_800001 { get; set; }
        public String FormaPagamento_800002 { get; set; }
        public String JurosTransacao_800003 { get; set; }
        public String QtdeParcelas_800004 { get; set; }
        public String CNPJEstabelecimento_800005 { get; set; }
        public String EquipamentoRecebimento_800006 { get; set; }
        public String CodigoControle_800007 { get; set; }

        /// <summary>
        /// Status_009000, Modalidade_500000 and NomeSoftware_701000 are not set here and start as
        /// null. All the other fields start as "".
        /// </summary>
        public ArquivoTefSolicitacao()
        {
            Comando_000000 = String.Empty;
            Identificacao_001000 = String.Empty;
            DocumentoFiscal_002000 = String.Empty;
            ValorTotal_003000 = String.Empty;
            Moeda_004000 = String.Empty;
            CMC7_005000 = String.Empty;
            EntidadeCliente_006000 = String.Empty;
            IdentificadorCliente_007000 = String.Empty;
            DataCheque_008000 = String.Empty;
            RedeAdquirente_010000 = String.Empty;
            TipoTansacao_011000 = String.Empty;
            NSU_012000 = String.Empty;
            CodAutorizacao_013000 = String.Empty;
            TipoParcelamento_017000 = String.Empty;
            QtdeParcelas_018000 = String.Empty;
            DataComprovante_022000 = String.Empty;
            HoraComprovante_023000 = String.Empty;
            DataPreDatado_024000 = String.Empty;
            CodControle_027000 = String.Empty;
            Banco_033000 = String.Empty;
            Agencia_034000 = String.Empty;
            AgenciaDC_035000 = String.Empty;
            ContaCorrente_036000 = String.Empty;
            ContaCorrenteDC_037000 = String.Empty;
            NumCheque_038000 = String.Empty;
            NumChequeDC_039000 = String.Empty;
            IndiceEstabelecimento_702000 = String.Empty;
            CapacidadeAutomacao_706000 = String.Empty;
            EmpresaAutomacao_716000 = String.Empty;
            DataHoraFiscal_717000 = String.Empty;
            DadosAdicionais1_722000 = String.Empty;
            DadosAdicionais2_723000 = String.Empty;
            DadosAdicionais3_724000 = String.Empty;
            DadosAdicionais4_725000 = String.Empty;
            IdiomaCliente_726000 = String.Empty;
            TaxaServico_727000 = String.Empty;
            TaxaEmbarque_728000 = String.Empty;
            Operacao_730000 = String.Empty;
            TipoCartao_731000 = String.Empty;
            TipoFinanciamento_732000 = String.Empty;
            VersaoInterface_733000 = String.Empty;
            NomeAutomacao_735000 = String.Empty;
            VersaoAutomacao_736000 = String.Empty;
            RegistroCertificacao_738000 = String.Empty;
            IndiceRedeAdquirente_739000 = String.Empty;
            FormaDePagamento_749000 = String.Empty;
            RegistroFinalizador_999999 = String.Empty;
            TipoTransacao_800001 = String.Empty;
            FormaPagamento_800002 = String.Empty;
            JurosTransacao_800003 = String.Empty;
            QtdeParcelas_800004 = String.Empty;
            CNPJEstabelecimento_800005 = String.Empty;
            EquipamentoRecebimento_800006 = String.Empty;
            CodigoControle_800007 = String.Empty;
        }

        /// <summary>
        /// Codes for tag 011-000. The numbers are sent as they are, so do not renumber.
        /// </summary>
        public enum TIPO_TRANSACAO
        {
            OUTRA_OPERACAO_ADMINISTRATIVA = 0,
            FECHAMENTO = 1,
            CREDITO_VISTA = 10,
            CREDITO_PARCELADO_ESTABELECIMENTO = 11,
            CREDITO_PARCELADO_ADMINISTRADORA = 12,
            PRE_AUTORIZACAO_CARTAO = 13,
            DEBITO_AVISTA = 20,
            DEBITO_PRE_DATADO = 21,
            DEBITO_PARCELADA = 22,
            DEBITO_PRE_DATADO_FORCADA = 24,
            OUTROS_CARTOES = 30,
            CDC = 40,
            CONSULTA_CDC = 41,
            VOUCHER = 60,
            CONSULTA_CHEQUE = 70,
            GARANTIA_CHEQUE = 71,
            OUTRAS = 99
        }
        public enum TIPO_CARTAO
        {
            NAO_DEFINIDO = 0,
            CREDITO = 1,
            DEBITO = 2,
            VOUCHER = 3,
            Credito = CREDITO,
            Debito = DEBITO,
            Voucher = VOUCHER,
            Outros = NAO_DEFINIDO,
        }
        public enum TIPO_FINANCIAMENTO
        {
            NAO_DEFINIDO = 0,
            AVISTA = 1,
            PARCELADO_EMISSOR = 2,
            PARCELADO_ESTABELECIMENTO = 3,
            PRE_DATADO = 4,
            PRE_DATADO_FORCADO = 5,
            A_vista = AVISTA,
            Parcelado_Adm = PARCELADO_EMISSOR,
            Parcelado_Loja = PARCELADO_ESTABELECIMENTO,

        }
        /// <summary>
        /// Different numbering from TIPO_FINANCIAMENTO: here cash payment is 0.
        /// </summary>
        public enum TIPO_FINANCIAMENTO_MULTIPLUS
        {
            VISTA = 0,
            PARCELADO = 1,
            Credito_Avista = VISTA,
            Parcelado_Cartao = PARCELADO,
        }
        public enum TIPO_PARCELAMENTO
        {
            ESTABELECIMENTO = 0,
            ADMINISTRADORA = 1,
            Administradora = ADMINISTRADORA,
            Lojista = ESTABELECIMENTO,
        }
        /// <summary>
        /// The reverse of TIPO_PARCELAMENTO: store-side instalments are 1 here but 0 there.
        /// </summary>
        public enum TIPO_PARCELAMENTO_MULTIPLUS
        {
            ADM = 0,
            LOJA = 1,
            Administradora = ADM,
            LojistaSemJuros = LOJA,
        }
        public enum MODALIDADE_CAPPTA
        {
            CREDITO = 1,
            DEBITO = 2,
            PRIVATE = 3,
            VOUCHER = 4,
            CREDIARIO = 5,
            Credito = CREDITO,
            Debito = DEBITO,
            Vouchet = VOUCHER,
        }
        /// <summary>
        /// Each cancellation code is its operation plus 50. For example, VENDA 1 gives 51 and
        /// PAGAMENTO_CONTA_CARTAO 11 gives 61.
        /// </summary>
        public enum OPERACAO
        {
            VENDA = 1,
            CANCELAMENTO_VENDA = 51,
            PRE_AUTORIZACAO = 2,
            CANCELAMENTO_PRE_AUTORIZACAO = 52,
            CONSULTA_CARTAO = 3,
            CONSUTLA_CHEQUE = 4,
            GARANTIA_CHEQUE = 5,
            SAQUE = 6,
            DOACAO_DINHEIRO = 8,
            DOACAO_CARTAO = 9,
            PAGAMENTO_CONTA_DINHEIRO = 10,
            CANCELAMENTO_PAGAMENTO_CONTA_DINHEIRO = 60,
            PAGAMENTO_CONTA_CARTAO = 11,
            CANCELAMENTO_PAGAMENTO_CONTA_CARTAO = 61,
            COMPRA_RECARGA_CELULAR_DINHEIRO = 12,
            COMPRA_RECARGA_CELULAR_CARTAO = 13,
            FECHAMENTO = 48,
            OUTRA_OPERACAO_ADMINISTRATIVA = 49
        }
        /// <summary>
        /// Code for tag 004-000.
        /// </summary>
        public enum TIPO_MOEDA
        {
            REAL = 0,
            DOLAR = 1,
            MOEDA_CORRENTE = REAL,
            Real = REAL,
        }
    }
}
