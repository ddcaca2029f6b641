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
        /// The live wallet with that code; an empty one when none has it.
        /// </summary>
        public static Entity.ContaBancariaCarteira get(int codigo)
        {
            ContaBancariaCarteiraDAL db = new ContaBancariaCarteiraDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Codigo)) + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// The account's live wallet that a bank return file names by beneficiary code, wallet and
        /// transmission code (leading zeros aside; a transmission code the file leaves empty matches
        /// any); an empty wallet when none matches.
        /// </summary>
        public static Entity.ContaBancariaCarteira get(Guid contaBancariaIde, string cedente, string carteira, string codTransmissao)
        {
            Func<string, string> semZeros = v => (v ?? string.Empty).Trim().TrimStart('0');
            return list(contaBancariaIde).FirstOrDefault(c => semZeros(c.Cedente).Equals(semZeros(cedente))
                                                           && semZeros(c.Carteira).Equals(semZeros(carteira))
                                                           && (semZeros(codTransmissao).isEmpty() || semZeros(c.CodTransmissao).Equals(semZeros(codTransmissao))))
                   ?? new Entity.ContaBancariaCarteira();
        }

        /// <summary>
        /// One page of the live wallets whose name (Carteira) or code starts with the criteria ("*a*b"
        /// looks for every part anywhere), inactive ones only when allowInativo.
        /// </summary>
        public static List<Entity.ContaBancariaCarteira> list(string search_criteria, string order_by, int skip, int take, bool allowInativo)
        {
            ContaBancariaCarteiraDAL db = new ContaBancariaCarteiraDAL();
            db.where = SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.orderby = string.IsNullOrEmpty(order_by) ? SqlOrderBy.ascending(() => db.tbl.Codigo) ?? "" : order_by;
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };

            if (!allowInativo)
            {
                db.where += " AND " + SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Inativo));
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), SqlDbType.Bit, false));
            }

            if (!string.IsNullOrEmpty(search_criteria))
            {
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    var param = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND ((" + SqlFilter.likeAll(() => db.tbl.Carteira, param) + ") OR (" + SqlFilter.likeAll(() => db.tbl.Codigo, param, false) + "))";
                }
                else
                {
                    db.where += " AND ((" + SqlFilter.like(() => db.tbl.Carteira) + ") OR (" + SqlFilter.like(() => db.tbl.Codigo, searchPorFil: false) + "))";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Carteira), SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, search_criteria + "%"));
                }
            }

            db.skip = skip;
            db.take = take;
            return db.listOrderByPagination();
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
