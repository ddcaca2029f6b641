/*
 * Turns a reservation movement into a sale. changeReservaToVenda validates, then does all its work
 * in one DbHelper transaction. If the reservation's operation moves stock, it clones the
 * reservation into a stock-return movement, points the original row to the write-off operation and
 * clones it again into a new sale. Otherwise it rewrites the operation fields of the original row
 * in place. A log entry is written before the commit, and any exception rolls back and is
 * rethrown. Both clones pass through resetCamposParaCriacaoDeReserva, which gives each a new Ide,
 * a zero Sequencia and the current time.
 */
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data.SqlClient;
using System.Collections.Generic;
using Util.CustomClasses;
using Util.Extensions;
using Util.Exceptions;
using Util.Enumerators;
using System;
using System.Linq;

namespace BLL
{
    public class MovimentoReservaBLL
    {
        #region Transformar Reserva em Venda
        /// <summary>
        /// Checks are made in this order: the TransformarReservaVenda permission, a RESERVA
        /// operation type, no fabricated products, and both support operations configured. The
        /// first failure throws.
        /// </summary>
        public static void isValidChangeReservaToVenda(Movimento obj, Operacao operacaoRetornoReserva, Operacao operacaoBaixaReserva)
        {
            CommonBLL.valPermissao(Tela.TransformarReservaVenda, Tipo.Permitir);

            if (!obj.Operacao.Tipo.Equals(Operacao.TIPO.RESERVA.toStringDescription()))
                throw new ExceptionFP("Operação atual não é do tipo Reserva.");

            //Valida se tem algum produto fabricado no movimento
            if(obj.ProdutosOnlyEntradaSaida.Any(i => i.Produto.Fabricado))
                throw new ExceptionFP("Essa operação não pode ser transformada em venda, pois possui itens fabricados");

            // A Codigo of zero means the return or write-off operation was not configured, even
            // when the non-stock path would not use them.
            if (operacaoRetornoReserva.Codigo.isZero() || operacaoBaixaReserva.Codigo.isZero())
                throw new ExceptionFP("As operações de retorno de reserva e baixa de reserva devem ser configuradas.");

        }

        public static Movimento changeReservaToVenda(Movimento reservaOriginal, Operacao operacaoVenda, Operacao operacaoRetornoReserva, Operacao operacaoBaixaReserva)
        {
            try
            {
                // The transaction opens before validation, so a validation failure also goes
                // through Rollback.
                DbHelper.get.BeginTransaction();

                Movimento mov = new Movimento();

                isValidChangeReservaToVenda(reservaOriginal, operacaoRetornoReserva, operacaoBaixaReserva);

                // Se a operação tem estoque, então é gerado a entrada do estoque para a operação se retorno de reserva e baixado o estoque para a de baixa de reserva, se não já altera os campos da própria reserva
                if (reservaOriginal.Operacao.Estoque)
                {
                    //Retorno de Reserva
                    Common.setSplashScreenState("Gerando retorno de reserva.");
                    // The return must be saved before the reservation is updated, because the
                    // return's Sequencia, read after saving, goes into the reservation's
                    // observation text.
                    var retorno = saveRetornoReserva(reservaOriginal, operacaoRetornoReserva);

                    // Baixa de Reserva
                    Common.setSplashScreenState("Gerando baixa de reserva.");
                    updateBaixaReserva(reservaOriginal, retorno.Sequencia, operacaoBaixaReserva);

                    // Venda
                    Common.setSplashScreenState("Transforamando reserva em venda.");
                    // The sale is a second clone of the original reservation, so it carries the
                    // reservation's products and not the return's.
                    mov = saveVendaReserva(reservaOriginal, operacaoVenda);
                }
                else
                {
                    Common.setSplashScreenState("Transforamando reserva em venda.");
                    // Without stock, the original row keeps its Ide and Sequencia; only its
                    // operation columns change, and the returned object is the reservation itself
                    // with Operacao replaced in memory.
                    updateReservaToVenda(reservaOriginal, reservaOriginal.Sequencia, operacaoVenda);
                    mov = reservaOriginal;
                    mov.Operacao = operacaoVenda;
                }

                // mov.Sequencia is the new sale's number in the stock path and the reservation's
                // own number otherwise.
                LogBLL.save(Tipo.Permitir, $"Usuário {reservaOriginal.Vendedor.getStrCodigoWithNome()} transformou a reserva {reservaOriginal.Sequencia} na venda {mov.Sequencia}", Tela.TransformarReservaVenda);

                DbHelper.get.Commit();

                return mov;
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace after the rollback.
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Fields not reset here, such as client and products, stay as cloned from the reservation.
        /// </summary>
        private static void resetCamposParaCriacaoDeReserva(Movimento novoMovimento, Operacao novaOperacao)
        {
            novoMovimento.Ide = Guid.NewGuid();
            novoMovimento.Operacao = novaOperacao;
            novoMovimento.Tipo = novaOperacao.Entrada_Saida;
            novoMovimento.Tipo_Operacao = novaOperacao.Tipo;
            novoMovimento.Operacao__Codigo = novaOperacao.Codigo;
            novoMovimento.Sequencia = default(int);
            novoMovimento.Data = DateTime.Now;
        }

        public static Movimento saveRetornoReserva(Movimento reservaOriginal, Operacao operacaoRetornoReserva)
        {
            // deepClone keeps the product changes below from touching the reservation the caller
            // still holds.
            var retorno = reservaOriginal.deepClone();
            resetCamposParaCriacaoDeReserva(retorno, operacaoRetornoReserva);
            retorno.Observacao = "Retorno da saída " + reservaOriginal.getSeqOrIde + ".";

            // Each product gets a new Ide, is linked to the clone's Ide, Tipo and zero Sequencia,
            // then has its totals recalculated and its effectivation data set.
            foreach (var produto in retorno.ProdutosOnlyEntradaSaida)
            {
                produto.Ide = Guid.NewGuid();
                produto.Tipo = retorno.Tipo;
                produto.Movimento__Ide = retorno.Ide;
                produto.Sequencia = retorno.Sequencia;
                new Movimento_ProdutoBLL().calcularTotais(retorno, produto, true, false, false);
                Movimento_ProdutoBLL.setaDadosDeEfetivacao(produto, true, true);
            }

            //Inventário de produtos
            MovimentoBLL.inventoryAdjustmentProdutos(retorno, false, false, true, false, false);
            retorno.calcTotais();
            //Salva a entrada
            MovimentoBLL.save(retorno, true, false, true, Movimento.LIBERAR_MOVIMENTO.NAO, true, false, false);

            return retorno;
        }

        /// <summary>
        /// Updates only the operation code, operation type, entry/exit type and observation of the
        /// original row, matched by Ide. The old observation is replaced with "Gerado do retorno
        /// N.", where N is the return's Sequencia.
        /// </summary>
        public static void updateBaixaReserva(Movimento reservaOriginal, int Sequencia, Operacao operacaoBaixaReserva)
        {
            var db = new MovimentoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Operacao__Codigo) + @",
                          " + SqlFilter.equalOnlyField(() => db.tbl.Tipo_Operacao) + @",
                          " + SqlFilter.equalOnlyField(() => db.tbl.Tipo) + @",
                          " + SqlFilter.equalOnlyField(() => db.tbl.Observacao) + @"
                        ";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Operacao__Codigo), System.Data.SqlDbType.Int, operacaoBaixaReserva.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo_Operacao), System.Data.SqlDbType.VarChar, operacaoBaixaReserva.Tipo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.VarChar, operacaoBaixaReserva.Entrada_Saida),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Observacao), System.Data.SqlDbType.VarChar, $"Gerado do retorno {Sequencia}."),
                //Where
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, reservaOriginal.Ide),
            };
            db.updateField();
        }

