using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for the collection wallets (carteiras) of a bank account: the CNAB settings and
    /// the number of the last remittance file.
    /// </summary>
    public class ContaBancariaCarteiraBLL
    {
        public static void isValid(Entity.ContaBancariaCarteira o)
        {
            if (o.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (o.ContaBancaria__Ide.isEmpty()) throw new ExceptionFP("Conta bancária da carteira é obrigatória.");
            if (o.Carteira.isEmpty()) throw new ExceptionFP("Carteira é obrigatória.");
        }

        public static bool valNotExists(Guid ide)
        {
            ContaBancariaCarteiraDAL db = new ContaBancariaCarteiraDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.notExists();
        }

        /// <summary>
        /// Saves the wallets of one account (called inside ContaBancariaBLL's transaction).
        /// </summary>
        public static void save(List<Entity.ContaBancariaCarteira> carteiras, Guid contaBancariaIde)
        {
            ContaBancariaCarteiraDAL db = new ContaBancariaCarteiraDAL();
            foreach (Entity.ContaBancariaCarteira obj in carteiras)
            {
                obj.Ide = obj.Ide.genGuidIfEmpty();
                obj.ContaBancaria__Ide = contaBancariaIde;
                if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
                isValid(obj);

                if (valNotExists(obj.Ide))
                    db.insert(obj);
                else
                    db.update(obj);
            }
        }

        /// <summary>
        /// Deletes every wallet of the account.
        /// </summary>
        public static void del(Guid contaBancariaIde)
        {
            ContaBancariaCarteiraDAL db = new ContaBancariaCarteiraDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => db.tbl.ContaBancaria__Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContaBancaria__Ide), SqlDbType.UniqueIdentifier, contaBancariaIde) };
            db.del();
        }

        public static Entity.ContaBancariaCarteira get(Guid ide)
        {
            ContaBancariaCarteiraDAL db = new ContaBancariaCarteiraDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.get();
        }

        /// <summary>
        /// The live wallets of one account.
        /// </summary>
        public static List<Entity.ContaBancariaCarteira> list(Guid contaBancariaIde)
        {
            ContaBancariaCarteiraDAL db = new ContaBancariaCarteiraDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.ContaBancaria__Ide)) + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.ContaBancaria__Ide), SqlDbType.UniqueIdentifier, contaBancariaIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            db.orderby = SqlField.onlyField(() => db.tbl.Codigo);
            return db.listOrderBy();
        }

        /// <summary>
        /// The live wallets of all the given accounts.
        /// </summary>
        public static List<Entity.ContaBancariaCarteira> list(List<Entity.ContaBancaria> contas)
        {
            return contas.SelectMany(c => list(c.Ide)).ToList();
        }

        /// <summary>
        /// Loads the wallet's bank account from the database when only its Ide is known.
        /// </summary>
        public static void carregarContaCorrente(Entity.ContaBancariaCarteira carteira)
        {
            if (carteira.ContaBancaria == null || carteira.ContaBancaria.Conta.isEmpty())
                carteira.ContaBancaria = ContaBancariaBLL.get(carteira.ContaBancaria__Ide);
        }

        /// <summary>
        /// Number of the next remittance file of the wallet: the stored last number plus one.
        /// </summary>
        public static int lastRemessa(Guid ide)
        {
            return get(ide).UltimaRemessa + 1;
        }

        public static void upLastRemessa(Entity.ContaBancariaCarteira carteira)
        {
            ContaBancariaCarteiraDAL db = new ContaBancariaCarteiraDAL();
            db.field = SqlFilter.equalOnlyField(() => db.tbl.UltimaRemessa);
            db.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => db.tbl.Ide));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.UltimaRemessa), SqlDbType.Int, carteira.UltimaRemessa),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, carteira.Ide)
            };
            db.updateField();
        }
    }
}
