/*
 * Maps the Etiqueta table to and from Etiqueta entities for a generic data record base. The public
 * int fields serve two purposes: they are the members the SQL helpers receive through lambdas to
 * build column lists, placeholders and assignments, and buildIndex stores the reader's per-column
 * lookup values in them. Because fill reads the reader through those stored values, buildIndex (or
 * buildIndexJoin) must run on a reader before fill (or fillJoin). The join variants also run the
 * funcionário and produto records on the same reader, which attaches both related entities to each
 * Etiqueta.
 */
namespace DALCore.DataRecords
{
    using System.Data.SqlClient;
    using Databases;
    using Databases.SqlRecords;
    using Entity;
    using System.Linq.Expressions;

    using static Util.Extensions.SqlDataReaderExtension;

    /// <summary>
    /// Instance state is the set of stored lookup values, so one instance suits one reader's column
    /// layout at a time.
    /// </summary>
    public class EtiquetaCoreDR : DataRecord<Etiqueta>
    {
        /// <summary>
        /// TABLE_ALIAS gives the table the class name as its SQL alias.
        /// </summary>
        public override string TABLE_NAME { get; } = "Etiqueta";
        public override string TABLE_ALIAS { get; } = "Etiqueta AS EtiquetaCoreDR";

        /// <summary>
        /// Equality filter on Ide alone, so rows are keyed by Ide rather than by Id.
        /// </summary>
        public override string PK =>
            SqlFilter.equalOnlyField<int>(() => Ide);