        public static Movimento saveVendaReserva(Movimento reservaOriginal, Operacao novaOperacaoVenda)
        {
            var venda = reservaOriginal.deepClone();
            resetCamposParaCriacaoDeReserva(venda, novaOperacaoVenda);
            venda.Observacao = "Gerado da reserva " + reservaOriginal.getSeqOrIde + ".";

            // The sale clone has its effectivation reset before its products are processed, and
            // unlike the return it gets no inventoryAdjustmentProdutos call here.
            Movimento.resetEfetivacaoMovimento(venda);
            foreach (var produto in venda.ProdutosOnlyEntradaSaida)
            {
                produto.Ide = Guid.NewGuid();
                produto.Tipo = venda.Tipo;
                produto.Movimento__Ide = venda.Ide;
                produto.Sequencia = venda.Sequencia;
                new Movimento_ProdutoBLL().calcularTotais(venda, produto, true, false, false);
                Movimento_ProdutoBLL.setaDadosDeEfetivacao(produto, true, true);
            }

            venda.calcTotais();

            //Salva a venda
            MovimentoBLL.save(venda, true, false, true, Movimento.LIBERAR_MOVIMENTO.NAO, true, false, false);
            return venda;
        }

        /// <summary>
        /// Same in-place update as updateBaixaReserva, but it sets the sale operation and leaves
        /// Observacao as it was.
        /// </summary>
        public static void updateReservaToVenda(Movimento reservaOriginal, int Sequencia, Operacao operacaoVenda)
        {
            var db = new MovimentoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.Operacao__Codigo) + @",
                          " + SqlFilter.equalOnlyField(() => db.tbl.Tipo_Operacao) + @",
                          " + SqlFilter.equalOnlyField(() => db.tbl.Tipo) + @"
                        ";
            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Operacao__Codigo), System.Data.SqlDbType.Int, operacaoVenda.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo_Operacao), System.Data.SqlDbType.VarChar, operacaoVenda.Tipo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), System.Data.SqlDbType.VarChar, operacaoVenda.Entrada_Saida),

                //Where
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, reservaOriginal.Ide),
            };
            db.updateField();
        }
        #endregion
    }
}
