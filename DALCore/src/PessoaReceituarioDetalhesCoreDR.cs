using System;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq.Expressions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity;

namespace DALCore.DataRecords
{
    /// <summary>
    /// DataRecord para a tabela PessoaReceituarioDetalhes.<br/>
    /// Visão da tabela.
    /// </summary>
    public class PessoaReceituarioDetalhesCoreDR : DataRecord<Entity.PessoaReceituarioDetalhes>
    {
        /// <summary>
        /// Each int field holds a column ordinal set by buildIndex, not a row value; fill reads the
        /// current row through these ordinals.
        /// </summary>
        public int Ide;
        public int Id;
        public int PessoaReceituario__Ide;
        public int Tipo;
        public int Olho;
        public int EsfLonge;
        public int EsfPerto;
        public int CilLonge;
        public int CilPerto;
        public int Eixo;
        public int Dnp;
        public int Alt;
        public int DataAlteracao;
        public int Status;

        public override string TABLE_NAME => "PessoaReceituarioDetalhes";
        /// <summary>
        /// The alias in TABLE_ALIAS is the name that callers pass as alias to allFields and
        /// buildIndex, so the select list and the ordinal lookup use the same qualified names.
        /// </summary>
        public override string TABLE_ALIAS => "PessoaReceituarioDetalhes AS PessoaReceituarioDetalhesCoreDR";

        /// <summary>
        /// PK gives the Ide = parameter condition, so updates and lookups by key need the Ide
        /// parameter that getParameters always supplies.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField<int>(() => Ide);

        /// <summary>
        /// Preenche o array de parâmetros para o procedure.
        /// </summary>
        /// <param name="obj">Entidade a qual será usada no processo.</param>
        public override SqlParameter[] getParameters(PessoaReceituarioDetalhes obj)
        {
            // Parameter names come from the same lambdas as allInsertValues and allUpdateValues,
            // so renaming a field renames the column, the placeholder and the parameter together.
            SqlParameter[] param =
            {
                SqlDbParameter.create(SqlFilter.get<int>(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => PessoaReceituario__Ide), SqlDbType.UniqueIdentifier, obj.PessoaReceituario__Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => Tipo), SqlDbType.Int, obj.Tipo),
                SqlDbParameter.create(SqlFilter.get<int>(() => Olho), SqlDbType.Int, obj.Olho),
                SqlDbParameter.create(SqlFilter.get<int>(() => EsfLonge), SqlDbType.VarChar, obj.EsfLonge),
                SqlDbParameter.create(SqlFilter.get<int>(() => EsfPerto), SqlDbType.VarChar, obj.EsfPerto),
                SqlDbParameter.create(SqlFilter.get<int>(() => CilLonge), SqlDbType.VarChar, obj.CilLonge),
                SqlDbParameter.create(SqlFilter.get<int>(() => CilPerto), SqlDbType.VarChar, obj.CilPerto),
                SqlDbParameter.create(SqlFilter.get<int>(() => Eixo), SqlDbType.VarChar, obj.Eixo),
                SqlDbParameter.create(SqlFilter.get<int>(() => Dnp), SqlDbType.VarChar, obj.Dnp),
                SqlDbParameter.create(SqlFilter.get<int>(() => Alt), SqlDbType.VarChar, obj.Alt),
                SqlDbParameter.create(SqlFilter.get<int>(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get<int>(() => Status), SqlDbType.Int, obj.Status)
            };
            return param;
        }

