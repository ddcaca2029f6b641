/*
 * Maps ManifestoDestinatarioEvento entities to and from the table of the same name through the
 * DataRecord base. The int fields named after each column hold reader ordinals rather than values:
 * buildIndex fills them from a SqlDataReader, and fill then reads each entity property by those
 * ordinals, so buildIndex must run on a reader before fill is used with it. For writes,
 * getParameters, allInsert, allInsertValues and allUpdateValues each build their part from the
 * same twelve fields, passed as lambdas to the Sql helpers, while PK gives the condition on Ide.
 * Id is read back but never written.
 */
using DALCore.Databases;
using System.Data.SqlClient;
using Entity;
using Util.Extensions;
using System.Data;
using DALCore.Databases.SqlRecords;
namespace DALCore.DataRecords
{
    public class ManifestoDestinatarioEventoCoreDR : DataRecord<ManifestoDestinatarioEvento>
    {
        public override string TABLE_NAME { get; } = "ManifestoDestinatarioEvento";
        /// <summary>
        /// The alias given to the table here is the class name itself.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "ManifestoDestinatarioEvento AS ManifestoDestinatarioEventoCoreDR";

        /// <summary>
        /// Each of these ints stores a column ordinal, not a column value; they start at zero, so
        /// without a prior buildIndex every read in fill would target column 0.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id appears in allFields, buildIndex and fill, but not in getParameters or in the insert
        /// and update lists, so it is only ever read.
        /// </summary>
        public int Id;
        public int ManifestoDestinatario__Ide;
        public int Nsu;
        public int ChaveAcesso;
        public int DataEvento;
        public int TipoEvento;
        public int Sequencia;
        public int NomeEvento;
        public int DataAutorizacao;
        public int XmlEvento;
        public int DataAlteracao;
        public int Status;

        public override string PK
        {
            // The key condition compares Ide alone, built by the same equalOnlyField helper that
            // allUpdateValues uses for each column.
            get { return SqlFilter.equalOnlyField(() => Ide); }
        }

