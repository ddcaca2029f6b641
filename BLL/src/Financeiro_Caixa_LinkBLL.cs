using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DAL;
using DAL.Repositorys;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for the parent-child links between cash records, bills and bank movements.
    /// A link holds the child in Ide_Filho and the parent in Ide_Pai.
    /// </summary>
    public class Financeiro_Caixa_LinkBLL
    {
        private static Financeiro_Caixa_LinkRepository linq = new Financeiro_Caixa_LinkRepository();

        public static void isValid(Financeiro_Caixa_Link o)
        {
            if (o.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (o.Ide_Filho.isEmpty()) throw new ExceptionFP("Registro filho do link é obrigatório.");
            if (o.Ide_Pai.isEmpty()) throw new ExceptionFP("Registro pai do link é obrigatório.");
        }

        public static bool valNotExists(Guid ide)
        {
            Financeiro_Caixa_LinkDAL db = new Financeiro_Caixa_LinkDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.notExists();
        }

        public static void save(Financeiro_Caixa_Link obj)
        {
            obj.Ide = obj.Ide.genGuidIfEmpty();
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
            isValid(obj);

            Financeiro_Caixa_LinkDAL db = new Financeiro_Caixa_LinkDAL();
            if (valNotExists(obj.Ide))
                db.insert(obj);
            else
                db.update(obj);
        }

        [Obsolete("Método substituído pelo save(). Necessita refatorar as referências.", false)]
        public static void old_save(Financeiro_Caixa_Link obj, UnitOfWork unitOfWork)
        {
            if (obj.Ide.Equals(Guid.Empty)) obj.Ide = Guid.NewGuid();
            obj.DataAlteracao = DateTime.Now;
            isValid(obj);

            if (linq.Find(unitOfWork.Context, obj.Ide) == null) linq.Add(obj, unitOfWork.Context);
            else linq.Update(obj, unitOfWork.Context);
            linq.Commit();
        }

        /// <summary>
        /// Saves on the server the links read locally, since mirroring a cash record removes them.
        /// </summary>
        public static void setLinkBridge(List<Financeiro_Caixa_Link> links)
        {
            foreach (Financeiro_Caixa_Link link in links.GroupBy(i => i.Ide).Select(i => i.First()))
                save(link);
        }

        #region del
        /// <summary>
        /// Removes the links whose parent is the record.
        /// </summary>
        public static void delFilhos(Guid idePai) => del(idePai, true);

        /// <summary>
        /// Removes the links whose child is the record.
        /// </summary>
        public static void delPais(Guid ideFilho) => del(ideFilho, false);

        private static void del(Guid ide, bool byPai)
        {
            Financeiro_Caixa_LinkDAL db = new Financeiro_Caixa_LinkDAL();
            if (byPai)
            {
                db.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => db.tbl.Ide_Pai));
                db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide_Pai), SqlDbType.UniqueIdentifier, ide) };
            }
            else
            {
                db.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => db.tbl.Ide_Filho));
                db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide_Filho), SqlDbType.UniqueIdentifier, ide) };
            }
            db.del();
        }
        #endregion

        #region links
        /// <summary>
        /// The links in which the record is the child (their Ide_Pai are its parents).
        /// </summary>
        public static List<Financeiro_Caixa_Link> listLinkFilho(Guid ide) => listLinkFilho(new List<Guid> { ide });

        public static List<Financeiro_Caixa_Link> listLinkFilho(List<Guid> ides)
        {
            if (!ides.Any()) return new List<Financeiro_Caixa_Link>();
            Financeiro_Caixa_LinkDAL db = new Financeiro_Caixa_LinkDAL();
            db.where = SqlFilter.parenteses(SqlFilter.inForGuid(() => db.tbl.Ide_Filho, ides.Distinct())) + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()) };
            return db.list();
        }

        /// <summary>
        /// The links in which the record is the parent (their Ide_Filho are its children).
        /// </summary>
        public static List<Financeiro_Caixa_Link> listLinkPai(Guid ide) => listLinkPai(new List<Guid> { ide });

        public static List<Financeiro_Caixa_Link> listLinkPai(List<Guid> ides)
        {
            if (!ides.Any()) return new List<Financeiro_Caixa_Link>();
            Financeiro_Caixa_LinkDAL db = new Financeiro_Caixa_LinkDAL();
            db.where = SqlFilter.parenteses(SqlFilter.inForGuid(() => db.tbl.Ide_Pai, ides.Distinct())) + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()) };
            return db.list();
        }
        #endregion

        #region linked records
        /// <summary>
        /// The bills that are parents of the record.
        /// </summary>
        public static List<Financeiro_Conta> listContasPai(Guid ide)
        {
            List<Guid> pais = listLinkFilho(ide).Select(i => i.Ide_Pai).ToList();
            return pais.Any() ? Financeiro_ContaBLL.listOnlyFinanceiroConta(pais) : new List<Financeiro_Conta>();
        }

        /// <summary>
        /// The bills that are children of the record.
        /// </summary>
        public static List<Financeiro_Conta> listContasFilho(Guid ide)
        {
            List<Guid> filhos = listLinkPai(ide).Select(i => i.Ide_Filho).ToList();
            return filhos.Any() ? Financeiro_ContaBLL.listOnlyFinanceiroConta(filhos) : new List<Financeiro_Conta>();
        }

        /// <summary>
        /// The bank movements that are children of the record.
        /// </summary>
        public static List<ContaBancariaMov> listMovContaFilho(Guid ide)
        {
            List<Guid> filhos = listLinkPai(ide).Select(i => i.Ide_Filho).ToList();
            return filhos.Any() ? ContaBancariaMovBLL.list(filhos) : new List<ContaBancariaMov>();
        }

        /// <summary>
        /// The bank movements that are children of the record, shown as bills (date, description,
        /// value) in the same grid as the child bills.
        /// </summary>
        public static List<Financeiro_Conta> listMovBancariaFilho(Guid ide)
        {
            return listMovContaFilho(ide).Select(i => new Financeiro_Conta
            {
                Ide = i.Ide,
                Emissao = i.Data,
                Vencimento = i.Data,
                Quitacao = i.Data,
                Descricao = i.Descricao,
                Valor = i.Valor,
                Tela_Origem = Financeiro_Conta.TELA_LINK.CONTA_BANCARIA_MOV.ToString()
            }).ToList();
        }

        /// <summary>
        /// CONTA_BANCARIA_MOV when a parent of the links is a bank movement, else Nao_Definido.
        /// </summary>
        public static Financeiro_Conta.TELA_LINK checkTipoLinkPai(List<Financeiro_Caixa_Link> links)
        {
            List<Guid> pais = (links ?? new List<Financeiro_Caixa_Link>()).Select(i => i.Ide_Pai).Where(i => i.isNotEmpty()).Distinct().ToList();
            if (pais.Any() && ContaBancariaMovBLL.list(pais).Any())
                return Financeiro_Conta.TELA_LINK.CONTA_BANCARIA_MOV;
            return Financeiro_Conta.TELA_LINK.Nao_Definido;
        }
        #endregion
    }
}