        #region SQLPARAMETER
        /// <summary>
        /// Returns 13 parameters, one per column in allInsert. Each parameter name comes from the
        /// same SqlFilter.get call that allInsertValues and allUpdateValues use, so the names match
        /// the placeholders in both statements. Id has no parameter.
        /// </summary>
        public override SqlParameter[] getParameters(Etiqueta obj)
        {
            // The SQL types here decide how values are sent: Ide, Funcionario__Ide,
            // Movimento__Ide, Produto__Ide and ProdutoGrade__Ide go as UniqueIdentifier, the three
            // Produto text columns as VarChar, and Data_Alteracao as DateTime.
            var values = new[] {        
                SqlDbParameter.create(SqlFilter.get<int>(() => Ide),                     System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
                , SqlDbParameter.create(SqlFilter.get<int>(() => Funcionario__Codigo),   System.Data.SqlDbType.Int, obj.Funcionario__Codigo)
                , SqlDbParameter.create(SqlFilter.get<int>(() => Funcionario__Ide),      System.Data.SqlDbType.UniqueIdentifier, obj.Funcionario__Ide)
                , SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Codigo),       System.Data.SqlDbType.VarChar, obj.Produto__Codigo)
                , SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Tipo),         System.Data.SqlDbType.VarChar, obj.Produto__Tipo)
                , SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Codigo_Grade), System.Data.SqlDbType.VarChar, obj.Produto__Codigo_Grade)
                , SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Tamanho),      System.Data.SqlDbType.Int, obj.Produto__Tamanho)
                , SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Cor),          System.Data.SqlDbType.Int, obj.Produto__Cor)
                , SqlDbParameter.create(SqlFilter.get<int>(() => Qtde),                  System.Data.SqlDbType.Int, obj.Qtde)
                , SqlDbParameter.create(SqlFilter.get<int>(() => Movimento__Ide),        System.Data.SqlDbType.UniqueIdentifier, obj.Movimento__Ide)
                , SqlDbParameter.create(SqlFilter.get<int>(() => Data_Alteracao),        System.Data.SqlDbType.DateTime, obj.Data_Alteracao)
                , SqlDbParameter.create(SqlFilter.get<int>(() => Produto__Ide),          System.Data.SqlDbType.UniqueIdentifier, obj.Produto__Ide)
                , SqlDbParameter.create(SqlFilter.get<int>(() => ProdutoGrade__Ide),     System.Data.SqlDbType.UniqueIdentifier, obj.ProdutoGrade__Ide)
            };
            
            return values;
        }
        #endregion
        
        #region SQLSTRING
        /// <summary>
        /// These fields are all int no matter what the column holds. They only name the columns in
        /// the SQL builders and hold the lookup values buildIndex finds; fill's toGuid, toString
        /// and toDateTime calls give the real types.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is selected, indexed and filled but is absent from the insert column list, the insert
        /// values, the update assignments and the parameters.
        /// </summary>
        public int Id;
        public int Funcionario__Codigo;
        public int Funcionario__Ide;
        public int Produto__Codigo;
        public int Produto__Tipo;
        public int Produto__Codigo_Grade;
        public int Produto__Tamanho;
        public int Produto__Cor;
        public int Qtde;
        public int Movimento__Ide;
        public int Data_Alteracao;
        public int Produto__Ide;
        public int ProdutoGrade__Ide;
        
        /// <summary>
        /// Column list for an INSERT. Its order must match allInsertValues position by position,
        /// because the values are matched to columns by position, not by name.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField<int>(()         => Ide)},
                    {SqlField.onlyField<int>(()        => Funcionario__Codigo)},
                    {SqlField.onlyField<int>(()        => Funcionario__Ide)},
                    {SqlField.onlyField<int>(()        => Produto__Codigo)},
                    {SqlField.onlyField<int>(()        => Produto__Tipo)},
                    {SqlField.onlyField<int>(()        => Produto__Codigo_Grade)},
                    {SqlField.onlyField<int>(()        => Produto__Tamanho)},
                    {SqlField.onlyField<int>(()        => Produto__Cor)},
                    {SqlField.onlyField<int>(()        => Qtde)},
                    {SqlField.onlyField<int>(()        => Movimento__Ide)},
                    {SqlField.onlyField<int>(()        => Data_Alteracao)},
                    {SqlField.onlyField<int>(()        => Produto__Ide)},
                    {SqlField.onlyField<int>(()        => ProdutoGrade__Ide)}
                    ";
        }

        /// <summary>
        /// Placeholders in the same order as allInsert. Each resolves to a parameter that
        /// getParameters builds from the same field.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get<int>(()         => Ide)},
                    {SqlFilter.get<int>(()        => Funcionario__Codigo)},
                    {SqlFilter.get<int>(()        => Funcionario__Ide)},
                    {SqlFilter.get<int>(()        => Produto__Codigo)},
                    {SqlFilter.get<int>(()        => Produto__Tipo)},
                    {SqlFilter.get<int>(()        => Produto__Codigo_Grade)},
                    {SqlFilter.get<int>(()        => Produto__Tamanho)},
                    {SqlFilter.get<int>(()        => Produto__Cor)},
                    {SqlFilter.get<int>(()        => Qtde)},
                    {SqlFilter.get<int>(()        => Movimento__Ide)},
                    {SqlFilter.get<int>(()        => Data_Alteracao)},
                    {SqlFilter.get<int>(()        => Produto__Ide)},
                    {SqlFilter.get<int>(()        => ProdutoGrade__Ide)}
                    ";
        }

        /// <summary>
        /// Comma-separated column = placeholder assignments for an UPDATE. Ide, the key that PK
        /// filters on, is also in the list, so the key column is set to its own parameter value.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField<int>(()         => Ide)},
                    {SqlFilter.equalOnlyField<int>(()        => Funcionario__Codigo)},
                    {SqlFilter.equalOnlyField<int>(()        => Funcionario__Ide)},
                    {SqlFilter.equalOnlyField<int>(()        => Produto__Codigo)},
                    {SqlFilter.equalOnlyField<int>(()        => Produto__Tipo)},
                    {SqlFilter.equalOnlyField<int>(()        => Produto__Codigo_Grade)},
                    {SqlFilter.equalOnlyField<int>(()        => Produto__Tamanho)},
                    {SqlFilter.equalOnlyField<int>(()        => Produto__Cor)},
                    {SqlFilter.equalOnlyField<int>(()        => Qtde)},
                    {SqlFilter.equalOnlyField<int>(()        => Movimento__Ide)},
                    {SqlFilter.equalOnlyField<int>(()        => Data_Alteracao)},
                    {SqlFilter.equalOnlyField<int>(()        => Produto__Ide)},
                    {SqlFilter.equalOnlyField<int>(()        => ProdutoGrade__Ide)}
                    ";
        }
        #endregion

        #region FILL
        /// <summary>
        /// Builds a fresh Etiqueta from the current reader row, reading each column through the
        /// value buildIndex stored in the matching field. If buildIndex has not run, every field is
        /// still 0, so every read uses that same value.
        /// </summary>
        public override Etiqueta fill(SqlDataReader dr)
        {
            var obj = new Etiqueta();
            
            obj.Ide                     = dr.toGuid(Ide);
            obj.Id                      = dr.toInt(Id);
            obj.Funcionario__Codigo     = dr.toInt(Funcionario__Codigo);
            obj.Funcionario__Ide        = dr.toGuid(Funcionario__Ide);
            obj.Produto__Codigo         = dr.toString(Produto__Codigo);
            obj.Produto__Tipo           = dr.toString(Produto__Tipo);
            obj.Produto__Codigo_Grade   = dr.toString(Produto__Codigo_Grade);
            obj.Produto__Tamanho        = dr.toInt(Produto__Tamanho);
            obj.Produto__Cor            = dr.toInt(Produto__Cor);
            obj.Qtde                    = dr.toInt(Qtde);
            obj.Movimento__Ide          = dr.toGuid(Movimento__Ide);
            obj.Data_Alteracao          = dr.toDateTime(Data_Alteracao);
            obj.Produto__Ide            = dr.toGuid(Produto__Ide);
            obj.ProdutoGrade__Ide       = dr.toGuid(ProdutoGrade__Ide);
            
            return obj;
        }
        
        /// <summary>
        /// Fills the Etiqueta columns first, then lets the two child records read their own columns
        /// from the same row. The reader must therefore hold all three tables' columns.
        /// </summary>
        public override Etiqueta fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            // The child records use the lookup values their own buildIndex stored, so
            // buildIndexJoin must have run on this reader beforehand.
            obj.Funcionario = FuncionarioDR.fill(dr);obj.Produto = ProdutoDR.fill(dr);
            
            return obj;
        }
        #endregion
        
        #region BUILD INDEX
        /// <summary>
        /// Records, for each column, the value SqlFunction.getIndex finds in the reader under the
        /// optional alias. Fill uses these values later. Id is included even though it is never
        /// written.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide                     = SqlFunction.getIndex<int>(() => Ide, dr, alias);
            Id                      = SqlFunction.getIndex<int>(() => Id, dr, alias);
            Funcionario__Codigo     = SqlFunction.getIndex<int>(() => Funcionario__Codigo, dr, alias);
            Funcionario__Ide        = SqlFunction.getIndex<int>(() => Funcionario__Ide, dr, alias);
            Produto__Codigo         = SqlFunction.getIndex<int>(() => Produto__Codigo, dr, alias);
            Produto__Tipo           = SqlFunction.getIndex<int>(() => Produto__Tipo, dr, alias);
            Produto__Codigo_Grade   = SqlFunction.getIndex<int>(() => Produto__Codigo_Grade, dr, alias);
            Produto__Tamanho        = SqlFunction.getIndex<int>(() => Produto__Tamanho, dr, alias);
            Produto__Cor            = SqlFunction.getIndex<int>(() => Produto__Cor, dr, alias);
            Qtde                    = SqlFunction.getIndex<int>(() => Qtde, dr, alias);
            Movimento__Ide          = SqlFunction.getIndex<int>(() => Movimento__Ide, dr, alias);
            Data_Alteracao          = SqlFunction.getIndex<int>(() => Data_Alteracao, dr, alias);
            Produto__Ide            = SqlFunction.getIndex<int>(() => Produto__Ide, dr, alias);
            ProdutoGrade__Ide       = SqlFunction.getIndex<int>(() => ProdutoGrade__Ide, dr, alias);
        }
        
        /// <summary>
        /// Indexes this record's own columns under the given alias, then indexes the funcionário
        /// and produto records without passing the alias on.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);FuncionarioDR.buildIndex(dr); ProdutoDR.buildIndex(dr); 
        }
        #endregion
        
        #region ALLFIELDS
        /// <summary>
        /// Comma-separated select list of all 14 columns, including Id, each qualified by the
        /// optional alias. This is the only builder here that takes an alias, so a query aliased
        /// differently from TABLE_ALIAS should pass the same alias to buildIndex.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get<int>(()         => Ide, alias)},
                {SqlField.get<int>(()        => Id, alias)},
                {SqlField.get<int>(()        => Funcionario__Codigo, alias)},
                {SqlField.get<int>(()        => Funcionario__Ide, alias)},
                {SqlField.get<int>(()        => Produto__Codigo, alias)},
                {SqlField.get<int>(()        => Produto__Tipo, alias)},
                {SqlField.get<int>(()        => Produto__Codigo_Grade, alias)},
                {SqlField.get<int>(()        => Produto__Tamanho, alias)},
                {SqlField.get<int>(()        => Produto__Cor, alias)},
                {SqlField.get<int>(()        => Qtde, alias)},
                {SqlField.get<int>(()        => Movimento__Ide, alias)},
                {SqlField.get<int>(()        => Data_Alteracao, alias)},
                {SqlField.get<int>(()        => Produto__Ide, alias)},
                {SqlField.get<int>(()        => ProdutoGrade__Ide, alias)}
                ";
        }
        #endregion

        #region DataRecordJoin
        /// <summary>
        /// Child records used only by the join methods. Each keeps its own lookup values, and they
        /// are created once per EtiquetaCoreDR.
        /// </summary>
        public FuncionarioCoreDR FuncionarioDR = new FuncionarioCoreDR();public ProdutoCoreDR ProdutoDR = new ProdutoCoreDR();
        #endregion
    }
}
