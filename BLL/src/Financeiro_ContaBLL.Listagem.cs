using Entity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlOrderBy;
using static Util.Extensions.IntExtension;
using static Util.Extensions.EnumExtension;
using static Util.Extensions.DateTimeExtension;
using static Util.Extensions.GuidExtension;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using System.Data;
using DALCore.Databases.SqlRecords;
using static DALCore.Databases.SqlRecords.SqlJoin;
using Util.Enumerators;

namespace BLL
{
    public partial class Financeiro_ContaBLL
    {
        public static List<Financeiro_Conta> listRecebiveisCarneRapido(DateTime datain, DateTime datafn, string tipo, string situacao, Guid cliente,  DateTime emiin, DateTime emifn, Guid funcionario,int sequencia, int filial = 0)
        {
            var db = new DAL.Financeiro_ContaDAL();
            
            // select
            db.select = db.tbl.selectJoinCliente();
            db.join = db.tbl.joinCliente();
            db.where = $"({equal(() => db.tbl.Pagar_Receber)}\r\n                       AND {equal(() => db.tbl.Tipo)}\r\n                       AND {equal(() => db.tbl.Situacao)}\r\n                       AND {notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter> {
                create(SqlFilter.get(() => db.tbl.Pagar_Receber), SqlDbType.VarChar, Financeiro_Conta.PAGAR_RECEBER.RECEBER.toStringDescription()),
                create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, tipo),
                create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, situacao),
                create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
            };

            // filtros opcionais
            if (filial.isNotZero())
            {
                db.where += $" AND ({equal(() => db.tbl.Filial__Codigo)})";
                db.param.Add(create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, filial));
            }
            if (datain.isNotDefaultDate())
            {
                db.where += $" AND ({greaterEqual(() => db.tbl.Vencimento, IN: "IN")})";
                db.param.Add(create(SqlFilter.get(() => db.tbl.Vencimento, IN: "IN"), SqlDbType.DateTime, datain));
            }
            if (datafn.isNotDefaultDate())
            {
                db.where += $" AND ({lessEqual(() => db.tbl.Vencimento, IN: "FN")})";
                db.param.Add(create(SqlFilter.get(() => db.tbl.Vencimento, IN: "FN"), SqlDbType.DateTime, datafn.endOfDay()));
            }
            if (emiin.isNotDefaultDate())
            {
                db.where += $" AND ({greaterEqual(() => db.tbl.Emissao, IN: "IN")})";
                db.param.Add(create(SqlFilter.get(() => db.tbl.Emissao, IN: "IN"), SqlDbType.DateTime, emiin));
            }
            if (emifn.isNotDefaultDate())
            {
                db.where += $" AND ({lessEqual(() => db.tbl.Emissao, IN: "FN")})";
                db.param.Add(create(SqlFilter.get(() => db.tbl.Emissao, IN: "FN"), SqlDbType.DateTime, emifn.endOfDay()));
            }
            if (cliente.isNotEmpty())
            {
                db.where += $" AND ({equal(() => db.tbl.Cli_For__Ide)})";
                db.param.Add(create(SqlFilter.get(() => db.tbl.Cli_For__Ide), SqlDbType.UniqueIdentifier, cliente));
            }
            if (funcionario.isNotEmpty())
            {
                db.where += $" AND ({equal(() => db.tbl.Vendedor__Ide)})";
                db.param.Add(create(SqlFilter.get(() => db.tbl.Vendedor__Ide), SqlDbType.UniqueIdentifier, funcionario));
            }
            if (sequencia.isNotZero())
            {
                db.where += $" AND ({equal(() => db.tbl.Sequencia)})";
                db.param.Add(create(SqlFilter.get(() => db.tbl.Sequencia), SqlDbType.Int, sequencia));
            }

            // order by
            db.orderby = $"{ascending(() => db.tbl.Vencimento)}, {ascending(() => db.tbl.Sequencia)}";
 

            return db.listJoinClienteOrderBy();
        }

        public static int countRecebiveisEmAberto()
        {
            var db = new DAL.Financeiro_ContaDAL();

            // where
            db.where = $"({notEqual(() => db.tbl.Status)}) AND ({equal(() => db.tbl.Pagar_Receber)}) AND ({equal(() => db.tbl.Situacao)}) AND ({equal(() => db.tbl.Filial__Codigo)})";
            db.param = new List<SqlParameter> {
                create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
                create(SqlFilter.get(() => db.tbl.Pagar_Receber), SqlDbType.VarChar, Financeiro_Conta.PAGAR_RECEBER.RECEBER.toStringDescription()),
                create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, Financeiro_Conta.SITUACAO.ABERTO.toStringDescription()),
                create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
            };

            // executa
            return db.count();
        }
        public static int countContaPagarEmAberto()
        {
            var db = new DAL.Financeiro_ContaDAL();

            // where
            db.where = $"({notEqual(() => db.tbl.Status)}) AND ({equal(() => db.tbl.Pagar_Receber)}) AND ({equal(() => db.tbl.Situacao)}) AND ({equal(() => db.tbl.Filial__Codigo)})";
            db.param = new List<SqlParameter> {
                create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt()),
                create(SqlFilter.get(() => db.tbl.Pagar_Receber), SqlDbType.VarChar, Financeiro_Conta.PAGAR_RECEBER.PAGAR.toStringDescription()),
                create(SqlFilter.get(() => db.tbl.Situacao), SqlDbType.VarChar, Financeiro_Conta.SITUACAO.ABERTO.toStringDescription()),
                create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
            };

            // executa
            return db.count();
        }
        public static List<Financeiro_Conta> listContaPagaForSintegra(Util.Collections.DateRange rangeEntrada)
        {
            var db = new DAL.Financeiro_ContaDAL();

            // select
            db.select = $"{db.tbl.allFields()}, {db.tbl.ClienteDR.allFields()}, {db.tbl.ClienteDR.CidadesDR.allFields()}, {db.tbl.ClienteDR.PaisDR.allFields()}, {db.tbl.AdministradoraCartaoDR.allFields()}";
            db.join = $@"{join(TIPO_JOIN.LEFT, db.tbl.ClienteDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.ClienteDR.Ide, db.tbl.TABLE_ALIAS)} 
                         {join(TIPO_JOIN.LEFT, db.tbl.ClienteDR.CidadesDR.TABLE_ALIAS, new List<System.Linq.Expressions.Expression<Func<int>>> { () => db.tbl.ClienteDR.UF, () => db.tbl.ClienteDR.Cidade }, new List<System.Linq.Expressions.Expression<Func<int>>> { () => db.tbl.ClienteDR.CidadesDR.UF, () => db.tbl.ClienteDR.CidadesDR.Cidade })}
                         {join(TIPO_JOIN.LEFT, db.tbl.ClienteDR.PaisDR.TABLE_ALIAS, () => db.tbl.ClienteDR.Pais__Ide, () => db.tbl.ClienteDR.PaisDR.Ide)}
                         {join(TIPO_JOIN.LEFT, db.tbl.AdministradoraCartaoDR.TABLE_ALIAS, () => db.tbl.AdministradoraCartao__Codigo, () => db.tbl.AdministradoraCartaoDR.Codigo)}";

            // where
            db.where = $@"
                          {equal(() => db.tbl.Filial__Codigo)} AND
                          {equal(() => db.tbl.Pagar_Receber)} AND
                          {betweenOnlyDate(() => db.tbl.DataHoraEntradaDfe, IN: "IN", FN: "FN")} AND
                          {notEqual(() => db.tbl.Status)}
                         ";

            // parametros
            db.param = new List<SqlParameter>
            {
                create(SqlFilter.get(() => db.tbl.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
                create(SqlFilter.get(() => db.tbl.Pagar_Receber), SqlDbType.VarChar, Financeiro_Conta.PAGAR_RECEBER.PAGAR.toStringDescription()),
                create(SqlFilter.get(() => db.tbl.DataHoraEntradaDfe, IN: "IN"), SqlDbType.DateTime, rangeEntrada.StartDate),
                create(SqlFilter.get(() => db.tbl.DataHoraEntradaDfe, IN: "FN"), SqlDbType.DateTime, rangeEntrada.EndDate),
                create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.EXCLUIDO.toInt())
            };

            // executa
            return db.listJoinForSpedSintegra();
        }
    }
}
