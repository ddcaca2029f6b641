/*
 * Maps rows of the Classificacao_Mercadologica table to entities and builds the SQL fragments and
 * parameters the DataRecord base uses to read and write them. Reading takes two steps on one
 * reader: buildIndex or buildIndexJoin first stores each column's reader position in the int
 * fields, then fill or fillJoin reads every row through those positions. Writing goes the other
 * way: getParameters names each value with the same SqlFilter.get call that produces its
 * placeholder in allInsertValues. ClasseDR, SubclasseDR, GrupoDR and FamiliaDR hold the same kind
 * of position state for the joined columns.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Entity;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

// ESSE É UM ARQUIVO BASE
// NÃO RECOMENDO FAZER ALTERAÇÕES NELE, POIS ELE SERÁ SOBRESCRITO CASO A TABELA SEJA ALTERADA
// CASO QUEIRA REESCREVER ALGUM MÉTODO, FAÇA NO ARQUIVO Classificacao_MercadologicaDR.cs
// POIS ELE SOMENTE É CRIADO SE NÃO EXISTIR, PORTANTO NÃO SERÁ SOBRESCRITO CASO A TABELA SEJA ALTERADA

namespace DALCore.DataRecords
{
    public class Classificacao_MercadologicaCoreDR : DataRecord<Classificacao_Mercadologica>
    {
        /// <summary>
        /// Each int field holds the position that SqlFunction.getIndex returned for that column,
        /// not a column value; until buildIndex runs they all stay 0.
        /// </summary>
        public int Ide;
        public int DataAlteracao;
        public int ClasseId;
        public int SubclasseId;
        public int GrupoId;
        public int FamiliaId;
        public int Status;
        public int IdIfood;
        public int IdNuvemShop;

        /// <summary>
        /// Key condition built from Ide alone, with the same equalOnlyField helper allUpdateValues
        /// uses.
        /// </summary>
        public override string PK
        {
            get
            {
                return SqlFilter.equalOnlyField(() => Ide, null);
            }
        }

        public override string TABLE_NAME
        {
            get;
        } = "Classificacao_Mercadologica";
        public override string TABLE_ALIAS
        {
            get;
        } = @"Classificacao_Mercadologica AS Classificacao_MercadologicaCoreDR";

        /// <summary>
        /// Ide and IdIfood go as UniqueIdentifier and DataAlteracao as DateTime, which matches fill
        /// reading them back with toGuid and toDateTime; the rest go as Int.
        /// </summary>
        public override SqlParameter[] getParameters(Classificacao_Mercadologica obj) {
            SqlParameter[] parameters =
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide, null), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao, null), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => ClasseId, null), SqlDbType.Int, obj.ClasseId),
                SqlDbParameter.create(SqlFilter.get(() => SubclasseId, null), SqlDbType.Int, obj.SubclasseId),
                SqlDbParameter.create(SqlFilter.get(() => GrupoId, null), SqlDbType.Int, obj.GrupoId),
                SqlDbParameter.create(SqlFilter.get(() => FamiliaId, null), SqlDbType.Int, obj.FamiliaId),
                SqlDbParameter.create(SqlFilter.get(() => Status, null), SqlDbType.Int, obj.Status),
                SqlDbParameter.create(SqlFilter.get(() => IdIfood, null), SqlDbType.UniqueIdentifier, obj.IdIfood),
                SqlDbParameter.create(SqlFilter.get(() => IdNuvemShop, null), SqlDbType.Int, obj.IdNuvemShop)
            };
            return parameters;
        }

        /// <summary>
        /// Kept in the same order as allInsertValues; a column added to only one list, or at a
        /// different place, would misalign every value after it.
        /// </summary>
        public override string allInsert()
        {
            return $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => DataAlteracao)},
                    {SqlField.onlyField(() => ClasseId)},
                    {SqlField.onlyField(() => SubclasseId)},
                    {SqlField.onlyField(() => GrupoId)},
                    {SqlField.onlyField(() => FamiliaId)},
                    {SqlField.onlyField(() => Status)},
                    {SqlField.onlyField(() => IdIfood)},
                    {SqlField.onlyField(() => IdNuvemShop)}
                    ";
        }

        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => Ide, null)},
                    {SqlFilter.get(() => DataAlteracao, null)},
                    {SqlFilter.get(() => ClasseId, null)},
                    {SqlFilter.get(() => SubclasseId, null)},
                    {SqlFilter.get(() => GrupoId, null)},
                    {SqlFilter.get(() => FamiliaId, null)},
                    {SqlFilter.get(() => Status, null)},
                    {SqlFilter.get(() => IdIfood, null)},
                    {SqlFilter.get(() => IdNuvemShop, null)}
                    ";
        }

        /// <summary>
        /// Assigns every column, Ide included, using the same condition format as PK.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField(() => Ide, null)},
                    {SqlFilter.equalOnlyField(() => DataAlteracao, null)},
                    {SqlFilter.equalOnlyField(() => ClasseId, null)},
                    {SqlFilter.equalOnlyField(() => SubclasseId, null)},
                    {SqlFilter.equalOnlyField(() => GrupoId, null)},
                    {SqlFilter.equalOnlyField(() => FamiliaId, null)},
                    {SqlFilter.equalOnlyField(() => Status, null)},
                    {SqlFilter.equalOnlyField(() => IdIfood, null)},
                    {SqlFilter.equalOnlyField(() => IdNuvemShop, null)}
                    ";
        }

        /// <summary>
        /// Reads the current row through the stored positions. For example, if buildIndex found Ide
        /// at 0 and ClasseId at 2, obj.Ide comes from dr.toGuid(0) and obj.ClasseId from
        /// dr.toInt(2).
        /// </summary>
        public override Classificacao_Mercadologica fill(SqlDataReader dr)
        {
            var obj = new Classificacao_Mercadologica();
            obj.Ide = dr.toGuid(Ide);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.ClasseId = dr.toInt(ClasseId);
            obj.SubclasseId = dr.toInt(SubclasseId);
            obj.GrupoId = dr.toInt(GrupoId);
            obj.FamiliaId = dr.toInt(FamiliaId);
            obj.Status = dr.toInt(Status);
            obj.IdIfood = dr.toGuid(IdIfood);
            obj.IdNuvemShop = dr.toInt(IdNuvemShop);
            return obj;
        }


        /// <summary>
        /// Each child reads its own columns from the same row, which needs buildIndexJoin to have
        /// indexed them on this reader first.
        /// </summary>
        public override Classificacao_Mercadologica fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            obj.Classe = ClasseDR.fillJoin(dr);
            obj.Subclasse = SubclasseDR.fillJoin(dr);
            obj.Grupo = GrupoDR.fillJoin(dr);
            obj.Familia = FamiliaDR.fillJoin(dr);
            return obj;
        }

        /// <summary>
        /// Passes the alias on so that the lookup finds the columns under the same alias allFields
        /// gave them.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            ClasseId = SqlFunction.getIndex(() => ClasseId, dr, alias);
            SubclasseId = SqlFunction.getIndex(() => SubclasseId, dr, alias);
            GrupoId = SqlFunction.getIndex(() => GrupoId, dr, alias);
            FamiliaId = SqlFunction.getIndex(() => FamiliaId, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            IdIfood = SqlFunction.getIndex(() => IdIfood, dr, alias);
            IdNuvemShop = SqlFunction.getIndex(() => IdNuvemShop, dr, alias);
        }

        /// <summary>
        /// The children are indexed with a null alias whatever alias this table received.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            ClasseDR.buildIndexJoin(dr, null);
            SubclasseDR.buildIndexJoin(dr, null);
            GrupoDR.buildIndexJoin(dr, null);
            FamiliaDR.buildIndexJoin(dr, null);
        }

        public override String allFields(string alias = null)
        {
            return $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => DataAlteracao, alias)},
                {SqlField.get(() => ClasseId, alias)},
                {SqlField.get(() => SubclasseId, alias)},
                {SqlField.get(() => GrupoId, alias)},
                {SqlField.get(() => FamiliaId, alias)},
                {SqlField.get(() => Status, alias)},
                {SqlField.get(() => IdIfood, alias)},
                {SqlField.get(() => IdNuvemShop, alias)}
                ";
        }

        /// <summary>
        /// Each child keeps its own column positions, so an instance tracks one reader's layout at
        /// a time.
        /// </summary>
        public ClasseCoreDR ClasseDR = new ClasseCoreDR();
        public SubclasseCoreDR SubclasseDR = new SubclasseCoreDR();
        public GrupoCoreDR GrupoDR = new GrupoCoreDR();
        public FamiliaCoreDR FamiliaDR = new FamiliaCoreDR();
        public ProdutoCoreDR ProdutoDR;
        public AdicionalCoreDR AdicionalDR;
    }
}
