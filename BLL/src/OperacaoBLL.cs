/*
 * Applies business rules to Operacao records and reads and writes them: validation before saving,
 * reference checks before deleting, and several lookups. Writes go through one shared static
 * OperacaoRepository as Add, Update or Delete followed by Commit. Several reads instead build a
 * new OperacaoDAL on each call, filling its where text and SqlParameter list (and for list also
 * orderby, skip and take) before calling get, list or listOrderByPagination. save runs isValid,
 * which ends with validModuloEmissaoNF, and del runs isValidDelete first. Several rules depend on
 * session state read from Login.get.
 */
using System;
using System.Linq;
using Entity;
using DAL;
using DAL.Repositorys;
using Util.Extensions;
using Util.Exceptions;
using System.Collections.Generic;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System.Data;
using System.Linq.Expressions;
using ConstantManager;

namespace BLL
{
    public class OperacaoBLL
    {
        /// <summary>
        /// One repository instance is shared by every static method that uses it, for the lifetime
        /// of the class.
        /// </summary>
        private static OperacaoRepository db = new OperacaoRepository();

        /// <summary>
        /// Checks rules in order and throws a plain Exception for the first one that fails. For
        /// example, Codigo 10000 passes the zero check and then fails the 1 to 9999 range check.
        /// </summary>
        public static void isValid(Operacao obj)
        {
            if (obj.Codigo.isZero())
                throw new Exception("Código é obrigatório.");

            if (obj.Codigo < 1 || obj.Codigo > 9999)
                throw new Exception("Código deve ser entre 1 e 9999.");

            if (obj.Entrada_Saida.isEmpty())
                throw new Exception("Tipo de operação deve ser Entrada ou Saída.");

            if (obj.Nome.isEmpty())
                throw new Exception("Nome é obrigatório");

            if (obj.Tipo.isEmpty())
                throw new Exception("Tipo é obrigatório.");

            // The license rule is skipped in a sync bridge session. Otherwise, turning on
            // Solicita_Liberar_Movimento requires at least one VENDEDOR_EXTERNO key counted for
            // the login's filial.
            if(!Login.get.IsSyncBridge)
                if (obj.Solicita_Liberar_Movimento && KeysBLL.countRedes(Keys.TIPO.VENDEDOR_EXTERNO, Login.get.Filial.Codigo).isZero())
                    throw new Exception("Não existem licenças de Bridge - Vendedor Externo cadastrada na filial. Desmarque a opção de liberar movimento no Bridge.");

            if (obj.Estoque && obj.isBaixaEstoqueVazio())
                throw new Exception("Selecione um tipo de baixa de estoque válido.");

            // This applies only to outgoing operations: deducting stock on receipt is rejected
            // when there is no financial movement.
            if (obj.isSaida() && obj.Estoque && !obj.Financeiro && obj.isBaixaEstoqueAoReceber())
                throw new Exception("Operação sem financeiro e com baixa de estoque ao receber.");

            if (obj.Tipo.Equals(Operacao.TIPO.RETORNO_RESERVA.toStringDescription()) && obj.Financeiro)
                throw new Exception("A operação de retorno de reserva não pode ter movimento financeiro.");

            // A stock deduction set to manual confirmation cannot be combined with Financeiro.
            if (obj.Tipo_Baixa_Estoque.Equals(Operacao.TIPO_BAIXA_ESTOQUE.CONFIRMAR_MANUAL.toInt()) && obj.Financeiro)
                throw new Exception("Operação não pode ter financeiro com a baixa de estoque marcada como confirmar manual");

            validModuloEmissaoNF(obj);
        }

        /// <summary>
        /// Rejects any operation that moves stock when the session serial type is
        /// MODULO_NFE_PAF_ECF. isValid calls it as its last step, and it can also be called on its
        /// own.
        /// </summary>
        public static void validModuloEmissaoNF(Operacao o)
        {
            if (o.Estoque && Login.get.TipoSerial.Equals(Keys.TIPO_SERIAL.MODULO_NFE_PAF_ECF))
                throw new Exception("Este módulo não oferece suporte à operações que movimentam estoque.");
        }