        /// <summary>
        /// Busca os campos utilizados em um INSERT.
        /// </summary>
        public override string allInsert()
        {
            // Column order here must match allInsertValues one for one, since INSERT pairs columns
            // and values by position; adding a column means adding it to both lists, to
            // getParameters, buildIndex, fill and allFields.
            return $@"
                    {SqlField.onlyField<int>(() => Ide)},
                    {SqlField.onlyField<int>(() => PessoaReceituario__Ide)},
                    {SqlField.onlyField<int>(() => Tipo)},
                    {SqlField.onlyField<int>(() => Olho)},
                    {SqlField.onlyField<int>(() => EsfLonge)},
                    {SqlField.onlyField<int>(() => EsfPerto)},
                    {SqlField.onlyField<int>(() => CilLonge)},
                    {SqlField.onlyField<int>(() => CilPerto)},
                    {SqlField.onlyField<int>(() => Eixo)},
                    {SqlField.onlyField<int>(() => Dnp)},
                    {SqlField.onlyField<int>(() => Alt)},
                    {SqlField.onlyField<int>(() => DataAlteracao)},
                    {SqlField.onlyField<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// Busca os campos utilizados em um VALUES de um INSERT.
        /// </summary>
        public override string allInsertValues()
        {
            // Each entry is a parameter placeholder that needs a parameter of the same name from
            // getParameters.
            return $@"
                    {SqlFilter.get<int>(() => Ide)},
                    {SqlFilter.get<int>(() => PessoaReceituario__Ide)},
                    {SqlFilter.get<int>(() => Tipo)},
                    {SqlFilter.get<int>(() => Olho)},
                    {SqlFilter.get<int>(() => EsfLonge)},
                    {SqlFilter.get<int>(() => EsfPerto)},
                    {SqlFilter.get<int>(() => CilLonge)},
                    {SqlFilter.get<int>(() => CilPerto)},
                    {SqlFilter.get<int>(() => Eixo)},
                    {SqlFilter.get<int>(() => Dnp)},
                    {SqlFilter.get<int>(() => Alt)},
                    {SqlFilter.get<int>(() => DataAlteracao)},
                    {SqlFilter.get<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// Busca os campos utilizados em um UPDATE.
        /// </summary>
        public override string allUpdateValues()
        {
            // Ide is included in the SET list, so an update writes the key back with the value of
            // obj.Ide; the row to change is chosen through PK.
            return $@"
                    {SqlFilter.equalOnlyField<int>(() => Ide)},
                    {SqlFilter.equalOnlyField<int>(() => PessoaReceituario__Ide)},
                    {SqlFilter.equalOnlyField<int>(() => Tipo)},
                    {SqlFilter.equalOnlyField<int>(() => Olho)},
                    {SqlFilter.equalOnlyField<int>(() => EsfLonge)},
                    {SqlFilter.equalOnlyField<int>(() => EsfPerto)},
                    {SqlFilter.equalOnlyField<int>(() => CilLonge)},
                    {SqlFilter.equalOnlyField<int>(() => CilPerto)},
                    {SqlFilter.equalOnlyField<int>(() => Eixo)},
                    {SqlFilter.equalOnlyField<int>(() => Dnp)},
                    {SqlFilter.equalOnlyField<int>(() => Alt)},
                    {SqlFilter.equalOnlyField<int>(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// Indexa os campos para consulta.
        /// </summary>
        /// <param name="dr">Variável que contém os dados das colunas.</param>
        /// <param name="alias">Caso tenha um alias. Ex: (Pessoa AS PessoaDR), (Pessoa PessoaDR).</param>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Every ordinal must be resolved here before fill runs, or fill reads the column at
            // the field's default ordinal 0 instead of its own.
            Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
            PessoaReceituario__Ide = SqlFunction.getIndex<int>(() => PessoaReceituario__Ide, dr, alias);
            Tipo = SqlFunction.getIndex<int>(() => Tipo, dr, alias);
            Olho = SqlFunction.getIndex<int>(() => Olho, dr, alias);
            EsfLonge = SqlFunction.getIndex<int>(() => EsfLonge, dr, alias);
            EsfPerto = SqlFunction.getIndex<int>(() => EsfPerto, dr, alias);
            CilLonge = SqlFunction.getIndex<int>(() => CilLonge, dr, alias);
            CilPerto = SqlFunction.getIndex<int>(() => CilPerto, dr, alias);
            Eixo = SqlFunction.getIndex<int>(() => Eixo, dr, alias);
            Dnp = SqlFunction.getIndex<int>(() => Dnp, dr, alias);
            Alt = SqlFunction.getIndex<int>(() => Alt, dr, alias);
            DataAlteracao = SqlFunction.getIndex<int>(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex<int>(() => Status, dr, alias);
        }

        /// <summary>
        /// Indexa os campos para consulta com join. Esta tabela não carrega chaves estrangeiras.
        /// </summary>
        /// <param name="dr">Variável que contém os dados das colunas.</param>
        /// <param name="alias">Caso tenha um alias. Ex: (Pessoa AS PessoaDR), (Pessoa PessoaDR).</param>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // With no foreign keys to join, the join ordinals are the same as the plain ones.
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Constrói um objeto da váriavel passada com os campos de PessoaReceituarioDetalhes.
        /// </summary>
        /// <param name="dr">Dados que serão pegos para montar o objeto.</param>
        public override Entity.PessoaReceituarioDetalhes fill(SqlDataReader dr)
        {
            PessoaReceituarioDetalhes obj = new PessoaReceituarioDetalhes();
            // The ordinal fields are ints while the entity values are Guid, string and DateTime;
            // each reader extension picks the type, so a column's reader call must match its SQL
            // type.
            obj.Ide = dr.toGuid(Ide);
            obj.PessoaReceituario__Ide = dr.toGuid(PessoaReceituario__Ide);
            obj.Tipo = dr.toInt(Tipo);
            obj.Olho = dr.toInt(Olho);
            obj.EsfLonge = dr.toString(EsfLonge);
            obj.EsfPerto = dr.toString(EsfPerto);
            obj.CilLonge = dr.toString(CilLonge);
            obj.CilPerto = dr.toString(CilPerto);
            obj.Eixo = dr.toString(Eixo);
            obj.Dnp = dr.toString(Dnp);
            obj.Alt = dr.toString(Alt);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);

            return obj;
        }

        /// <summary>
        /// Constrói um objeto da váriavel passada para consultas com join.<br/>
        /// Esta tabela não carrega chaves estrangeiras, então monta os mesmos campos de fill.
        /// </summary>
        /// <param name="dr">Dados que serão pegos para montar o objeto.</param>
        public override PessoaReceituarioDetalhes fillJoin(SqlDataReader dr)
        {
            // fill is reused as is; if joined tables are ever added here, both buildIndexJoin and
            // fillJoin must change together.
            PessoaReceituarioDetalhes obj = fill(dr);
            return obj;
        }

        /// <summary>
        /// Busca os campos do SELECT.
        /// </summary>
        /// <param name="alias">Caso tenha um alias. Ex: (Pessoa AS PessoaDR), (Pessoa PessoaDR).</param>
        public override string allFields(string alias = null)
        {
            // The alias must match the one given to buildIndex for the same query, or the ordinal
            // lookup will not find the selected columns.
            return $@"
                {SqlField.get<int>(() => Ide, alias)},
                {SqlField.get<int>(() => PessoaReceituario__Ide, alias)},
                {SqlField.get<int>(() => Tipo, alias)},
                {SqlField.get<int>(() => Olho, alias)},
                {SqlField.get<int>(() => EsfLonge, alias)},
                {SqlField.get<int>(() => EsfPerto, alias)},
                {SqlField.get<int>(() => CilLonge, alias)},
                {SqlField.get<int>(() => CilPerto, alias)},
                {SqlField.get<int>(() => Eixo, alias)},
                {SqlField.get<int>(() => Dnp, alias)},
                {SqlField.get<int>(() => Alt, alias)},
                {SqlField.get<int>(() => DataAlteracao, alias)},
                {SqlField.get<int>(() => Status, alias)}
                ";
        }
    }
}
