/*
 * Maps rows of the LayoutImpressaoField table to and from Entity.LayoutImpressaoField objects for
 * the shared DataRecord base. The public int fields do two jobs: each member lambda such as () =>
 * Grupo names a column for the SQL helpers, and each field's value holds that column's reader
 * index once buildIndex has run. The SQL fragments come from the same lambdas: column lists for
 * SELECT and INSERT, parameter placeholders, and SET assignments. getParameters supplies the
 * values those placeholders name, and fill reads a row back through the indexes buildIndex stored.
 */
namespace DALCore.DataRecords
{
    using System.Data.SqlClient;
    using System.Linq.Expressions;
    using DALCore.Databases.SqlRecords;
    using Util.Extensions;
    using static DALCore.Databases.SqlRecords.SqlDbParameter;
    using static DALCore.Databases.SqlRecords.SqlField;
    using static DALCore.Databases.SqlRecords.SqlFilter;
    using static DALCore.Databases.SqlRecords.SqlFunction;

    /// <summary>
    /// Each override lists the entity's columns in the same order, so a new column must be added to
    /// every member that should carry it.
    /// </summary>
    public class LayoutImpressaoFieldCoreDR : Databases.DataRecord<Entity.LayoutImpressaoField>
    {
        public override string TABLE_NAME      => "LayoutImpressaoField";
        /// <summary>
        /// The alias is the class name, so SQL built against TABLE_ALIAS uses
        /// LayoutImpressaoFieldCoreDR as the table qualifier.
        /// </summary>
        public override string TABLE_ALIAS     => "LayoutImpressaoField AS LayoutImpressaoFieldCoreDR";
        /// <summary>
        /// The key condition is built from Ide alone, through the same equalOnlyField helper used
        /// for the update assignments.
        /// </summary>
        public override string PK        => equalOnlyField(() => Ide);
        /// <summary>
        /// Until buildIndex assigns them, these fields hold 0, so fill before buildIndex reads
        /// whatever column sits at index 0 for every member.
        /// </summary>
        public int    Ide;
        /// <summary>
        /// Id appears only in allFields, buildIndex and fill, so it is selected and read but never
        /// sent as a parameter, inserted or updated.
        /// </summary>
        public int    Id;
        public int    LayoutImpressao__Ide;
        public int    Grupo;
        public int    Nome;
        public int    Linha;
        public int    Posicao;
        public int    Tamanho;
        public int    Alinhamento;
        public int    Texto;
        public int    DataAlteracao;
        public int    Status;
        public int    FontFamily;
        public int    FontStyle;
        public int    FontSize;

        /// <summary>
        /// Parameter names come from SqlFilter.get on the same members that allInsertValues uses,
        /// so the placeholders in the insert text match these parameters by name. Ide and
        /// LayoutImpressao__Ide are sent as UniqueIdentifier, matching the toGuid reads in fill; Id
        /// has no parameter.
        /// </summary>
        public override SqlParameter[] getParameters(Entity.LayoutImpressaoField obj)
                        => new[]
                            {
                                create(SqlFilter.get(() => Ide), System.Data.SqlDbType.UniqueIdentifier,  obj.Ide),
                                create(SqlFilter.get(() => LayoutImpressao__Ide), System.Data.SqlDbType.UniqueIdentifier,  obj.LayoutImpressao__Ide),
                                create(SqlFilter.get(() => Grupo), System.Data.SqlDbType.Int,  obj.Grupo),
                                create(SqlFilter.get(() => Nome), System.Data.SqlDbType.VarChar,  obj.Nome),
                                create(SqlFilter.get(() => Linha), System.Data.SqlDbType.Int,  obj.Linha),
                                create(SqlFilter.get(() => Posicao), System.Data.SqlDbType.Int,  obj.Posicao),
                                create(SqlFilter.get(() => Tamanho), System.Data.SqlDbType.Int,  obj.Tamanho),
                                create(SqlFilter.get(() => Alinhamento), System.Data.SqlDbType.Int,  obj.Alinhamento),
                                create(SqlFilter.get(() => Texto), System.Data.SqlDbType.VarChar,  obj.Texto),
                                create(SqlFilter.get(() => DataAlteracao), System.Data.SqlDbType.DateTime,  obj.DataAlteracao),
                                create(SqlFilter.get(() => Status), System.Data.SqlDbType.Int,  obj.Status),
                                create(SqlFilter.get(() => FontFamily), System.Data.SqlDbType.Int,  obj.FontFamily),
                                create(SqlFilter.get(() => FontStyle), System.Data.SqlDbType.Int,  obj.FontStyle),
                                create(SqlFilter.get(() => FontSize), System.Data.SqlDbType.Int,  obj.FontSize),
                            };

        /// <summary>
        /// Yields the INSERT column list of 14 columns, without Id; its order must match
        /// allInsertValues position for position, or values land in the wrong columns.
        /// </summary>
        public override string allInsert()
                            => $@"
                    {onlyField(() => Ide)},
                    {onlyField(() => LayoutImpressao__Ide)},
                    {onlyField(() => Grupo)},
                    {onlyField(() => Nome)},
                    {onlyField(() => Linha)},
                    {onlyField(() => Posicao)},
                    {onlyField(() => Tamanho)},
                    {onlyField(() => Alinhamento)},
                    {onlyField(() => Texto)},
                    {onlyField(() => DataAlteracao)},
                    {onlyField(() => Status)},
                    {onlyField(() => FontFamily)},
                    {onlyField(() => FontStyle)},
                    {onlyField(() => FontSize)}
                    ";

