/*
 * Runs the stock-movement check ("conferência") workflow. iniciarConferencia sets the movimento to
 * EmConferencia in the database and can reset counted quantities. addOrIncrementaItemConferencia
 * then adds counted quantities to the in-memory items. updateQtdeConferencia writes each item's
 * count to its row. finalizarConferencia checks that every item's count equals its expected Qtde
 * and marks the movimento Conferido. Each validation method throws an exception, so the caller
 * sees the failure and no update runs.
 */
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Collections.Generic;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public static class ConferenciaBLL
    {
        /// <summary>
        /// Requires a movimento already in EmConferencia. For products without a grade, it looks
        /// for a non-cancelled check item by product code; for products with a grade, it uses the
        /// selected grade Ide. An item that is found and still under its expected Qtde is
        /// incremented in place, even past Qtde. For example, Qtde 5 with 3 counted plus 4 gives 7.
        /// Anything else goes to addConferencia.
        /// </summary>
        public static void addOrIncrementaItemConferencia(Movimento movimento, Produto produto, decimal qtde)
        {
            validMovimentoAddConferencia(movimento);
            validProdutoAddItemConferencia(produto, qtde);
            // If neither grade branch runs, or no item matches, this placeholder item is what the
            // check below sees.
            Movimento_Produto item = new Movimento_Produto();
            if (produto.isNotGrade())
                item = movimento.ConferenciaProdutoOnlyNaoCancelado.FirstOrDefault(i => i.Produto__Codigo.Equals(produto.Codigo)) ?? new Movimento_Produto();
            else if (produto.isGrade())
                item = movimento.ConferenciaProdutoOnlyNaoCancelado.FirstOrDefault(i => i.ProdutoGrade__Ide.Equals(produto.SelectedGrade.Ide)) ?? new Movimento_Produto();

            if (item.Ide.isNotEmpty() && item.QtdeConferencia < item.Qtde)
                item.QtdeConferencia += qtde;
            else            
                addConferencia(movimento, produto, qtde);
        }

        /// <summary>
        /// Validates the movimento, then makes a single-row UPDATE that sets the status to
        /// Conferido, the checking user and the check timestamp. It then copies the status and user
        /// onto the object. DataConferencia is written only to the database, not to the object.
        /// </summary>
        public static Movimento finalizarConferencia(Movimento movimento)
        {
            validFinalizar(movimento);
            MovimentoDAL db = new MovimentoDAL();
            // Builds the SET list from the three column fragments. The parameters below are named
            // through SqlFilter.get for the same columns.
            db.field = SqlFilter.equalOnlyField(() => db.tbl.SituacaoMovimento) + ",\r\n                          " + SqlFilter.equalOnlyField(() => db.tbl.ConferidoPor__Ide) + ",\r\n                          " + SqlFilter.equalOnlyField(() => db.tbl.DataConferencia) + "\r\n            ";
            db.where = @"(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + @")";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.SituacaoMovimento), System.Data.SqlDbType.Int, Movimento.SITUACAO_MOVIMENTO.Conferido.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ConferidoPor__Ide), System.Data.SqlDbType.UniqueIdentifier, Login.get.User.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataConferencia), System.Data.SqlDbType.DateTime, DateTime.Now),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, movimento.Ide)
            };
            // field, where and param must all be set before this call, because updateField reads
            // them.
            db.updateField();
            movimento.SituacaoMovimento = Movimento.SITUACAO_MOVIMENTO.Conferido.toInt();
            movimento.ConferidoPor__Ide = Login.get.User.Ide;
            return movimento;
        }

        /// <summary>
        /// Writes the same three columns as finalizarConferencia, but with status EmConferencia.
        /// The user stored here is the one validFinalizar later compares with the user who
        /// finishes. With refazer, every counted quantity of the movimento is reset to zero.
        /// </summary>
        public static Movimento iniciarConferencia(Movimento movimento, bool refazer = false)
        {
            validIniciar(movimento, refazer);
            MovimentoDAL db = new MovimentoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.SituacaoMovimento) + ",\r\n                          " + SqlFilter.equalOnlyField(() => db.tbl.ConferidoPor__Ide) + ",\r\n                          " + SqlFilter.equalOnlyField(() => db.tbl.DataConferencia) + "\r\n            ";
            db.where = @"(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + @")";
            db.param = new List<SqlParameter>() {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.SituacaoMovimento), System.Data.SqlDbType.Int, Movimento.SITUACAO_MOVIMENTO.EmConferencia.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ConferidoPor__Ide), System.Data.SqlDbType.UniqueIdentifier, Login.get.User.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataConferencia), System.Data.SqlDbType.DateTime, DateTime.Now),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, movimento.Ide)
            };
            db.updateField();
            if (refazer)
            {
                Movimento_ProdutoDAL dbMp = new Movimento_ProdutoDAL();
                // The WHERE clause filters by Movimento__Ide, so every item row of this movimento
                // is zeroed in one statement.
                dbMp.field = SqlFilter.equalOnlyField(() => dbMp.tbl.QtdeConferencia) ?? "";
                dbMp.where = SqlFilter.equalOnlyField(() => dbMp.tbl.Movimento__Ide) ?? "";
                dbMp.param = new List<SqlParameter>() {
                    SqlDbParameter.create(SqlFilter.get(() => dbMp.tbl.QtdeConferencia), System.Data.SqlDbType.Decimal, 0M),
                    SqlDbParameter.create(SqlFilter.get(() => dbMp.tbl.Movimento__Ide), System.Data.SqlDbType.UniqueIdentifier, movimento.Ide)
                };
                dbMp.updateField();
                // Keeps the in-memory items in line with the rows that were just zeroed.
                movimento.Produtos.ForEach(i => i.QtdeConferencia = 0M);
            }
            movimento.ConferidoPor__Ide = Login.get.User.Ide;
            movimento.SituacaoMovimento = Movimento.SITUACAO_MOVIMENTO.EmConferencia.toInt();
            return movimento;
        }

        /// <summary>
        /// Runs one UPDATE per item, keyed by the item Ide. A movimento with no items issues no
        /// queries.
        /// </summary>
        public static void updateQtdeConferencia(Movimento movimento)
        {
            foreach (Movimento_Produto item in movimento.Produtos)
            {
                Movimento_ProdutoDAL db = new Movimento_ProdutoDAL();
                db.field = SqlFilter.equalOnlyField(() => db.tbl.QtdeConferencia) ?? "";
                db.where = SqlFilter.equalOnlyField(() => db.tbl.Ide) ?? "";
                db.param = new List<SqlParameter>() {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.QtdeConferencia), System.Data.SqlDbType.Decimal, item.QtdeConferencia),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, item.Ide)
                };
                db.updateField();
            }
        }

        #region AddConferencia

        /// <summary>
        /// Fabricated products without a loaded composition get it fetched first. The method then
        /// matches a non-cancelled item by grade, or by product Ide when no grade is selected. A
        /// new item gets a fresh Guid, an EntradaIncluida or SaidaIncluida Tipo based on the
        /// movimento direction, and the counted qtde. Qtde is left unset on a new item. An existing
        /// item has its Tipo cleared and qtde added.
        /// </summary>
        private static void addConferencia(Movimento obj, Produto produto, decimal qtde)
        {

            // validAddItem reads ProdutosComposicao.BaixarEstoque for fabricated products, so the
            // composition must be loaded before it runs.
            if (produto.Fabricado && (produto.ProdutosComposicao == null || produto.ProdutosComposicao.Ide.Equals(Guid.Empty)))
                produto.ProdutosComposicao = ProdutoComposicaoBLL.getByProdutoToLight(produto.Codigo);

            validAddItem(produto, qtde);
            Movimento_Produto item = new Movimento_Produto();
            if (produto.SelectedGrade.Ide.isNotEmpty())
                item = obj.Produtos.FirstOrDefault(i => i.ProdutoGrade__Ide.Equals(produto.SelectedGrade.Ide) && !i.isCancelado());
            else
                item = obj.Produtos.FirstOrDefault(i => i.Produto__Ide.Equals(produto.Ide) && !i.isCancelado());

            if (item == null)
            {
                item = new Movimento_Produto()
                {
                    Ide = Guid.NewGuid(),
                    Tipo = (obj.isEntrada() ? Movimento_Produto.TIPO.EntradaIncluida : Movimento_Produto.TIPO.SaidaIncluida).toStringDescription(),
                    Produto = produto,
                    QtdeConferencia = qtde,
                    Produto__Tipo = produto.Tipo,
                    ProdutoGrade__Ide = produto.SelectedGrade.Ide,
                    Produto__Codigo_Grade = produto.SelectedGrade.Codigo,
                    Vendedor = Login.get.User
                };
                obj.Produtos.Add(item);
            }
            else
            {

                item.Tipo = string.Empty;
                item.QtdeConferencia += qtde;
            }
        }

        #endregion AddConferencia

        #region Validations

        /// <summary>
        /// Rejects services, blocked products, fabricated products whose composition doesn't lower
        /// stock, and quantities above 99999999.
        /// </summary>
        private static void validAddItem(Produto produto, decimal qtde)
        {
            if (produto.isServico())
                throw new ExceptionFP("Não é possível adicionar serviço em transferências");
            if (produto.Bloqueado)
                throw new ExceptionFP("Produto bloqueado para movimentação");
            if (produto.Fabricado && !produto.ProdutosComposicao.BaixarEstoque)
                throw new ExceptionFP("Não é possível adicionar itens fabricados sem baixa de estoque por ordem de produção.");
            if (qtde > 99999999)
                throw new ExceptionFP("A quantidade informada não é válida.");
        }

        /// <summary>
        /// Checks run in order: efetivado movimento without the matching permission, status other
        /// than EmConferencia, a different user without permission, and finally any item whose Qtde
        /// differs from its count. For example, Qtde 10 with 9 counted fails.
        /// </summary>
        private static void validFinalizar(Movimento movimento)
        {
            if (movimento.isEfetivado() && !CommonBLL.valPermissaoBool(Tela.PermiteFazerConferenciaDeMovimentoEfetivado, Tipo.Permitir))            
                throw new Exception("Operação já efetivada não é permitido alterar");
                       
            if (!movimento.SituacaoMovimento.Equals(Movimento.SITUACAO_MOVIMENTO.EmConferencia.toInt()))            
                throw new Exception("Não é possível finalizar uma conferência antes de conferir!");            

            // ConferidoPor__Ide holds the user who started the check.
            if (!movimento.ConferidoPor__Ide.Equals(Login.get.User.Ide) && !CommonBLL.valPermissaoBool(Tela.PermiteFinalizarConferenciaDeOutroUsuario, Tipo.Permitir))
                throw new Exception("Usuário não tem permissão para finalizar conferência!");

            if (movimento.Produtos.Any(i => !i.Qtde.Equals(i.QtdeConferencia)))
                throw new Exception("Conferência de produtos inválida.");
        }

        private static void validIniciar(Movimento movimento, bool refazer)
        {
            if (movimento.isEfetivado()  && !CommonBLL.valPermissaoBool(Tela.PermiteFazerConferenciaDeMovimentoEfetivado, Tipo.Permitir))            
                throw new Exception("Operação já efetivada não é permitido alterar");
                       
            // Throws only when refazer is set, the movimento is already Conferido, and the user
            // lacks the redo permission.
            if (refazer &(!CommonBLL.valPermissaoBool(Tela.PermiteRefazerConferenciaFinalizada, Tipo.Permitir) && movimento.SituacaoMovimento.Equals(Movimento.SITUACAO_MOVIMENTO.Conferido.toInt())))            
                throw new Exception("Sem permissão para refazer conferência!");
        }

        /// <summary>
        /// The Conferido case gets its own message; any other state that is not EmConferencia means
        /// the check hasn't been started.
        /// </summary>
        private static void validMovimentoAddConferencia(Movimento mov)
        {
            if (mov.SituacaoMovimento.Equals(Movimento.SITUACAO_MOVIMENTO.Conferido.toInt()))
                throw new Exception("Conferência já foi feita!");
            if (!mov.SituacaoMovimento.Equals(Movimento.SITUACAO_MOVIMENTO.EmConferencia.toInt()))
                throw new Exception("Inicia a conferência antes!");
        }

        /// <summary>
        /// The product must have an Ide, must not be a service, and the quantity must be above
        /// zero.
        /// </summary>
        private static void validProdutoAddItemConferencia(Produto produto, decimal qtde)
        {
            if (produto.isServico())
                throw new ExceptionFP("Não é possível adicionar serviço em transferências.");

            if (produto.Ide.isEmpty())
                throw new ExceptionFP("Informe o produto.");

            if (qtde.isLessThanEqualToZero())
                throw new ExceptionFP("Informe a quantidade.");
        }

        #endregion Validations

        /// <summary>
        /// Does nothing if no item has cellIde. Otherwise the count is zeroed. Items with zero Qtde
        /// exist only through the check, so they are also marked EntradaExcluida or SaidaExcluida
        /// according to the movimento direction.
        /// </summary>
        public static void delProdutoConferenciaEntrada(Movimento selObj, Guid cellIde)
        {
            Movimento_Produto item = selObj.Produtos.FirstOrDefault(i => i.Ide.Equals(cellIde));
            if (item != null)
            {
                item.QtdeConferencia = 0M;
                if (item.Qtde.isZero())
                    item.Tipo = (selObj.isEntrada() ? Movimento_Produto.TIPO.EntradaExcluida : Movimento_Produto.TIPO.SaidaExcluida).toStringDescription();
            }
        }
    }
}
