/*
 * Maps rows of the Adicional table to Adicional entities and back for the generic DataRecord base.
 * Each int field names a column through lambdas like () => Ide, and also stores that column's
 * ordinal in the current reader once buildIndex has run. The string builders supply column lists,
 * placeholders and assignment pairs. getParameters supplies the matching values, and fill reads a
 * row by the stored ordinals. Reading therefore needs buildIndex or buildIndexJoin on a reader
 * before fill or fillJoin on it, and the joined variants also drive the classification record in
 * ClassificacaoMercadologicaDR.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;

namespace DALCore.DataRecords
{
    /// <summary>
    /// One instance keeps the ordinals of the last reader it indexed, so an instance used on
    /// readers with different column layouts has to be re-indexed before each fill.
    /// </summary>
    public class AdicionalCoreDR : DataRecord<Adicional>
    {
        public override String TABLE_NAME { get; } = "Adicional";
        /// <summary>
        /// The alias reads "Adicional AS AdicionalCoreDR", taken from nameof, so renaming the class
        /// changes the alias text.
        /// </summary>
        public override String TABLE_ALIAS { get; } = "Adicional" + " AS " + nameof(AdicionalCoreDR);
        /// <summary>
        /// Holds the reader ordinal of the Ide column after buildIndex and is 0 before that, like
        /// every int field here; the SQL builders use its name through the lambdas, not its value.
        /// </summary>
        public int Ide;
        public int Adicional__Codigo;
        public int SolicitarObservacao;
        public int SolicitarQtde;
        public int Ordem;
        public int Tipo;
        /// <summary>
        /// Id appears in getParameters, fill, buildIndex and allFields but not in allInsert,
        /// allInsertValues or allUpdateValues, so the insert and update lists never write it while
        /// reads do.
        /// </summary>
        public int Id;
        public int Produto__Codigo;
        public int ClassificacaoMercadologica__Ide;
        public int TipoAdc;
        public int QtdeMax;
        /// <summary>
        /// Ordinal of Valor, which getParameters binds as Decimal and fill reads with toDecimal.
        /// </summary>
        public int Valor;
        public int DataAlteracao;
        public int Status;
        public int Produto__Ide;
        public int AutoIncluir;
        public int PermiteRemover;
        //--------------
        public Classificacao_MercadologicaCoreDR ClassificacaoMercadologicaDR = new Classificacao_MercadologicaCoreDR();
        public ProdutoCoreDR ProdutoAdicionalDR = new ProdutoCoreDR();
        public ProdutoCoreDR ProdutoDR = new ProdutoCoreDR();
        //--------------
        public override string PK => SqlFilter.equalOnlyField(() => Ide);
        //--------------
        public override SqlParameter[] getParameters(Adicional obj)
        {
            // Each parameter is named by SqlFilter.get from the field name, the same call
            // allInsertValues uses for its placeholders, so names line up. The SqlDbType given
            // here must agree with the converter fill uses for that column: UniqueIdentifier with
            // toGuid, VarChar with toString, Bit with toBool, Int with toInt, Decimal with
            // toDecimal, DateTime with toDateTime.
            SqlParameter[] pars = new SqlParameter[] {
                    SqlDbParameter.create(SqlFilter.get(() => Ide),SqlDbType.UniqueIdentifier, obj.Ide),
                    SqlDbParameter.create(SqlFilter.get(() => Adicional__Codigo),SqlDbType.VarChar, obj.Adicional__Codigo),
                    SqlDbParameter.create(SqlFilter.get(() => SolicitarObservacao),SqlDbType.Bit, obj.SolicitarObservacao),
                    SqlDbParameter.create(SqlFilter.get(() => SolicitarQtde),SqlDbType.Bit, obj.SolicitarQtde),
                    SqlDbParameter.create(SqlFilter.get(() => Ordem),SqlDbType.Int, obj.Ordem),
                    SqlDbParameter.create(SqlFilter.get(() => Tipo),SqlDbType.Int, obj.Tipo),
                    SqlDbParameter.create(SqlFilter.get(() => Id),SqlDbType.Int, obj.Id),
                    SqlDbParameter.create(SqlFilter.get(() => Produto__Codigo),SqlDbType.VarChar, obj.Produto__Codigo),
                    SqlDbParameter.create(SqlFilter.get(() => ClassificacaoMercadologica__Ide),SqlDbType.UniqueIdentifier, obj.ClassificacaoMercadologica__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => TipoAdc),SqlDbType.Int, obj.TipoAdc),
                    SqlDbParameter.create(SqlFilter.get(() => QtdeMax),SqlDbType.Int, obj.QtdeMax),
                    SqlDbParameter.create(SqlFilter.get(() => Valor),SqlDbType.Decimal, obj.Valor),
                    SqlDbParameter.create(SqlFilter.get(() => DataAlteracao),SqlDbType.DateTime, obj.DataAlteracao),
                    SqlDbParameter.create(SqlFilter.get(() => Status),SqlDbType.Int, obj.Status),
                    SqlDbParameter.create(SqlFilter.get(() => Produto__Ide),SqlDbType.UniqueIdentifier, obj.Produto__Ide),
                    SqlDbParameter.create(SqlFilter.get(() => AutoIncluir),SqlDbType.Bit, obj.AutoIncluir),
                    SqlDbParameter.create(SqlFilter.get(() => PermiteRemover),SqlDbType.Bit, obj.PermiteRemover),
            };

            // The array carries 17 parameters including Id, one more than the 16 entries of the
            // insert and update lists.
            return pars;
        }

        public override string allInsert()
        {
            // This column list pairs by position with allInsertValues, so both must keep the same
            // 16 fields in the same order; a swap would send a value into the wrong column.
            return $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Adicional__Codigo)},
                    {SqlField.onlyField(() => SolicitarObservacao)},
                    {SqlField.onlyField(() => SolicitarQtde)},
                    {SqlField.onlyField(() => Ordem)},
                    {SqlField.onlyField(() => Tipo)},
                    {SqlField.onlyField(() => Produto__Codigo)},
                    {SqlField.onlyField(() => ClassificacaoMercadologica__Ide)},
                    {SqlField.onlyField(() => TipoAdc)},
                    {SqlField.onlyField(() => QtdeMax)},
                    {SqlField.onlyField(() => Valor)},
                    {SqlField.onlyField(() => DataAlteracao)},
                    {SqlField.onlyField(() => Status)},
                    {SqlField.onlyField(() => Produto__Ide)},
                    {SqlField.onlyField(() => AutoIncluir)},
                    {SqlField.onlyField(() => PermiteRemover)}
                    ";
        }

        public override string allInsertValues()
        {
            // Placeholders come from the same SqlFilter.get call that names the parameters in
            // getParameters, listed in the order of allInsert.
            return $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Adicional__Codigo)},
                    {SqlFilter.get(() => SolicitarObservacao)},
                    {SqlFilter.get(() => SolicitarQtde)},
                    {SqlFilter.get(() => Ordem)},
                    {SqlFilter.get(() => Tipo)},
                    {SqlFilter.get(() => Produto__Codigo)},
                    {SqlFilter.get(() => ClassificacaoMercadologica__Ide)},
                    {SqlFilter.get(() => TipoAdc)},
                    {SqlFilter.get(() => QtdeMax)},
                    {SqlFilter.get(() => Valor)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => Produto__Ide)},
                    {SqlFilter.get(() => AutoIncluir)},
                    {SqlFilter.get(() => PermiteRemover)}
                    ";
        }

        public override string allUpdateValues()
        {
            // Each entry comes from equalOnlyField, the helper PK also uses for Ide, so Ide is
            // among the assigned columns as well as being the key.
            return $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Adicional__Codigo)},
                    {SqlFilter.equalOnlyField(() => SolicitarObservacao)},
                    {SqlFilter.equalOnlyField(() => SolicitarQtde)},
                    {SqlFilter.equalOnlyField(() => Ordem)},
                    {SqlFilter.equalOnlyField(() => Tipo)},
                    {SqlFilter.equalOnlyField(() => Produto__Codigo)},
                    {SqlFilter.equalOnlyField(() => ClassificacaoMercadologica__Ide)},
                    {SqlFilter.equalOnlyField(() => TipoAdc)},
                    {SqlFilter.equalOnlyField(() => QtdeMax)},
                    {SqlFilter.equalOnlyField(() => Valor)},
                    {SqlFilter.equalOnlyField(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField(() => Status)},
                    {SqlFilter.equalOnlyField(() => Produto__Ide)},
                    {SqlFilter.equalOnlyField(() => AutoIncluir)},
                    {SqlFilter.equalOnlyField(() => PermiteRemover)}
                    ";
        }

        //--------------
        public override Adicional fill(SqlDataReader dr)
        {
            // Each column is converted by the ordinal stored in its matching field; if buildIndex
            // has not run, every field is still 0 and each conversion is given ordinal 0.
            Adicional entity = new Adicional();
            entity.Ide = dr.toGuid(Ide);
            entity.Adicional__Codigo = dr.toString(Adicional__Codigo);
            entity.SolicitarObservacao = dr.toBool(SolicitarObservacao);
            entity.SolicitarQtde = dr.toBool(SolicitarQtde);
            entity.Ordem = dr.toInt(Ordem);
            entity.Tipo = dr.toInt(Tipo);
            entity.Id = dr.toInt(Id);
            entity.Produto__Codigo = dr.toString(Produto__Codigo);
            entity.ClassificacaoMercadologica__Ide = dr.toGuid(ClassificacaoMercadologica__Ide);
            entity.TipoAdc = dr.toInt(TipoAdc);
            entity.QtdeMax = dr.toInt(QtdeMax);
            entity.Valor = dr.toDecimal(Valor);
            entity.DataAlteracao = dr.toDateTime(DataAlteracao);
            entity.Status = dr.toInt(Status);
            entity.Produto__Ide = dr.toGuid(Produto__Ide);
            entity.AutoIncluir = dr.toBool(AutoIncluir);
            entity.PermiteRemover = dr.toBool(PermiteRemover);
            return entity;
        }

        public override Adicional fillJoin(SqlDataReader dr)
        {
            // Base columns are read first; the nested record then reads by its own ordinals, which
            // buildIndexJoin must already have set from the same reader.
            Adicional entity = fill(dr);
            // Only the classification is attached here; the entity's other related objects are
            // left as the Adicional constructor sets them.
            entity.ClassificacaoMercadologica = ClassificacaoMercadologicaDR.fillJoin(dr);
            return entity;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Each lookup resolves the field's name, with the optional alias, to an ordinal in dr
            // and stores it on this instance. Later fill calls reuse these ordinals without
            // another lookup.
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Adicional__Codigo = SqlFunction.getIndex(() => Adicional__Codigo, dr, alias);
            SolicitarObservacao = SqlFunction.getIndex(() => SolicitarObservacao, dr, alias);
            SolicitarQtde = SqlFunction.getIndex(() => SolicitarQtde, dr, alias);
            Ordem = SqlFunction.getIndex(() => Ordem, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Produto__Codigo = SqlFunction.getIndex(() => Produto__Codigo, dr, alias);
            ClassificacaoMercadologica__Ide = SqlFunction.getIndex(() => ClassificacaoMercadologica__Ide, dr, alias);
            TipoAdc = SqlFunction.getIndex(() => TipoAdc, dr, alias);
            QtdeMax = SqlFunction.getIndex(() => QtdeMax, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Produto__Ide = SqlFunction.getIndex(() => Produto__Ide, dr, alias);
            AutoIncluir = SqlFunction.getIndex(() => AutoIncluir, dr, alias);
            PermiteRemover = SqlFunction.getIndex(() => PermiteRemover, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // Indexing the base columns first mirrors fillJoin, which fills the base entity before
            // the nested one.
            buildIndex(dr, alias);
            // The nested record is indexed with no alias, whatever alias was passed to this
            // method.
            ClassificacaoMercadologicaDR.buildIndexJoin(dr);
        }

        public override string allFields(string alias = null)
        {
            // This select list covers all 17 columns including Id, unlike the insert and update
            // lists. The alias given here is passed to every SqlField.get entry.
            return $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Adicional__Codigo, alias)},
                {SqlField.get(() => SolicitarObservacao, alias)},
                {SqlField.get(() => SolicitarQtde, alias)},
                {SqlField.get(() => Ordem, alias)},
                {SqlField.get(() => Tipo, alias)},
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => Produto__Codigo, alias)},
                {SqlField.get(() => ClassificacaoMercadologica__Ide, alias)},
                {SqlField.get(() => TipoAdc, alias)},
                {SqlField.get(() => QtdeMax, alias)},
                {SqlField.get(() => Valor, alias)},
                {SqlField.get(() => DataAlteracao, alias)},
                {SqlField.get(() => Status, alias)},
                {SqlField.get(() => Produto__Ide, alias)},
                {SqlField.get(() => AutoIncluir, alias)},
                {SqlField.get(() => PermiteRemover, alias)}
                ";
        }
    }
}