        /// <summary>
        /// An invalid obj throws before anything is written. Outside a sync bridge session
        /// Data_Alteracao is stamped with the current time, which listAllBridge later filters on;
        /// in a bridge session the value already on obj is kept.
        /// </summary>
        public static void save(Operacao obj)
        {
            isValid(obj);
            
            if(!Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;

            // Codigo alone decides between insert and update, so saving an existing code
            // overwrites that record.
            if (db.Find(obj.Codigo) == null)
                db.Add(obj);
            else
                db.Update(obj);

            db.Commit();
        }

        /// <summary>
        /// Throws ExceptionFP, not the plain Exception used by isValid, when movements or a tax
        /// class still reference the code.
        /// </summary>
        public static void isValidDelete(int codigo)
        {
            if (MovimentoBLL.valExisteMovByOperacao(codigo))
                throw new ExceptionFP("Existem movimentos utilizando esta operação. Não foi possível excluir.");

            if (ClasseImpostoOperacaoBLL.existsOperacao(codigo))
                throw new ExceptionFP("Existe classe de imposto atribuída a essa operação.");

        }

        /// <summary>
        /// The delete runs only after isValidDelete passes, and it is committed at once.
        /// </summary>
        public static void del(int codigo)
        {
            isValidDelete(codigo);

            db.Delete(i => i.Codigo == codigo);
            db.Commit();
        }

        public static void delAll()
        {
            // Removes every row whose Codigo is not 0 and runs no reference checks first.
            db.Delete(i => !i.Codigo.Equals(0));
            db.Commit();
        }

        /// <summary>
        /// Returns a new, empty Operacao when nothing matches, so callers test Codigo for 0 instead
        /// of null, as getAndValidOperacao does.
        /// </summary>
        public static Operacao get(int codigo)
        {
            return db.First(e => e.Codigo == codigo) ?? new Operacao();
        }

        public static List<Operacao> getAll()
            => db.GetAll()?.ToList() ?? new List<Operacao>();

        /// <summary>
        /// When codigo is zero or negative no query runs and an empty Operacao is returned. The
        /// direction is compared using its description text.
        /// </summary>
        public static Operacao get(int codigo, Operacao.ENTRADA_SAIDA entrada_saida)
        {
            if (codigo.isGreaterThanZero())
            {
                OperacaoDAL db = new OperacaoDAL();
                // The where clause and the parameter list are built from the same column
                // expressions, Codigo and Entrada_Saida.
                db.where = SqlFilter.equal(() => db.tbl.Codigo) + " AND " + SqlFilter.equal(() => db.tbl.Entrada_Saida);
                
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigo),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Entrada_Saida), SqlDbType.VarChar, entrada_saida.toStringDescription())
                };

