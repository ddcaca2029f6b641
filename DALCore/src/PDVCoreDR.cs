namespace DALCore.DataRecords
{
    using System.Data;
    using System.Data.SqlClient;
    using Databases.SqlRecords;
    using Entity;
    using Util.Extensions;

    /// <summary>
    /// Classe que possui mapeamento básico das colunas da tabela PDV do SQL
    /// </summary>
    public class PDVCoreDR : Databases.DataRecord<PDV>
    {
        /// <summary>
        /// Chave primária de acesso
        /// </summary>
        public int Ide;

        /// <summary>
        /// Referência para a coluna Machine_Name
        /// </summary>
        public int Machine_Name;

        /// <summary>
        /// Referência para a coluna Bloqueado_Por
        /// </summary>
        public int Bloqueado_Por;

        /// <summary>
        /// Referência para a coluna Data_Alteracao
        /// </summary>
        public int Data_Alteracao;

        /// <summary>
        /// Referência para a coluna Bloqueado_Por__Ide
        /// </summary>
        public int Bloqueado_Por__Ide;

        /// <summary>
        /// Obtém o nome da coluna chave primária da tabela
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(()=> this.Ide);

        /// <summary>
        /// Obtém os parâmetros do objeto
        /// </summary>
        /// <param name="obj">Objeto a ser analisado</param>
        /// <returns>Parâmetros do objeto</returns>
        public override SqlParameter[] getParameters(PDV obj)
        {
            // The parameter names come from the names of the index fields, so renaming a field
            // also renames the parameter and the column it refers to. The five entries follow the
            // same order as allInsert and allInsertValues, so a new column must be added to all
            // three in the same position.
            SqlParameter[] parameters = new SqlParameter[]
                                            {
                    SqlDbParameter.create(SqlFilter.get(()=> this.Ide), SqlDbType.UniqueIdentifier, obj.Ide), 
                    SqlDbParameter.create(SqlFilter.get(()=> this.Machine_Name), SqlDbType.VarChar, obj.Machine_Name), 
                    SqlDbParameter.create(SqlFilter.get(()=> this.Bloqueado_Por), SqlDbType.Int, obj.Bloqueado_Por), 
                    SqlDbParameter.create(SqlFilter.get(()=> this.Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao), 
                    SqlDbParameter.create(SqlFilter.get(()=> this.Bloqueado_Por__Ide), SqlDbType.UniqueIdentifier, obj.Bloqueado_Por__Ide)
                                            };
            return parameters;
        }

        /// <summary>
        /// Oter todas as colunas para implementação do INSERT
        /// </summary>
        public override string allInsert() =>
            $@"
                    {SqlField.onlyField(()=> this.Ide)},
                    {SqlField.onlyField(()=> this.Machine_Name)},
                    {SqlField.onlyField(()=> this.Bloqueado_Por)},
                    {SqlField.onlyField(()=> this.Data_Alteracao)},
                    {SqlField.onlyField(()=> this.Bloqueado_Por__Ide)}
                    ";

        /// <summary>
        /// Obtém as colunas paramentrizadas
        /// </summary>
        /// <returns>Colunas paramentrizadas</returns>
        public override string allInsertValues() =>
            $@"
                    {SqlFilter.get(()=> this.Ide)},
                    {SqlFilter.get(()=> this.Machine_Name)},
                    {SqlFilter.get(()=> this.Bloqueado_Por)},
                    {SqlFilter.get(()=> this.Data_Alteracao)},
                    {SqlFilter.get(()=> this.Bloqueado_Por__Ide)}
                    ";

        /// <summary>
        /// Obtém as colunas paramentrizadas para o UPDATE
        /// </summary>
        /// <returns>Colunas paramentrizadas</returns>
        public override string allUpdateValues() =>
            $@"
                    {SqlFilter.equalOnlyField(()=> this.Ide)},
                    {SqlFilter.equalOnlyField(()=> this.Machine_Name)},
                    {SqlFilter.equalOnlyField(()=> this.Bloqueado_Por)},
                    {SqlFilter.equalOnlyField(()=> this.Data_Alteracao)},
                    {SqlFilter.equalOnlyField(()=> this.Bloqueado_Por__Ide)}
                    ";

        /// <summary>
        /// Preenche o objeto usando referência de índice
        /// </summary>
        /// <param name="dr">Leitor de linha da consulta</param>
        /// <returns>Entidade</returns>
        public override PDV fill(SqlDataReader dr)
        {
            // The int fields of this class hold column ordinals, not values. buildIndex must run
            // on this reader first; otherwise every field is 0 and each property below reads
            // column 0.
            PDV obj = new PDV();
            // Ide and Bloqueado_Por__Ide are both read as Guid, matching the UniqueIdentifier
            // parameters. Bloqueado_Por is a separate Int column and is read with toInt.
            obj.Ide = dr.toGuid(this.Ide);
            obj.Machine_Name = dr.toString(this.Machine_Name);
            obj.Bloqueado_Por = dr.toInt(this.Bloqueado_Por);
            // Data_Alteracao is read as a DateTime and written as SqlDbType.DateTime, so the
            // stored value keeps that type's precision.
            obj.Data_Alteracao = dr.toDateTime(this.Data_Alteracao);
            obj.Bloqueado_Por__Ide = dr.toGuid(this.Bloqueado_Por__Ide);

            return obj;
        }

        /// <summary>
        /// Preenche o objeto usando referência de índice
        /// </summary>
        /// <param name="dr">Leitor de linha da consulta</param>
        /// <returns>Entidade</returns>
        public override PDV fillJoin(SqlDataReader dr)
        {
            // This table has no joined columns, so a joined row maps exactly like a plain row. If
            // joins are added, this method and buildIndexJoin must change together.
            PDV obj = this.fill(dr);
            return obj;
        }

        /// <summary>
        /// Define os valores dos indeíces no objeto corrente no objeto corrente
        /// </summary>
        /// <param name="dr">Leitor da consulta</param>
        /// <param name="alias">Alias para ser aplicado para o nome da coluna</param>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Each lookup resolves the column named after the field, combined with the alias when
            // one is given, to its ordinal in this reader. The ordinals stay valid only for
            // readers with the same column layout. For example, if allFields puts Ide first,
            // this.Ide becomes 0.
            this.Ide = SqlFunction.getIndex(()=> this.Ide, dr, alias);
            this.Machine_Name = SqlFunction.getIndex(()=> this.Machine_Name, dr, alias);
            this.Bloqueado_Por = SqlFunction.getIndex(()=> this.Bloqueado_Por, dr, alias);
            this.Data_Alteracao = SqlFunction.getIndex(()=> this.Data_Alteracao, dr, alias);
            this.Bloqueado_Por__Ide = SqlFunction.getIndex(()=> this.Bloqueado_Por__Ide, dr, alias);
        }

        /// <summary>
        /// Define os valores dos indeíces no objeto corrente no objeto corrente com os JOINS
        /// </summary>
        /// <param name="dr">Leitor da consulta</param>
        /// <param name="alias">Alias para ser aplicado para o nome da coluna</param>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // The joined indexes are the same as the plain ones because fillJoin only calls fill.
            // The alias has to match the one passed to allFields for the same query, or the
            // lookups look for names the reader does not have.
            this.buildIndex(dr, alias);
        }


        /// <summary>
        /// Obtém todas os tipos de uma determinada coluna
        /// </summary>
        /// <param name="alias">Alias para ser aplicado para o nome da coluna</param>
        /// <returns>Ttipos de uma determinada coluna</returns>
        public override string allFields(string alias = null) =>
            $@"
                {SqlField.get(()=> this.Ide, alias)},
                {SqlField.get(()=> this.Machine_Name, alias)},
                {SqlField.get(()=> this.Bloqueado_Por, alias)},
                {SqlField.get(()=> this.Data_Alteracao, alias)},
                {SqlField.get(()=> this.Bloqueado_Por__Ide, alias)}
                ";

        /// <summary>
        /// Obtém o nome da tabela
        /// </summary>
        public override string TABLE_NAME { get; } = @"PDV";

        /// <summary>
        /// Obtém o naome da tabela com o Alias
        /// </summary>
        public override string TABLE_ALIAS { get; } = @"PDV AS PDVCoreDR";
    }
}