        /// <summary>
        /// Yields the placeholders for the VALUES clause, in the same order as allInsert, each
        /// named like the matching parameter from getParameters.
        /// </summary>
        public override string allInsertValues()
                            => $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => LayoutImpressao__Ide)},
                    {SqlFilter.get(() => Grupo)},
                    {SqlFilter.get(() => Nome)},
                    {SqlFilter.get(() => Linha)},
                    {SqlFilter.get(() => Posicao)},
                    {SqlFilter.get(() => Tamanho)},
                    {SqlFilter.get(() => Alinhamento)},
                    {SqlFilter.get(() => Texto)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => FontFamily)},
                    {SqlFilter.get(() => FontStyle)},
                    {SqlFilter.get(() => FontSize)}
                    ";

        /// <summary>
        /// Yields the SET list for an update; Ide is assigned from its own parameter, which is also
        /// the value the PK condition compares against.
        /// </summary>
        public override string allUpdateValues()
                            => $@"
                    {equalOnlyField(() => Ide)},
                    {equalOnlyField(() => LayoutImpressao__Ide)},
                    {equalOnlyField(() => Grupo)},
                    {equalOnlyField(() => Nome)},
                    {equalOnlyField(() => Linha)},
                    {equalOnlyField(() => Posicao)},
                    {equalOnlyField(() => Tamanho)},
                    {equalOnlyField(() => Alinhamento)},
                    {equalOnlyField(() => Texto)},
                    {equalOnlyField(() => DataAlteracao)},
                    {equalOnlyField(() => Status)},
                    {equalOnlyField(() => FontFamily)},
                    {equalOnlyField(() => FontStyle)},
                    {equalOnlyField(() => FontSize)}
                    ";

        /// <summary>
        /// Each read passes the field's current integer, the column index from buildIndex, to the
        /// reader helpers from Util.Extensions; the helper chosen per column matches the column's
        /// type, such as toGuid for the two identifiers and toDateTime for DataAlteracao.
        /// </summary>
        public override Entity.LayoutImpressaoField fill(SqlDataReader dr)
                        => new Entity.LayoutImpressaoField
                        {
                            Ide = dr.toGuid(Ide),
                            Id = dr.toInt(Id),
                            LayoutImpressao__Ide = dr.toGuid(LayoutImpressao__Ide),
                            Grupo = dr.toInt(Grupo),
                            Nome = dr.toString(Nome),
                            Linha = dr.toInt(Linha),
                            Posicao = dr.toInt(Posicao),
                            Tamanho = dr.toInt(Tamanho),
                            Alinhamento = dr.toInt(Alinhamento),
                            Texto = dr.toString(Texto),
                            DataAlteracao = dr.toDateTime(DataAlteracao),
                            Status = dr.toInt(Status),
                            FontFamily = dr.toInt(FontFamily),
                            FontStyle = dr.toInt(FontStyle),
                            FontSize = dr.toInt(FontSize),
                        };

        /// <summary>
        /// With no joined records to load, the join path returns the same object as a plain fill.
        /// </summary>
        public override Entity.LayoutImpressaoField fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            return obj;
        }

        /// <summary>
        /// Looks up each column's index in the reader, optionally under an alias, and stores it in
        /// the field of the same name; this must run against the reader's current columns before
        /// fill is called.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = getIndex(() => Ide, dr, alias);
            Id = getIndex(() => Id, dr, alias);
            LayoutImpressao__Ide = getIndex(() => LayoutImpressao__Ide, dr, alias);
            Grupo = getIndex(() => Grupo, dr, alias);
            Nome = getIndex(() => Nome, dr, alias);
            Linha = getIndex(() => Linha, dr, alias);
            Posicao = getIndex(() => Posicao, dr, alias);
            Tamanho = getIndex(() => Tamanho, dr, alias);
            Alinhamento = getIndex(() => Alinhamento, dr, alias);
            Texto = getIndex(() => Texto, dr, alias);
            DataAlteracao = getIndex(() => DataAlteracao, dr, alias);
            Status = getIndex(() => Status, dr, alias);
            FontFamily = getIndex(() => FontFamily, dr, alias);
            FontStyle = getIndex(() => FontStyle, dr, alias);
            FontSize = getIndex(() => FontSize, dr, alias);
        }

        /// <summary>
        /// The join path has no extra columns, so it builds the same indexes as buildIndex.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null) => buildIndex(dr, alias);

        /// <summary>
        /// Yields the SELECT column list of all 15 columns, including Id, each qualified by the
        /// optional alias; it is the only SQL fragment that brings Id into a query so that
        /// buildIndex can find it.
        /// </summary>
        public override string allFields(string alias = null)
                        => $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => LayoutImpressao__Ide, alias)},
                {SqlField.get(() => Grupo, alias)},
                {SqlField.get(() => Nome, alias)},
                {SqlField.get(() => Linha, alias)},
                {SqlField.get(() => Posicao, alias)},
                {SqlField.get(() => Tamanho, alias)},
                {SqlField.get(() => Alinhamento, alias)},
                {SqlField.get(() => Texto, alias)},
                {SqlField.get(() => DataAlteracao, alias)},
                {SqlField.get(() => Status, alias)},
                {SqlField.get(() => FontFamily, alias)},
                {SqlField.get(() => FontStyle, alias)},
                {SqlField.get(() => FontSize, alias)}
                ";
    }
}
