/*
 * Maps the Financeiro_Caixa table to Financeiro_Caixa entities by overriding the DataRecord
 * members that supply the table name, column lists, SQL parameters and the copy from reader to
 * object. Each int field plays two parts. Passed as a lambda, it tells the SqlField, SqlFilter and
 * SqlFunction helpers which column is meant. Its int value holds that column's ordinal in the
 * current SqlDataReader once buildIndex has run. Reads therefore need buildIndex, or
 * buildIndexJoin for joined rows, before fill or fillJoin on the same instance. Writes combine
 * allInsert, allInsertValues or allUpdateValues with the SqlParameter array from getParameters,
 * and all four cover the same 29 columns: every field but Id.
 */
using System;
using System.Linq.Expressions;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;
using System.Data;
using Util.Extensions;


namespace DALCore.DataRecords
{
    /// <summary>
    /// The instance is stateful, because each buildIndex call overwrites the ordinal fields. One
    /// instance therefore serves one reader layout at a time, and a reader with a different column
    /// order needs buildIndex again before fill.
    /// </summary>
    public class Financeiro_CaixaCoreDR : DataRecord<Financeiro_Caixa>
    {
        /// <summary>
        /// TABLE_NAME is the bare table name. TABLE_ALIAS is a fragment that names the same table
        /// with the class name as its alias.
        /// </summary>
        public override string TABLE_NAME { get; } = "Financeiro_Caixa";
        public override string TABLE_ALIAS { get; } = "Financeiro_Caixa AS Financeiro_CaixaCoreDR";

        /// <summary>
        /// These are column ordinals, not entity values. Each starts at the int default of 0 until
        /// buildIndex replaces it, and fill hands it to the reader extensions. The helpers receive
        /// these fields as lambdas rather than their current values, so a field's identity, not its
        /// number, decides which column they work with.
        /// </summary>
        public int Ide;
        public int Movimento__Ide;
        public int Filial__Codigo;
        public int Caixa__Codigo;
        public int Usuario_Caixa__Codigo;
        public int Usuario_Caixa__Ide;
        public int Movimento_Filial;
        public int Movimento_Sequencia;
        public int Tipo_Movimentacao;
        public int Data;
        public int Descricao;
        public int Dinheiro;
        public int Cheque;
        public int Cartao;
        public int Parcelamento_Boleto;
        public int Parcelamento_Carne;
        public int Parcelamento_Carteira;
        public int Outros;
        public int Troco;
        public int Data_Alteracao;
        public int Caixa_MovIde;
        public int Machine_Name;
        public int Versao;
        /// <summary>
        /// Id is read by buildIndex, fill and allFields, but it appears in none of the write lists,
        /// so inserts and updates never set it.
        /// </summary>
        public int Id;
        public int Save_Machine_Mac;
        public int Machine_Mac_Alteracao;
        public int Machine_Name_Alteracao;
        public int Cartao_Credito;
        public int Cartao_Debito;
        public int TokenBridge;

        /// <summary>
        /// These child records serve joined reads. buildIndexJoin and fillJoin use FilialDR,
        /// CaixaDR and Usuario_CaixaDR, while no method in this class touches MovimentoDR or
        /// Financeiro_Caixa_MovDR.
        /// </summary>
        public FilialCoreDR FilialDR = new FilialCoreDR();
        public CaixaCoreDR CaixaDR = new CaixaCoreDR();
        public FuncionarioCoreDR Usuario_CaixaDR = new FuncionarioCoreDR();
        public MovimentoCoreDR MovimentoDR = new MovimentoCoreDR();
        public Financeiro_Caixa_MovCoreDR Financeiro_Caixa_MovDR = new Financeiro_Caixa_MovCoreDR();

        public override string PK
        {
            get
            {
                // The key condition is built from Ide alone, using the same equalOnlyField helper
                // that produces each assignment in allUpdateValues.
                return SqlFilter.equalOnlyField(() => Ide);
            }
        }