                return db.get();
            }

            return new Operacao();
        }

        public static Operacao getAndValidOperacao(int codigo)
        {
            var operacao = get(codigo);

            if (operacao.Codigo.Equals(0))
                throw new ExceptionFP("Não foi possível identificar a operação selecionada.");

            return operacao;
        }

        /// <summary>
        /// Combines expression filters: direction always, a name filter when criteria is non-empty,
        /// and Tipo when tipo is non-empty. Returns the query from db.Get.
        /// </summary>
        [Obsolete("Método da antiga camada de dados, use o método list no lugar")]
        public static IQueryable<Operacao> old_list(string criteria, string entrada_saida, string tipo = "")
        {
            Expression<Func<Operacao, bool>> clausule = null;
            Expression<Func<Operacao, bool>> clausule2 = null;
            Expression<Func<Operacao, bool>> clausule3 = null;

            clausule3 = i => i.Entrada_Saida.Equals(entrada_saida);
            
            clausule = clausule3;

            if (!string.IsNullOrEmpty(criteria))
            {
                // criteria has at least one character here, so Substring(0, 1) reads its first
                // one. A leading "*" means the name must contain the rest of the text; otherwise
                // the name must start with criteria.
                if (criteria.Substring(0, 1).Equals("*"))
                    clausule2 = e => e.Nome.Contains(criteria.Substring(1));
                else
                    clausule2 = e => e.Nome.StartsWith(criteria);
                
                clausule = clausule.And(clausule2);
            }

            if (!string.IsNullOrEmpty(tipo))
                clausule = clausule.And(i => i.Tipo.Equals(tipo));

            return db.Get(clausule);
        }

        /// <summary>
        /// By default this returns only active rows matching the direction, ordered by Nome
        /// ascending.
        /// </summary>
        public static List<Operacao> list(string criteria, string entrada_saida, string tipo = "", string order_by = "", int skip = 0, int take = 0, bool listaInativos = false)
        {
            OperacaoDAL db = new OperacaoDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Entrada_Saida) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Entrada_Saida), SqlDbType.VarChar, entrada_saida)
            };

            if (!string.IsNullOrEmpty(criteria))
            {
                if (criteria.Substring(0, 1).Equals("*"))
                {
                    // For example, "*abc*def" is uppercased, loses its leading star and is split
                    // into ["ABC", "DEF"]. These terms go to likeAll for both Nome and Codigo, and
                    // the two results are joined with OR.
                    List<string> param = criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND ((" + (SqlFilter.likeAll(() => db.tbl.Nome, param, true, null, "", null, true)) + @")
                                    OR (" + (SqlFilter.likeAll(() => db.tbl.Codigo, param, false, null, "", null, true)) + "))";
                }
                else
                {
                    db.where += " AND ((" + (SqlFilter.like(() => db.tbl.Nome)) + @")
                                    OR (" + (SqlFilter.like(() => db.tbl.Codigo)) + "))";
                    // A prefix search on "12" binds "12%" to both the Nome parameter and the
                    // Codigo parameter.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, criteria + "%"));
                }
            }

            if (!string.IsNullOrEmpty(tipo))
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Tipo) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, tipo));
            }

            // Inactive rows are excluded by binding Inativo to false, unless listaInativos is
            // true.
            if (!listaInativos)
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Inativo) + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), SqlDbType.Bit, false));
            }

            // A non-empty order_by is used as given. Otherwise the order is ascending by Nome, or
            // "" if that call returns null.
            db.orderby = string.IsNullOrEmpty(order_by) ? SqlOrderBy.ascending(() => db.tbl.Nome) ?? "" : order_by;
            db.skip = skip;
            db.take = take;

            return db.listOrderByPagination();
        }

        /// <summary>
        /// All three values must match. Unlike get(codigo, entrada_saida), there is no guard on
        /// codigo, so the query always runs.
        /// </summary>
        public static Operacao getByTipo(int codigo, Operacao.ENTRADA_SAIDA entrada_saida, Operacao.TIPO tipo)
        {
            OperacaoDAL db = new OperacaoDAL();
            db.where = $@" {SqlFilter.equal(() => db.tbl.Codigo)} AND
                           {SqlFilter.equal(() => db.tbl.Entrada_Saida)} AND
                           {SqlFilter.equal(() => db.tbl.Tipo)}";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Entrada_Saida), SqlDbType.VarChar, entrada_saida.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, tipo.toStringDescription())
            };

            return db.get();
        }

        /// <summary>
        /// Filters only on Tipo being the VENDA or COMPRA description, with no direction filter and
        /// no parameters.
        /// </summary>
        public static List<Operacao> getAllCompraVenda()
        {
            OperacaoDAL db = new OperacaoDAL();
            List<string> tipos = new List<string> { Operacao.TIPO.VENDA.toStringDescription(), Operacao.TIPO.COMPRA.toStringDescription() };
            
            db.where = $@" {SqlFilter.inForString(() => db.tbl.Tipo, tipos)}";
            
            return db.list();
        }

        /// <summary>
        /// Both bounds of BridgeBLL.DateRangeToSync are inclusive on Data_Alteracao.
        /// </summary>
        public static List<Operacao> listAllBridge()
            => db.Get(i => i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate && i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate).ToList();

        /// <summary>
        /// Returns true if at least one operation references the given ticket layout.
        /// </summary>
        public static bool valLayoutRelacionado(Guid ideLayout)
            => db.Get(i => i.Layout_Ticket__Ide.Equals(ideLayout)).Any();

        /// <summary>
        /// Returns true if at least one operation references the given carne layout.
        /// </summary>
        public static bool valLayoutCarneRelacionado(Guid ideLayout)
            => db.Get(i => i.LayoutCarne__Ide.Equals(ideLayout)).Any();
    }
}
