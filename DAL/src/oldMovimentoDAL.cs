/*
 * Runs two hand-written ADO.NET queries over movements. Each query opens its own SqlConnection,
 * binds typed parameters, and closes the connection in finally. getMovIde_ByMesaIfOpen finds a
 * movement linked to a table in the logged-in branch whose table status is 1 or 2.
 * listReceb_DiarioNF produces one row per day with payment amounts split by payment type, for
 * sales whose invoices are of one model. It picks the date expression, the status filter and the
 * join column from its arguments and concatenates them into the SQL.
 */
using DAL.DataRecords;
using Entity;
using Entity.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Util.Extensions;

namespace DAL
{
    public class oldMovimentoDAL
    {
        /// <summary>
        /// Returns the Ide of one movement linked to mesaIde, or Guid.Empty when none matches. The
        /// WHERE conditions on mm columns drop movements with no Movimento_Mesa row, so the LEFT
        /// JOIN behaves like an inner join here.
        /// </summary>
        public static Guid getMovIde_ByMesaIfOpen(Guid mesaIde)
        {
            using (SqlConnection con = new SqlConnection(Connection.getCon()))
            {
                try
                {
                    string cmdSql = @"SELECT TOP(1) m.Ide 
                                    FROM Movimento AS m LEFT JOIN Movimento_Mesa AS mm 
                                    ON m.Movimento_Mesa__Ide = mm.Ide
                                    WHERE mm.Mesa__Ide = @Mesa__Ide AND (m.Filial__Codigo = @Filial) AND
                                    (mm.StatusMesa = @StatusMesaA OR mm.StatusMesa = @StatusMesaC)";
                    SqlCommand Command = new SqlCommand(cmdSql, con);
                    Command.Parameters.Add("@Mesa__Ide", SqlDbType.UniqueIdentifier).Value = mesaIde;
                    // The branch comes from the current login rather than from an argument, so
                    // Login.get must already hold a Filial when this runs.
                    Command.Parameters.Add("@Filial", SqlDbType.Int).Value = Login.get.Filial.Codigo;
                    Command.Parameters.Add("@StatusMesaA", SqlDbType.Int).Value = 1;
                    Command.Parameters.Add("@StatusMesaC", SqlDbType.Int).Value = 2;
                    con.Open();

                    object result = Command.ExecuteScalar();
                    // ExecuteScalar yields null when no row matches. Otherwise the Guid is parsed
                    // from the value's text form.
                    if (result == null)
                        return Guid.Empty;
                    return Guid.Parse(result.ToString());
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// filial selects the branch, and datain/datafn bound the DATE-cast report date inclusively
        /// through BETWEEN. modeloNF chooses which invoice column on Movimento joins to
        /// Movimento_NFe. status chooses an extra filter, and tipoDataRelatorio chooses which date
        /// groups the rows.
        /// </summary>
        public static List<RelVendasPorRecebimentoDiario> listReceb_DiarioNF(Filial filial, DateTime datain, DateTime datafn, Movimento_NFe.MODELO modeloNF, int status, Movimento_NFe.TIPO_DATA_RELATORIO tipoDataRelatorio = Movimento_NFe.TIPO_DATA_RELATORIO.DATA_AUTORIZACAO)
        {
            List<RelVendasPorRecebimentoDiario> list = new List<RelVendasPorRecebimentoDiario>();
            SqlDataReader dr = null;
            using (SqlConnection con = new SqlConnection(ConnectionDAL.getCon()))
            {
                try
                {
                    // The date fragments must come from the same branch so the selected, grouped
                    // and ordered date expressions stay identical, as GROUP BY requires.
                    string colunaData, whereDate, groupbyOnly, whereStatus;

                    // Movement date: rows are dated, filtered and grouped by the movement's own
                    // Data, not by any invoice date.
                    if (tipoDataRelatorio.Equals(Movimento_NFe.TIPO_DATA_RELATORIO.DATA_MOVIMENTO))
                    {
                        colunaData = "CAST(Movimento.Data AS DATE) AS Data, ";
                        whereDate = "(CAST(Movimento.Data AS DATE) BETWEEN @DataIN AND @DataFN)";
                        groupbyOnly = "CAST(Movimento.Data AS DATE)";
                    }
                    else if (tipoDataRelatorio.Equals(Movimento_NFe.TIPO_DATA_RELATORIO.DATA_AUTORIZACAO) && Movimento_NFe.listStatusSemAutorizacao.Contains(status))
                    {
                        colunaData = "IIF(YEAR(Data_Autorizacao) = 1900, CAST(NF.Data_Emissao AS DATE),CAST(NF.Data_Autorizacao AS DATE)) AS Data, ";
                        whereDate = "(CAST(NF.Data_Autorizacao AS DATE) BETWEEN @DataIN AND @DataFN OR (CAST(NF.Data_Emissao AS DATE) BETWEEN @DataIN AND @DataFN AND CAST(NF.Data_Autorizacao AS DATE) = '1900-01-01')) ";
                        groupbyOnly = "IIF(YEAR(Data_Autorizacao) = 1900, CAST(NF.Data_Emissao AS DATE),CAST(NF.Data_Autorizacao AS DATE))";
                    }
                    else if (tipoDataRelatorio.Equals(Movimento_NFe.TIPO_DATA_RELATORIO.DATA_AUTORIZACAO))
                    {
                        colunaData = "CAST(NF.Data_Autorizacao AS DATE) AS Data, ";
                        whereDate = "(CAST(NF.Data_Autorizacao AS DATE) BETWEEN @DataIN AND @DataFN)";
                        groupbyOnly = "CAST(NF.Data_Autorizacao AS DATE)";
                    }
                    else
                    {
                        colunaData = "CAST(NF.Data_Emissao AS DATE) AS Data, ";
                        whereDate = "(CAST(NF.Data_Emissao AS DATE) BETWEEN @DataIN AND @DataFN)";
                        groupbyOnly = "CAST(NF.Data_Emissao AS DATE)";
                    }

                    // Each case starts with AND because it is appended directly after whereDate.
                    // Any status value without a case, such as 0, adds no extra filter.
                    switch (status)
                    {
                        case 1:
                            whereStatus = "AND NF.Cancelado = 1 ";
                            break;
                        case 2:
                            whereStatus = "AND NF.Inutilizada = 1 ";
                            break;
                        case 3:
                            whereStatus = "AND ((NF.Codigo_Status = 100 OR NF.Codigo_Status = 150 OR NF.Codigo_Status = 6000) AND NF.Cancelado = 0) ";
                            break;
                        case 4:
                            whereStatus = "AND (NF.Tipo_Emissao = 9 AND NF.Codigo_Status <> 100 AND NF.Codigo_Status <> 150 AND NF.Inutilizada = 0) ";
                            break;
                        case 5:
                            whereStatus = "AND (NF.Codigo_Status = 0 AND NF.Numero_Nota > 0 AND NF.Tipo_Emissao <> 9 AND NF.Inutilizada = 0) ";
                            break;
                        default:
                            whereStatus = string.Empty;
                            break;
                    }

                    // NFe, NFCe and NFSe use their own identifier columns on Movimento. Every
                    // other model value joins through CFeIdentificador.
                    string modelo =
                        modeloNF.Equals(Movimento_NFe.MODELO.NFe) ?
                        "NFe_Identificador" :
                        (modeloNF.Equals(Movimento_NFe.MODELO.NFCe) ?
                        "NFCe_Identificador" :
                        (modeloNF.Equals(Movimento_NFe.MODELO.NFSe) ?
                        "NFSeIdentificador" : "CFeIdentificador"));

                    // Each SUM picks valor by the payment tipo, and card rows ('T') are further
                    // split by the administrator's tipo. Final adds every counted entry but
                    // subtracts R and A. For example, 100 in 'D' plus 10 in 'R' gives Dinheiro
                    // 100, Troco 10 and Final 90. Types E, W and B are excluded before any sum.
                    string cmdSql = @"
                        SELECT " + colunaData + @" 
                        SUM(CASE Movimento_Financeiro_1.tipo WHEN 'D' THEN valor ELSE 0 END) AS Dinheiro, 
                        SUM(CASE Movimento_Financeiro_1.tipo WHEN 'C' THEN valor ELSE 0 END) AS Cheque, 
	                    SUM(CASE WHEN Movimento_Financeiro_1.tipo = 'T' AND AdminCartao.Tipo = 'C' THEN valor ELSE 0 END) AS Cartao,
						SUM(CASE WHEN Movimento_Financeiro_1.tipo = 'T' AND AdminCartao.Tipo = 'D' THEN valor ELSE 0 END) AS CartaoDebito,
                        SUM(CASE Movimento_Financeiro_1.tipo WHEN 'P' THEN valor ELSE 0 END) AS Parcelado,
                        SUM(CASE WHEN Movimento_Financeiro_1.tipo IN ('L', 'V') THEN valor ELSE 0 END) AS Outro,
                        SUM(CASE WHEN Movimento_Financeiro_1.tipo IN ('R', 'A') THEN valor ELSE 0 END) AS Troco,
                        SUM(CASE Movimento_Financeiro_1.tipo WHEN 'G' THEN valor ELSE 0 END) AS Entrada_Dinheiro,
                        SUM(valor * IIF(Movimento_Financeiro_1.tipo IN('R', 'A'), -1, 1)) AS Final
                        FROM Movimento 
                        INNER JOIN Movimento_Financeiro AS Movimento_Financeiro_1 ON Movimento.Ide = Movimento_Financeiro_1.Movimento__Ide
                        LEFT JOIN AdministradoraCartao AS AdminCartao ON Movimento_Financeiro_1.AdministradoraCartao__Codigo = AdminCartao.Codigo
                        INNER JOIN Movimento_NFe AS NF ON Movimento." + modelo + @" = NF.Ide
                        WHERE " + whereDate + whereStatus + @" AND (Movimento_Financeiro_1.Tipo NOT IN ('E', 'W', 'B'))
                        AND (Movimento.Filial__Codigo = @Filial__Codigo) AND (Movimento_Financeiro_1.Status != @StatusMF) AND Movimento.Tipo_Operacao = @Tipo_op
                        AND Movimento.Efetivado = @Efetivado AND Movimento.Desefetivado = @Desefetivado
                        GROUP BY " + groupbyOnly + @"
                        ORDER BY " + groupbyOnly;

                    SqlCommand cmd = new SqlCommand(cmdSql, con);
                    
                    cmd.Parameters.Add("@Filial__Codigo", SqlDbType.Int).Value = filial.Codigo;
                    cmd.Parameters.Add("@DataIN", SqlDbType.DateTime).Value = datain;
                    cmd.Parameters.Add("@DataFN", SqlDbType.DateTime).Value = datafn;
                    // @Efetivado and @Desefetivado restrict the query to effected, non-reversed
                    // movements.
                    cmd.Parameters.Add("@Efetivado", SqlDbType.Bit).Value = true;
                    cmd.Parameters.Add("@Desefetivado", SqlDbType.Bit).Value = false;
                    cmd.Parameters.Add("@StatusMF", SqlDbType.Int).Value = Util.Enumerators.Registro.Status.TODOS.toInt();
                    // Only movements whose Tipo_Operacao is VND are counted.
                    cmd.Parameters.Add("@Tipo_op", SqlDbType.VarChar).Value = "VND";
                    con.Open();
                    // Raised to 600 seconds from SqlCommand's 30-second default, since the report
                    // aggregates across joins over a whole date range.
                    cmd.CommandTimeout = 600;

                    // CloseConnection makes closing the reader close con as well.
                    dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                    while (dr.Read())
                    {
                        RelVendasPorRecebimentoDiario rel = new RelVendasPorRecebimentoDiario();
                        // Every date branch aliases its expression AS Data, which is the name this
                        // ordinal lookup depends on.
                        rel.Data = dr.GetDateTime(dr.GetOrdinal("Data"));
                        rel.Dinheiro = dr.GetDecimal(dr.GetOrdinal("Dinheiro"));
                        rel.Cheque = dr.GetDecimal(dr.GetOrdinal("Cheque"));
                        rel.Cartao = dr.GetDecimal(dr.GetOrdinal("Cartao"));
                        rel.CartaoDebito = dr.GetDecimal(dr.GetOrdinal("CartaoDebito"));
                        rel.Parcelado = dr.GetDecimal(dr.GetOrdinal("Parcelado"));
                        rel.Outro = dr.GetDecimal(dr.GetOrdinal("Outro"));
                        rel.Troco = dr.GetDecimal(dr.GetOrdinal("Troco"));
                        rel.movTotalFinal = dr.GetDecimal(dr.GetOrdinal("Final"));
                        list.Add(rel);
                    }
                }
                catch (Exception ex)
                { throw ex; }
                finally
                {
                    // dr is still null if anything fails before ExecuteReader, hence the check
                    // before closing it.
                    if (dr != null)
                        dr.Close();
                    con.Close();
                }
            }
            return list;
        }
    }
}
