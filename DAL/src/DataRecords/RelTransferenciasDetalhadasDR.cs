/*
 * Reads a detailed transfer report from a query that joins Transferencia, Transferencia_Produto
 * and Produto with two Filial and two Funcionario tables. Each of those four is joined a second
 * time under its own alias. The record is read-only: it supplies no parameters and refuses insert
 * and update text. Callers use selectRelTransferenciasDetalhadas and
 * joinRelTransferenciasDetalhadas to build the SQL, call buildIndexJoin on the reader, and then
 * fillJoin per row. Four alias properties, derived from Transferencia column names, keep the
 * repeated Filial and Funcionario tables apart. The same alias must be used in the select list,
 * the join and the index lookup.
 */
using Entity.Reports;
using Entity;
using DALCore.Databases;
using System.Data.SqlClient;
using System;
using System.Linq.Expressions;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords
{
    public class RelTransferenciasDetalhadasDR : DataRecord<RelTransferenciasDetalhadas>
    {
        public override string TABLE_NAME { get; } = "RelTransferenciaExtratoProdutos";
        public override string TABLE_ALIAS { get; } = "RelTransferenciaExtratoProdutos AS RelTransferenciaExtratoProdutosDR";
        /// <summary>
        /// These are reader column positions, set in buildIndex from the joined records' members.
        /// </summary>
        public int CodigoProduto, DataEfetivacao, DataRecebimento, Qtde, Valor;
        public TransferenciaDR TransferenciaDR = new TransferenciaDR();
        public Transferencia_ProdutoDR Transferencia_ProdutoDR = new Transferencia_ProdutoDR();
        public ProdutoDR ProdutoDR = new ProdutoDR();
        /// <summary>
        /// Each instance gets its own index state, so the same Filial or Funcionario table can be
        /// read twice from one row under different aliases.
        /// </summary>
        public FilialDR FilialOrigemDR = new FilialDR(),
            FilialDestinoDR = new FilialDR(),
            FilialRecebimentoDR = new FilialDR();
        public FuncionarioDR FuncionarioRecebimentoDR = new FuncionarioDR(),
            FuncionarioEfetivacaoDR = new FuncionarioDR();
        /// <summary>
        /// CodigoProduto is the key, and it is rendered as an equality filter on that field.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField<int>(() => CodigoProduto);
        /// <summary>
        /// Returns an empty array because nothing is written through this record.
        /// </summary>
        public override SqlParameter[] getParameters(RelTransferenciasDetalhadas obj)
        {
            SqlParameter[] p = { };
            return p;
        }
        /// <summary>
        /// Insert and update text is not supported, so any write attempt through this record
        /// throws.
        /// </summary>
        public override string allInsert()
        {
            throw new NotSupportedException();
        }
        public override string allInsertValues()
        {
            throw new NotSupportedException();
        }
        public override string allUpdateValues()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns an empty report object. Its content is filled only by fillJoin through the
        /// nested records.
        /// </summary>
        public override RelTransferenciasDetalhadas fill(SqlDataReader dr)
        {
            RelTransferenciasDetalhadas obj = new RelTransferenciasDetalhadas();
            return obj;
        }

        /// <summary>
        /// Each nested entity is read from the same row through its own child record. Those child
        /// records must already have their indexes from buildIndexJoin.
        /// </summary>
        public override RelTransferenciasDetalhadas fillJoin(SqlDataReader dr)
        {
            RelTransferenciasDetalhadas obj = this.fill(dr);
            obj.Produto = ProdutoDR.fill(dr);
            obj.Transferencia = TransferenciaDR.fill(dr);
            obj.Transferencia_Produto = Transferencia_ProdutoDR.fill(dr);
            obj.FilialOrigem = FilialOrigemDR.fill(dr);
            obj.FilialDestino = FilialDestinoDR.fill(dr);
            obj.FuncionarioRecebimento = FuncionarioRecebimentoDR.fill(dr);
            obj.FuncionarioEfetivacao = FuncionarioEfetivacaoDR.fill(dr);
            return obj;
        }

        /// <summary>
        /// Positions come from Transferencia, Transferencia_Produto and Produto members. Valor
        /// resolves to the Valor_Unit column.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            CodigoProduto = SqlFunction.getIndex<int>(() => ProdutoDR.Codigo, dr, alias);
            DataEfetivacao = SqlFunction.getIndex<int>(() => TransferenciaDR.Efetivado_Data, dr, alias);
            DataRecebimento = SqlFunction.getIndex<int>(() => TransferenciaDR.Recebido_Data, dr, alias);
            Qtde = SqlFunction.getIndex<int>(() => Transferencia_ProdutoDR.Qtde, dr, alias);
            Valor = SqlFunction.getIndex<int>(() => Transferencia_ProdutoDR.Valor_Unit, dr, alias);
        }

        /// <summary>
        /// The Filial and Funcionario records get the same aliases here as in the select list and
        /// joins. Changing one place without the others breaks the index lookup.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            ProdutoDR.buildIndex(dr, alias);
            TransferenciaDR.buildIndex(dr, alias);
            Transferencia_ProdutoDR.buildIndex(dr, alias);
            FilialOrigemDR.buildIndex(dr, aliasOrigem);
            FilialDestinoDR.buildIndex(dr, aliasDestino);
            FuncionarioRecebimentoDR.buildIndex(dr, aliasFuncionarioRecebimento);
            FuncionarioEfetivacaoDR.buildIndex(dr, aliasFuncionarioEfetivacao);
        }

        /// <summary>
        /// Lists the five report columns, each qualified by the optional alias.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return @"
                " + SqlField.get<int>(() => CodigoProduto , alias)  + @",
                " + SqlField.get<int>(() => DataEfetivacao , alias)  + @",
                " + SqlField.get<int>(() => DataRecebimento , alias)  + @",
                " + SqlField.get<int>(() => Qtde , alias)  + @",
                " + SqlField.get<int>(() => Valor , alias) + @"
                ";
        }

        /// <summary>
        /// Builds the SELECT list: the Produto, Transferencia and Transferencia_Produto fields
        /// unaliased, and each Filial or Funcionario block under its alias.
        /// </summary>
        public string selectRelTransferenciasDetalhadas()
        {
            return @" 
               " + ProdutoDR.allFields() + ", " +
               TransferenciaDR.allFields() +    ", " +
               Transferencia_ProdutoDR.allFields() + @", 
               " + FilialOrigemDR.allFields(aliasOrigem) + @", 
               " + FilialDestinoDR.allFields(aliasDestino) + @", 
               " + FuncionarioRecebimentoDR.allFields(aliasFuncionarioRecebimento) + @", 
               " + FuncionarioEfetivacaoDR.allFields(aliasFuncionarioEfetivacao) + @"
               "	;
        }

        /// <summary>
        /// Transferencia is the base table. Produto is matched by Ide. Both Filial joins match on
        /// Codigo, and the Funcionario joins match on Ide. Because every join is inner, a transfer
        /// whose origin, destination or either employee has no match drops out of the result.
        /// </summary>
        public string joinRelTransferenciasDetalhadas()
        {
            return @"
               " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, Transferencia_ProdutoDR.TABLE_ALIAS, () => Transferencia_ProdutoDR.Transferencia__Ide, () => TransferenciaDR.Ide, TransferenciaDR.TABLE_ALIAS) + @"
               " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, ProdutoDR.TABLE_ALIAS,() => ProdutoDR.Ide, () => Transferencia_ProdutoDR.Produto__Ide, "") + @"
               " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, FilialOrigemDR.TABLE_ALIAS, () => TransferenciaDR.Filial_Origem, () => FilialOrigemDR.Codigo, "", null , aliasOrigem) + @"
               " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, FilialDestinoDR.TABLE_ALIAS, () => TransferenciaDR.Filial_Destino, () => FilialDestinoDR.Codigo, "", null, aliasDestino) + @"
               " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, FuncionarioRecebimentoDR.TABLE_ALIAS, () => TransferenciaDR.Recebido_Por__Ide, () => FuncionarioRecebimentoDR.Ide, "", null, aliasFuncionarioRecebimento) + @"
               " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, FuncionarioEfetivacaoDR.TABLE_ALIAS, () => TransferenciaDR.Efetivado_Por__Ide, () => FuncionarioEfetivacaoDR.Ide, "", null, aliasFuncionarioEfetivacao) + @"
               "	;
        }

        /// <summary>
        /// Each alias is the column name of the Transferencia field that links to that table, so it
        /// stays distinct for each role.
        /// </summary>
        public string aliasOrigem => SqlField.onlyField<int>(() => TransferenciaDR.Filial_Origem);
        public string aliasDestino => SqlField.onlyField<int>(() => TransferenciaDR.Filial_Destino);
        public string aliasFuncionarioRecebimento => SqlField.onlyField<int>(() => TransferenciaDR.Recebido_Por__Ide);
        public string aliasFuncionarioEfetivacao => SqlField.onlyField<int>(() => TransferenciaDR.Efetivado_Por__Ide);
    }
}
