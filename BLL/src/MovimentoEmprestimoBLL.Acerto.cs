using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public partial class MovimentoEmprestimoBLL
    {
        /// <summary>An effectivated settlement can no longer be changed.</summary>
        public static void validEditEmprestimo(MovimentoEmprestimo obj)
        {
            if (obj.Efetivado)
                throw new ExceptionFP("Acerto de empréstimo já efetivado.");
        }

        /// <summary>
        /// Adds the items of the chosen loan movements to the settlement, each with the quantity still pending
        /// (the item's whole quantity when nothing was settled yet); a movement already in it is skipped.
        /// </summary>
        public static void addMovToAcerto(MovimentoEmprestimo obj, List<Guid> idesMovimentos)
        {
            validEditEmprestimo(obj);
            foreach (Guid ide in idesMovimentos.Where(i => !obj.ListAcertos.Any(a => a.Movimento != null && a.Movimento.Ide.Equals(i))))
            {
                Movimento movimento = MovimentoBLL.get(ide);
                foreach (Movimento_Produto item in movimento.ProdutosOnlyEntradaSaida)
                    obj.ListAcertos.Add(new MovimentoEmprestimoAcerto
                    {
                        Ide = Guid.NewGuid(),
                        MovimentoEmprestimo = obj,
                        Movimento = movimento,
                        MovimentoProduto = item,
                        Qtde = item.EmprestimoTotalPendente > 0 ? item.EmprestimoTotalPendente : item.Qtde,
                        DataAcerto = obj.DataAcerto
                    });
            }
        }

        /// <summary>Takes the chosen loan movements' items out of the settlement.</summary>
        public static void delMovimentoFromAcerto(MovimentoEmprestimo obj, List<Guid> idesMovimentos)
        {
            validEditEmprestimo(obj);
            obj.ListAcertos.RemoveAll(a => a.Movimento != null && idesMovimentos.Contains(a.Movimento.Ide));
        }

        /// <summary>
        /// Effectivates the settlement: no item may be sold and returned beyond its quantity; the settlement and
        /// its items are written in one transaction.
        /// </summary>
        public static void efetivaEmprestimo(MovimentoEmprestimo obj)
        {
            validEditEmprestimo(obj);
            if (!obj.ListAcertos.Any())
                throw new ExceptionFP("Inclua ao menos um movimento no acerto.");
            foreach (MovimentoEmprestimoAcerto a in obj.ListAcertos)
                if (a.Vendido + a.Devolvido > a.Qtde)
                    throw new ExceptionFP("A quantidade vendida e devolvida do produto " + a.MovimentoProduto.Produto__Codigo + " passa da quantidade emprestada.");
            try
            {
                DbHelper.get.BeginTransaction();
                obj.Efetivado = true;
                save(obj);
                foreach (MovimentoEmprestimoAcerto a in obj.ListAcertos)
                {
                    a.MovimentoEmprestimo = obj;
                    MovimentoEmprestimoAcertoBLL.save(a);
                }
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                obj.Efetivado = false;
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Generates the settlement's sale/purchase movement (the quantities sold) or, for a return operation,
        /// its return movement (the quantities returned), in the operation given, for the client, seller and
        /// settlement date; the settlement keeps the movement generated.
        /// </summary>
        public static void genMovimentoByMovEmprestimo(MovimentoEmprestimo obj, Operacao operacao, Cli_For cliFor, Funcionario funcionario, DateTime dataAcerto)
        {
            bool devolucao = operacao.Tipo == Operacao.TIPO.DEVOLUCAO_CLIENTE.toStringDescription() || operacao.Tipo == Operacao.TIPO.DEVOLUCAO_FORNECEDOR.toStringDescription();
            var itens = obj.ListAcertos.Where(a => (devolucao ? a.Devolvido : a.Vendido) > 0).ToList();
            if (!itens.Any())
                throw new ExceptionFP(devolucao ? "Nenhum produto devolvido no acerto." : "Nenhum produto vendido no acerto.");
            try
            {
                DbHelper.get.BeginTransaction();
                Movimento mov = new Movimento();
                mov.Ide = Guid.NewGuid();
                mov.Filial__Codigo = Login.get.Filial.Codigo;
                mov.Tipo = operacao.Entrada_Saida;
                mov.Operacao = operacao;
                mov.Tipo_Operacao = operacao.Tipo;
                mov.Cli_For = cliFor;
                mov.Operador = Login.get.User;
                mov.Vendedor = funcionario;
                mov.Data = dataAcerto;
                MovimentoBLL.saveOnlyMovimentoWithGenSeq(mov, false);
                foreach (MovimentoEmprestimoAcerto a in itens)
                    MovimentoBLL.addOutgoingItem(mov, a.MovimentoProduto.Produto, funcionario, devolucao ? a.Devolvido : a.Vendido, null, string.Empty, 0,
                                                 permiteSaidaSemEstoque: true, pUnit: a.MovimentoProduto.Valor_Unit, complemento: string.Empty);
                mov.calcTotais();
                MovimentoBLL.save(mov, true, false, true);
                if (devolucao) obj.MovimentoDevolvido = mov; else obj.MovimentoVenda = mov;
                save(obj);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>Writes the new settlement date on the loaned items (Movimento_Produto.DataAcerto).</summary>
        public static void updateDataAcertoEmprestimoPendente(List<Guid> idesMovimentoProduto, DateTime dataAcerto)
        {
            if (!idesMovimentoProduto.Any()) return;
            var db = new Movimento_ProdutoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.DataAcerto);
            db.where = "(" + SqlFilter.inForGuid(() => db.tbl.Ide, idesMovimentoProduto) + ")";
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAcerto), SqlDbType.DateTime, dataAcerto) };
            db.updateField();
        }
    }
}
