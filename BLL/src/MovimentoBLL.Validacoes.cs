/*
 * Validation and helper routines for movements (sales, entries, exchanges), most of which either
 * throw ExceptionFP to stop the caller or adjust the movement in memory. The legacy pair builds
 * the financial lines of a linked exchange and checks a movement before it is effectivated. Other
 * routines spread ISS rounding differences onto one service item, record ticket printing, and
 * check invoice cancellation, freight and item data. They also keep the list of documents
 * authorized to download the XML as one comma-separated string. Database access follows one
 * pattern: build a MovimentoDAL, set where and param from SqlFilter expressions, then call exists,
 * get or updateField.
 */
using DAL;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Forms;
using ApiMercos;
using ApiIfood;
using ApiStock;
using ApiCcmPedido;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using ConstantManager;
using DAL.DataRecords;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
	public partial class MovimentoBLL
    {
		#region OldMethods
        /// <summary>
        /// When the movement has a linked exchange, builds that exchange's financial lines from the
        /// exchange and sale totals, effectivates the exchange entry, and may add a balancing line
        /// to the main movement. Example with TROCO, exchange total 150, sale total 100 and
        /// getValorRestanteVenda of -50: the change line gets 50 and the credit line gets 150 - 50
        /// = 100.
        /// </summary>
        private static void old_efetivarGenerateTroca(Entity.Movimento obj, Entity.Movimento_Financeiro.TIPO troco, DAL.Repositorys.UnitOfWork unitOfWork)
        {
            if (obj.Troca__Ide.isNotEmpty())
            {
                // The exchange's financial list is replaced rather than appended to, so lines from
                // an earlier run are discarded.
                obj.Troca.Financeiro = new List<Entity.Movimento_Financeiro>();
                // The exchange entry is booked against the same cash register, cash movement and
                // client as the sale.
                obj.Troca.Caixa = obj.Caixa;
                obj.Troca.Caixa_MovIde = obj.Caixa_MovIde;
                obj.Troca.Cli_For = obj.Cli_For;

                // Change is split out only when the caller asked for TROCO and the returned goods
                // are worth more than the new sale; every other case falls to the single credit
                // line below.
                if (troco.Equals(Movimento_Financeiro.TIPO.TROCO) && obj.Troca.Total_Final > obj.Total_Final)
                {
                    // The change value is the absolute value of getValorRestanteVenda, so a
                    // negative remainder of -50 becomes 50.
                    Entity.Movimento_Financeiro financeiroTroco = new Entity.Movimento_Financeiro
                    {
                        Movimento__Ide = obj.Troca.Ide,
                        Tipo = Movimento_Financeiro.TIPO.TROCO.toStringDescription(),
                        Situacao = Entity.Financeiro_Conta.SITUACAO.QUITADA.toStringDescription(),
                        Linha = 1,
                        Total_Linhas = 1,
                        Vencimento = DateTime.Now.Date,
                        Valor = obj.getValorRestanteVenda.isLessThanEqualToZero() ? obj.getValorRestanteVenda * -1 : obj.getValorRestanteVenda
                    };
                    // A zero change value adds no line.
                    if (financeiroTroco.Valor.isGreaterThanZero()) obj.Troca.Financeiro.Add(financeiroTroco);
                    // The credit line takes whatever part of the exchange total the change did not
                    // cover, and is also dropped when it comes to zero.
                    Entity.Movimento_Financeiro proporcional = new Entity.Movimento_Financeiro
                    {
                        Movimento__Ide = obj.Troca.Ide,
                        Tipo = Movimento_Financeiro.TIPO.VALERECEBER.toStringDescription(),
                        Situacao = Entity.Financeiro_Conta.SITUACAO.QUITADA.toStringDescription(),
                        Linha = 1,
                        Total_Linhas = 1,
                        Vencimento = DateTime.Now.Date,
                        Valor = obj.Troca.Total_Final - (obj.getValorRestanteVenda.isLessThanEqualToZero() ? obj.getValorRestanteVenda * -1 : obj.getValorRestanteVenda)
                    };
                    if (proporcional.Valor.isGreaterThanZero()) obj.Troca.Financeiro.Add(proporcional);
                }
                else
                {
                    // The whole exchange total becomes one credit line, added even when that total
                    // is zero.
                    Entity.Movimento_Financeiro valeReceber = new Entity.Movimento_Financeiro
                    {
                        Movimento__Ide = obj.Troca.Ide,
                        Tipo = Movimento_Financeiro.TIPO.VALERECEBER.toStringDescription(),
                        Situacao = Entity.Financeiro_Conta.SITUACAO.QUITADA.toStringDescription(),
                        Linha = 1,
                        Total_Linhas = 1,
                        Vencimento = DateTime.Now.Date,
                        Valor = obj.Troca.Total_Final
                    };
                    obj.Troca.Financeiro.Add(valeReceber);
                }
                // Runs only after the financial lines are in place, so the exchange is
                // effectivated with them.
                old_efetivarEntrada(obj.Troca, unitOfWork);

                // The main movement's 'V' line is the smaller of the two totals: sale 100 with
                // exchange 150 gives 100, sale 200 with exchange 150 gives 150. obj.Financeiro is
                // not cleared first, so this line joins any existing ones.
                if (obj.isNotOnlyTroca())
                {
                    obj.Financeiro.Add(new Entity.Movimento_Financeiro
                    {
                        Movimento__Ide = obj.Ide,
                        Tipo = 'V'.ToString(),
                        Linha = 1,
                        Total_Linhas = 1,
                        Vencimento = DateTime.Now.Date,
                        Valor = obj.Total_Final > obj.Troca.Total_Final ? obj.Troca.Total_Final : obj.Total_Final
                    });
                }
            }
        }

        /// <summary>
        /// Use isValidEfetivar(Entity.Movimento obj, Entity.Movimento_Financeiro.TIPO troco, DAL.Repositorys.UnitOfWork unitOfWork = null)
        /// </summary>
        [System.Obsolete("Método substituído pelo isValidEfetivar(). Necessita refatorar as referências com UnitOwfWork")]
        public static void old_isValidEfetivar(Entity.Movimento obj, Entity.Movimento_Financeiro.TIPO troco, DAL.Repositorys.UnitOfWork unitOfWork = null)
        {
            // Under a bridge server, an active movement (Status 1) that has not been released is
            // blocked.
            if (obj.Status == 1 && !Entity.Login.get.ModoBridge && Entity.Login.get.BridgeServer && !obj.Liberar_Movimento.Equals(Entity.Movimento.LIBERAR_MOVIMENTO.LIBERADO.toInt())) throw new ExceptionFP("Operação bloqueada para movimentos gerados em modo bridge");
            // In bridge mode the rule is reversed: a movement already released cannot be edited.
            if (Entity.Login.get.ModoBridge && obj.Liberar_Movimento.Equals(Entity.Movimento.LIBERAR_MOVIMENTO.LIBERADO.toInt())) throw new ExceptionFP("Necessário cancelar a liberação no servidor para poder editar o movimento");
            if (obj.Filial.Codigo == 0) throw new ExceptionFP("Filial é obrigatório");
            if (obj.Sequencia == 0 && !Entity.Login.get.ModoBridge) throw new ExceptionFP("Sequencia é obrigatório fora do modo Bridge");
            if (obj.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Não foi gerado o identificador para o movimento");
            // A financial operation needs some amount paid; a zero total paid is rejected.
            if (obj.Operacao.Financeiro && obj.getTotalPago == 0) throw new ExceptionFP("Não foi adicionado recebimento na operação");
            // Cash checks are skipped for type 'E'. Example: exchange 150 against sale 100 adds 50
            // of change; with Recebido_Troco 20 the change needed is 70, so Recebido_Dinheiro of
            // 60 throws.
            if (obj.Operacao.Financeiro && !obj.Tipo.Equals('E'.ToString()) && troco.Equals(Movimento_Financeiro.TIPO.PAGTO_DINHEIRO) && obj.Recebido_Troco + (obj.getTroca__Total_Final > 0 && obj.getTroca__Total_Final > obj.Total_Final ? obj.getTroca__Total_Final - obj.Total_Final : 0) > obj.Recebido_Dinheiro) throw new ExceptionFP("Sem crédito e com troco maior que o dinheiro");
            // Only the date part is compared, so a departure date of today passes.
            if (obj.getData_Saida.Date < DateTime.Now.Date) throw new ExceptionFP("A data de saída não pode ser menor que a atual. Favor alterar na tela de frete");
            // Client rules apply only to types 'S' and 'E'; a blocked client passes when
            // Liberou_Saida is set.
            if (new[] { 'S'.ToString(), 'E'.ToString() }.Contains(obj.Tipo))
            {
                if (obj.Cli_For.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Cliente ou Fornecedor é obrigatório");
                if (obj.Cli_For.Bloqueado && !obj.Liberou_Saida) throw new ExceptionFP("Cliente bloqueado para movimento.");
            }

            // The effectivation check runs only after every rule above has passed.
            isEfetivado_old(obj, unitOfWork, true);
        }
        #endregion

        #region Eventos
        /// <summary>
        /// Builds a list of sample movements. Every entry is the same Movimento instance, so a
        /// change through one entry shows in all of them. A length of zero or less returns an empty
        /// list.
        /// </summary>
        public static List<Movimento> movimentosMocados(int length)
        {
            var nfeMocada = new Movimento_NFe
            {
                Serie = 1,
                Numero_Nota = 100,
                Modelo = 55
            };
            var nfceMocada = new Movimento_NFe
            {
                Serie = 1,
                Numero_Nota = 121,
                Modelo = 55
            };
            var cfeMocada = new Movimento_NFe
            {
                Numero_Nota = 169,
                Modelo = 59
            };
            var clienteMocado = new Cli_For
            {
                Nome = "Fulano de Tal",
                Endereco = "Rua Exemplo",
                Numero = "129",
                Bairro = "Centro",
                Cidade = "São Paulo",
                UF = "SP",
                CEP = "12.345-789",
                Fone1 = "30000000",
                Fone2 = "900000000",
                Email = "fulano@mail.example"
            };
            var movimentoMocado = new Movimento
            {
                Cli_For = clienteMocado,
                NFe = nfeMocada,
                NFCe = nfceMocada,
                CFe = cfeMocada,
                Sequencia = 123456,
                Data = new DateTime(2020, 1, 1),
                Efetivado_Data = new DateTime(2020, 1, 10),
                Total_Final = 1000.00M
            };

            var retorno = new List<Movimento>();

            // The loop adds the single instance built above instead of creating a new one each
            // time.
            for (int i = 0; i < length; i++)
            {
                retorno.Add(movimentoMocado);
            }

            return retorno;
        }

		public static void recalculateImpostoIssAntesEnviarNfse(Movimento movimento)
		{

			// With at most one service item there is nothing to spread, so its values are left as
			// they are. An empty list also returns here, since there is no item to adjust.
			if (movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().Count <= 1) return;

			// Current item-level values, summed per tax over the entry and exit service items.
			var totalIssValorItens = movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().Sum(i => i.IssValor);
			var totalIssPisValorItens = movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().Sum(i => i.IssPisValor);
			var totalIssCofinsValorItens = movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().Sum(i => i.IssCofinsValor);
			var totalIssInssValorItens = movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().Sum(i => i.IssInssValor);
			var totalIssIrValorItens = movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().Sum(i => i.IssIrValor);
			var totalIssCsllValorItens = movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().Sum(i => i.IssCsllValor);
			var totalIssOutrasValorItens = movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().Sum(i => i.IssOutrasValor);
			var totalIssCppValorItens = movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().Sum(i => i.IssCppValor);

			// Base that the tax totals are recalculated from, covering services only.
			var totalBaseImpostos = movimento.getTotalBaseImpostoOnlyServico();

			// The first item's rates are applied to the whole base, so the totals assume every
			// item shares those rates.
			var totalIssValor = DecimalExtensions.calcSomaPercValor(totalBaseImpostos, movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssPerc);
			var totalPisIssValor = DecimalExtensions.calcSomaPercValor(totalBaseImpostos, movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssPisPerc);
			var totalCofinsIssValor = DecimalExtensions.calcSomaPercValor(totalBaseImpostos, movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssCofinsPerc);
			var totalInsssIssValor = DecimalExtensions.calcSomaPercValor(totalBaseImpostos, movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssInssPerc);
			var totalIrIssValor = DecimalExtensions.calcSomaPercValor(totalBaseImpostos, movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssIrPerc);
			var totalCsllIssValor = DecimalExtensions.calcSomaPercValor(totalBaseImpostos, movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssCsllPerc);
			var totalOutrasIssValor = DecimalExtensions.calcSomaPercValor(totalBaseImpostos, movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssOutrasPerc);
			var totalCppIssValor = DecimalExtensions.calcSomaPercValor(totalBaseImpostos, movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssCppPerc);

			// Each difference is the total computed from the base minus the sum of the items.
			// Example: if the base gives 5.00 and the items add up to 4.99, the difference is
			// 0.01; it can also be negative, which lowers the first item.
			var ajusteIssValor = totalIssValor - totalIssValorItens;
			var ajusteIssPisValor = totalPisIssValor - totalIssPisValorItens;
			var ajusteIssCofinsValor = totalCofinsIssValor - totalIssCofinsValorItens;
			var ajusteIssInssValor = totalInsssIssValor - totalIssInssValorItens;
			var ajusteIssIrValor = totalIrIssValor - totalIssIrValorItens;
			var ajusteIssCsllValor = totalCsllIssValor - totalIssCsllValorItens;
			var ajusteIssOutrasValor = totalOutrasIssValor - totalIssOutrasValorItens;
			var ajusteIssCppValor = totalCppIssValor - totalIssCppValorItens;

			// Items are left untouched when every difference is zero.
			if (ajusteIssValor.isNotZero() || ajusteIssPisValor.isNotZero() || ajusteIssCofinsValor.isNotZero() || ajusteIssInssValor.isNotZero() ||
				ajusteIssIrValor.isNotZero() || ajusteIssCsllValor.isNotZero() || ajusteIssOutrasValor.isNotZero() || ajusteIssCppValor.isNotZero())
			{

				// The whole difference goes onto the first item, so the item values add up to the
				// totals computed from the base.
				movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssValor += ajusteIssValor;
				movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssPisValor += ajusteIssPisValor;
				movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssCofinsValor += ajusteIssCofinsValor;
				movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssInssValor += ajusteIssInssValor;
				movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssIrValor += ajusteIssIrValor;
				movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssCsllValor += ajusteIssCsllValor;
				movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssOutrasValor += ajusteIssOutrasValor;
				movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault().IssCppValor += ajusteIssCppValor;

				// Only the first item changed, so only it is passed on for the update.
				Movimento_ProdutoBLL.updateIssImpostosParaAjuste(movimento.ServicosOnlyEntradaSaidaNotAlteradoXml().FirstOrDefault());
			}

		}

        /// <summary>
        /// Records the first ticket print only. Once TicketImpressoData is set, later calls change
        /// nothing, so reprints keep the first date and user.
        /// </summary>
        public static void setImpressaoData(Entity.Movimento obj)
        {
            if (obj.TicketImpressoData.isDefaultDate())
            {
                // Print date and change date get the same timestamp.
                obj.TicketImpressoData = obj.Data_Alteracao = DateTime.Now;
                obj.TicketImpressoPor__Ide = Entity.Login.get.copyUser.Ide;
                obj.TicketImpresso = true;

                // Only the printing columns are written, leaving the rest of the row as it is in
                // the database.
                updateDadosImpressao(obj);
            }
        }

        /// <summary>
        /// Writes only the ticket printing columns of one movement, matched by Ide.
        /// </summary>
        public static void updateDadosImpressao(Entity.Movimento obj)
        {
            var db = new MovimentoDAL();
            // Each column is written as an assignment whose parameter name comes from
            // SqlFilter.get on the same property, so the entries in param must match these names.
            db.field = $@"{SqlFilter.equalOnlyField(() => db.tbl.TicketImpressoData)},
                          {SqlFilter.equalOnlyField(() => db.tbl.TicketImpressoPor__Ide)},
                          {SqlFilter.equalOnlyField(() => db.tbl.TicketImpresso)},
                          {SqlFilter.equalOnlyField(() => db.tbl.Data_Alteracao)}";
            db.where = SqlFilter.equalOnlyField(() => db.tbl.Ide) ?? "";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TicketImpressoData), SqlDbType.DateTime, obj.TicketImpressoData),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TicketImpressoPor__Ide), SqlDbType.UniqueIdentifier, obj.TicketImpressoPor__Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TicketImpresso), SqlDbType.Bit, obj.TicketImpresso),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };
            db.updateField();
        }

        /// <summary>
        /// Returns whether any movement row references this delivery address id.
        /// </summary>
        public static bool hasAnyByEntregaEndereco__Ide(Guid ide)
        {
            var db = new MovimentoDAL();

            db.where = $"({SqlFilter.equal(() => db.tbl.EntregaEndereco__Ide)})";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.EntregaEndereco__Ide), SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Todos.toInt())
            };

            return db.exists();
        }

        /// <summary>
        /// Returns whether any movement row references this billing address id.
        /// </summary>
        public static bool hasAnyByCobrancaEndereco__Ide(Guid ide)
        {
            var db = new MovimentoDAL();

            db.where = $"({SqlFilter.equal(() => db.tbl.CobrancaEndereco__Ide)})";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CobrancaEndereco__Ide), SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Todos.toInt())
            };

            return db.exists();
        }

        /// <summary>
        /// Only an authorized note can be cancelled. An NFS-e also needs the branch's city code to
        /// be in CidadesAutorizadasCancelarNfse.
        /// </summary>
        public static void validCancelarNf(Entity.Movimento mov)
        {
            if (!mov.Dados_NFe.NFe_Situacao.Equals(Entity.Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()))
                throw new ExceptionFP("Nota Fiscal deve estar Autorizada para ser cancelada");

            if (mov.Dados_NFe.Modelo.Equals(Entity.Movimento_NFe.MODELO.NFSe.toInt()) && !Entity.Movimento_NFe.CidadesAutorizadasCancelarNfse.Contains(mov.Filial.Cidades.Cod_Cidade))
                throw new ExceptionFP(
                    "A cidade selecionada não é autorizada a cencelar a Nfse. Procure a prefeitura para efetuar o cancelamento."
                );
        }

        /// <summary>
        /// The database-side checks run first, so they throw before the freight values are looked
        /// at.
        /// </summary>
        public static void validSaveFrete(Entity.Movimento movimento, decimal pesoBruto, decimal pesoLiquido, string transportadoraPlaca, string transportadoraPlacaUf)
        {
            validEfetivadoDb(movimento.Ide);
            validMovimentoNotEditableDb(movimento);

            // Zero weights are accepted; only negative ones are rejected.
            if (pesoBruto.isLessThanZero())
                throw new ExceptionFP("O peso bruto não pode ser negativo");

            if (pesoLiquido.isLessThanZero())
                throw new ExceptionFP("O peso líquido não pode ser negativo");

            // A plate needs its UF, but a UF without a plate passes.
            if (transportadoraPlaca.isNotEmpty() && transportadoraPlacaUf.isEmpty())
                throw new ExceptionFP("Informe a UF da placa no frete");
        }

        /// <summary>
        /// The order of the checks decides which message the user sees when several conditions
        /// fail.
        /// </summary>
        public static void validFinanceiroFrete(Entity.Movimento movimento, Entity.Configs.Entrada_Config configTela)
        {
            if (configTela.PlanoContaFrete.isZero())
                throw new ExceptionFP("Configure antes um plano de conta para frete");

            if (movimento.Sequencia.isZero())
                throw new ExceptionFP("Grave a sequência antes");

            if (movimento.Efetivado)
                throw new ExceptionFP("Movimento já efetivado.");

            if (movimento.isSemFrete())
                throw new ExceptionFP("Movimento sem frete");

            if (movimento.getValor_Frete.isZero())
                throw new ExceptionFP("Movimento sem valor de frete");
        }

        /// <summary>
        /// Sums Qtde over the entry and exit products, rounds to zero decimals and converts to int.
        /// A movement with no such products throws instead of returning zero.
        /// </summary>
        public static int calculateAndValidQtdeItensMovimento(Entity.Movimento movimento)
        {
            if(movimento.ProdutosOnlyEntradaSaida.Any()) return movimento.ProdutosOnlyEntradaSaida.Sum(i => i.Qtde).getRound(0, TipoArredondamento.Decimal).toInt();
            
            throw new ExceptionFP("Não há itens lançados no movimento");

        }

        /// <summary>
        /// Returns the unit of the first entry or exit product only; other items may use other
        /// units.
        /// </summary>
        public static string getPrimeiraUnidadeVendaDoMovimentoProduto(Entity.Movimento movimento)
        {
            if (movimento.ProdutosOnlyEntradaSaida.Any()) return movimento.ProdutosOnlyEntradaSaida.FirstOrDefault().Produto.Unidade.Unidade;

            throw new ExceptionFP("Não há itens lançados no movimento");

        }

        public static void saveForPdv(Entity.Movimento movimento, bool forceGravar)
        {
            // With no PDV config, the movement is saved rallenorlly whenever it has items or a
            // return. forceGravar skips both conditions. Stock is checked unless the PDV config
            // turns it off.
            if (forceGravar || (Entity.Login.get.PDV?.isNotGravarManual() ?? true) && movimento.hasItemMovimentoOrTroca())
            {
                // Validation runs before the transaction, so a failing rule stops the save.
                validForSavePdv(movimento, forceGravar);
                saveTransaction(movimento, true, false, true, Entity.Movimento.LIBERAR_MOVIMENTO.STAND_BY, Entity.Login.get.PDV?.VerificarEstoque ?? true, true);
            }
        }

        internal static Entity.Movimento getOnlyMovimentoByTrocaIde(Guid ideMovimentoEntradaTroca)
        {
            var db = new MovimentoDAL();

            db.where = $@"{SqlFilter.equal(()=>db.tbl.Troca__Ide)} AND
                          {SqlFilter.notEqual(()=>db.tbl.Status)}";

            db.param = new List<SqlParameter>()
            {
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Troca__Ide),SqlDbType.UniqueIdentifier, ideMovimentoEntradaTroca),
                    SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Todos.toInt())
            };

            return db.get();
        }

        /// <summary>
        /// Formats each stored document for display: a 14-character value is treated as a CNPJ, any
        /// other length as a CPF.
        /// </summary>
        public static List<string> fillGridAutorizadoDownloadXml(Entity.Movimento movimento)
        {
            var lista = movimento.getAutorizadoDownloadXml;
            var retorno = new List<string>();
            foreach (var item in lista)
            {
                if (item.Length.Equals(14))
                    retorno.Add(item.cnpjFormatted());
                else
                    retorno.Add(item.cpfFormatted());
            }
            return retorno;
        }

        /// <summary>
        /// The value is compared against cleared client and branch CNPJs, so it is expected without
        /// punctuation. Empty input is rejected first, then duplicates, and only then an invalid
        /// CPF or CNPJ.
        /// </summary>
        public static void validAutorizadoDownloadXml(string cnpj, Entity.Movimento movimento)
        {
            if (cnpj.isEmpty()) throw new ExceptionFP("CNPJ/CPF não pode ser em branco.");
            // A duplicate is any value already in the list, or equal to the client's or the
            // branch's own CNPJ.
            if (movimento.getAllAutorizadoDownloadXmlNfe().Contains(cnpj) || movimento.Cli_For.CNPJ.clearCaracteresEspeciais().Equals(cnpj) || movimento.Filial.CNPJ.clearCaracteresEspeciais().Equals(cnpj)) throw new ExceptionFP("CNPJ/CPF já cadastrado.");
            if (Tool.isNotValidCpfCnpj(cnpj)) throw new ExceptionFP("CPF/CNPJ inválido!");
        }

        /// <summary>
        /// Validates the value, then appends it to the comma-separated string: "A" followed by
        /// adding "B" gives "A,B".
        /// </summary>
        public static void saveAutorizadoDownloadXml(string cnpj, Entity.Movimento movimento)
        {
            validAutorizadoDownloadXml(cnpj, movimento);
            if (movimento.AutorizadoDownloadXmlNfe.isEmpty()) movimento.AutorizadoDownloadXmlNfe = cnpj;
            else movimento.AutorizadoDownloadXmlNfe = movimento.AutorizadoDownloadXmlNfe + "," + cnpj;
        }

        /// <summary>
        /// Removes the first entry equal to cnpj from the comma-separated string. From "A,B,C",
        /// removing "A" takes out "A," and leaves "B,C"; removing "B" takes out ",B" and leaves
        /// "A,C"; a single "A" becomes empty.
        /// </summary>
        public static void deleteAutorizadoDownloadXml(string cnpj, Entity.Movimento movimento)
        {
            var lista = movimento.getAutorizadoDownloadXml;
            foreach (var item in lista)
            {
                if (item.Equals(cnpj))
                {
                    // The first entry has no leading comma, so its trailing comma is removed
                    // instead, or the bare value when it is the only entry.
                    if (item.Equals(lista.First()))
                    {
                        if (movimento.AutorizadoDownloadXmlNfe.Contains(",")) movimento.AutorizadoDownloadXmlNfe = movimento.AutorizadoDownloadXmlNfe.Replace(item + ",", string.Empty);
                        else movimento.AutorizadoDownloadXmlNfe = movimento.AutorizadoDownloadXmlNfe.Replace(item, string.Empty);
                    }
                    else movimento.AutorizadoDownloadXmlNfe = movimento.AutorizadoDownloadXmlNfe.Replace("," + item, string.Empty);
                    // Stops after the first match, so one call removes one entry.
                    break;
                }
            }
        }

        /// <summary>
        /// Rejects an effectivated movement, recalculates the totals of each entry and exit
        /// product, then the movement totals.
        /// </summary>
        public static void recalculoDeImposto(Entity.Movimento movimento)
        {
            if (isEfetivado(movimento, true))
                throw new ExceptionFP("Movimento já efetivado.");

            foreach (var i in movimento.ProdutosOnlyEntradaSaida)
            {
                new Movimento_ProdutoBLL().calcularTotais(movimento, i, true, false, false);
            }

            // Runs after the item loop, so the movement totals are computed from the recalculated
            // items.
            movimento.calcTotais();

        }

        public static void isValidCarregarMovimento(Entity.Movimento movimento)
        {
            // An empty Ide means the sequence did not load a movement.
            if (movimento.Ide.isEmpty())
                throw new ExceptionFP("Sequência não existe.");
        }

        /// <summary>
        /// Runs the base load check first, then requires an exit movement.
        /// </summary>
        public static void isValidCarregarMovimentoTipoSaida(Entity.Movimento movimento)
        {
            isValidCarregarMovimento(movimento);

            if (movimento.isNotSaida())
                throw new ExceptionFP("Movimento não corresponde a uma saída.");
        }

        /// <summary>
        /// Runs the base load check first, then requires an MDF-e movement.
        /// </summary>
        public static void isValidCarregarMovimentoTipoMdfe(Entity.Movimento movimento)
        {
            isValidCarregarMovimento(movimento);

            if (movimento.isNotMdfe())
                throw new ExceptionFP("Movimento não corresponde a uma MDF-e.");
        }
        #endregion
    }
}
