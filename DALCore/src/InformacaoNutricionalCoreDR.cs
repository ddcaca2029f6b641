//este código foi gerado rallenormente. PARTE DE CORE NÃO ATUALIZÁVEL.
using System;
using System.Data;
using System.Data.SqlClient;
using Entity;
using Util;
using Util.Extensions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;


using System.Linq.Expressions;
using System.Data.SqlTypes;
namespace DALCore.DataRecords
{
    /// <summary>
    /// Maps the InformacaoNutricional entity to and from its SQL table by giving the DataRecord
    /// base the table name, the key condition, column lists, command parameters and a
    /// reader-to-entity conversion. The int fields named after columns have two roles. Lambdas such
    /// as () =&gt; Ide hand the member's name to the SqlField, SqlFilter and SqlFunction helpers,
    /// which turn it into column text, and buildIndex later stores each column's reader ordinal in
    /// that same field. fill then reads the current row by those ordinals, so buildIndex must run
    /// on a reader before fill is used on it. For writes, allInsert, allInsertValues,
    /// allUpdateValues and getParameters all cover the same thirty columns, and Id is not among
    /// them.
    /// </summary>
    public class InformacaoNutricionalCoreDR : DataRecord<InformacaoNutricional>
    {
        /// <summary>
        /// TABLE_NAME is the bare table name, while TABLE_ALIAS names the same table with the alias
        /// InformacaoNutricionalCoreDR for places where an aliased table entry is wanted.
        /// </summary>
        public override string TABLE_NAME { get; } = "InformacaoNutricional";
        public override string TABLE_ALIAS { get; } = "InformacaoNutricional AS InformacaoNutricionalCoreDR";
        public override string PK
        {
            // The key condition uses the same helper as each entry of allUpdateValues, with Ide as
            // its only column, so Id plays no part in locating a row.
            get => SqlFilter.equalOnlyField(() => Ide);
        }

        /// <summary>
        /// These fields hold column positions, not entity values. Each starts at 0 and holds a
        /// reader column index only after buildIndex runs. The data itself lives on the
        /// InformacaoNutricional object passed in or returned.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is selected by allFields and read into the entity by fill, but it appears in no
        /// insert, update or parameter list, so these methods never write it.
        /// </summary>
        public int Id;
        public int Porcao;
        public int UnidadePorcao;
        public int MedidaCaseiraInteira;
        public int MedidaCaseiraDecimal;
        public int MedidaCaseira;
        public int ValorCalorico;
        public int ValorCaloricoVd;
        public int Carboidrato;
        public int CarboidratoVd;
        public int Proteina;
        public int ProteinaVd;
        public int GorduraTotal;
        public int GorduraTotalVd;
        public int GorduraSaturada;
        public int GorduraSaturadaVd;
        public int GorduraTrans;
        public int GorduraTransVd;
        public int Colesterol;
        public int ColesterolVd;
        public int Fibra;
        public int FibraVd;
        public int Calcio;
        public int CalcioVd;
        public int Ferro;
        public int FerroVd;
        public int Sodio;
        public int SodioVd;
        public int DataAlteracao;
        public int Status;

