/*
 * Builds the sales search of the point of sale. It runs one paged query over Movimento, joined to
 * the seller, Cli_For, Movimento_Mesa, Mesa and the NFC-e, CF-e and NFS-e documents. Each fiscal
 * document join gets its own prefix, so their columns do not collide. Filial, Tipo, the date range
 * and Status are always filtered; every other argument adds a clause only when it carries a value.
 * Those clauses are appended to db.where and db.param in step, so each placeholder has its
 * parameter. Document-status searches test the NFC-e and CF-e joins side by side. After the query,
 * each Movimento is tagged with the document model it carries.
 */
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    public partial class MovimentoBLL
    {
        public static List<Movimento> listByCaixaMov(int skip, int take, string order_by, int filial, Financeiro_Caixa_Mov caixa_mov, DateTime datain, DateTime datafn, int sequenciaINI, int sequenciaFIN, int nfcINI, int nfcFIN, Movimento_NFe.SITUACAO_BUSCA_VENDA statusNF, string tipo, Operacao operacao, Funcionario funcionario, Cli_For cliente, int mesaINI = 0, int mesaFIN = 0, int statusMesa = 0, Movimento.TIPO_BUSCA_MOVIMENTO efetivacao = 0)
        {
            var db = new MovimentoDAL();

            // The fiscal documents are selected with the prefixes NFCe, CFe and NFSe. The same
            // prefixes are passed to the joins and to the filters below.
            db.select = db.tbl.allFields() + ", " + db.tbl.VendedorDR.allFields() + ", " + db.tbl.Cli_ForDR.allFields() + ", " + db.tbl.Movimento_MesaDR.allFields() + ", " + db.tbl.Movimento_MesaDR.MesaDR.allFields() + ", " + db.tbl.NFCeDR.allFields("NFCe") + ", " + db.tbl.CFeDR.allFields("CFe") + ", " + db.tbl.NFSeDR.allFields("NFSe");
            // All joins are LEFT, so a sale without a seller, client, table or fiscal document is
            // still returned, with those parts empty.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.VendedorDR.TABLE_ALIAS, () => db.tbl.Vendedor__Ide, () => db.tbl.VendedorDR.Ide, db.tbl.TABLE_ALIAS) + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Cli_ForDR.TABLE_ALIAS, () => db.tbl.Cli_For__Ide, () => db.tbl.Cli_ForDR.Ide, "") + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Movimento_MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_Mesa__Ide, () => db.tbl.Movimento_MesaDR.Ide, "") + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.Movimento_MesaDR.MesaDR.TABLE_ALIAS, () => db.tbl.Movimento_MesaDR.Mesa__Ide, () => db.tbl.Movimento_MesaDR.MesaDR.Ide, "") + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.NFCeDR.TABLE_ALIAS, () => db.tbl.NFCe_Identificador, () => db.tbl.NFCeDR.Ide, "", null, "NFCe") + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.CFeDR.TABLE_ALIAS, () => db.tbl.CFeIdentificador, () => db.tbl.CFeDR.Ide, "", null, "CFe") + @"
                         " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.NFSeDR.TABLE_ALIAS, () => db.tbl.NFSeIdentificador, () => db.tbl.NFSeDR.Ide, "", null, "NFSe");
            db.where = @"(" + SqlFilter.equal<int>(() => db.tbl.Filial__Codigo) + @") 
                        AND (" + SqlFilter.equal<int>(() => db.tbl.Tipo) + @") 
                        AND (" + SqlFilter.betweenOnlyDate<int>(() => db.tbl.Data) + @")
                        AND (" + SqlFilter.notEqual<int>(() => db.tbl.Status) + @")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Filial__Codigo),System.Data.SqlDbType.Int, filial),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Tipo),System.Data.SqlDbType.VarChar, tipo),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data, "IN"),System.Data.SqlDbType.DateTime, datain),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Data, "FN"),System.Data.SqlDbType.DateTime, datafn),
                SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Status),System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.Todos.toInt())
            };

            // An empty caixa_mov Ide leaves the search across all cash movements.
            if (!caixa_mov.Ide.Equals(Guid.Empty))
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.Caixa_MovIde);
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Caixa_MovIde),System.Data.SqlDbType.UniqueIdentifier, caixa_mov.Ide));
            }

            // Runs before the range is used. nfcINI 10 with nfcFIN 5 throws, and so does nfcINI 5
            // with nfcFIN 0, since 5 > 0. nfcINI 0 with nfcFIN 5 neither throws nor filters,
            // because both bounds must be above zero.
            if (nfcINI > nfcFIN) throw new ExceptionFP("NFC-e final deve ser maior ou igual á inicial!");

            if (nfcINI > 0 && nfcFIN > 0)
            {
                // A number matches on either the NFC-e or the CF-e. The prefixes keep the four
                // parameters apart: NFCeIN and CFeIN both carry nfcINI, and NFCeFN and CFeFN both
                // carry nfcFIN.
                db.where += " AND (" + SqlFilter.between<int>(() => db.tbl.NFCeDR.Numero_Nota, "NFCe") + " OR " + SqlFilter.between<int>(() => db.tbl.CFeDR.Numero_Nota, "CFe") + ")";
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFCeDR.Numero_Nota, "NFCeIN"),System.Data.SqlDbType.Int, nfcINI));
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFCeDR.Numero_Nota, "NFCeFN"),System.Data.SqlDbType.Int, nfcFIN));
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.CFeDR.Numero_Nota, "CFeIN"),System.Data.SqlDbType.Int, nfcINI));
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.CFeDR.Numero_Nota, "CFeFN"),System.Data.SqlDbType.Int, nfcFIN));
            }

            // Applies only when both bounds are above zero; a single bound is ignored. An inverted
            // range is not rejected here; with SQL BETWEEN it matches nothing.
            if (sequenciaINI > 0 && sequenciaFIN > 0)
            {
                db.where += " AND " + SqlFilter.between<int>(() => db.tbl.Sequencia);
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Sequencia, "IN"),System.Data.SqlDbType.Int, sequenciaINI));
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Sequencia, "FN"),System.Data.SqlDbType.Int, sequenciaFIN));
            }

            // Table numbers follow the same both-bounds rule, using the Mesa reached through
            // Movimento_Mesa.
            if (mesaINI > 0 && mesaFIN > 0)
            {
                db.where += " AND " + SqlFilter.between<int>(() => db.tbl.Movimento_MesaDR.MesaDR.Numero);
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Movimento_MesaDR.MesaDR.Numero, "IN"),System.Data.SqlDbType.Int, mesaINI));
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Movimento_MesaDR.MesaDR.Numero, "FN"),System.Data.SqlDbType.Int, mesaFIN));
            }

            if (!statusNF.Equals(Movimento_NFe.SITUACAO_BUSCA_VENDA.Todos))
            {
                // The authorized status list adds no parameter; only the flag and code values
                // below are passed.
                List<int> autorizados = Movimento_NFe.statusAutorizada;
                switch (statusNF)
                {
                    case Movimento_NFe.SITUACAO_BUSCA_VENDA.Cancelados:
                        // Cancelled means the NFC-e or the CF-e is flagged Cancelado.
                        db.where += " AND (" + SqlFilter.equal<int>(() => db.tbl.NFCeDR.Cancelado, "NFCe") + " OR " + SqlFilter.equal<int>(() => db.tbl.CFeDR.Cancelado, "CFe") + ")";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFCeDR.Cancelado, "NFCe"),System.Data.SqlDbType.Bit, true));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.CFeDR.Cancelado, "CFe"),System.Data.SqlDbType.Bit, true));
                        break;
                    case Movimento_NFe.SITUACAO_BUSCA_VENDA.Inutilizados:
                        db.where += " AND (" + SqlFilter.equal<int>(() => db.tbl.NFCeDR.Inutilizada, "NFCe") + " OR " + SqlFilter.equal<int>(() => db.tbl.CFeDR.Inutilizada, "CFe") + ")";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFCeDR.Inutilizada, "NFCe"), System.Data.SqlDbType.Bit, true));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.CFeDR.Inutilizada, "CFe"), System.Data.SqlDbType.Bit, true));
                        break;
                    case Movimento_NFe.SITUACAO_BUSCA_VENDA.Autorizados:
                        // Authorized means the Codigo_Status is in Movimento_NFe.statusAutorizada
                        // and Cancelado is false, checked for the NFC-e or the CF-e.
                        db.where += @" AND ((" + SqlFilter.inForInt<int>(() => db.tbl.NFCeDR.Codigo_Status, autorizados, "NFCe") + " AND " + SqlFilter.equal<int>(() => db.tbl.NFCeDR.Cancelado, "NFCe") + @")
                                        OR (" + SqlFilter.inForInt<int>(() => db.tbl.CFeDR.Codigo_Status, autorizados, "CFe") + " AND " + SqlFilter.equal<int>(() => db.tbl.CFeDR.Cancelado, "CFe") + "))";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFCeDR.Cancelado, "NFCe"),System.Data.SqlDbType.Bit, "False"));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.CFeDR.Cancelado, "CFe"),System.Data.SqlDbType.Bit, "False"));
                        break;
                    case Movimento_NFe.SITUACAO_BUSCA_VENDA.Rejeitados:
                        // Rejected looks only at the NFC-e: ContingenciaOffLine emission, a status
                        // outside the authorized list, and not inutilizada. CF-e rows never match
                        // this case.
                        db.where += @" AND (" + SqlFilter.equal<int>(() => db.tbl.NFCeDR.Tipo_Emissao, "NFCe") + @"
                                        AND " + SqlFilter.notInForInt<int>(() => db.tbl.NFCeDR.Codigo_Status, autorizados, "NFCe") + @"
                                        AND " + SqlFilter.equal<int>(() => db.tbl.NFCeDR.Inutilizada, "NFCe") + ")";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFCeDR.Tipo_Emissao, "NFCe"),System.Data.SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.ContingenciaOffLine.toInt()));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFCeDR.Inutilizada, "NFCe"),System.Data.SqlDbType.Bit, "False"));
                        break;
                    case Movimento_NFe.SITUACAO_BUSCA_VENDA.Pendentes:
                        // Pending means an NFC-e with Codigo_Status 0, a Numero_Nota above 0, an
                        // emission other than ContingenciaOffLine, and not inutilizada.
                        db.where += @" AND (" + SqlFilter.equal<int>(() => db.tbl.NFCeDR.Codigo_Status, "NFCe") + @"
                                        AND " + SqlFilter.greater<int>(() => db.tbl.NFCeDR.Numero_Nota, "NFCe") + @"
                                        AND " + SqlFilter.notEqual<int>(() => db.tbl.NFCeDR.Tipo_Emissao, "NFCe") + @"
                                        AND " + SqlFilter.equal<int>(() => db.tbl.NFCeDR.Inutilizada, "NFCe") + ")";
                        db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFCeDR.Codigo_Status, "NFCe"),System.Data.SqlDbType.Int, 0));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFCeDR.Numero_Nota, "NFCe"),System.Data.SqlDbType.Int, 0));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFCeDR.Tipo_Emissao, "NFCe"),System.Data.SqlDbType.Int, Movimento_NFe.TIPO_EMISSAO.ContingenciaOffLine.toInt()));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.NFCeDR.Inutilizada, "NFCe"),System.Data.SqlDbType.Bit, "False"));
                        break;
                }
            }

            // Codigo 0 means any operation.
            if (!operacao.Codigo.Equals(0))
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.Operacao__Codigo);
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Operacao__Codigo),System.Data.SqlDbType.Int, operacao.Codigo));
            }

            if (funcionario.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.Vendedor__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Vendedor__Ide),System.Data.SqlDbType.UniqueIdentifier, funcionario.Ide));
            }

            if (cliente.Ide.isNotEmpty())
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.Cli_For__Ide);
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Cli_For__Ide),System.Data.SqlDbType.UniqueIdentifier, cliente.Ide));
            }

            // statusMesa 0 or below disables the Movimento_Mesa status filter.
            if (statusMesa > 0)
            {
                db.where += " AND " + SqlFilter.equal<int>(() => db.tbl.Movimento_MesaDR.StatusMesa);
                db.param.Add(SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Movimento_MesaDR.StatusMesa),System.Data.SqlDbType.Int, statusMesa));
            }

            // Only these three options filter; any other efetivacao value adds no clause or
            // parameter.
            var efeti = new List<Movimento.TIPO_BUSCA_MOVIMENTO>() { Movimento.TIPO_BUSCA_MOVIMENTO.Desefetivados, Movimento.TIPO_BUSCA_MOVIMENTO.Efetivados, Movimento.TIPO_BUSCA_MOVIMENTO.Aguardando };
            if (efeti.Contains(efetivacao))
            {
                // Both flags are always tested together. The switch supplies the pair:
                // Desefetivados true/true, Efetivados true/false, Aguardando false/false.
                db.where += @" AND " + SqlFilter.equal<int>(() => db.tbl.Efetivado) + @"
                                AND " + SqlFilter.equal<int>(() => db.tbl.Desefetivado);
                switch (efetivacao)
                {
                    case Movimento.TIPO_BUSCA_MOVIMENTO.Desefetivados:
                        db.param.AddRange(new List<SqlParameter>
                        {
                            SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Efetivado),System.Data.SqlDbType.Bit, true),
                            SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Desefetivado),System.Data.SqlDbType.Bit, true)
                        });
                        break;
                    case Movimento.TIPO_BUSCA_MOVIMENTO.Efetivados:
                        db.param.AddRange(new List<SqlParameter>
                        {
                            SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Efetivado),System.Data.SqlDbType.Bit, true),
                            SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Desefetivado),System.Data.SqlDbType.Bit, false)
                        });
                        break;
                    case Movimento.TIPO_BUSCA_MOVIMENTO.Aguardando:
                        db.param.AddRange(new List<SqlParameter>
                        {
                            SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Efetivado),System.Data.SqlDbType.Bit, false),
                            SqlDbParameter.create(SqlFilter.get<int>(() => db.tbl.Desefetivado),System.Data.SqlDbType.Bit, false)
                        });
                        break;
                }
            }

            // The caller's order_by is used verbatim; when it is empty, rows are ordered by Data
            // ascending. skip and take page the result.
            db.orderby = !order_by.isEmpty() ? order_by : SqlOrderBy.ascending<int>(() => db.tbl.Data) ?? "";
            db.skip = skip;
            db.take = take;

            var lstMovimento = db.listBuscaVendaPdv();
            // The tag is NFCe whenever NFCe_Identificador is set and CFe in every other case,
            // including sales that carry only an NFS-e or no document.
            foreach (var m in lstMovimento)
                m.setTipo_NFe_Emissao = m.NFCe_Identificador.isNotEmpty() ? Movimento_NFe.MODELO.NFCe : Movimento_NFe.MODELO.CFe;

            return lstMovimento;
        }
    }
}
