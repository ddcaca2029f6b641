/*
 * Maps rows of the Movimento_OS table to Entity.Movimento_OS objects and supplies, through its
 * DataRecord overrides, the SQL fragments and parameters used to read and write them. Each public
 * int field plays two roles. Its lambda is handed to the SqlField, SqlFilter and SqlFunction
 * helpers to produce that column's text, and its value holds the column's ordinal once buildIndex
 * has read a SqlDataReader. Reading needs buildIndex or buildIndexJoin on a reader before fill or
 * fillJoin on its rows. Writing pairs allInsert with allInsertValues, or uses allUpdateValues with
 * PK, and getParameters supplies the values. Child records held in fields handle the four joins.
 */
using DALCore.Databases;
using System.Data.SqlClient;
using DALCore.Databases.SqlRecords;
using System.Data;
using Util.Extensions;
using Entity;
using DALCore;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Holds SQL text and per-reader state together. The ordinals written by buildIndex stay in
    /// this instance and its child records, so one instance describes one reader's column layout at
    /// a time. Reusing it on a reader with a different select list needs buildIndex to run again.
    /// </summary>
    public class Movimento_OSCoreDR : DataRecord<Entity.Movimento_OS>
    {

        /// <summary>
        /// The bare table name, kept apart from TABLE_ALIAS, which adds an alias after it.
        /// </summary>
        public override string TABLE_NAME { get; } = "Movimento_OS";
        /// <summary>
        /// The table name followed by an alias equal to this class's name, so the text can stand in
        /// a FROM clause and that alias can qualify its columns.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Movimento_OS AS Movimento_OSCoreDR";

        /// <summary>
        /// Column ordinal for Ide, and the same holds for every int field down to Campo10. Each is
        /// 0 until buildIndex sets it, and its lambda is what the SQL helpers receive. The int type
        /// is the ordinal, not the column's type: Ide itself is sent as UniqueIdentifier and read
        /// with toGuid.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is only read. It appears in allFields, buildIndex and fill but not in getParameters,
        /// allInsert, allInsertValues or allUpdateValues, so saving an entity never writes obj.Id.
        /// </summary>
        public int Id;
        public int Codigo_OS;
        public int OS_Situacao__Ide;
        public int OS_Tipo__Ide;
        public int Prioridade;
        public int Data_Prevista_Conclusao;
        public int Data_Conclusao;
        public int Cadastro_Data;
        public int Cadastro_Funcionario__Ide;
        public int Alteracao_Funcionario__Ide;
        public int Problema_Relatado;
        public int Problema_Encontrado;
        public int Campo2;
        public int Descricao_Equip;
        public int Campo1;
        public int Save_Machine_Name;
        public int Save_Versao;
        public int Save_Machine_Mac;
        public int Responsavel;
        public int Data_Alteracao;
        public int Status;
        public int Fechada;
        public int Data_Retirada;
        public int Retirado_Por;
        public int TokenBridge;
        public int Campo3;
        public int Campo4;
        public int Campo5;
        public int Campo6;
        public int Campo7;
        public int Campo8;
        public int Campo9;
        public int Campo10;

        /// <summary>
        /// Key condition built from Ide alone, with the same SqlFilter.equalOnlyField helper that
        /// builds each entry of allUpdateValues.
        /// </summary>
        public override string PK
        { 
            get 
            {
                return SqlFilter.equalOnlyField(() => Ide); 
            }
        }

        /// <summary>
        /// Builds one parameter per written column, 33 in all, each named by SqlFilter.get for its
        /// field. That is the same call allInsertValues uses for the VALUES list, so placeholders
        /// and parameters match by name rather than by position. Id gets no parameter.
        /// </summary>
        public override SqlParameter[] getParameters(Movimento_OS obj)
        {
            // Types are chosen per column: UniqueIdentifier for the Ide keys and TokenBridge,
            // DateTime for the dates, Bit for Fechada, Int for Codigo_OS, Prioridade and Status,
            // and VarChar for the text fields. Changing a type here means changing the matching
            // reader call in fill (toGuid, toDateTime, toBool, toInt, toString) as well.
            SqlParameter[] p = new[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Codigo_OS), SqlDbType.Int, obj.Codigo_OS),
                SqlDbParameter.create(SqlFilter.get(() => OS_Situacao__Ide), SqlDbType.UniqueIdentifier, obj.OS_Situacao__Ide),
                SqlDbParameter.create(SqlFilter.get(() => OS_Tipo__Ide), SqlDbType.UniqueIdentifier, obj.OS_Tipo__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Prioridade), SqlDbType.Int, obj.Prioridade),
                SqlDbParameter.create(SqlFilter.get(() => Data_Prevista_Conclusao), SqlDbType.DateTime, obj.Data_Prevista_Conclusao),
                SqlDbParameter.create(SqlFilter.get(() => Data_Conclusao), SqlDbType.DateTime, obj.Data_Conclusao),
                SqlDbParameter.create(SqlFilter.get(() => Cadastro_Data), SqlDbType.DateTime, obj.Cadastro_Data),
                SqlDbParameter.create(SqlFilter.get(() => Cadastro_Funcionario__Ide), SqlDbType.UniqueIdentifier, obj.Cadastro_Funcionario__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Alteracao_Funcionario__Ide), SqlDbType.UniqueIdentifier, obj.Alteracao_Funcionario__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Problema_Relatado), SqlDbType.VarChar, obj.Problema_Relatado),
                SqlDbParameter.create(SqlFilter.get(() => Problema_Encontrado), SqlDbType.VarChar, obj.Problema_Encontrado),
                SqlDbParameter.create(SqlFilter.get(() => Campo2), SqlDbType.VarChar, obj.Campo2),
                SqlDbParameter.create(SqlFilter.get(() => Descricao_Equip), SqlDbType.VarChar, obj.Descricao_Equip),
                SqlDbParameter.create(SqlFilter.get(() => Campo1), SqlDbType.VarChar, obj.Campo1),
                SqlDbParameter.create(SqlFilter.get(() => Save_Machine_Name), SqlDbType.VarChar, obj.Save_Machine_Name),
                SqlDbParameter.create(SqlFilter.get(() => Save_Versao), SqlDbType.VarChar, obj.Save_Versao),
                SqlDbParameter.create(SqlFilter.get(() => Save_Machine_Mac), SqlDbType.VarChar, obj.Save_Machine_Mac),
                SqlDbParameter.create(SqlFilter.get(() => Responsavel), SqlDbType.VarChar, obj.Responsavel),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => Fechada), SqlDbType.Bit, obj.Fechada),
                SqlDbParameter.create(SqlFilter.get(() => Data_Retirada), SqlDbType.DateTime, obj.Data_Retirada),
                SqlDbParameter.create(SqlFilter.get(() => Retirado_Por), SqlDbType.VarChar, obj.Retirado_Por),
                SqlDbParameter.create(SqlFilter.get(() => TokenBridge), SqlDbType.UniqueIdentifier, obj.TokenBridge),
                SqlDbParameter.create(SqlFilter.get(() => Campo3), SqlDbType.VarChar, obj.Campo3),
                SqlDbParameter.create(SqlFilter.get(() => Campo4), SqlDbType.VarChar, obj.Campo4),
                SqlDbParameter.create(SqlFilter.get(() => Campo5), SqlDbType.VarChar, obj.Campo5),
                SqlDbParameter.create(SqlFilter.get(() => Campo6), SqlDbType.VarChar, obj.Campo6),
                SqlDbParameter.create(SqlFilter.get(() => Campo7), SqlDbType.VarChar, obj.Campo7),
                SqlDbParameter.create(SqlFilter.get(() => Campo8), SqlDbType.VarChar, obj.Campo8),
                SqlDbParameter.create(SqlFilter.get(() => Campo9), SqlDbType.VarChar, obj.Campo9),
                SqlDbParameter.create(SqlFilter.get(() => Campo10), SqlDbType.VarChar, obj.Campo10)
            };
            return p;
        }

        /// <summary>
        /// Column list of an INSERT, 33 entries from Ide to Campo10. Its order must match
        /// allInsertValues entry for entry, since SQL pairs an INSERT's columns and values by
        /// position. Adding a column means adding it here, in allInsertValues, in allUpdateValues
        /// and in getParameters.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Codigo_OS)},
                    {SqlField.onlyField(() => OS_Situacao__Ide)},
                    {SqlField.onlyField(() => OS_Tipo__Ide)},
                    {SqlField.onlyField(() => Prioridade)},
                    {SqlField.onlyField(() => Data_Prevista_Conclusao)},
                    {SqlField.onlyField(() => Data_Conclusao)},
                    {SqlField.onlyField(() => Cadastro_Data)},
                    {SqlField.onlyField(() => Cadastro_Funcionario__Ide)},
                    {SqlField.onlyField(() => Alteracao_Funcionario__Ide)},
                    {SqlField.onlyField(() => Problema_Relatado)},
                    {SqlField.onlyField(() => Problema_Encontrado)},
                    {SqlField.onlyField(() => Campo2)},
                    {SqlField.onlyField(() => Descricao_Equip)},
                    {SqlField.onlyField(() => Campo1)},
                    {SqlField.onlyField(() => Save_Machine_Name)},
                    {SqlField.onlyField(() => Save_Versao)},
                    {SqlField.onlyField(() => Save_Machine_Mac)},
                    {SqlField.onlyField(() => Responsavel)},
                    {SqlField.onlyField(() => Data_Alteracao)},
                    {SqlField.onlyField(() => Status)},
                    {SqlField.onlyField(() => Fechada)},
                    {SqlField.onlyField(() => Data_Retirada)},
                    {SqlField.onlyField(() => Retirado_Por)},
                    {SqlField.onlyField(() => TokenBridge)},
                    {SqlField.onlyField(() => Campo3)},
                    {SqlField.onlyField(() => Campo4)},
                    {SqlField.onlyField(() => Campo5)},
                    {SqlField.onlyField(() => Campo6)},
                    {SqlField.onlyField(() => Campo7)},
                    {SqlField.onlyField(() => Campo8)},
                    {SqlField.onlyField(() => Campo9)},
                    {SqlField.onlyField(() => Campo10)}
                    ";
        }

        /// <summary>
        /// Placeholder list for the VALUES part, in the same order as allInsert. Each entry comes
        /// from the same SqlFilter.get call that names its parameter in getParameters. For example,
        /// swapping the Campo2 and Descricao_Equip lines here but not in allInsert would store each
        /// of those values in the other's column.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Codigo_OS)},
                    {SqlFilter.get(() => OS_Situacao__Ide)},
                    {SqlFilter.get(() => OS_Tipo__Ide)},
                    {SqlFilter.get(() => Prioridade)},
                    {SqlFilter.get(() => Data_Prevista_Conclusao)},
                    {SqlFilter.get(() => Data_Conclusao)},
                    {SqlFilter.get(() => Cadastro_Data)},
                    {SqlFilter.get(() => Cadastro_Funcionario__Ide)},
                    {SqlFilter.get(() => Alteracao_Funcionario__Ide)},
                    {SqlFilter.get(() => Problema_Relatado)},
                    {SqlFilter.get(() => Problema_Encontrado)},
                    {SqlFilter.get(() => Campo2)},
                    {SqlFilter.get(() => Descricao_Equip)},
                    {SqlFilter.get(() => Campo1)},
                    {SqlFilter.get(() => Save_Machine_Name)},
                    {SqlFilter.get(() => Save_Versao)},
                    {SqlFilter.get(() => Save_Machine_Mac)},
                    {SqlFilter.get(() => Responsavel)},
                    {SqlFilter.get(() => Data_Alteracao)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => Fechada)},
                    {SqlFilter.get(() => Data_Retirada)},
                    {SqlFilter.get(() => Retirado_Por)},
                    {SqlFilter.get(() => TokenBridge)},
                    {SqlFilter.get(() => Campo3)},
                    {SqlFilter.get(() => Campo4)},
                    {SqlFilter.get(() => Campo5)},
                    {SqlFilter.get(() => Campo6)},
                    {SqlFilter.get(() => Campo7)},
                    {SqlFilter.get(() => Campo8)},
                    {SqlFilter.get(() => Campo9)},
                    {SqlFilter.get(() => Campo10)}
                    ";
        }

        /// <summary>
        /// Assignment list for an UPDATE, covering the same 33 columns as the insert lists and
        /// built with the helper PK uses. Each entry is built from one field alone. Id is not in
        /// the list, so an update leaves the stored Id as it was.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Codigo_OS)},
                    {SqlFilter.equalOnlyField(() => OS_Situacao__Ide)},
                    {SqlFilter.equalOnlyField(() => OS_Tipo__Ide)},
                    {SqlFilter.equalOnlyField(() => Prioridade)},
                    {SqlFilter.equalOnlyField(() => Data_Prevista_Conclusao)},
                    {SqlFilter.equalOnlyField(() => Data_Conclusao)},
                    {SqlFilter.equalOnlyField(() => Cadastro_Data)},
                    {SqlFilter.equalOnlyField(() => Cadastro_Funcionario__Ide)},
                    {SqlFilter.equalOnlyField(() => Alteracao_Funcionario__Ide)},
                    {SqlFilter.equalOnlyField(() => Problema_Relatado)},
                    {SqlFilter.equalOnlyField(() => Problema_Encontrado)},
                    {SqlFilter.equalOnlyField(() => Campo2)},
                    {SqlFilter.equalOnlyField(() => Descricao_Equip)},
                    {SqlFilter.equalOnlyField(() => Campo1)},
                    {SqlFilter.equalOnlyField(() => Save_Machine_Name)},
                    {SqlFilter.equalOnlyField(() => Save_Versao)},
                    {SqlFilter.equalOnlyField(() => Save_Machine_Mac)},
                    {SqlFilter.equalOnlyField(() => Responsavel)},
                    {SqlFilter.equalOnlyField(() => Data_Alteracao)},
                    {SqlFilter.equalOnlyField(() => Status)},
                    {SqlFilter.equalOnlyField(() => Fechada)},
                    {SqlFilter.equalOnlyField(() => Data_Retirada)},
                    {SqlFilter.equalOnlyField(() => Retirado_Por)},
                    {SqlFilter.equalOnlyField(() => TokenBridge)},
                    {SqlFilter.equalOnlyField(() => Campo3)},
                    {SqlFilter.equalOnlyField(() => Campo4)},
                    {SqlFilter.equalOnlyField(() => Campo5)},
                    {SqlFilter.equalOnlyField(() => Campo6)},
                    {SqlFilter.equalOnlyField(() => Campo7)},
                    {SqlFilter.equalOnlyField(() => Campo8)},
                    {SqlFilter.equalOnlyField(() => Campo9)},
                    {SqlFilter.equalOnlyField(() => Campo10)}

                    ";
        }

        /// <summary>
        /// Builds an entity from the reader's current row, reading each column at the ordinal
        /// buildIndex stored in the matching field. If buildIndex has not run on this instance,
        /// every field is still 0, and each value is read from column 0 with the reader call for
        /// its type.
        /// </summary>
        public override Entity.Movimento_OS fill(SqlDataReader dr)
        {
            // A new entity per call, so entities from successive rows share no state.
            Entity.Movimento_OS obj = new Entity.Movimento_OS();
            obj.Ide = dr.toGuid(Ide);
            // Id is filled here although no write list includes it, so a read entity carries the
            // stored Id.
            obj.Id = dr.toInt(Id);
            obj.Codigo_OS = dr.toInt(Codigo_OS);
            obj.OS_Situacao__Ide = dr.toGuid(OS_Situacao__Ide);
            obj.OS_Tipo__Ide = dr.toGuid(OS_Tipo__Ide);
            obj.Prioridade = dr.toInt(Prioridade);
            obj.Data_Prevista_Conclusao = dr.toDateTime(Data_Prevista_Conclusao);
            obj.Data_Conclusao = dr.toDateTime(Data_Conclusao);
            obj.Cadastro_Data = dr.toDateTime(Cadastro_Data);
            obj.Cadastro_Funcionario__Ide = dr.toGuid(Cadastro_Funcionario__Ide);
            obj.Alteracao_Funcionario__Ide = dr.toGuid(Alteracao_Funcionario__Ide);
            obj.Problema_Relatado = dr.toString(Problema_Relatado);
            obj.Problema_Encontrado = dr.toString(Problema_Encontrado);
            obj.Campo2 = dr.toString(Campo2);
            obj.Descricao_Equip = dr.toString(Descricao_Equip);
            obj.Campo1 = dr.toString(Campo1);
            obj.Save_Machine_Name = dr.toString(Save_Machine_Name);
            obj.Save_Versao = dr.toString(Save_Versao);
            obj.Save_Machine_Mac = dr.toString(Save_Machine_Mac);
            obj.Responsavel = dr.toString(Responsavel);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Status = dr.toInt(Status);
            // Fechada is read as bool, matching SqlDbType.Bit in getParameters.
            obj.Fechada = dr.toBool(Fechada);
            obj.Data_Retirada = dr.toDateTime(Data_Retirada);
            obj.Retirado_Por = dr.toString(Retirado_Por);
            obj.TokenBridge = dr.toGuid(TokenBridge);
            obj.Campo3 = dr.toString(Campo3);
            obj.Campo4 = dr.toString(Campo4);
            obj.Campo5 = dr.toString(Campo5);
            obj.Campo6 = dr.toString(Campo6);
            obj.Campo7 = dr.toString(Campo7);
            obj.Campo8 = dr.toString(Campo8);
            obj.Campo9 = dr.toString(Campo9);
            obj.Campo10 = dr.toString(Campo10);
            return obj;
        }

        /// <summary>
        /// Reads this row's own columns first, then the situation, type and both employees from the
        /// same row, each child using the ordinals it took in buildIndexJoin. The reader must have
        /// gone through buildIndexJoin, not only buildIndex. Otherwise the children read with
        /// whatever ordinals they last held.
        /// </summary>
        public override Entity.Movimento_OS fillJoin(SqlDataReader dr)
        {
            Entity.Movimento_OS obj = fill(dr);
            obj.OS_Situacao =  OS_SituacaoDR.fill(dr);
            obj.OS_Tipo =  OS_TipoDR.fill(dr);
            obj.Cadastro_Funcionario =  Cadastro_FuncionarioDR.fill(dr);
            obj.Alteracao_Funcionario =  Alteracao_FuncionarioDR.fill(dr);
            return obj;

        }

        /// <summary>
        /// Looks up each column's ordinal in the reader and stores it in the matching field,
        /// passing alias unchanged to every lookup. Running it once per reader is enough, since a
        /// SqlDataReader's ordinals stay fixed for its result set. After that, fill can be called
        /// for each row.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Codigo_OS = SqlFunction.getIndex(() => Codigo_OS, dr, alias);
            OS_Situacao__Ide = SqlFunction.getIndex(() => OS_Situacao__Ide, dr, alias);
            OS_Tipo__Ide = SqlFunction.getIndex(() => OS_Tipo__Ide, dr, alias);
            Prioridade = SqlFunction.getIndex(() => Prioridade, dr, alias);
            Data_Prevista_Conclusao = SqlFunction.getIndex(() => Data_Prevista_Conclusao, dr, alias);
            Data_Conclusao = SqlFunction.getIndex(() => Data_Conclusao, dr, alias);
            Cadastro_Data = SqlFunction.getIndex(() => Cadastro_Data, dr, alias);
            Cadastro_Funcionario__Ide = SqlFunction.getIndex(() => Cadastro_Funcionario__Ide, dr, alias);
            Alteracao_Funcionario__Ide = SqlFunction.getIndex(() => Alteracao_Funcionario__Ide, dr, alias);
            Problema_Relatado = SqlFunction.getIndex(() => Problema_Relatado, dr, alias);
            Problema_Encontrado = SqlFunction.getIndex(() => Problema_Encontrado, dr, alias);
            Campo2 = SqlFunction.getIndex(() => Campo2, dr, alias);
            Descricao_Equip = SqlFunction.getIndex(() => Descricao_Equip, dr, alias);
            Campo1 = SqlFunction.getIndex(() => Campo1, dr, alias);
            Save_Machine_Name = SqlFunction.getIndex(() => Save_Machine_Name, dr, alias);
            Save_Versao = SqlFunction.getIndex(() => Save_Versao, dr, alias);
            Save_Machine_Mac = SqlFunction.getIndex(() => Save_Machine_Mac, dr, alias);
            Responsavel = SqlFunction.getIndex(() => Responsavel, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Fechada = SqlFunction.getIndex(() => Fechada, dr, alias);
            Data_Retirada = SqlFunction.getIndex(() => Data_Retirada, dr, alias);
            Retirado_Por = SqlFunction.getIndex(() => Retirado_Por, dr, alias);
            TokenBridge = SqlFunction.getIndex(() => TokenBridge, dr, alias);
            Campo3 = SqlFunction.getIndex(() => Campo3, dr, alias);
            Campo4 = SqlFunction.getIndex(() => Campo4, dr, alias);
            Campo5 = SqlFunction.getIndex(() => Campo5, dr, alias);
            Campo6 = SqlFunction.getIndex(() => Campo6, dr, alias);
            Campo7 = SqlFunction.getIndex(() => Campo7, dr, alias);
            Campo8 = SqlFunction.getIndex(() => Campo8, dr, alias);
            Campo9 = SqlFunction.getIndex(() => Campo9, dr, alias);
            Campo10 = SqlFunction.getIndex(() => Campo10, dr, alias);
        }

        /// <summary>
        /// Indexes this table with the given alias and then each joined record. The situation and
        /// type are indexed without an alias; both employees come from the same table, so they are
        /// indexed under the "FunCadOS" and "FunAltOS" aliases. Changing the aliases used in a
        /// joined query means checking these calls as well.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // The alias given to this call reaches only this table's own columns. The child
            // records get no alias or their own fixed ones.
            buildIndex(dr, alias);
            OS_SituacaoDR.buildIndex(dr);
            OS_TipoDR.buildIndex(dr);
            Cadastro_FuncionarioDR.buildIndex(dr, "FunCadOS");
            Alteracao_FuncionarioDR.buildIndex(dr, "FunAltOS");
        }

        /// <summary>
        /// Select list of all 34 columns, each passed the same alias. Unlike the write lists, it
        /// includes Id, so a query built from it returns every column that fill and buildIndex
        /// expect. Using the same alias here and in buildIndex keeps the two in step.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => Codigo_OS, alias)},
                {SqlField.get(() => OS_Situacao__Ide, alias)},
                {SqlField.get(() => OS_Tipo__Ide, alias)},
                {SqlField.get(() => Prioridade, alias)},
                {SqlField.get(() => Data_Prevista_Conclusao, alias)},
                {SqlField.get(() => Data_Conclusao, alias)},
                {SqlField.get(() => Cadastro_Data, alias)},
                {SqlField.get(() => Cadastro_Funcionario__Ide, alias)},
                {SqlField.get(() => Alteracao_Funcionario__Ide, alias)},
                {SqlField.get(() => Problema_Relatado, alias)},
                {SqlField.get(() => Problema_Encontrado, alias)},
                {SqlField.get(() => Campo2, alias)},
                {SqlField.get(() => Descricao_Equip, alias)},
                {SqlField.get(() => Campo1, alias)},
                {SqlField.get(() => Save_Machine_Name, alias)},
                {SqlField.get(() => Save_Versao, alias)},
                {SqlField.get(() => Save_Machine_Mac, alias)},
                {SqlField.get(() => Responsavel, alias)},
                {SqlField.get(() => Data_Alteracao, alias)},
                {SqlField.get(() => Status, alias)},
                {SqlField.get(() => Fechada, alias)},
                {SqlField.get(() => Data_Retirada, alias)},
                {SqlField.get(() => Retirado_Por, alias)},
                {SqlField.get(() => TokenBridge, alias)},
                {SqlField.get(() => Campo3, alias)},
                {SqlField.get(() => Campo4, alias)},
                {SqlField.get(() => Campo5, alias)},
                {SqlField.get(() => Campo6, alias)},
                {SqlField.get(() => Campo7, alias)},
                {SqlField.get(() => Campo8, alias)},
                {SqlField.get(() => Campo9, alias)},
                {SqlField.get(() => Campo10, alias)}
                ";
        }

        /// <summary>
        /// Child record for the joined situation: buildIndexJoin indexes it without an alias, and
        /// fillJoin fills obj.OS_Situacao through it. It is created with this record and keeps its
        /// ordinals from row to row.
        /// </summary>
        public OS_SituacaoCoreDR OS_SituacaoDR = new OS_SituacaoCoreDR();
        /// <summary>
        /// Child record for the joined type, indexed without an alias and used by fillJoin to fill
        /// obj.OS_Tipo.
        /// </summary>
        public OS_TipoCoreDR OS_TipoDR = new OS_TipoCoreDR();
        /// <summary>
        /// Fills obj.Cadastro_Funcionario from the columns indexed under FunCadOS. It and the next
        /// field are separate instances of the same type, so each keeps its own set of ordinals.
        /// </summary>
        public FuncionarioCoreDR Cadastro_FuncionarioDR = new FuncionarioCoreDR();
        /// <summary>
        /// Fills obj.Alteracao_Funcionario from the columns indexed under FunAltOS. If this field
        /// held the same instance as Cadastro_FuncionarioDR, the second buildIndex call would
        /// overwrite the first, and both employees would be read from the FunAltOS columns.
        /// </summary>
        public FuncionarioCoreDR Alteracao_FuncionarioDR = new FuncionarioCoreDR();

    }
}
