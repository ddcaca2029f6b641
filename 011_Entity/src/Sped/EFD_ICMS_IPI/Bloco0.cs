using System.Collections.Generic;
using System.Linq;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// Block 0 of the EFD ICMS/IPI file, holding the opening, identification and reference records.
    /// </summary>
    public class Bloco0
    {
        #region 0 - ABERTURA, IDENTIFICACAO E REFERENCIAS
        public Registro0000 Abertura { get; set; }
        public Registro0001 AberturaBloco { get; set; }
        public Registro0002 ClassificacaoEstabelecimento { get; set; }
        public Registro0005 DadosComplementares { get; set; }
        public List<Registro0015> ContribuinteSubstituto { get; set; }
        #endregion 0 - ABERTURA, IDENTIFICACAO E REFERENCIAS

        #region 1 - ABERTURA DO ARQUIVO DIGITAL E IDENTIFICACAO DO CONTADOR
        public Registro0100 Contabilista { get; set; }
        public List<Registro0150> Participantes { get; set; }
        public List<Registro0190> UnidadesMedida { get; set; }
        public List<Registro0200> ItensIdentificacao { get; set; }
        public List<Registro0300> Armazenagens { get; set; }
        public List<Registro0400> NaturezasOperacao { get; set; }
        public List<Registro0450> InformacoesComplementares { get; set; }
        public List<Registro0460> ObservacoesLancamento { get; set; }
        public List<Registro0500> PlanoContas { get; set; }
        public List<Registro0600> CentrosCusto { get; set; }
        #endregion 1 - ABERTURA DO ARQUIVO DIGITAL E IDENTIFICACAO DO CONTADOR

        public Registro0990 EncerramentoBloco0 { get; set; }

        /// <summary>
        /// Adds each record's own count plus every list entry's count; an empty list adds 0. Any
        /// record or list set to null makes this throw.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                return Abertura.QuantRegistros +
                       AberturaBloco.QuantRegistros +
                       ClassificacaoEstabelecimento.QuantRegistros +
                       DadosComplementares.QuantRegistros +
                       ContribuinteSubstituto.Sum(i => i.QuantRegistros) +
                       Contabilista.QuantRegistros +
                       Participantes.Sum(i => i.QuantRegistros) +
                       UnidadesMedida.Sum(i => i.QuantRegistros) +
                       ItensIdentificacao.Sum(i => i.QuantRegistros) +
                       Armazenagens.Sum(i => i.QuantRegistros) +
                       NaturezasOperacao.Sum(i => i.QuantRegistros) +
                       InformacoesComplementares.Sum(i => i.QuantRegistros) +
                       ObservacoesLancamento.Sum(i => i.QuantRegistros) +
                       PlanoContas.Sum(i => i.QuantRegistros) +
                       CentrosCusto.Sum(i => i.QuantRegistros) +
                       EncerramentoBloco0.QuantRegistros;
            }
        }

        /// <summary>
        /// Every member is created up front so that QuantRegistros never meets a null.
        /// </summary>
        public Bloco0()
        {
            Abertura = new Registro0000();
            AberturaBloco = new Registro0001();
            ClassificacaoEstabelecimento = new Registro0002();
            DadosComplementares = new Registro0005();
            ContribuinteSubstituto = new List<Registro0015>();
            Contabilista = new Registro0100();
            Participantes = new List<Registro0150>();
            UnidadesMedida = new List<Registro0190>();
            ItensIdentificacao = new List<Registro0200>();
            Armazenagens = new List<Registro0300>();
            NaturezasOperacao = new List<Registro0400>();
            InformacoesComplementares = new List<Registro0450>();
            ObservacoesLancamento = new List<Registro0460>();
            PlanoContas = new List<Registro0500>();
            CentrosCusto = new List<Registro0600>();
            EncerramentoBloco0 = new Registro0990();
        }
    }
}
