/*
 * Holds one load list (romaneio): a vehicle, a branch, a number and a state, plus the product rows
 * of the movements tied to it. The constructor sets empty ids, default dates, state NONE and an
 * active Status, and it builds a new Veiculo and a new Funcionario. The four TotalMovimento__
 * totals are set from outside, and the capacity helpers, ClienteRelacionado and ProdutoRelacionado
 * all compute from those totals and from MovimentoRelacionado. Callers run isBlocked before any
 * change, and it throws once the list is concluded or cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace Entity {
    [Serializable]
    public class Romaneio {
        /// <summary>
        /// Message texts for validation and screen errors; isBlocked throws ROMANEIO_CONCLUIDO and
        /// ROMANEIO_CANCELADO.
        /// </summary>
        public const string NAO_POSSUI_IDE = "Romaneio não possui identificador.";
        public const string NAO_POSSUI_SITUACAO = "Situação não definida.";
        public const string NAO_POSSUI_FILIAL = "Não conseguimos identificar a filial.";
        public const string NAO_POSSUI_NUMERO = "Número romaneio é obrigatório.";
        public const string NAO_POSSUI_VEICULO = "Veículo no romaneio é obrigatório.";
        public const string ROMANEIO_EXISTE_MOVIMENTO_ASSOCIADO = "Existe movimento relacionado a esse romaneio.";
        public const string ERROR_MODO_TELA_NAO_RECONHECIDO = "Não conseguimos identificar o modo da tela de Romaneio.";

        public const string NAO_SELECIONADO = "Selecione um romaneio.";
        public const string NAO_RELACIONADO = "Movimento não está relacionado a um Romaneio.";
        public const string MOVIMENTO_NAO_SELECIONADO = "Movimento não foi encontrado.";

        public const string ROMANEIO_CONCLUIDO = "Operação não permitida, romaneio concluído.";
        public const string ROMANEIO_CANCELADO = "Operação não permitida, romaneio cancelado.";

        /// <summary>
        /// Situacao stores these values as an int. Aliases share a value, so getSituacao gives
        /// Finalizado and CONCLUIDA the same text. ONLY_ACTIVE (-1) and EmberaberoOuNaoFinalizado
        /// (6) get no icon from getImageSituacaoSource.
        /// </summary>
        public enum SITUACAO {
            [Description("Inativo")]
            ONLY_ACTIVE = -1,
            [Description("None")]
            NONE = 0,
            [Description("Em andamento")]
            ANDAMENTO = 1,
            [Description("Em separação")]
            SEPARACAO = 2,
            [Description("Em transporte")]
            TRANSPORTE = 3,
            [Description("Concluído")]
            CONCLUIDA = 4,
            [Description("Cancelado")]
            CANCELADO = 5,
            [Description("Cancelado")] Cancelado = CANCELADO,
            [Description("Concluído")] Finalizado = CONCLUIDA,
            [Description("Em andamento")] Aberto = ANDAMENTO,
            [Description("None")] Todos = NONE,
            // Released for billing while being picked, billed while in transport.
            [Description("Em separação")] LiberadoFaturamento = SEPARACAO,
            [Description("Em transporte")] Faturado = TRANSPORTE,
            // Search option: every state before the end.
            [Description("Em aberto ou não finalizado")]
            EmberaberoOuNaoFinalizado = 6,
            [Description("None")] TODOS = NONE
        }
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public int Numero { get; set; }
        public int Filial__Codigo { get; set; }
        public DateTime Data { get; set; }
        public Veiculo Veiculo { get; set; }
        /// <summary>
        /// Reads and writes through the attached Veiculo object, so Veiculo must not be null, and a
        /// set changes the Ide of that same instance.
        /// </summary>
        public Guid Veiculo__Ide {
            get { return Veiculo.Ide; }
            set { Veiculo.Ide = value; }
        }
        public int Situacao { get; set; }
        public DateTime SituacaoData { get; set; }
        public Funcionario SituacaoAlteradoPor { get; set; }
        /// <summary>
        /// Like Veiculo__Ide, this goes through SituacaoAlteradoPor, which must not be null.
        /// </summary>
        public Guid SituacaoAlteradoPor__Ide {
            get { return SituacaoAlteradoPor.Ide; }
            set { SituacaoAlteradoPor.Ide = value; }
        }
        public string Descricao { get; set; }
        public Guid Mdfe__Ide { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }
        public List<Movimento_ProdutoWrapper> MovimentoRelacionado { get; set; }

        public Romaneio() {
            Ide = Guid.Empty;
            Id = 0;
            Numero = 0;
            Filial__Codigo = 0;
            Data = Tool.getDefaultDateTime();
            Veiculo = new Veiculo();
            Situacao = (int)SITUACAO.NONE;
            SituacaoData = Tool.getDefaultDateTime();
            SituacaoAlteradoPor = new Funcionario();
            Mdfe__Ide = Guid.Empty;
            Status = (int)Registro.Status.ATIVO;
            DataAlteracao = Tool.getDefaultDateTime();
            MovimentoRelacionado = new List<Movimento_ProdutoWrapper>();
        }

        /// <summary>
        /// These totals are not computed in this class and stay 0 until a caller fills them, and
        /// the capacity members below compute from them.
        /// </summary>
        public decimal TotalMovimento__PesoBruto { get; set; }
        public decimal TotalMovimento__PesoLiquido { get; set; }
        public decimal TotalMovimento__TotalFinal { get; set; }
        public decimal TotalMovimento__QtdeMovimento { get; set; }
        #region AUXILIARES
        public string Veiculo__Nome => Veiculo.getNome;
        /// <summary>
        /// Gross weight over vehicle capacity, e.g. PesoBruto 1200 and CapacidadeKG 1000 give the
        /// two numbers joined by "/".
        /// </summary>
        public string getCapacidadeVeiculo => $"{TotalMovimento__PesoBruto.toIntOrDecimalString()}/{Veiculo.CapacidadeKG.toIntOrDecimalString()}";
        /// <summary>
        /// The test is strictly greater, so a load of exactly 1000 on a 1000 kg vehicle is not
        /// full.
        /// </summary>
        public bool isVeiculoFull => TotalMovimento__PesoBruto > Veiculo.CapacidadeKG;
        public string getLogConcluiu => string.Format("Concluiu o romaneio: {0} - número: {1}", this.Ide, this.Numero);
        public string getLogAssociou(Movimento movimento) => string.Format("Associou movimento: {0} no Romaneio:{1} - número: {2}", movimento.getSeqOrIde, this.Ide, this.Numero);
        /// <summary>
        /// This method is static, so it takes the list's Ide from movimento.Romaneio rather than
        /// from this instance; that Romaneio must be set.
        /// </summary>
        public static string getLogRemoveuAssociacao(Movimento movimento) => string.Format("Removeu associação do movimento: {0} no Romaneio:{1}", movimento.getSeqOrIde, movimento.Romaneio.Ide);
        /// <summary>
        /// Projected load if the movement is added: 3800 already loaded plus a Peso_Bruto of 1500
        /// gives 5300.
        /// </summary>
        public decimal getCapacidadeCalculada(Movimento movimento) => TotalMovimento__PesoBruto + movimento.Peso_Bruto;
        /// <summary>
        /// This can go negative: a capacity of 5000 minus 5300 gives -300.
        /// </summary>
        public decimal getCapacidadeRestante(Movimento movimento) => Veiculo.CapacidadeKG - getCapacidadeCalculada(movimento);
        /// <summary>
        /// Gives one Movimento per distinct movement Ide, taken from the first product row of its
        /// group. The inner FirstOrDefault always matches that first row, because every row in the
        /// group has the key's Ide.
        /// </summary>
        public List<Movimento> ClienteRelacionado => MovimentoRelacionado.GroupBy(i => i.Movimento.Ide).Select(i => i.FirstOrDefault(j => j.Movimento.Ide.Equals(i.Key)).Movimento).ToList();
        /// <summary>
        /// Merges rows by the product's branch code and sums Qtde and Valor_Final. For example,
        /// rows of quantity 2 and 3 with values 10 and 15 give Qtde 5 and Valor_Final 25. All other
        /// fields of the new Movimento_Produto keep their defaults.
        /// </summary>
        public List<Movimento_Produto> ProdutoRelacionado => MovimentoRelacionado.GroupBy(i => i.Produto.getCodigo_PadraoFilial)
            .Select(i => new Movimento_Produto {
                Produto = i.FirstOrDefault(j => j.Produto.getCodigo_PadraoFilial.Equals(i.Key)).Produto,
                Qtde = i.Sum(j => j.Movimento_Produto.Qtde),
                Valor_Final = i.Sum(j => j.Movimento_Produto.Valor_Final),
            }).ToList();
        public string getSituacao => ((SITUACAO)Situacao).toStringDescription();
        /// <summary>
        /// NONE and any value without a case give an empty path.
        /// </summary>
        public string getImageSituacaoSource {
            get {
                switch (Situacao) {
                    case (int)SITUACAO.ANDAMENTO:
                        return "/Resources/img/icons/andamento.png";
                    case (int)SITUACAO.SEPARACAO:
                        return "/Resources/img/icons/separacao.png";
                    case (int)SITUACAO.TRANSPORTE:
                        return "/Resources/img/icons/transporte.png";
                    case (int)SITUACAO.CONCLUIDA:
                        return "/Resources/img/icons/concluida.png";
                    case (int)SITUACAO.CANCELADO:
                        return "/Resources/img/icons/conferencia.png";
                    default:
                        return string.Empty;
                }
            }
        }
        #endregion
        #region VALIDACOES
        /// <summary>
        /// Returns normally for every other state, and checks CONCLUIDA before CANCELADO.
        /// </summary>
        public void isBlocked() {
            if (Situacao.Equals(SITUACAO.CONCLUIDA.toInt()))
                throw new ExceptionFP(ROMANEIO_CONCLUIDO);

            if (Situacao.Equals(SITUACAO.CANCELADO.toInt()))
                throw new ExceptionFP(ROMANEIO_CANCELADO);
        }
        #endregion
    }
}