        public override SqlParameter[] getParameters(ManifestoDestinatarioEvento obj)
        {
            // Ide and ManifestoDestinatario__Ide are sent as UniqueIdentifier, the three dates as
            // DateTime, Sequencia and Status as Int, and the rest, XmlEvento included, as VarChar.
            // Each name comes from the same SqlFilter.get call used in allInsertValues and the
            // entity supplies the value, so a column added here also needs adding to both insert
            // lists and the update list.
            var parameters = new SqlParameter[]{
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => ManifestoDestinatario__Ide), SqlDbType.UniqueIdentifier, obj.ManifestoDestinatario__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Nsu), SqlDbType.VarChar, obj.Nsu),
                SqlDbParameter.create(SqlFilter.get(() => ChaveAcesso), SqlDbType.VarChar, obj.ChaveAcesso),
                SqlDbParameter.create(SqlFilter.get(() => DataEvento), SqlDbType.DateTime, obj.DataEvento),
                SqlDbParameter.create(SqlFilter.get(() => TipoEvento), SqlDbType.VarChar, obj.TipoEvento),
                SqlDbParameter.create(SqlFilter.get(() => Sequencia), SqlDbType.Int, obj.Sequencia),
                SqlDbParameter.create(SqlFilter.get(() => NomeEvento), SqlDbType.VarChar, obj.NomeEvento),
                SqlDbParameter.create(SqlFilter.get(() => DataAutorizacao), SqlDbType.DateTime, obj.DataAutorizacao),
                SqlDbParameter.create(SqlFilter.get(() => XmlEvento), SqlDbType.VarChar, obj.XmlEvento),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
                };
            return parameters;
        }

        public override string allInsert()
        {
            // The column list must keep the same fields in the same order as allInsertValues,
            // because an SQL insert pairs column names with values by position; swapping two lines
            // in only one method would write each value into the other column.
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => ManifestoDestinatario__Ide) + @",
                    " + SqlField.onlyField(() => Nsu) + @",
                    " + SqlField.onlyField(() => ChaveAcesso) + @",
                    " + SqlField.onlyField(() => DataEvento) + @",
                    " + SqlField.onlyField(() => TipoEvento) + @",
                    " + SqlField.onlyField(() => Sequencia) + @",
                    " + SqlField.onlyField(() => NomeEvento) + @",
                    " + SqlField.onlyField(() => DataAutorizacao) + @",
                    " + SqlField.onlyField(() => XmlEvento) + @",
                    " + SqlField.onlyField(() => DataAlteracao) + @",
                    " + SqlField.onlyField(() => Status) + @"
                    ";
        }

        public override string allInsertValues()
        {
            // The placeholders come from SqlFilter.get, the same call that names the parameters in
            // getParameters, so each placeholder here finds its bound value there.
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => ManifestoDestinatario__Ide) + @",
                    " + SqlFilter.get(() => Nsu) + @",
                    " + SqlFilter.get(() => ChaveAcesso) + @",
                    " + SqlFilter.get(() => DataEvento) + @",
                    " + SqlFilter.get(() => TipoEvento) + @",
                    " + SqlFilter.get(() => Sequencia) + @",
                    " + SqlFilter.get(() => NomeEvento) + @",
                    " + SqlFilter.get(() => DataAutorizacao) + @",
                    " + SqlFilter.get(() => XmlEvento) + @",
                    " + SqlFilter.get(() => DataAlteracao) + @",
                    " + SqlFilter.get(() => Status) + @"
                    ";
        }

        public override string allUpdateValues()
        {
            // Ide is part of this assignment list too, so an update also writes the key column
            // from the entity's own Ide parameter.
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => ManifestoDestinatario__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Nsu) + @",
                    " + SqlFilter.equalOnlyField(() => ChaveAcesso) + @",
                    " + SqlFilter.equalOnlyField(() => DataEvento) + @",
                    " + SqlFilter.equalOnlyField(() => TipoEvento) + @",
                    " + SqlFilter.equalOnlyField(() => Sequencia) + @",
                    " + SqlFilter.equalOnlyField(() => NomeEvento) + @",
                    " + SqlFilter.equalOnlyField(() => DataAutorizacao) + @",
                    " + SqlFilter.equalOnlyField(() => XmlEvento) + @",
                    " + SqlFilter.equalOnlyField(() => DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @"
                    ";
        }

        public override ManifestoDestinatarioEvento fill(SqlDataReader dr)
        {
            var manifestoDestinatarioEvento = new ManifestoDestinatarioEvento();

            // Each property is read at the ordinal stored in the matching field; for example, if
            // buildIndex found Nsu at position 3, the Nsu field holds 3 and toString reads column
            // 3 of the current row.
            manifestoDestinatarioEvento.Ide = dr.toGuid(Ide);
            manifestoDestinatarioEvento.Id = dr.toInt(Id);
            manifestoDestinatarioEvento.ManifestoDestinatario__Ide = dr.toGuid(ManifestoDestinatario__Ide);
            manifestoDestinatarioEvento.Nsu = dr.toString(Nsu);
            manifestoDestinatarioEvento.ChaveAcesso = dr.toString(ChaveAcesso);
            manifestoDestinatarioEvento.DataEvento = dr.toDateTime(DataEvento);
            manifestoDestinatarioEvento.TipoEvento = dr.toString(TipoEvento);
            manifestoDestinatarioEvento.Sequencia = dr.toInt(Sequencia);
            manifestoDestinatarioEvento.NomeEvento = dr.toString(NomeEvento);
            manifestoDestinatarioEvento.DataAutorizacao = dr.toDateTime(DataAutorizacao);
            manifestoDestinatarioEvento.XmlEvento = dr.toString(XmlEvento);
            manifestoDestinatarioEvento.DataAlteracao = dr.toDateTime(DataAlteracao);
            manifestoDestinatarioEvento.Status = dr.toInt(Status);

            return manifestoDestinatarioEvento;
        }

        public override ManifestoDestinatarioEvento fillJoin(SqlDataReader dr)
        {
            // No related records are loaded, so a joined read yields exactly what fill yields.
            var manifestoDestinatarioEvento = fill(dr);

            return manifestoDestinatarioEvento;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Every lookup forwards the optional alias to getIndex and overwrites the field, so a
            // reader whose columns come back in a different order needs buildIndex again before
            // fill.
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            ManifestoDestinatario__Ide = SqlFunction.getIndex(() => ManifestoDestinatario__Ide, dr, alias);
            Nsu = SqlFunction.getIndex(() => Nsu, dr, alias);
            ChaveAcesso = SqlFunction.getIndex(() => ChaveAcesso, dr, alias);
            DataEvento = SqlFunction.getIndex(() => DataEvento, dr, alias);
            TipoEvento = SqlFunction.getIndex(() => TipoEvento, dr, alias);
            Sequencia = SqlFunction.getIndex(() => Sequencia, dr, alias);
            NomeEvento = SqlFunction.getIndex(() => NomeEvento, dr, alias);
            DataAutorizacao = SqlFunction.getIndex(() => DataAutorizacao, dr, alias);
            XmlEvento = SqlFunction.getIndex(() => XmlEvento, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);

        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // With no joined tables, the join variant resolves the same columns under the same
            // alias.
            buildIndex(dr, alias);

        }

        public override string allFields(string alias = null)
        {
            // The select list includes Id, unlike the insert and update lists, and forwards the
            // same optional alias to SqlField.get for every column.
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => ManifestoDestinatario__Ide, alias) + @",
                " + SqlField.get(() => Nsu, alias) + @",
                " + SqlField.get(() => ChaveAcesso, alias) + @",
                " + SqlField.get(() => DataEvento, alias) + @",
                " + SqlField.get(() => TipoEvento, alias) + @",
                " + SqlField.get(() => Sequencia, alias) + @",
                " + SqlField.get(() => NomeEvento, alias) + @",
                " + SqlField.get(() => DataAutorizacao, alias) + @",
                " + SqlField.get(() => XmlEvento, alias) + @",
                " + SqlField.get(() => DataAlteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @"
                ";
        }
    }
}