        /// <summary>
        /// Builds one parameter per written column from the entity's values. This record's fields
        /// appear only inside lambdas that supply the parameter names, so its stored ordinals do
        /// not affect the result. Names come from SqlFilter.get, the same call allInsertValues uses
        /// for its placeholders, and that shared call ties each value to its slot in the insert.
        /// </summary>
        public override SqlParameter[] getParameters(InformacaoNutricional obj)
        {
            // The SqlDbType here must agree with the entity property and with the reader call in
            // fill. For example, Ide is UniqueIdentifier and read with toGuid, UnidadePorcao is
            // VarChar and read with toString, and ValorCalorico is Int while ValorCaloricoVd is
            // Decimal. Changing a column's type means changing all three places together.
            SqlParameter[] parametros = {
                                        SqlDbParameter.create(SqlFilter.get(()=>Ide),SqlDbType.UniqueIdentifier, obj.Ide),
                                        SqlDbParameter.create(SqlFilter.get(()=>Porcao),SqlDbType.Int, obj.Porcao),
                                        SqlDbParameter.create(SqlFilter.get(()=>UnidadePorcao),SqlDbType.VarChar, obj.UnidadePorcao),
                                        SqlDbParameter.create(SqlFilter.get(()=>MedidaCaseiraInteira),SqlDbType.Int, obj.MedidaCaseiraInteira),
                                        SqlDbParameter.create(SqlFilter.get(()=>MedidaCaseiraDecimal),SqlDbType.VarChar, obj.MedidaCaseiraDecimal),
                                        SqlDbParameter.create(SqlFilter.get(()=>MedidaCaseira),SqlDbType.VarChar, obj.MedidaCaseira),
                                        SqlDbParameter.create(SqlFilter.get(()=>ValorCalorico),SqlDbType.Int, obj.ValorCalorico),
                                        SqlDbParameter.create(SqlFilter.get(()=>ValorCaloricoVd),SqlDbType.Decimal, obj.ValorCaloricoVd),
                                        SqlDbParameter.create(SqlFilter.get(()=>Carboidrato),SqlDbType.Decimal, obj.Carboidrato),
                                        SqlDbParameter.create(SqlFilter.get(()=>CarboidratoVd),SqlDbType.Decimal, obj.CarboidratoVd),
                                        SqlDbParameter.create(SqlFilter.get(()=>Proteina),SqlDbType.Decimal, obj.Proteina),
                                        SqlDbParameter.create(SqlFilter.get(()=>ProteinaVd),SqlDbType.Decimal, obj.ProteinaVd),
                                        SqlDbParameter.create(SqlFilter.get(()=>GorduraTotal),SqlDbType.Decimal, obj.GorduraTotal),
                                        SqlDbParameter.create(SqlFilter.get(()=>GorduraTotalVd),SqlDbType.Decimal, obj.GorduraTotalVd),
                                        SqlDbParameter.create(SqlFilter.get(()=>GorduraSaturada),SqlDbType.Decimal, obj.GorduraSaturada),
                                        SqlDbParameter.create(SqlFilter.get(()=>GorduraSaturadaVd),SqlDbType.Decimal, obj.GorduraSaturadaVd),
                                        SqlDbParameter.create(SqlFilter.get(()=>GorduraTrans),SqlDbType.Decimal, obj.GorduraTrans),
                                        SqlDbParameter.create(SqlFilter.get(()=>GorduraTransVd),SqlDbType.Decimal, obj.GorduraTransVd),
                                        SqlDbParameter.create(SqlFilter.get(()=>Colesterol),SqlDbType.Int, obj.Colesterol),
                                        SqlDbParameter.create(SqlFilter.get(()=>ColesterolVd),SqlDbType.Decimal, obj.ColesterolVd),
                                        SqlDbParameter.create(SqlFilter.get(()=>Fibra),SqlDbType.Decimal, obj.Fibra),
                                        SqlDbParameter.create(SqlFilter.get(()=>FibraVd),SqlDbType.Decimal, obj.FibraVd),
                                        SqlDbParameter.create(SqlFilter.get(()=>Calcio),SqlDbType.Decimal, obj.Calcio),
                                        SqlDbParameter.create(SqlFilter.get(()=>CalcioVd),SqlDbType.Decimal, obj.CalcioVd),
                                        SqlDbParameter.create(SqlFilter.get(()=>Ferro),SqlDbType.Decimal, obj.Ferro),
                                        SqlDbParameter.create(SqlFilter.get(()=>FerroVd),SqlDbType.Decimal, obj.FerroVd),
                                        SqlDbParameter.create(SqlFilter.get(()=>Sodio),SqlDbType.Decimal, obj.Sodio),
                                        SqlDbParameter.create(SqlFilter.get(()=>SodioVd),SqlDbType.Decimal, obj.SodioVd),
                                        SqlDbParameter.create(SqlFilter.get(()=>DataAlteracao),SqlDbType.DateTime, obj.DataAlteracao),
										SqlDbParameter.create(SqlFilter.get(()=>Status),SqlDbType.Int, obj.Status),
                                        };
            return parametros;
        }

