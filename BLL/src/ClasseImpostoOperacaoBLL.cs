using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util;
using Util.CustomClasses;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for the operations of a tax class: the taxes of one operation, for the UFs
    /// (states) listed in its Ufs.
    /// </summary>
    public class ClasseImpostoOperacaoBLL
    {
        public static void isValid(ClasseImpostoOperacao o)
        {
            if (o.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (o.ClasseImposto__Ide.isEmpty()) throw new ExceptionFP("Classe de imposto da operação é obrigatória.");
            if (o.Operacao__Codigo.isZero()) throw new ExceptionFP("Operação é obrigatória.");
        }

        public static bool valNotExists(Guid ide)
        {
            ClasseImpostoOperacaoDAL db = new ClasseImpostoOperacaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.notExists();
        }

        /// <summary>
        /// Saves the operation, and its UF rows when salvarUfs is set (the clone and the sync bridge
        /// save those apart).
        /// </summary>
        public static void save(ClasseImpostoOperacao obj, bool salvarUfs = true)
        {
            obj.Ide = obj.Ide.genGuidIfEmpty();
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
            isValid(obj);

            ClasseImpostoOperacaoDAL db = new ClasseImpostoOperacaoDAL();
            if (valNotExists(obj.Ide))
                db.insert(obj);
            else
                db.update(obj);

            if (!salvarUfs) return;
            foreach (ClasseImpostoOperacaoUf uf in obj.Ufs)
            {
                uf.ClasseImpostoOperacao__Ide = obj.Ide;
                uf.Ide = uf.Ide.genGuidIfEmpty();
                if (uf.Status.isNotApagado() && !ClasseImpostoOperacaoUfBLL.val(obj, uf.Uf))
                    throw new ExceptionFP($"A UF {uf.Uf} já está em outra regra da operação {obj.Operacao__Codigo} desta classe de imposto.");
                ClasseImpostoOperacaoUfBLL.save(uf);
            }
        }

        /// <summary>
        /// Saves the tax class and one of its operations together; with salvarClasseImposto false only the
        /// operation (and its UF rows) is saved, under the class as it stands.
        /// </summary>
        public static void saveTransaction(ClasseImposto classeImposto, ClasseImpostoOperacao classeImpostoOperacao, bool salvarClasseImposto = true)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                if (salvarClasseImposto) ClasseImpostoBLL.save(classeImposto);
                classeImpostoOperacao.ClasseImposto__Ide = classeImposto.Ide;
                save(classeImpostoOperacao);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// The live operations of the tax class, each with its UF rows.
        /// </summary>
        public static List<ClasseImpostoOperacao> listByClasseImposto(Guid classeImpostoIde)
        {
            ClasseImpostoOperacaoDAL db = new ClasseImpostoOperacaoDAL();
            db.select = db.tbl.selectForJoinDefault();
            db.join = db.tbl.joinDefault();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.ClasseImposto__Ide)) + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseImposto__Ide), SqlDbType.UniqueIdentifier, classeImpostoIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            List<ClasseImpostoOperacao> lista = db.listJoin();
            List<ClasseImpostoOperacaoUf> ufs = lista.Any() ? ClasseImpostoOperacaoUfBLL.listAll(lista) : new List<ClasseImpostoOperacaoUf>();
            foreach (ClasseImpostoOperacao op in lista)
                op.Ufs = ufs.Where(i => i.ClasseImpostoOperacao__Ide.Equals(op.Ide)).ToList();
            return lista;
        }

        /// <summary>
        /// The operation of the tax class that applies to the operation code and the UF, or an
        /// empty one when the class has none for them.
        /// </summary>
        public static ClasseImpostoOperacao get(Guid classeImpostoIde, int operacaoCodigo, string uf)
        {
            return listByClasseImposto(classeImpostoIde)
                .FirstOrDefault(i => i.Operacao__Codigo.Equals(operacaoCodigo) && i.UfsOnlyAtivo().Any(j => j.Uf.Equals(uf)))
                ?? new ClasseImpostoOperacao();
        }

        public static bool existsOperacao(int operacaoCodigo)
        {
            ClasseImpostoOperacaoDAL db = new ClasseImpostoOperacaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Operacao__Codigo)) + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Operacao__Codigo), SqlDbType.Int, operacaoCodigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.exists();
        }

        /// <summary>
        /// Whether some live operation takes its ISS rate from the Simples Nacional table.
        /// </summary>
        public static bool existsOperacaoIssAutomatico()
        {
            ClasseImpostoOperacaoDAL db = new ClasseImpostoOperacaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.CalculoAutomaticoIssPerc)) + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.CalculoAutomaticoIssPerc), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.exists();
        }

        public static void delByClasse_Imposto(Guid classeImpostoIde)
        {
            ClasseImpostoOperacaoDAL db = new ClasseImpostoOperacaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => db.tbl.ClasseImposto__Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseImposto__Ide), SqlDbType.UniqueIdentifier, classeImpostoIde) };
            db.del();
        }

        public static void updateClasseImpostoIde(Guid ideAntigo, Guid ideNovo)
        {
            ClasseImpostoOperacaoDAL db = new ClasseImpostoOperacaoDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.ClasseImposto__Ide);
            db.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => db.tbl.ClasseImposto__Ide, "old"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseImposto__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ClasseImposto__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };
            db.updateField();
        }

        public static List<ClasseImpostoOperacao> listAllBridge()
        {
            ClasseImpostoOperacaoDAL db = new ClasseImpostoOperacaoDAL();
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN"));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }

        /// <summary>
        /// The operation last copied, held for colarClasseImpostoOperacao.
        /// </summary>
        private static ClasseImpostoOperacao operacaoCopiada;

        /// <summary>
        /// The operation of the tax class is marked deleted, with its UF rows, and saved when it is stored.
        /// </summary>
        public static void del(ClasseImposto classeImposto, Guid ideOperacao)
        {
            ClasseImpostoOperacao operacao = classeImposto.Operacoes.FirstOrDefault(i => i.Ide.Equals(ideOperacao));
            if (operacao == null) throw new ExceptionFP("Operação não encontrada na classe de imposto.");
            operacao.Status = Registro.Status.Apagado.toInt();
            operacao.Ufs.ForEach(i => i.Status = Registro.Status.Apagado.toInt());
            if (!valNotExists(operacao.Ide)) save(operacao);
        }

        /// <summary>
        /// Keeps a copy of the operation for a later paste.
        /// </summary>
        public static void copiarClasseImpostoOperacao(ClasseImpostoOperacao operacao)
        {
            if (operacao == null) throw new ExceptionFP("Selecione uma operação.");
            operacaoCopiada = operacao.deepCloneByExpressionTree();
        }

        /// <summary>
        /// The copied operation's taxes under the current operation's Ide, tax class and UF rows.
        /// </summary>
        public static ClasseImpostoOperacao colarClasseImpostoOperacao(ClasseImposto classeImposto, ClasseImpostoOperacao atual)
        {
            if (operacaoCopiada == null) throw new ExceptionFP("Nenhuma operação foi copiada.");
            ClasseImpostoOperacao colada = operacaoCopiada.deepCloneByExpressionTree();
            colada.Ide = atual.Ide;
            colada.ClasseImposto__Ide = classeImposto.Ide;
            colada.Ufs = atual.Ufs;
            return colada;
        }

        /// <summary>
        /// A new, unsaved operation equal to the given one, its UF rows with new Ides.
        /// </summary>
        public static ClasseImpostoOperacao cloneClasseImpostoOperacao(ClasseImpostoOperacao operacao)
        {
            if (operacao == null) throw new ExceptionFP("Selecione uma operação.");
            ClasseImpostoOperacao clone = operacao.deepCloneByExpressionTree();
            clone.Ide = Guid.NewGuid();
            foreach (ClasseImpostoOperacaoUf uf in clone.Ufs)
            {
                uf.Ide = Guid.NewGuid();
                uf.ClasseImpostoOperacao__Ide = clone.Ide;
            }
            return clone;
        }
    }
}
