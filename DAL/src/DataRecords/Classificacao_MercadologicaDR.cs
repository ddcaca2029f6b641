/*
 * Extends the inherited classification record with SQL fragments and reader mappings for its four
 * levels: Classe, Subclasse, Grupo and Familia. One group of methods indexes and fills a chosen
 * depth of levels, one builds a grouped query over additionals that reads only the level names,
 * and one reads all levels through their plain mappings. Each build method stores column ordinals
 * in this object and its level records, so it must run on the same instance before the fill method
 * it pairs with, and with the same arguments.
 */
using DALCore.Databases;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using Entity;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class Classificacao_MercadologicaDR : Classificacao_MercadologicaCoreDR
    {
        /// <summary>
        /// Order matters: each value includes every level declared before it, since the methods
        /// below compare by integer value.
        /// </summary>
        public enum TABLE_JOIN
        {
            CLASSE, SUBCLASSE, GRUPO, FAMILIA
        }

        /// <summary>
        /// Indexes every level up to and including joinTables; for example GRUPO (2) indexes Classe
        /// (0), Subclasse (1) and Grupo (2) but not Familia (3).
        /// </summary>
        public void buildIndexJoinForGourmet(SqlDataReader dr, TABLE_JOIN joinTables)
        {
            if ((int)TABLE_JOIN.CLASSE <= (int)joinTables)
                this.ClasseDR.buildIndexJoin(dr);
            if ((int)TABLE_JOIN.SUBCLASSE <= (int)joinTables)
                this.SubclasseDR.buildIndexJoin(dr);
            if ((int)TABLE_JOIN.GRUPO <= (int)joinTables)
                this.GrupoDR.buildIndexJoin(dr);
            if ((int)TABLE_JOIN.FAMILIA <= (int)joinTables)
                this.FamiliaDR.buildIndexJoin(dr);
        }
        /// <summary>
        /// Must get the same joinTables value as the build call; levels above it are not assigned,
        /// and the classification's own columns are not read at all.
        /// </summary>
        public Classificacao_Mercadologica fillJoinForGourmet(SqlDataReader dr, TABLE_JOIN joinTables)
        {
            var item = new Classificacao_Mercadologica();
            if ((int)TABLE_JOIN.CLASSE <= (int)joinTables)
                item.Classe = this.ClasseDR.fillJoin(dr);
            if ((int)TABLE_JOIN.SUBCLASSE <= (int)joinTables)
                item.Subclasse = this.SubclasseDR.fillJoin(dr);
            if ((int)TABLE_JOIN.GRUPO <= (int)joinTables)
                item.Grupo = this.GrupoDR.fillJoin(dr);
            if ((int)TABLE_JOIN.FAMILIA <= (int)joinTables)
                item.Familia = this.FamiliaDR.fillJoin(dr);
            return item;
        }


        /// <summary>
        /// These five columns must match groupByJoinAdicional, because a grouped query may only
        /// select columns it groups by or aggregates.
        /// </summary>
        public string selectJoinAdicional() => $@"{SqlField.get(() => Ide)},
                                                  {SqlField.get(() => this.ClasseDR.Nome)},
                                                  {SqlField.get(() => this.SubclasseDR.Nome)},
                                                  {SqlField.get(() => this.GrupoDR.Nome)},
                                                  {SqlField.get(() => this.FamiliaDR.Nome)}";
        /// <summary>
        /// The RIGHT join to the additional table keeps additional rows that have no
        /// classification; the LEFT joins then add each level's name when present.
        /// </summary>
        public string joinAdicional() => $@"{SqlJoin.join(SqlJoin.TIPO_JOIN.RIGHT, this.AdicionalDR.TABLE_ALIAS, () => Ide, () => this.AdicionalDR.ClassificacaoMercadologica__Ide, this.TABLE_ALIAS)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, this.ClasseDR.TABLE_ALIAS, () => ClasseId, () => ClasseDR.Codigo)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, this.SubclasseDR.TABLE_ALIAS, () => SubclasseId, () => SubclasseDR.Codigo)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, this.GrupoDR.TABLE_ALIAS, () => GrupoId, () => GrupoDR.Codigo)}
                         {SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT, this.FamiliaDR.TABLE_ALIAS, () => FamiliaId, () => FamiliaDR.Codigo)}";
        /// <summary>
        /// Same five columns as selectJoinAdicional, written as table-qualified names for the GROUP
        /// BY clause.
        /// </summary>
        public string groupByJoinAdicional() => $@"{SqlField.tableAndField(() => Ide)},
                                                   {SqlField.tableAndField(() => this.ClasseDR.Nome)},
                                                   {SqlField.tableAndField(() => this.SubclasseDR.Nome)},
                                                   {SqlField.tableAndField(() => this.GrupoDR.Nome)},
                                                   {SqlField.tableAndField(() => this.FamiliaDR.Nome)}";

        /// <summary>
        /// Reuses the level records' Nome fields and this record's Ide to hold ordinals, all
        /// resolved under one alias.
        /// </summary>
        public void buildIndexJoinAdicional(SqlDataReader dr, string alias = null)
        {

            this.Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            this.ClasseDR.Nome = SqlFunction.getIndex(() => this.ClasseDR.Nome, dr, alias);
            this.SubclasseDR.Nome = SqlFunction.getIndex(() => this.SubclasseDR.Nome, dr, alias);
            this.GrupoDR.Nome = SqlFunction.getIndex(() => this.GrupoDR.Nome, dr, alias);
            this.FamiliaDR.Nome = SqlFunction.getIndex(() => this.FamiliaDR.Nome, dr, alias);
        }
        /// <summary>
        /// Assigns into Classe, Subclasse, Grupo and Familia directly, so it relies on the new
        /// entity already holding those objects.
        /// </summary>
        public Classificacao_Mercadologica fillJoinAdicional(SqlDataReader dr)
        {

            Classificacao_Mercadologica item = new Classificacao_Mercadologica();
            item.Ide = dr.toGuid(this.Ide);
            item.Classe.Nome = dr.toString(this.ClasseDR.Nome);
            item.Subclasse.Nome = dr.toString(this.SubclasseDR.Nome);
            item.Grupo.Nome = dr.toString(this.GrupoDR.Nome);
            item.Familia.Nome = dr.toString(this.FamiliaDR.Nome);
            return item;
        }


        /// <summary>
        /// Uses each level's plain buildIndex instead of its join variant, so only the level's own
        /// columns are indexed.
        /// </summary>
        public void buildIndexJoinWithoutFotos(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            this.ClasseDR.buildIndex(dr);
            this.SubclasseDR.buildIndex(dr);
            this.GrupoDR.buildIndex(dr);
            this.FamiliaDR.buildIndex(dr);
        }
        /// <summary>
        /// Pairs with buildIndexJoinWithoutFotos and fills each level from its own columns only.
        /// </summary>
        public Classificacao_Mercadologica fillJoinWithoutFotos(SqlDataReader dr)
        {
            Classificacao_Mercadologica item = this.fill(dr);
            item.Classe = this.ClasseDR.fill(dr);
            item.Subclasse = this.SubclasseDR.fill(dr);
            item.Grupo = this.GrupoDR.fill(dr);
            item.Familia = this.FamiliaDR.fill(dr);
            return item;
        }

    }
}