        /// <summary>
        /// Builds the column list for the insert target, one bare name per entry without any alias.
        /// Its order must match allInsertValues entry for entry, because SQL pairs inserted columns
        /// and values by position.
        /// </summary>
        public override string allInsert()
        {
            // The verbatim interpolated string keeps its newlines and indentation, which are only
            // whitespace inside the SQL text. The last entry has no trailing comma, so the list
            // can close directly.
            return
                    $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Porcao)},
                    {SqlField.onlyField(() => UnidadePorcao)},
                    {SqlField.onlyField(() => MedidaCaseiraInteira)},
                    {SqlField.onlyField(() => MedidaCaseiraDecimal)},
                    {SqlField.onlyField(() => MedidaCaseira)},
                    {SqlField.onlyField(() => ValorCalorico)},
                    {SqlField.onlyField(() => ValorCaloricoVd)},
                    {SqlField.onlyField(() => Carboidrato)},
                    {SqlField.onlyField(() => CarboidratoVd)},
                    {SqlField.onlyField(() => Proteina)},
                    {SqlField.onlyField(() => ProteinaVd)},
                    {SqlField.onlyField(() => GorduraTotal)},
                    {SqlField.onlyField(() => GorduraTotalVd)},
                    {SqlField.onlyField(() => GorduraSaturada)},
                    {SqlField.onlyField(() => GorduraSaturadaVd)},
                    {SqlField.onlyField(() => GorduraTrans)},
                    {SqlField.onlyField(() => GorduraTransVd)},
                    {SqlField.onlyField(() => Colesterol)},
                    {SqlField.onlyField(() => ColesterolVd)},
                    {SqlField.onlyField(() => Fibra)},
                    {SqlField.onlyField(() => FibraVd)},
                    {SqlField.onlyField(() => Calcio)},
                    {SqlField.onlyField(() => CalcioVd)},
                    {SqlField.onlyField(() => Ferro)},
                    {SqlField.onlyField(() => FerroVd)},
                    {SqlField.onlyField(() => Sodio)},
                    {SqlField.onlyField(() => SodioVd)},
                    {SqlField.onlyField(() => DataAlteracao)},
                    {SqlField.onlyField(() => Status)}
                    ";
        }
        /// <summary>
        /// Builds the placeholder list for the inserted values with SqlFilter.get, so each entry
        /// matches the parameter name getParameters gives that column. Example: the eighth entry,
        /// ValorCaloricoVd, lines up with the eighth column in allInsert and is filled by the
        /// Decimal parameter built from obj.ValorCaloricoVd.
        /// </summary>
        public override string allInsertValues()
        {
            // Adding or removing a written column needs the same change here, in allInsert, in
            // allUpdateValues and in getParameters. Otherwise the column and value counts or the
            // parameter names stop matching.
            return
                    $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Porcao)},
                    {SqlFilter.get(() => UnidadePorcao)},
                    {SqlFilter.get(() => MedidaCaseiraInteira)},
                    {SqlFilter.get(() => MedidaCaseiraDecimal)},
                    {SqlFilter.get(() => MedidaCaseira)},
                    {SqlFilter.get(() => ValorCalorico)},
                    {SqlFilter.get(() => ValorCaloricoVd)},
                    {SqlFilter.get(() => Carboidrato)},
                    {SqlFilter.get(() => CarboidratoVd)},
                    {SqlFilter.get(() => Proteina)},
                    {SqlFilter.get(() => ProteinaVd)},
                    {SqlFilter.get(() => GorduraTotal)},
                    {SqlFilter.get(() => GorduraTotalVd)},
                    {SqlFilter.get(() => GorduraSaturada)},
                    {SqlFilter.get(() => GorduraSaturadaVd)},
                    {SqlFilter.get(() => GorduraTrans)},
                    {SqlFilter.get(() => GorduraTransVd)},
                    {SqlFilter.get(() => Colesterol)},
                    {SqlFilter.get(() => ColesterolVd)},
                    {SqlFilter.get(() => Fibra)},
                    {SqlFilter.get(() => FibraVd)},
                    {SqlFilter.get(() => Calcio)},
                    {SqlFilter.get(() => CalcioVd)},
                    {SqlFilter.get(() => Ferro)},
                    {SqlFilter.get(() => FerroVd)},
                    {SqlFilter.get(() => Sodio)},
                    {SqlFilter.get(() => SodioVd)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => Status)}
                    ";
        }
        /// <summary>
        /// Builds the assignment list for an update with one equalOnlyField entry per written
        /// column, the same helper PK uses for the key condition. Ide appears both here and in PK.
        /// </summary>
        public override string allUpdateValues()
        {
            // Entry order does not matter for an assignment list, unlike the insert lists, because
            // each entry pairs its column with its own parameter.
            return
                    $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Porcao)},
                    {SqlFilter.equalOnlyField(() => UnidadePorcao)},
                    {SqlFilter.equalOnlyField(() => MedidaCaseiraInteira)},
                    {SqlFilter.equalOnlyField(() => MedidaCaseiraDecimal)},
                    {SqlFilter.equalOnlyField(() => MedidaCaseira)},
                    {SqlFilter.equalOnlyField(() => ValorCalorico)},
                    {SqlFilter.equalOnlyField(() => ValorCaloricoVd)},
                    {SqlFilter.equalOnlyField(() => Carboidrato)},
                    {SqlFilter.equalOnlyField(() => CarboidratoVd)},
                    {SqlFilter.equalOnlyField(() => Proteina)},
                    {SqlFilter.equalOnlyField(() => ProteinaVd)},
                    {SqlFilter.equalOnlyField(() => GorduraTotal)},
                    {SqlFilter.equalOnlyField(() => GorduraTotalVd)},
                    {SqlFilter.equalOnlyField(() => GorduraSaturada)},
                    {SqlFilter.equalOnlyField(() => GorduraSaturadaVd)},
                    {SqlFilter.equalOnlyField(() => GorduraTrans)},
                    {SqlFilter.equalOnlyField(() => GorduraTransVd)},
                    {SqlFilter.equalOnlyField(() => Colesterol)},
                    {SqlFilter.equalOnlyField(() => ColesterolVd)},
                    {SqlFilter.equalOnlyField(() => Fibra)},
                    {SqlFilter.equalOnlyField(() => FibraVd)},
                    {SqlFilter.equalOnlyField(() => Calcio)},
                    {SqlFilter.equalOnlyField(() => CalcioVd)},
                    {SqlFilter.equalOnlyField(() => Ferro)},
                    {SqlFilter.equalOnlyField(() => FerroVd)},
                    {SqlFilter.equalOnlyField(() => Sodio)},
                    {SqlFilter.equalOnlyField(() => SodioVd)},
                    {SqlFilter.equalOnlyField(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField(() => Status)}
                    ";
        }
        /// <summary>
        /// Turns the reader's current row into a new entity by reading each column at the ordinal
        /// held in the matching field. It does not advance the reader. It relies on buildIndex
        /// having set the ordinals for this reader's column layout, and without that every field is
        /// still 0 and each read targets the first column.
        /// </summary>
        public override InformacaoNutricional fill(SqlDataReader dr)
        {
            InformacaoNutricional entidade = new InformacaoNutricional();
            // Ide is read as a Guid, matching its UniqueIdentifier parameter. The int field Ide
            // only supplies the column position.
            entidade.Ide = dr.toGuid(Ide);
            // Id is filled from the row even though no write method sends it, so the entity gets
            // whatever value the table holds.
            entidade.Id = dr.toInt(Id);
            entidade.Porcao = dr.toInt(Porcao);
            // UnidadePorcao, MedidaCaseiraDecimal and MedidaCaseira are VarChar in getParameters
            // and are read here with toString.
            entidade.UnidadePorcao = dr.toString(UnidadePorcao);
            entidade.MedidaCaseiraInteira = dr.toInt(MedidaCaseiraInteira);
            entidade.MedidaCaseiraDecimal = dr.toString(MedidaCaseiraDecimal);
            entidade.MedidaCaseira = dr.toString(MedidaCaseira);
            entidade.ValorCalorico = dr.toInt(ValorCalorico);
            // From here most nutrient and daily-value columns are decimal. Colesterol is the
            // exception and is read with toInt to match its Int parameter.
            entidade.ValorCaloricoVd = dr.toDecimal(ValorCaloricoVd);
            entidade.Carboidrato = dr.toDecimal(Carboidrato);
            entidade.CarboidratoVd = dr.toDecimal(CarboidratoVd);
            entidade.Proteina = dr.toDecimal(Proteina);
            entidade.ProteinaVd = dr.toDecimal(ProteinaVd);
            entidade.GorduraTotal = dr.toDecimal(GorduraTotal);
            entidade.GorduraTotalVd = dr.toDecimal(GorduraTotalVd);
            entidade.GorduraSaturada = dr.toDecimal(GorduraSaturada);
            entidade.GorduraSaturadaVd = dr.toDecimal(GorduraSaturadaVd);
            entidade.GorduraTrans = dr.toDecimal(GorduraTrans);
            entidade.GorduraTransVd = dr.toDecimal(GorduraTransVd);
            entidade.Colesterol = dr.toInt(Colesterol);
            entidade.ColesterolVd = dr.toDecimal(ColesterolVd);
            entidade.Fibra = dr.toDecimal(Fibra);
            entidade.FibraVd = dr.toDecimal(FibraVd);
            entidade.Calcio = dr.toDecimal(Calcio);
            entidade.CalcioVd = dr.toDecimal(CalcioVd);
            entidade.Ferro = dr.toDecimal(Ferro);
            entidade.FerroVd = dr.toDecimal(FerroVd);
            entidade.Sodio = dr.toDecimal(Sodio);
            entidade.SodioVd = dr.toDecimal(SodioVd);
            // DataAlteracao is read as a DateTime, pairing with the DateTime parameter in
            // getParameters.
            entidade.DataAlteracao = dr.toDateTime(DataAlteracao);
            entidade.Status = dr.toInt(Status);
            return entidade;
        }
        /// <summary>
        /// No joined tables are mapped, so a join row is read exactly like a plain row. The
        /// ordinals must still come from buildIndexJoin on the same reader, which simply calls
        /// buildIndex.
        /// </summary>
        public override InformacaoNutricional fillJoin(SqlDataReader dr)
        {
            InformacaoNutricional entidade = fill(dr);
            return entidade;
        }

            
        /// <summary>
        /// Looks up the ordinal of each column on the given reader and stores it in the field of
        /// the same name, overwriting any earlier value. The alias is passed to getIndex so that
        /// columns selected by allFields with an alias are found under that same alias. Call it
        /// after the query runs and before the first fill. Because the ordinals live on this
        /// instance, one instance serves one reader layout at a time.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias=null)
        {
            // Each line uses the lambda to name the column to look up and assigns the result to
            // that same field. A field left out here would keep its previous ordinal, which is 0
            // on a new instance.
            Ide=SqlFunction.getIndex(() => Ide, dr,alias);
            // Id is indexed as well, because allFields selects it and fill reads it even though
            // writes skip it.
            Id=SqlFunction.getIndex(() => Id, dr,alias);
            Porcao=SqlFunction.getIndex(() => Porcao, dr,alias);
            UnidadePorcao=SqlFunction.getIndex(() => UnidadePorcao, dr,alias);
            MedidaCaseiraInteira=SqlFunction.getIndex(() => MedidaCaseiraInteira, dr,alias);
            MedidaCaseiraDecimal=SqlFunction.getIndex(() => MedidaCaseiraDecimal, dr,alias);
            MedidaCaseira=SqlFunction.getIndex(() => MedidaCaseira, dr,alias);
            ValorCalorico=SqlFunction.getIndex(() => ValorCalorico, dr,alias);
            ValorCaloricoVd=SqlFunction.getIndex(() => ValorCaloricoVd, dr,alias);
            Carboidrato=SqlFunction.getIndex(() => Carboidrato, dr,alias);
            CarboidratoVd=SqlFunction.getIndex(() => CarboidratoVd, dr,alias);
            Proteina=SqlFunction.getIndex(() => Proteina, dr,alias);
            ProteinaVd=SqlFunction.getIndex(() => ProteinaVd, dr,alias);
            GorduraTotal=SqlFunction.getIndex(() => GorduraTotal, dr,alias);
            GorduraTotalVd=SqlFunction.getIndex(() => GorduraTotalVd, dr,alias);
            GorduraSaturada=SqlFunction.getIndex(() => GorduraSaturada, dr,alias);
            GorduraSaturadaVd=SqlFunction.getIndex(() => GorduraSaturadaVd, dr,alias);
            GorduraTrans=SqlFunction.getIndex(() => GorduraTrans, dr,alias);
            GorduraTransVd=SqlFunction.getIndex(() => GorduraTransVd, dr,alias);
            Colesterol=SqlFunction.getIndex(() => Colesterol, dr,alias);
            ColesterolVd=SqlFunction.getIndex(() => ColesterolVd, dr,alias);
            Fibra=SqlFunction.getIndex(() => Fibra, dr,alias);
            FibraVd=SqlFunction.getIndex(() => FibraVd, dr,alias);
            Calcio=SqlFunction.getIndex(() => Calcio, dr,alias);
            CalcioVd=SqlFunction.getIndex(() => CalcioVd, dr,alias);
            Ferro=SqlFunction.getIndex(() => Ferro, dr,alias);
            FerroVd=SqlFunction.getIndex(() => FerroVd, dr,alias);
            Sodio=SqlFunction.getIndex(() => Sodio, dr,alias);
            SodioVd=SqlFunction.getIndex(() => SodioVd, dr,alias);
            DataAlteracao=SqlFunction.getIndex(() => DataAlteracao, dr,alias);
            Status=SqlFunction.getIndex(() => Status, dr,alias);
        }
        /// <summary>
        /// Joins add no columns of their own here, so indexing a join result is the same as
        /// indexing a plain read.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null) => buildIndex(dr,alias);
        /// <summary>
        /// Builds the select list for all thirty-one columns, Id included, each rendered by
        /// SqlField.get with the optional alias. buildIndex must be given the same alias to find
        /// these columns in the reader.
        /// </summary>
        public override string allFields(string alias = null)
        {
            // The order of this list does not matter when reading, because fill uses looked-up
            // ordinals rather than fixed positions. Every column that fill reads must still be
            // selected here so that buildIndex can locate it.
            return 
                    $@"
                {SqlField.get(() => Ide,alias)},
                {SqlField.get(() => Id,alias)},
                {SqlField.get(() => Porcao,alias)},
                {SqlField.get(() => UnidadePorcao,alias)},
                {SqlField.get(() => MedidaCaseiraInteira,alias)},
                {SqlField.get(() => MedidaCaseiraDecimal,alias)},
                {SqlField.get(() => MedidaCaseira,alias)},
                {SqlField.get(() => ValorCalorico,alias)},
                {SqlField.get(() => ValorCaloricoVd,alias)},
                {SqlField.get(() => Carboidrato,alias)},
                {SqlField.get(() => CarboidratoVd,alias)},
                {SqlField.get(() => Proteina,alias)},
                {SqlField.get(() => ProteinaVd,alias)},
                {SqlField.get(() => GorduraTotal,alias)},
                {SqlField.get(() => GorduraTotalVd,alias)},
                {SqlField.get(() => GorduraSaturada,alias)},
                {SqlField.get(() => GorduraSaturadaVd,alias)},
                {SqlField.get(() => GorduraTrans,alias)},
                {SqlField.get(() => GorduraTransVd,alias)},
                {SqlField.get(() => Colesterol,alias)},
                {SqlField.get(() => ColesterolVd,alias)},
                {SqlField.get(() => Fibra,alias)},
                {SqlField.get(() => FibraVd,alias)},
                {SqlField.get(() => Calcio,alias)},
                {SqlField.get(() => CalcioVd,alias)},
                {SqlField.get(() => Ferro,alias)},
                {SqlField.get(() => FerroVd,alias)},
                {SqlField.get(() => Sodio,alias)},
                {SqlField.get(() => SodioVd,alias)},
                {SqlField.get(() => DataAlteracao,alias)},
                {SqlField.get(() => Status,alias)}
                ";
        }
    }
}