        /// <summary>
        /// Builds one parameter per written column, 29 in all. Each is named with the same
        /// SqlFilter.get text that allInsertValues emits, so values and parameters stay matched by
        /// name. The SqlDbType follows the entity value: UniqueIdentifier for the Guid keys and
        /// TokenBridge, Int for codes and sequence, VarChar for text, DateTime for the two dates,
        /// and Decimal for every payment amount and Troco.
        /// </summary>
        public override SqlParameter[] getParameters(Financeiro_Caixa obj)
        {
            var parameters = new SqlParameter[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Movimento__Ide), SqlDbType.UniqueIdentifier, obj.Movimento__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Filial__Codigo), SqlDbType.Int, obj.Filial__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Caixa__Codigo), SqlDbType.Int, obj.Caixa__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Usuario_Caixa__Codigo), SqlDbType.Int, obj.Usuario_Caixa__Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Usuario_Caixa__Ide), SqlDbType.UniqueIdentifier, obj.Usuario_Caixa__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Movimento_Filial), SqlDbType.Int, obj.Movimento_Filial),
                SqlDbParameter.create(SqlFilter.get(() => Movimento_Sequencia), SqlDbType.Int, obj.Movimento_Sequencia),
                SqlDbParameter.create(SqlFilter.get(() => Tipo_Movimentacao), SqlDbType.VarChar, obj.Tipo_Movimentacao),
                SqlDbParameter.create(SqlFilter.get(() => Data), SqlDbType.DateTime, obj.Data),
                SqlDbParameter.create(SqlFilter.get(() => Descricao), SqlDbType.VarChar, obj.Descricao),
                SqlDbParameter.create(SqlFilter.get(() => Dinheiro), SqlDbType.Decimal, obj.Dinheiro),
                SqlDbParameter.create(SqlFilter.get(() => Cheque), SqlDbType.Decimal, obj.Cheque),
                SqlDbParameter.create(SqlFilter.get(() => Cartao), SqlDbType.Decimal, obj.Cartao),
                SqlDbParameter.create(SqlFilter.get(() => Parcelamento_Boleto), SqlDbType.Decimal, obj.Parcelamento_Boleto),
                SqlDbParameter.create(SqlFilter.get(() => Parcelamento_Carne), SqlDbType.Decimal, obj.Parcelamento_Carne),
                SqlDbParameter.create(SqlFilter.get(() => Parcelamento_Carteira), SqlDbType.Decimal, obj.Parcelamento_Carteira),
                SqlDbParameter.create(SqlFilter.get(() => Outros), SqlDbType.Decimal, obj.Outros),
                SqlDbParameter.create(SqlFilter.get(() => Troco), SqlDbType.Decimal, obj.Troco),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Caixa_MovIde), SqlDbType.UniqueIdentifier, obj.Caixa_MovIde),
                SqlDbParameter.create(SqlFilter.get(() => Machine_Name), SqlDbType.VarChar, obj.Machine_Name),
                SqlDbParameter.create(SqlFilter.get(() => Versao), SqlDbType.VarChar, obj.Versao),
                SqlDbParameter.create(SqlFilter.get(() => Save_Machine_Mac), SqlDbType.VarChar, obj.Save_Machine_Mac),
                SqlDbParameter.create(SqlFilter.get(() => Machine_Mac_Alteracao), SqlDbType.VarChar, obj.Machine_Mac_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Machine_Name_Alteracao), SqlDbType.VarChar, obj.Machine_Name_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Cartao_Credito), SqlDbType.Decimal, obj.Cartao_Credito),
                SqlDbParameter.create(SqlFilter.get(() => Cartao_Debito), SqlDbType.Decimal, obj.Cartao_Debito),
                SqlDbParameter.create(SqlFilter.get(() => TokenBridge), SqlDbType.UniqueIdentifier, obj.TokenBridge),
            };

            return parameters;
        }

        /// <summary>
        /// Column list for INSERT. Its order must match allInsertValues entry for entry, because
        /// SQL pairs the column list and the values list by position. To add a column, add it here,
        /// in allInsertValues and in getParameters, and also in allUpdateValues if updates should
        /// write it.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Movimento__Ide)},
                    {SqlField.onlyField(() => Filial__Codigo)},
                    {SqlField.onlyField(() => Caixa__Codigo)},
                    {SqlField.onlyField(() => Usuario_Caixa__Codigo)},
                    {SqlField.onlyField(() => Usuario_Caixa__Ide)},
                    {SqlField.onlyField(() => Movimento_Filial)},
                    {SqlField.onlyField(() => Movimento_Sequencia)},
                    {SqlField.onlyField(() => Tipo_Movimentacao)},
                    {SqlField.onlyField(() => Data)},
                    {SqlField.onlyField(() => Descricao)},
                    {SqlField.onlyField(() => Dinheiro)},
                    {SqlField.onlyField(() => Cheque)},
                    {SqlField.onlyField(() => Cartao)},
                    {SqlField.onlyField(() => Parcelamento_Boleto)},
                    {SqlField.onlyField(() => Parcelamento_Carne)},
                    {SqlField.onlyField(() => Parcelamento_Carteira)},
                    {SqlField.onlyField(() => Outros)},
                    {SqlField.onlyField(() => Troco)},
                    {SqlField.onlyField(() => Data_Alteracao)},
                    {SqlField.onlyField(() => Caixa_MovIde)},
                    {SqlField.onlyField(() => Machine_Name)},
                    {SqlField.onlyField(() => Versao)},
                    {SqlField.onlyField(() => Save_Machine_Mac)},
                    {SqlField.onlyField(() => Machine_Mac_Alteracao)},
                    {SqlField.onlyField(() => Machine_Name_Alteracao)},
                    {SqlField.onlyField(() => Cartao_Credito)},
                    {SqlField.onlyField(() => Cartao_Debito)},
                    {SqlField.onlyField(() => TokenBridge)}
                    ";
        }

        /// <summary>
        /// Values list for INSERT, one SqlFilter.get entry per column of allInsert in the same
        /// order. Each entry must also have a parameter built from the same field in getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Movimento__Ide)},
                    {SqlFilter.get(() => Filial__Codigo)},
                    {SqlFilter.get(() => Caixa__Codigo)},
                    {SqlFilter.get(() => Usuario_Caixa__Codigo)},
                    {SqlFilter.get(() => Usuario_Caixa__Ide)},
                    {SqlFilter.get(() => Movimento_Filial)},
                    {SqlFilter.get(() => Movimento_Sequencia)},
                    {SqlFilter.get(() => Tipo_Movimentacao)},
                    {SqlFilter.get(() => Data)},
                    {SqlFilter.get(() => Descricao)},
                    {SqlFilter.get(() => Dinheiro)},
                    {SqlFilter.get(() => Cheque)},
                    {SqlFilter.get(() => Cartao)},
                    {SqlFilter.get(() => Parcelamento_Boleto)},
                    {SqlFilter.get(() => Parcelamento_Carne)},
                    {SqlFilter.get(() => Parcelamento_Carteira)},
                    {SqlFilter.get(() => Outros)},
                    {SqlFilter.get(() => Troco)},
                    {SqlFilter.get(() => Data_Alteracao)},
                    {SqlFilter.get(() => Caixa_MovIde)},
                    {SqlFilter.get(() => Machine_Name)},
                    {SqlFilter.get(() => Versao)},
                    {SqlFilter.get(() => Save_Machine_Mac)},
                    {SqlFilter.get(() => Machine_Mac_Alteracao)},
                    {SqlFilter.get(() => Machine_Name_Alteracao)},
                    {SqlFilter.get(() => Cartao_Credito)},
                    {SqlFilter.get(() => Cartao_Debito)},
                    {SqlFilter.get(() => TokenBridge)}
                    ";
        }

        /// <summary>
        /// SET list for UPDATE, one equalOnlyField entry per written column, Id excluded. Ide is
        /// both the PK condition and one of the assignments, so the key column is written along
        /// with the rest.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Movimento__Ide)},
                    {SqlFilter.equalOnlyField(() => Filial__Codigo)},
                    {SqlFilter.equalOnlyField(() => Caixa__Codigo)},
                    {SqlFilter.equalOnlyField(() => Usuario_Caixa__Codigo)},
                    {SqlFilter.equalOnlyField(() => Usuario_Caixa__Ide)},
                    {SqlFilter.equalOnlyField(() => Movimento_Filial)},
                    {SqlFilter.equalOnlyField(() => Movimento_Sequencia)},
                    {SqlFilter.equalOnlyField(() => Tipo_Movimentacao)},
                    {SqlFilter.equalOnlyField(() => Data)},
                    {SqlFilter.equalOnlyField(() => Descricao)},
                    {SqlFilter.equalOnlyField(() => Dinheiro)},
                    {SqlFilter.equalOnlyField(() => Cheque)},
                    {SqlFilter.equalOnlyField(() => Cartao)},
                    {SqlFilter.equalOnlyField(() => Parcelamento_Boleto)},
                    {SqlFilter.equalOnlyField(() => Parcelamento_Carne)},
                    {SqlFilter.equalOnlyField(() => Parcelamento_Carteira)},
                    {SqlFilter.equalOnlyField(() => Outros)},
                    {SqlFilter.equalOnlyField(() => Troco)},
                    {SqlFilter.equalOnlyField(() => Data_Alteracao)},
                    {SqlFilter.equalOnlyField(() => Caixa_MovIde)},
                    {SqlFilter.equalOnlyField(() => Machine_Name)},
                    {SqlFilter.equalOnlyField(() => Versao)},
                    {SqlFilter.equalOnlyField(() => Save_Machine_Mac)},
                    {SqlFilter.equalOnlyField(() => Machine_Mac_Alteracao)},
                    {SqlFilter.equalOnlyField(() => Machine_Name_Alteracao)},
                    {SqlFilter.equalOnlyField(() => Cartao_Credito)},
                    {SqlFilter.equalOnlyField(() => Cartao_Debito)},
                    {SqlFilter.equalOnlyField(() => TokenBridge)}
                    ";
        }

        /// <summary>
        /// Copies one reader row into a new entity using the ordinals stored by buildIndex. If
        /// buildIndex has not run, every field is still 0 and every conversion receives ordinal 0.
        /// The extension used for each column follows the entity property's type: toGuid, toInt,
        /// toString, toDateTime or toDecimal.
        /// </summary>
        public override Financeiro_Caixa fill(SqlDataReader dr)
        {
            var obj = new Financeiro_Caixa();
            // Each line reads by the ordinal held in the field of the same name. A field whose
            // ordinal points at another column therefore fills the property from the wrong data.
            obj.Ide = dr.toGuid(Ide);
            obj.Movimento__Ide = dr.toGuid(Movimento__Ide);
            obj.Filial__Codigo = dr.toInt(Filial__Codigo);
            obj.Caixa__Codigo = dr.toInt(Caixa__Codigo);
            obj.Usuario_Caixa__Codigo = dr.toInt(Usuario_Caixa__Codigo);
            obj.Usuario_Caixa__Ide = dr.toGuid(Usuario_Caixa__Ide);
            obj.Movimento_Filial = dr.toInt(Movimento_Filial);
            obj.Movimento_Sequencia = dr.toInt(Movimento_Sequencia);
            obj.Tipo_Movimentacao = dr.toString(Tipo_Movimentacao);
            obj.Data = dr.toDateTime(Data);
            obj.Descricao = dr.toString(Descricao);
            obj.Dinheiro = dr.toDecimal(Dinheiro);
            obj.Cheque = dr.toDecimal(Cheque);
            obj.Cartao = dr.toDecimal(Cartao);
            obj.Parcelamento_Boleto = dr.toDecimal(Parcelamento_Boleto);
            obj.Parcelamento_Carne = dr.toDecimal(Parcelamento_Carne);
            obj.Parcelamento_Carteira = dr.toDecimal(Parcelamento_Carteira);
            obj.Outros = dr.toDecimal(Outros);
            obj.Troco = dr.toDecimal(Troco);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Caixa_MovIde = dr.toGuid(Caixa_MovIde);
            obj.Machine_Name = dr.toString(Machine_Name);
            obj.Versao = dr.toString(Versao);
            obj.Id = dr.toInt(Id);
            obj.Save_Machine_Mac = dr.toString(Save_Machine_Mac);
            obj.Machine_Mac_Alteracao = dr.toString(Machine_Mac_Alteracao);
            obj.Machine_Name_Alteracao = dr.toString(Machine_Name_Alteracao);
            obj.Cartao_Credito = dr.toDecimal(Cartao_Credito);
            obj.Cartao_Debito = dr.toDecimal(Cartao_Debito);
            obj.TokenBridge = dr.toGuid(TokenBridge);
            return obj;
        }

        /// <summary>
        /// Builds the base entity, then the three related entities, all from the same reader row.
        /// The query must have selected the child columns, and buildIndexJoin must have run so that
        /// each child record holds its own ordinals.
        /// </summary>
        public override Financeiro_Caixa fillJoin(SqlDataReader dr)
        {
			// fill creates the entity, and the three child entities are then attached to that same
			// object.
			var obj = fill(dr);
			obj.Filial = FilialDR.fill(dr);
			obj.Caixa = CaixaDR.fill(dr);
			obj.Usuario_Caixa = Usuario_CaixaDR.fill(dr);
			return obj;
        }

        /// <summary>
        /// Looks up the ordinal of all 30 columns, Id included, through SqlFunction.getIndex, and
        /// passes the alias argument unchanged to every lookup. Each result replaces whatever
        /// ordinal the field held before.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // The lambda identifies the column being looked up, and the returned ordinal is stored
            // in the very field the lambda names.
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Movimento__Ide = SqlFunction.getIndex(() => Movimento__Ide, dr, alias);
            Filial__Codigo = SqlFunction.getIndex(() => Filial__Codigo, dr, alias);
            Caixa__Codigo = SqlFunction.getIndex(() => Caixa__Codigo, dr, alias);
            Usuario_Caixa__Codigo = SqlFunction.getIndex(() => Usuario_Caixa__Codigo, dr, alias);
            Usuario_Caixa__Ide = SqlFunction.getIndex(() => Usuario_Caixa__Ide, dr, alias);
            Movimento_Filial = SqlFunction.getIndex(() => Movimento_Filial, dr, alias);
            Movimento_Sequencia = SqlFunction.getIndex(() => Movimento_Sequencia, dr, alias);
            Tipo_Movimentacao = SqlFunction.getIndex(() => Tipo_Movimentacao, dr, alias);
            Data = SqlFunction.getIndex(() => Data, dr, alias);
            Descricao = SqlFunction.getIndex(() => Descricao, dr, alias);
            Dinheiro = SqlFunction.getIndex(() => Dinheiro, dr, alias);
            Cheque = SqlFunction.getIndex(() => Cheque, dr, alias);
            Cartao = SqlFunction.getIndex(() => Cartao, dr, alias);
            Parcelamento_Boleto = SqlFunction.getIndex(() => Parcelamento_Boleto, dr, alias);
            Parcelamento_Carne = SqlFunction.getIndex(() => Parcelamento_Carne, dr, alias);
            Parcelamento_Carteira = SqlFunction.getIndex(() => Parcelamento_Carteira, dr, alias);
            Outros = SqlFunction.getIndex(() => Outros, dr, alias);
            Troco = SqlFunction.getIndex(() => Troco, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Caixa_MovIde = SqlFunction.getIndex(() => Caixa_MovIde, dr, alias);
            Machine_Name = SqlFunction.getIndex(() => Machine_Name, dr, alias);
            Versao = SqlFunction.getIndex(() => Versao, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Save_Machine_Mac = SqlFunction.getIndex(() => Save_Machine_Mac, dr, alias);
            Machine_Mac_Alteracao = SqlFunction.getIndex(() => Machine_Mac_Alteracao, dr, alias);
            Machine_Name_Alteracao = SqlFunction.getIndex(() => Machine_Name_Alteracao, dr, alias);
            Cartao_Credito = SqlFunction.getIndex(() => Cartao_Credito, dr, alias);
            Cartao_Debito = SqlFunction.getIndex(() => Cartao_Debito, dr, alias);
            TokenBridge = SqlFunction.getIndex(() => TokenBridge, dr, alias);
        }

        /// <summary>
        /// Indexes this record with the caller's alias, but indexes the three child records with
        /// the alias left at null. An alias given here therefore reaches only this record's
        /// columns.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias=null)
        {
            // Must run before fillJoin, since fillJoin calls fill, which reads the ordinals this
            // call stores.
            buildIndex(dr, alias);
			// Only these three children are indexed, matching the three that fillJoin fills.
			FilialDR.buildIndex(dr);
			CaixaDR.buildIndex(dr);
			Usuario_CaixaDR.buildIndex(dr);
        }

        /// <summary>
        /// SELECT column list of all 30 columns, Id included, each produced by SqlField.get with
        /// the given alias. Its order need not match buildIndex, because ordinals are found by
        /// lookup rather than by position.
        /// </summary>
        public override string allFields(string alias=null)
        {
            return $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Movimento__Ide, alias)},
                {SqlField.get(() => Filial__Codigo, alias)},
                {SqlField.get(() => Caixa__Codigo, alias)},
                {SqlField.get(() => Usuario_Caixa__Codigo, alias)},
                {SqlField.get(() => Usuario_Caixa__Ide, alias)},
                {SqlField.get(() => Movimento_Filial, alias)},
                {SqlField.get(() => Movimento_Sequencia, alias)},
                {SqlField.get(() => Tipo_Movimentacao, alias)},
                {SqlField.get(() => Data, alias)},
                {SqlField.get(() => Descricao, alias)},
                {SqlField.get(() => Dinheiro, alias)},
                {SqlField.get(() => Cheque, alias)},
                {SqlField.get(() => Cartao, alias)},
                {SqlField.get(() => Parcelamento_Boleto, alias)},
                {SqlField.get(() => Parcelamento_Carne, alias)},
                {SqlField.get(() => Parcelamento_Carteira, alias)},
                {SqlField.get(() => Outros, alias)},
                {SqlField.get(() => Troco, alias)},
                {SqlField.get(() => Data_Alteracao, alias)},
                {SqlField.get(() => Caixa_MovIde, alias)},
                {SqlField.get(() => Machine_Name, alias)},
                {SqlField.get(() => Versao, alias)},
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => Save_Machine_Mac, alias)},
                {SqlField.get(() => Machine_Mac_Alteracao, alias)},
                {SqlField.get(() => Machine_Name_Alteracao, alias)},
                {SqlField.get(() => Cartao_Credito, alias)},
                {SqlField.get(() => Cartao_Debito, alias)},
                {SqlField.get(() => TokenBridge, alias)}
                ";
        }
    }
}
