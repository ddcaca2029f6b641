/*
 * Extends the Movimento entity to build the rows of an MDF-e manifest and to set up default
 * records for its fiscal documents. Unloading cities, route states, drivers, loose invoice keys
 * and linked authorized movements all go into the shared MovMDFe list. Each add method calls a
 * validation that throws ExceptionFP before anything is appended, and its duplicate checks ignore
 * rows whose Status is EXCLUIDO. Removal here only marks rows EXCLUIDO, and the active views
 * MDFeOnlyAtivos and MDFeOnlyAtivosNotas feed the cargo totals. Adding a note or a movement also
 * adds its unloading city when no active city row matches it. The fill*DefaultValues methods
 * create fresh NF-e, NFC-e, CF-e, MDF-e or NFS-e records and end with shared defaults, while the
 * remaining members derive flags, icon paths, totals and download authorizations from the
 * movement's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace Entity
{
    public partial class Movimento : ICloneable
    {
        #region TipoCarga

        #region addMDFeDescarregamento

        /// <summary>
        /// Called directly, and also automatically by addMDFeNotaAvulsa and addMDFeMovimento when
        /// no active unloading-city row matches the new row's city. The row gets a fresh Guid and
        /// is tied to this movement through Movimento__Ide.
        /// </summary>
        public void addMDFeDescarregamento(Cidades cidade)
        {
            validAddCidadeDescarregamento(cidade);
            MovMDFe.Add(new MovimentoMDFe
            {
                Ide = System.Guid.NewGuid(), Movimento__Ide = Ide, Tipo = MovimentoMDFe.TIPO.CIDADE_DESCARREGAMENTO.toInt(),
                CidadeDescarregamento = cidade
            });
        }

        #endregion

        #endregion

        #region Percurso

        #region addMDFePercurso

        /// <summary>
        /// The route lists only the states crossed between origin and destination. Adding either
        /// end state is rejected, as is a state already present in an INF_PERCURSO row that is not
        /// EXCLUIDO. A state from an excluded row can therefore be added again.
        /// </summary>
        private void validAddUFPercurso(int uf)
        {
            if (Efetivado) throw new ExceptionFP("MDF-e já efetivada.");
            if (MovMDFe.Any(i =>
                i.UFPercurso.Equals(uf) &&
                i.Tipo.Equals(MovimentoMDFe.TIPO.INF_PERCURSO.toInt()) &&
                !i.Status.Equals(Registro.Status.EXCLUIDO.toInt()))) throw new ExceptionFP("UF já foi adicionada");
            if (uf.Equals(UFIniMDFe)) throw new ExceptionFP("UF de Origem não entra no percurso");
            if (uf.Equals(UFFimMDFe)) throw new ExceptionFP("UF de Destino não entra no percurso");
        }

        /// <summary>
        /// The caller passes the state's description text, which is mapped to the UF enum.
        /// Validation and storage then both use the enum's integer value, so comparisons against
        /// UFIniMDFe and UFFimMDFe are integer comparisons.
        /// </summary>
        public void addMDFePercurso(string uf)
        {
            UF UF = uf.getValueFromDescription<UF>();
            validAddUFPercurso(UF.toInt());
            MovMDFe.Add(new MovimentoMDFe
            {
                Ide = System.Guid.NewGuid(),
                Movimento__Ide = Ide,
                Tipo = MovimentoMDFe.TIPO.INF_PERCURSO.toInt(),
                UFPercurso = UF.toInt()
            });
        }

        /// <summary>
        /// Unlike the other add validations, this one checks the Cancelado and Encerrado flags of
        /// Dados_NFe rather than Efetivado. The count test uses &gt;= 10, so ten active drivers is
        /// the ceiling and the eleventh is refused. The length test counts digits only:
        /// "123.456.789-09" strips to 11 and passes that step.
        /// </summary>
        private void validAddCondutor(string nome, string cpf)
        {
            if (Dados_NFe.Cancelado) throw new ExceptionFP("MDF-e já foi desefetivado");
            if (Dados_NFe.Encerrado) throw new ExceptionFP("MDF-e já foi encerrado");
            if (MDFeOnlyAtivosCondutor.Count >= 10) throw new ExceptionFP("Número máximo de condutores atingido");
            if (string.IsNullOrEmpty(nome)) throw new ExceptionFP("Nome do condutor é obrigatório");
            if (cpf.clearCaracteresEspeciais().Length != 11) throw new ExceptionFP("CPF do condutor deve ter 11 números");
            if (!Tool.valCPF_CNPJ(cpf)) throw new ExceptionFP("CPF inválido");

            // The duplicate test compares the name and the CPF exactly as they were passed in,
            // against CONDUTOR rows that are not EXCLUIDO.
            if (MovMDFe.Any(i =>
                    i.CondutorNome.Equals(nome) &&
                    i.CondutorCPF.Equals(cpf) &&
                    i.Tipo.Equals(MovimentoMDFe.TIPO.CONDUTOR.toInt()) &&
                    !i.Status.Equals(Registro.Status.EXCLUIDO.toInt())))
                throw new ExceptionFP("Nome e CPF do condutor já foi adicionado");
        }

        /// <summary>
        /// pendente is only stored on the row as CondutorPendente; it plays no part in the
        /// validation.
        /// </summary>
        public void addMDFeCondutor(string nome, string cpf, bool pendente = false)
        {
            validAddCondutor(nome, cpf);
            MovMDFe.Add(new MovimentoMDFe
            {
                Ide = System.Guid.NewGuid(), Movimento__Ide = Ide, Tipo = MovimentoMDFe.TIPO.CONDUTOR.toInt(),
                CondutorNome = nome, CondutorCPF = cpf, CondutorPendente = pendente
            });
        }

        public void addMDFeNotaAvulsa(string chaveNFe, decimal pesoTotalNota, decimal valorTotalNota, Cidades cidade)
        {
            // The row is built before validation because validMDFeNotaAvulsa inspects its key,
            // state and city. Only the city's UF and name are copied onto the row, not the Cidades
            // object itself.
            MovimentoMDFe mdfe = new MovimentoMDFe
            {
                Ide = System.Guid.NewGuid(),
                Movimento__Ide = Ide,
                Tipo = MovimentoMDFe.TIPO.NOTA_AVULSA.toInt(),
                ChaveNFe = chaveNFe,
                PesoTotalCarga = pesoTotalNota,
                ValorCarga = valorTotalNota,
                UFDescarregamento = cidade.UF,
                CidadeNomeDescarregamento = cidade.Cidade
            };
            // Validation runs before Add, so the new row is not yet among MDFeOnlyAtivosNotas
            // while the duplicate-key and same-state checks run.
            validMDFeNotaAvulsa(mdfe);
            MovMDFe.Add(mdfe);

            // The city match ignores case and accents, so "São Paulo" and "sao paulo" count as the
            // same city and no second unloading row is created.
            if (!MDFeOnlyAtivos.Any(i =>
                i.CidadeDescarregamento.UF.equalsIgnoreCaseAccents(mdfe.UFDescarregamento) &&
                i.CidadeDescarregamento.Cidade.equalsIgnoreCaseAccents(mdfe.CidadeNomeDescarregamento) &&
                i.Tipo.Equals(MovimentoMDFe.TIPO.CIDADE_DESCARREGAMENTO.toInt()))) addMDFeDescarregamento(cidade);
        }

        /// <summary>
        /// The key must be exactly 44 characters long and must not already appear among the active
        /// notes. Every active note must share one unloading state: if the existing notes unload in
        /// SP, a note for PR is rejected. With no active notes, any state passes.
        /// </summary>
        private void validMDFeNotaAvulsa(MovimentoMDFe mdfe)
        {
            if (Efetivado) throw new ExceptionFP(MOVIMENTO_EFETIVADO);
            if (MDFeOnlyAtivosNotas.Select(i => i.ChaveNFe).Contains(mdfe.ChaveNFe))
                throw new ExceptionFP("Chave já informada para esse MDF-e");
            if (!mdfe.ChaveNFe.Length.Equals(44)) throw new ExceptionFP("Chave NF-e inválida");
            if (string.IsNullOrEmpty(mdfe.UFDescarregamento)) throw new ExceptionFP("Informe uma UF para descarregamento");
            if (string.IsNullOrEmpty(mdfe.CidadeNomeDescarregamento))
                throw new ExceptionFP("Informe uma cidade para descarregamento");
            if (MDFeOnlyAtivosNotas.Any(i => !i.UFDescarregamento.equalsIgnoreCaseAccents(mdfe.UFDescarregamento)))
                throw new ExceptionFP("Município com UF divergente da UF de descarregamento");
        }

        /// <summary>
        /// The movement needs a non-empty Ide and an NFe_Situacao equal to the AUTORIZADA
        /// description text. An INF_NFE row linked to the same movement Ide blocks the add unless
        /// that row is EXCLUIDO. The state check compares the active notes against mov.Cli_For.UF.
        /// </summary>
        private void validAddMDFeMovimento(Movimento mov)
        {
            if (Efetivado) throw new ExceptionFP(MOVIMENTO_EFETIVADO);
            if (mov.Ide.isEmpty()) throw new ExceptionFP("Ide do movimento não existe!");
            if (!mov.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()))
                throw new ExceptionFP("Nota precisa estar autorizada para ser adicionada.");
            if (MovMDFe.Any(i =>
                i.Tipo.Equals(MovimentoMDFe.TIPO.INF_NFE.toInt()) &&
                i.MovimentoRelacionado != null && i.MovimentoRelacionado.Ide.Equals(mov.Ide) &&
                !i.Status.Equals(Registro.Status.EXCLUIDO.toInt()))) throw new ExceptionFP("Movimento já foi adicionado");

            if (MDFeOnlyAtivosNotas.Any(i => !i.UFDescarregamento.equalsIgnoreCaseAccents(mov.Cli_For.UF)))
                throw new ExceptionFP("Município com UF divergente da UF de descarregamento");
        }

        /// <summary>
        /// Unloading state and city come from the client/supplier's Cidades record. Weight comes
        /// from Peso_Bruto and value from Total_Final, so these feed getTotalPesoCargaMDFe and
        /// getTotalValorCargaMDFe when the row counts among the active notes.
        /// </summary>
        public void addMDFeMovimento(Movimento mov)
        {
            validAddMDFeMovimento(mov);
            MovMDFe.Add(new MovimentoMDFe
            {
                Ide = System.Guid.NewGuid(), Movimento__Ide = Ide, Tipo = MovimentoMDFe.TIPO.INF_NFE.toInt(),
                MovimentoRelacionado = mov,
                UFDescarregamento = mov.Cli_For.Cidades.UF, CidadeNomeDescarregamento = mov.Cli_For.Cidades.Cidade,
                PesoTotalCarga = mov.Peso_Bruto, ValorCarga = mov.Total_Final
            });

            if (!MDFeOnlyAtivos.Any(i =>
                i.CidadeDescarregamento.UF.equalsIgnoreCaseAccents(mov.Cli_For.Cidades.UF) &&
                i.CidadeDescarregamento.Cidade.equalsIgnoreCaseAccents(mov.Cli_For.Cidades.Cidade) &&
                i.Tipo.Equals(MovimentoMDFe.TIPO.CIDADE_DESCARREGAMENTO.toInt()))) addMDFeDescarregamento(mov.Cli_For.Cidades);
        }

        /// <summary>
        /// This is a soft delete: matching rows stay in MovMDFe with Status set to EXCLUIDO, and
        /// lookup is by Ide. Every row in lo must exist in MovMDFe, because FirstOrDefault yields
        /// null otherwise and the assignment then throws. Unloading cities that were added
        /// automatically are not touched unless they are passed in too.
        /// </summary>
        public void removeMDFeMovimento(List<MovimentoMDFe> lo)
        {
            validRemoveMDFeMovimento();
            foreach (MovimentoMDFe obj in lo)
            {
                MovMDFe.FirstOrDefault(i => i.Ide.Equals(obj.Ide)).Status = Registro.Status.EXCLUIDO.toInt();
            }
        }

        private void validRemoveMDFeMovimento()
        {
            if (Efetivado) throw new ExceptionFP(MOVIMENTO_EFETIVADO);
        }
        #endregion
        #endregion

        #region getters

        /// <summary>
        /// The totals sum only active notes, so excluded rows drop out of the weight, value and
        /// count at once.
        /// </summary>
        public decimal getTotalValorCargaMDFe => MDFeOnlyAtivosNotas.Sum(i => i.ValorCarga);
        public decimal getTotalPesoCargaMDFe => MDFeOnlyAtivosNotas.Sum(i => i.PesoTotalCarga);
        public int QuantNotasMDFe => MDFeOnlyAtivosNotas.Count();
        public string Veiculo__getNome => Veiculo.getNome;
        public string MDFe__NFe_Situacao => MDFe.NFe_Situacao;
        /// <summary>
        /// Formats as series-number, for example series 1 and number 250 give "1-250". It is empty
        /// while the number is 0 or negative, which is the case before an MDF-e number has been
        /// assigned.
        /// </summary>
        public string getStr_MDFe => MDFe__Numero_Nota > 0 ? string.Format("{0}-{1}", MDFe__Serie, MDFe__Numero_Nota) : string.Empty;

        /// <summary>
        /// Reads and writes go straight through to the MDFe document record, so the record must not
        /// be null.
        /// </summary>
        public int MDFe__Numero_Nota
        {
            get => MDFe.Numero_Nota;
            set => MDFe.Numero_Nota = value;
        }

        public int MDFe__Serie
        {
            get => MDFe.Serie;
            set => MDFe.Serie = value;
        }

        #endregion

        #region fill_MovimentoNFE

        public int ProdutosContados { get; set; }
        public decimal UnidadesContadas { get; set; }

        /// <summary>
        /// Each fill*DefaultValues method calls this last. Branch, link to this movement, emission
        /// time (now) and normal emission type are therefore set after the document-specific
        /// initializer has run.
        /// </summary>
        public void fillDfeDefaultValues(Movimento_NFe Dfe)
        {
            Dfe.Filial = Filial.Codigo;
            Dfe.Movimento__Ide = Ide;
            Dfe.Data_Emissao = System.DateTime.Now;
            Dfe.Tipo_Emissao = Movimento_NFe.TIPO_EMISSAO.Normal.toInt();
        }

        /// <summary>
        /// The NF-e direction follows the movement: ENTRADA movements get an entry document,
        /// everything else an exit document. Returns to a supplier get finalidade DEVOLUCAO and
        /// returns from a customer get AJUSTE; any other operation gets NORMAL.
        /// </summary>
        public void fillNfeDefaultValues()
        {
            NFe = new Movimento_NFe
            {
                Serie = Filial.NFe_Serie,
                Tipo_Ambiente = Filial.NFe_Ambiente,
                Tipo_Documento = Tipo.Equals(TIPO_MOVIMENTO.ENTRADA.toStringDescription())
                    ? Movimento_NFe.TIPO_DOCUMENTO.ENTRADA.toInt()
                    : Movimento_NFe.TIPO_DOCUMENTO.SAIDA.toInt(),
                Modelo = Filial.NFe_Modelo
            };
            if (Tipo_Operacao.Equals(Operacao.TIPO.DEVOLUCAO_FORNECEDOR.toStringDescription()))
                NFe.Finalidade = Movimento_NFe.FINALIDADE.DEVOLUCAO.toInt();
            else if (Tipo_Operacao.Equals(Operacao.TIPO.DEVOLUCAO_CLIENTE.toStringDescription()))
                NFe.Finalidade = Movimento_NFe.FINALIDADE.AJUSTE.toInt();
            else
                NFe.Finalidade = Movimento_NFe.FINALIDADE.NORMAL.toInt();
            fillDfeDefaultValues(NFe);
        }

        /// <summary>
        /// NFC-e is always an exit document with normal purpose; series, environment and model come
        /// from the branch's NFC-e settings.
        /// </summary>
        public void fillNfceDefaultValues()
        {
            NFCe = new Movimento_NFe
            {
                Serie = Filial.NFCe_Serie,
                Tipo_Ambiente = Filial.NFCe_Ambiente,
                Tipo_Documento = Movimento_NFe.TIPO_DOCUMENTO.SAIDA.toInt(),
                Modelo = Filial.NFCe_Modelo,
                Finalidade = Movimento_NFe.FINALIDADE.NORMAL.toInt()
            };
            fillDfeDefaultValues(NFCe);
        }

        /// <summary>
        /// CF-e sets no series and no environment here; its model is the fixed CFe enum value
        /// rather than a branch setting.
        /// </summary>
        public void fillCfeDefaultValues()
        {
            CFe = new Movimento_NFe
            {
                Tipo_Documento = Movimento_NFe.TIPO_DOCUMENTO.SAIDA.toInt(),
                Modelo = Movimento_NFe.MODELO.CFe.toInt(),
                Finalidade = Movimento_NFe.FINALIDADE.NORMAL.toInt()
            };
            fillDfeDefaultValues(CFe);
        }

        public void fillMdfeDefaultValues()
        {
            MDFe = new Movimento_NFe
            {
                Serie = Filial.MDFe_Serie,
                Tipo_Ambiente = Filial.MDFe_Ambiente,
                Tipo_Documento = Movimento_NFe.TIPO_DOCUMENTO.SAIDA.toInt(),
                Modelo = Filial.MDFe_Modelo,
                Finalidade = Movimento_NFe.FINALIDADE.NORMAL.toInt()
            };
            fillDfeDefaultValues(MDFe);
        }

        /// <summary>
        /// The NFS-e environment depends on the logged-in session: homologation in debug mode,
        /// production otherwise. No series or model is set here.
        /// </summary>
        public void fillNfseDefaultValues()
        {
            NFSe = new Movimento_NFe
            {
                Tipo_Ambiente = Login.get.DebugMode ? Movimento_NFe.AMBIENTE.HOMOLOGACAO.toInt() : Movimento_NFe.AMBIENTE.PRODUCAO.toInt(),
                Tipo_Documento = Movimento_NFe.TIPO_DOCUMENTO.SAIDA.toInt(),
                Finalidade = Movimento_NFe.FINALIDADE.NORMAL.toInt()
            };
            fillDfeDefaultValues(NFSe);
        }

        #endregion

        #region boolean

        /// <summary>
        /// The clauses short-circuit, so a null Gourmet stops evaluation before
        /// SolicitaObservacaoAoLimparPedido is read. The result is true only for a saved,
        /// non-effective movement that has no table and is not a delivery, when the gourmet
        /// settings ask for an observation on clearing an order.
        /// </summary>
        public bool gourmetCheckObsPedido() =>
            Login.get.Gourmet != null &&
            Login.get.Gourmet.SolicitaObservacaoAoLimparPedido &&
            Movimento_Mesa.Mesa.Ide.isEmpty() &&
            !Efetivado &&
            Ide.isNotEmpty() &&
            isNotDelivery();

        /// <summary>
        /// An order here is a movement that has a Movimento_Mesa record whose Mesa has an empty
        /// Ide, that is, a table link without an actual table.
        /// </summary>
        public bool isPedido() => Movimento_Mesa.Ide.isNotEmpty() && Movimento_Mesa.Mesa.Ide.isEmpty();
        public bool isNotPedido() => !isPedido();
        public bool hasMovimentoPai() => MovimentoRelacionadoPai__Ide.isNotEmpty();

        /// <summary>
        /// Applies only to sales, and only when the branch's minimum is above zero and exit was not
        /// released. With a minimum of 100 and Total_Produtos of 80, adding a 15 product gives 95
        /// and throws, while adding 25 gives 105 and passes. The parameter lets callers check
        /// before the product is included.
        /// </summary>
        public void validPossibilidadeDesconto(decimal valorProdutoAdicionado = 0)
        {
            if (Operacao.Tipo.Equals(Operacao.TIPO.VENDA.toStringDescription()) &&
                Login.get.Filial.ValorMinimoDescontoVenda.isGreaterThanZero() &&
                (Total_Produtos + valorProdutoAdicionado) < Login.get.Filial.ValorMinimoDescontoVenda &&
                !Liberou_Saida) throw new ExceptionFP("Desconto não permitido para movimento de valor inferior ao mínimo.");
        }
        #endregion

        #region statics

        public static List<string> tipoOperacaoVendaOuDevolucao() => new List<string>
        {
            Operacao.TIPO.VENDA.toStringDescription(),
            Operacao.TIPO.DEVOLUCAO_CLIENTE.toStringDescription()
        };

        #endregion

        /// <summary>
        /// Divides the whole Total_Produtos by the summed service quantity, so Total_Produtos 300
        /// with quantities 2 and 1 gives 100. If there are no services, or the quantities sum to
        /// zero, decimal division throws DivideByZeroException.
        /// </summary>
        public decimal getValorUnitarioServico() => Total_Produtos / ServicosOnlyEntradaSaida.Sum(i => i.Qtde);

        /// <summary>
        /// A cancellation is the same sequence number with a leading minus, for example 1234
        /// becomes "-1234".
        /// </summary>
        public string getCupomToScanntech(bool cancelamento)
        {
            string cuponCode = Sequencia.ToString();
            return cancelamento ? "-" + cuponCode : cuponCode;
        }

        /// <summary>
        /// Clears the general, financial and stock effectivation groups together, plus the bridge
        /// flag. Dates go to Tool.getDefaultDateTime, user codes to 0, user Ides to Guid.Empty and
        /// machine details to empty strings.
        /// </summary>
        public void resetAllEfetivadoValues()
        {
            Efetivado = Efetivado_Estoque_Bridge = EfetivadoFinanceiro = EfetivadoEstoque = false;
            Efetivado_Data = EfetivadoFinanceiroData = EfetivadoEstoqueData = Util.Tool.getDefaultDateTime();
            Efetivado_Por = EfetivadoFinanceiroPor = EfetivadoEstoquePor = 0;
            Efetivado_Por__Ide = Efetivado_Financeiro_Por__Ide = Efetivado_Estoque_Por__Ide = System.Guid.Empty;
            Efetivado_Machine_Name = Efetivado_Versao = Efetivado_Machine_Mac = string.Empty;
        }

        public void setMotivoCancelamentoMovimento(MotivoCancelamento motivo)
        {
            MotivoCancelamento__Ide = motivo.Ide;
            MotivoCancelamento__Codigo = motivo.Codigo;
        }

        public string getSituacaoMovimento => ((SITUACAO_MOVIMENTO) this.SituacaoMovimento).toStringDescription();

        /// <summary>
        /// Each listed situation maps to an icon file named after its own integer value under the
        /// movement icons folder; any unlisted value returns an empty string.
        /// </summary>
        public string getImageSituacaoSource
        {
            get
            {
                if (SituacaoMovimento.Equals(SITUACAO_MOVIMENTO.PENDENTE.toInt()))
                    return
                        $"/Resources/img/icons/movimento/{SITUACAO_MOVIMENTO.PENDENTE.toInt()}.png";
                else if (SituacaoMovimento.Equals(SITUACAO_MOVIMENTO.AGUARDANDO_PAGAMENTO.toInt()))
                    return
                        $"/Resources/img/icons/movimento/{SITUACAO_MOVIMENTO.AGUARDANDO_PAGAMENTO.toInt()}.png";
                else if (SituacaoMovimento.Equals(SITUACAO_MOVIMENTO.EMBALADO.toInt()))
                    return
                        $"/Resources/img/icons/movimento/{SITUACAO_MOVIMENTO.EMBALADO.toInt()}.png";
                else if (SituacaoMovimento.Equals(SITUACAO_MOVIMENTO.PRONTO_PARA_ENTREGA.toInt()))
                    return $"/Resources/img/icons/movimento/{SITUACAO_MOVIMENTO.PRONTO_PARA_ENTREGA.toInt()}.png";

                else if (SituacaoMovimento.Equals(SITUACAO_MOVIMENTO.ENTREGUE.toInt()))
                    return
                        $"/Resources/img/icons/movimento/{SITUACAO_MOVIMENTO.ENTREGUE.toInt()}.png";
                else if (SituacaoMovimento.Equals(SITUACAO_MOVIMENTO.SAIU_PARA_ENTREGA.toInt()))
                    return
                        $"/Resources/img/icons/movimento/{SITUACAO_MOVIMENTO.SAIU_PARA_ENTREGA.toInt()}.png";
                else if (SituacaoMovimento.Equals(SITUACAO_MOVIMENTO.CANCELADO.toInt()))
                    return
                        $"/Resources/img/icons/movimento/{SITUACAO_MOVIMENTO.CANCELADO.toInt()}.png";
                else if (SituacaoMovimento.Equals(SITUACAO_MOVIMENTO.PRONTO_PARA_EMBALAR.toInt()))
                    return $"/Resources/img/icons/movimento/{SITUACAO_MOVIMENTO.PRONTO_PARA_EMBALAR.toInt()}.png";
                else if (SituacaoMovimento.Equals(SITUACAO_MOVIMENTO.CONFERIDO.toInt()))
                    return
                        $"/Resources/img/icons/movimento/{SITUACAO_MOVIMENTO.CONFERIDO.toInt()}.png";
                else if (SituacaoMovimento.Equals(SITUACAO_MOVIMENTO.AGUARDANDO_CONFERENCIA.toInt()))
                    return $"/Resources/img/icons/movimento/{SITUACAO_MOVIMENTO.AGUARDANDO_CONFERENCIA.toInt()}.png";

                else if (SituacaoMovimento.Equals(SITUACAO_MOVIMENTO.RECUSADO.toInt()))
                    return
                        $"/Resources/img/icons/movimento/{SITUACAO_MOVIMENTO.RECUSADO.toInt()}.png";
                else if (SituacaoMovimento.Equals(SITUACAO_MOVIMENTO.FINALIZADO.toInt()))
                    return
                        $"/Resources/img/icons/movimento/{SITUACAO_MOVIMENTO.FINALIZADO.toInt()}.png";
                else if (SituacaoMovimento.Equals(SITUACAO_MOVIMENTO.INTEGRADO.toInt()))
                    return $"/Resources/img/icons/movimento/{SITUACAO_MOVIMENTO.INTEGRADO.toInt()}.png";
                else if (SituacaoMovimento.Equals(SITUACAO_MOVIMENTO.Conferindo.toInt()))
                    return $"/Resources/img/icons/movimento/{SITUACAO_MOVIMENTO.Conferindo.toInt()}.png";
                else
                    return string.Empty;
            }
        }
        /// <summary>
        /// Commissions are recomputed per product from its type's percentage first, and calcTotais
        /// runs afterwards so that the totals reflect the new commissions.
        /// </summary>
        public void resetComissao()
        {
            foreach (Movimento_Produto i in ProdutosOnlyEntradaSaida) i.calcComissao(i.getPercComissaoByProdutoTipo);
            calcTotais();
        }

        public decimal getTotalLiquidoProdutos() => ProdutosOnlyEntradaSaida.Sum(i => i.Total_Liquido);

        /// <summary>
        /// With a positive validity, a recalculation is due only when more whole days than the
        /// validity have passed since Data. A movement dated 10 days ago qualifies with validity 7
        /// but not with validity 10. A validity of zero or less skips the age test entirely.
        /// </summary>
        public bool needsRecalculate(int validadeVenda) =>
            validadeVenda > 0
                ? (DateTime.Now.Date - Data.Date).Days > validadeVenda && validRecalculate()
                : validRecalculate();

        /// <summary>
        /// Recalculation is allowed only while the movement is not effective and has no NFC-e, NF-e
        /// or CF-e record with an Ide.
        /// </summary>
        private bool validRecalculate() =>
            !Efetivado &&
            NFCe.Ide.isEmpty() &&
            NFe.Ide.isEmpty() &&
            CFe.Ide.isEmpty();

        public string getDescricao =>
            Operacao.Descricao.isEmpty() ? Operacao.Nome : Operacao.Descricao;

        public string getDataHora => Data.toStringDateTimeOrEmpty();

        #region getters

        public decimal getTotalServicos => ServicosOnlyEntradaSaida.Sum(i => i.Valor_Total);
        public decimal getTotalServicosMenosComissao => getTotalServicos - getTotalComissaoSoma;
        public decimal getTotalProdutosMenosServico => Total_Produtos - getTotalServicos;

        public decimal getTotalProdutosMenosServicoMenosComissao =>
            Total_Produtos - getTotalServicos - getTotalComissaoSoma;

        public decimal getQuantidadeServico => ServicosOnlyEntradaSaida.Sum(i => i.Qtde);
        /// <summary>
        /// Product quantity is the total quantity minus the quantity of service rows.
        /// </summary>
        public decimal getQuantidadeProdutos => getQtde_Total.toDecimal() - getQuantidadeServico;

        /// <summary>
        /// Builds a new list on each read, so callers can add entries without changing the stored
        /// comma string. Entries are not trimmed, so "a, b" yields "a" and " b".
        /// </summary>
        public List<string> getAutorizadoDownloadXml => AutorizadoDownloadXmlNfe.isEmpty()
            ? new List<string>()
            : AutorizadoDownloadXmlNfe.Split(',').ToList();

        /// <summary>
        /// Order: stored entries, the accountant's CNPJ and CPF as digits, the carrier's CNPJ only
        /// when transport is by third parties, then the branch defaults. Nothing is deduplicated
        /// here, so the same document can appear twice.
        /// </summary>
        public List<string> getAllAutorizadoDownloadXmlNfe()
        {
            List<string> autorizadosDownload = getAutorizadoDownloadXml;
            autorizadosDownload.addIfNotEmpty(Filial.CNPJ_Contador.clearCaracteresEspeciais());
            autorizadosDownload.addIfNotEmpty(Filial.CPF_Contador.clearCaracteresEspeciais());
            if (Transp_Por.Equals(TRANSPORTE_POR.TERCEIROS.toStringDescription()) &&
                Transp_CNPJ.isNotEmpty())
                autorizadosDownload.addIfNotEmpty(Transp_CNPJ.clearCaracteresEspeciais());
            autorizadosDownload.AddRange(Filial.getAutorizadoDefaultDownloadXmlNfe);
            return autorizadosDownload;
        }

        /// <summary>
        /// Needs at least one product row. If products exist but none controls stock, All runs over
        /// an empty set and the result is true.
        /// </summary>
        public bool isAllEstoqueDesefetivado() =>
            ProdutosOnlyEntradaSaida.Any() &&
            ProdutosOnlyEntradaSaida
                .Where(i => i.Produto.Controlar_Estoque)
                .All(i => i.Desefetivado_Estoque);

        #endregion
    }
}
