/*
 * Maps rows of the JornadaTrabalho table to JornadaTrabalho entities and back. Each entity is a
 * weekly schedule with the same six columns for every day from Domingo to Sabado. Reading takes
 * two steps that share state: buildIndex looks up each column's ordinal in a SqlDataReader and
 * stores it in the matching int field, and fill then reads the current row through those stored
 * ordinals. Writing goes the other way: getParameters turns an entity into SqlParameters named
 * with the same SqlFilter.get results that allInsertValues places in the VALUES list, while
 * allInsert and allUpdateValues supply the column list and the SET list. The join variants chain a
 * nested TipoJornadaTrabalhoCoreDR over the same reader row.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq.Expressions;

using Entity;
using Util.Extensions;

using DALCore;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Column ordinals are kept per instance, so one instance describes one reader's column layout.
    /// Call buildIndex again before filling from a reader whose columns come in a different order
    /// or under a different alias. Id exists only on the read side: allFields selects it and it is
    /// indexed and filled, but getParameters, allInsert, allInsertValues and allUpdateValues leave
    /// it out, so inserts and updates never write it.
    /// </summary>
    public class JornadaTrabalhoCoreDR : DataRecord<JornadaTrabalho>
    {
        #region ATTRIBUTES

        /// <summary>
        /// Every int field below holds a column ordinal, not a column value: buildIndex assigns
        /// each one and fill passes it to the reader's typed getters. Until buildIndex runs they
        /// keep the int default of 0, so a fill before indexing would read column 0 for every
        /// property. Each field also appears, through a lambda, in every SQL list this class
        /// builds, so adding a column means adding its field here and a matching entry in
        /// getParameters, allInsert, allInsertValues, allUpdateValues, fill, buildIndex and
        /// allFields.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Read-only column: it appears in allFields, buildIndex and fill but in no insert or
        /// update list, so the entity's Id is only ever loaded from the database.
        /// </summary>
        public int Id;
        public int Codigo;
        public int Descricao;
        /// <summary>
        /// Each day from Domingo through Sabado repeats these six columns in the same order.
        /// Entrada, Saida, IntervaloInicio and IntervaloFim are sent as DateTime and read with
        /// toDateTime; TotalHoras and TotalIntervalo are sent as Decimal and read with toDecimal.
        /// </summary>
        public int EntradaDomingo;
        public int SaidaDomingo;
        public int IntervaloInicioDomingo;
        public int IntervaloFimDomingo;
        public int TotalHorasDomingo;
        public int TotalIntervaloDomingo;
        public int EntradaSegunda;
        public int SaidaSegunda;
        public int IntervaloInicioSegunda;
        public int IntervaloFimSegunda;
        public int TotalHorasSegunda;
        public int TotalIntervaloSegunda;
        public int EntradaTerca;
        public int SaidaTerca;
        public int IntervaloInicioTerca;
        public int IntervaloFimTerca;
        public int TotalHorasTerca;
        public int TotalIntervaloTerca;
        public int EntradaQuarta;
        public int SaidaQuarta;
        public int IntervaloInicioQuarta;
        public int IntervaloFimQuarta;
        public int TotalHorasQuarta;
        public int TotalIntervaloQuarta;
        public int EntradaQuinta;
        public int SaidaQuinta;
        public int IntervaloInicioQuinta;
        public int IntervaloFimQuinta;
        public int TotalHorasQuinta;
        public int TotalIntervaloQuinta;
        public int EntradaSexta;
        public int SaidaSexta;
        public int IntervaloInicioSexta;
        public int IntervaloFimSexta;
        public int TotalHorasSexta;
        public int TotalIntervaloSexta;
        public int EntradaSabado;
        public int SaidaSabado;
        public int IntervaloInicioSabado;
        public int IntervaloFimSabado;
        public int TotalHorasSabado;
        public int TotalIntervaloSabado;
        public int Periodicidade;
        public int TipoIntervalo;
        /// <summary>
        /// Sent as UniqueIdentifier and read with toGuid, like Ide. fillJoin does not use this
        /// value to load the nested record, which tipoJornadaTrabalhoDR fills from the same row.
        /// </summary>
        public int JornadaTipo__Ide;
        public int DataAlteracao;
        public int Status;
        #endregion

        #region PRIMARY_KEY
        /// <summary>
        /// The key fragment is the same equalOnlyField(() =&gt; Ide) call that opens
        /// allUpdateValues, so the key condition and the Ide item in the SET list come out as the
        /// same string.
        /// </summary>
        public override String PK { get => SqlFilter.equalOnlyField(() => Ide); }
        #endregion

        #region PARAMETERS
        /// <summary>
        /// Builds one parameter per writable column, 50 in all: every field except Id. Each name
        /// comes from SqlFilter.get with the same lambda that allInsertValues uses, so every
        /// placeholder in the VALUES list has a parameter here. The SqlDbType chosen for a column
        /// must agree with the getter fill uses for it: UniqueIdentifier with toGuid, Int with
        /// toInt, VarChar with toString, DateTime with toDateTime, and Decimal with toDecimal.
        /// </summary>
        public override SqlParameter[] getParameters(JornadaTrabalho obj)
        {
            // The entity's values are handed over as they are; any conversion of nulls or unset
            // values is up to SqlDbParameter.create.
            SqlParameter[] parametros = {
                SqlDbParameter.create(SqlFilter.get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Descricao), SqlDbType.VarChar, obj.Descricao),
                SqlDbParameter.create(SqlFilter.get(() => EntradaDomingo), SqlDbType.DateTime, obj.EntradaDomingo),
                SqlDbParameter.create(SqlFilter.get(() => SaidaDomingo), SqlDbType.DateTime, obj.SaidaDomingo),
                SqlDbParameter.create(SqlFilter.get(() => IntervaloInicioDomingo), SqlDbType.DateTime, obj.IntervaloInicioDomingo),
                SqlDbParameter.create(SqlFilter.get(() => IntervaloFimDomingo), SqlDbType.DateTime, obj.IntervaloFimDomingo),
                SqlDbParameter.create(SqlFilter.get(() => TotalHorasDomingo), SqlDbType.Decimal, obj.TotalHorasDomingo),
                SqlDbParameter.create(SqlFilter.get(() => TotalIntervaloDomingo), SqlDbType.Decimal, obj.TotalIntervaloDomingo),
                SqlDbParameter.create(SqlFilter.get(() => EntradaSegunda), SqlDbType.DateTime, obj.EntradaSegunda),
                SqlDbParameter.create(SqlFilter.get(() => SaidaSegunda), SqlDbType.DateTime, obj.SaidaSegunda),
                SqlDbParameter.create(SqlFilter.get(() => IntervaloInicioSegunda), SqlDbType.DateTime, obj.IntervaloInicioSegunda),
                SqlDbParameter.create(SqlFilter.get(() => IntervaloFimSegunda), SqlDbType.DateTime, obj.IntervaloFimSegunda),
                SqlDbParameter.create(SqlFilter.get(() => TotalHorasSegunda), SqlDbType.Decimal, obj.TotalHorasSegunda),
                SqlDbParameter.create(SqlFilter.get(() => TotalIntervaloSegunda), SqlDbType.Decimal, obj.TotalIntervaloSegunda),
                SqlDbParameter.create(SqlFilter.get(() => EntradaTerca), SqlDbType.DateTime, obj.EntradaTerca),
                SqlDbParameter.create(SqlFilter.get(() => SaidaTerca), SqlDbType.DateTime, obj.SaidaTerca),
                SqlDbParameter.create(SqlFilter.get(() => IntervaloInicioTerca), SqlDbType.DateTime, obj.IntervaloInicioTerca),
                SqlDbParameter.create(SqlFilter.get(() => IntervaloFimTerca), SqlDbType.DateTime, obj.IntervaloFimTerca),
                SqlDbParameter.create(SqlFilter.get(() => TotalHorasTerca), SqlDbType.Decimal, obj.TotalHorasTerca),
                SqlDbParameter.create(SqlFilter.get(() => TotalIntervaloTerca), SqlDbType.Decimal, obj.TotalIntervaloTerca),
                SqlDbParameter.create(SqlFilter.get(() => EntradaQuarta), SqlDbType.DateTime, obj.EntradaQuarta),
                SqlDbParameter.create(SqlFilter.get(() => SaidaQuarta), SqlDbType.DateTime, obj.SaidaQuarta),
                SqlDbParameter.create(SqlFilter.get(() => IntervaloInicioQuarta), SqlDbType.DateTime, obj.IntervaloInicioQuarta),
                SqlDbParameter.create(SqlFilter.get(() => IntervaloFimQuarta), SqlDbType.DateTime, obj.IntervaloFimQuarta),
                SqlDbParameter.create(SqlFilter.get(() => TotalHorasQuarta), SqlDbType.Decimal, obj.TotalHorasQuarta),
                SqlDbParameter.create(SqlFilter.get(() => TotalIntervaloQuarta), SqlDbType.Decimal, obj.TotalIntervaloQuarta),
                SqlDbParameter.create(SqlFilter.get(() => EntradaQuinta), SqlDbType.DateTime, obj.EntradaQuinta),
                SqlDbParameter.create(SqlFilter.get(() => SaidaQuinta), SqlDbType.DateTime, obj.SaidaQuinta),
                SqlDbParameter.create(SqlFilter.get(() => IntervaloInicioQuinta), SqlDbType.DateTime, obj.IntervaloInicioQuinta),
                SqlDbParameter.create(SqlFilter.get(() => IntervaloFimQuinta), SqlDbType.DateTime, obj.IntervaloFimQuinta),
                SqlDbParameter.create(SqlFilter.get(() => TotalHorasQuinta), SqlDbType.Decimal, obj.TotalHorasQuinta),
                SqlDbParameter.create(SqlFilter.get(() => TotalIntervaloQuinta), SqlDbType.Decimal, obj.TotalIntervaloQuinta),
                SqlDbParameter.create(SqlFilter.get(() => EntradaSexta), SqlDbType.DateTime, obj.EntradaSexta),
                SqlDbParameter.create(SqlFilter.get(() => SaidaSexta), SqlDbType.DateTime, obj.SaidaSexta),
                SqlDbParameter.create(SqlFilter.get(() => IntervaloInicioSexta), SqlDbType.DateTime, obj.IntervaloInicioSexta),
                SqlDbParameter.create(SqlFilter.get(() => IntervaloFimSexta), SqlDbType.DateTime, obj.IntervaloFimSexta),
                SqlDbParameter.create(SqlFilter.get(() => TotalHorasSexta), SqlDbType.Decimal, obj.TotalHorasSexta),
                SqlDbParameter.create(SqlFilter.get(() => TotalIntervaloSexta), SqlDbType.Decimal, obj.TotalIntervaloSexta),
                SqlDbParameter.create(SqlFilter.get(() => EntradaSabado), SqlDbType.DateTime, obj.EntradaSabado),
                SqlDbParameter.create(SqlFilter.get(() => SaidaSabado), SqlDbType.DateTime, obj.SaidaSabado),
                SqlDbParameter.create(SqlFilter.get(() => IntervaloInicioSabado), SqlDbType.DateTime, obj.IntervaloInicioSabado),
                SqlDbParameter.create(SqlFilter.get(() => IntervaloFimSabado), SqlDbType.DateTime, obj.IntervaloFimSabado),
                SqlDbParameter.create(SqlFilter.get(() => TotalHorasSabado), SqlDbType.Decimal, obj.TotalHorasSabado),
                SqlDbParameter.create(SqlFilter.get(() => TotalIntervaloSabado), SqlDbType.Decimal, obj.TotalIntervaloSabado),
                SqlDbParameter.create(SqlFilter.get(() => Periodicidade), SqlDbType.Int, obj.Periodicidade),
                SqlDbParameter.create(SqlFilter.get(() => TipoIntervalo), SqlDbType.Int, obj.TipoIntervalo),
                SqlDbParameter.create(SqlFilter.get(() => JornadaTipo__Ide), SqlDbType.UniqueIdentifier, obj.JornadaTipo__Ide),
                SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(SqlFilter.get(() => Status), SqlDbType.Int, obj.Status)
            };

            // A new array is built on every call, so each command gets its own parameter objects.
            return parametros;
        }

        #endregion

        #region SQL-QUERYS

        /// <summary>
        /// Column list for an INSERT, comma-separated and in the same order as allInsertValues. The
        /// two lists pair up by position, so reordering or adding an entry in one without the other
        /// puts values into the wrong columns. Id is not listed, so the insert does not supply it.
        /// </summary>
        public override String allInsert()
        {
            // The verbatim interpolated string keeps its line breaks and indentation, which SQL
            // ignores. The last item has no trailing comma, so the text is a complete list on its
            // own.
            return $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Codigo)},
                    {SqlField.onlyField(() => Descricao)},
                    {SqlField.onlyField(() => EntradaDomingo)},
                    {SqlField.onlyField(() => SaidaDomingo)},
                    {SqlField.onlyField(() => IntervaloInicioDomingo)},
                    {SqlField.onlyField(() => IntervaloFimDomingo)},
                    {SqlField.onlyField(() => TotalHorasDomingo)},
                    {SqlField.onlyField(() => TotalIntervaloDomingo)},
                    {SqlField.onlyField(() => EntradaSegunda)},
                    {SqlField.onlyField(() => SaidaSegunda)},
                    {SqlField.onlyField(() => IntervaloInicioSegunda)},
                    {SqlField.onlyField(() => IntervaloFimSegunda)},
                    {SqlField.onlyField(() => TotalHorasSegunda)},
                    {SqlField.onlyField(() => TotalIntervaloSegunda)},
                    {SqlField.onlyField(() => EntradaTerca)},
                    {SqlField.onlyField(() => SaidaTerca)},
                    {SqlField.onlyField(() => IntervaloInicioTerca)},
                    {SqlField.onlyField(() => IntervaloFimTerca)},
                    {SqlField.onlyField(() => TotalHorasTerca)},
                    {SqlField.onlyField(() => TotalIntervaloTerca)},
                    {SqlField.onlyField(() => EntradaQuarta)},
                    {SqlField.onlyField(() => SaidaQuarta)},
                    {SqlField.onlyField(() => IntervaloInicioQuarta)},
                    {SqlField.onlyField(() => IntervaloFimQuarta)},
                    {SqlField.onlyField(() => TotalHorasQuarta)},
                    {SqlField.onlyField(() => TotalIntervaloQuarta)},
                    {SqlField.onlyField(() => EntradaQuinta)},
                    {SqlField.onlyField(() => SaidaQuinta)},
                    {SqlField.onlyField(() => IntervaloInicioQuinta)},
                    {SqlField.onlyField(() => IntervaloFimQuinta)},
                    {SqlField.onlyField(() => TotalHorasQuinta)},
                    {SqlField.onlyField(() => TotalIntervaloQuinta)},
                    {SqlField.onlyField(() => EntradaSexta)},
                    {SqlField.onlyField(() => SaidaSexta)},
                    {SqlField.onlyField(() => IntervaloInicioSexta)},
                    {SqlField.onlyField(() => IntervaloFimSexta)},
                    {SqlField.onlyField(() => TotalHorasSexta)},
                    {SqlField.onlyField(() => TotalIntervaloSexta)},
                    {SqlField.onlyField(() => EntradaSabado)},
                    {SqlField.onlyField(() => SaidaSabado)},
                    {SqlField.onlyField(() => IntervaloInicioSabado)},
                    {SqlField.onlyField(() => IntervaloFimSabado)},
                    {SqlField.onlyField(() => TotalHorasSabado)},
                    {SqlField.onlyField(() => TotalIntervaloSabado)},
                    {SqlField.onlyField(() => Periodicidade)},
                    {SqlField.onlyField(() => TipoIntervalo)},
                    {SqlField.onlyField(() => JornadaTipo__Ide)},
                    {SqlField.onlyField(() => DataAlteracao)},
                    {SqlField.onlyField(() => Status)}
                    ";
        }

        /// <summary>
        /// Placeholder list for the INSERT's VALUES clause, one SqlFilter.get per column, in
        /// allInsert's order. For example, the third column in allInsert is Descricao and the third
        /// entry here is SqlFilter.get(() =&gt; Descricao). getParameters uses that same value as
        /// the name of the parameter carrying obj.Descricao, which is how the description reaches
        /// that column.
        /// </summary>
        public override String allInsertValues()
        {
            return $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Codigo)},
                    {SqlFilter.get(() => Descricao)},
                    {SqlFilter.get(() => EntradaDomingo)},
                    {SqlFilter.get(() => SaidaDomingo)},
                    {SqlFilter.get(() => IntervaloInicioDomingo)},
                    {SqlFilter.get(() => IntervaloFimDomingo)},
                    {SqlFilter.get(() => TotalHorasDomingo)},
                    {SqlFilter.get(() => TotalIntervaloDomingo)},
                    {SqlFilter.get(() => EntradaSegunda)},
                    {SqlFilter.get(() => SaidaSegunda)},
                    {SqlFilter.get(() => IntervaloInicioSegunda)},
                    {SqlFilter.get(() => IntervaloFimSegunda)},
                    {SqlFilter.get(() => TotalHorasSegunda)},
                    {SqlFilter.get(() => TotalIntervaloSegunda)},
                    {SqlFilter.get(() => EntradaTerca)},
                    {SqlFilter.get(() => SaidaTerca)},
                    {SqlFilter.get(() => IntervaloInicioTerca)},
                    {SqlFilter.get(() => IntervaloFimTerca)},
                    {SqlFilter.get(() => TotalHorasTerca)},
                    {SqlFilter.get(() => TotalIntervaloTerca)},
                    {SqlFilter.get(() => EntradaQuarta)},
                    {SqlFilter.get(() => SaidaQuarta)},
                    {SqlFilter.get(() => IntervaloInicioQuarta)},
                    {SqlFilter.get(() => IntervaloFimQuarta)},
                    {SqlFilter.get(() => TotalHorasQuarta)},
                    {SqlFilter.get(() => TotalIntervaloQuarta)},
                    {SqlFilter.get(() => EntradaQuinta)},
                    {SqlFilter.get(() => SaidaQuinta)},
                    {SqlFilter.get(() => IntervaloInicioQuinta)},
                    {SqlFilter.get(() => IntervaloFimQuinta)},
                    {SqlFilter.get(() => TotalHorasQuinta)},
                    {SqlFilter.get(() => TotalIntervaloQuinta)},
                    {SqlFilter.get(() => EntradaSexta)},
                    {SqlFilter.get(() => SaidaSexta)},
                    {SqlFilter.get(() => IntervaloInicioSexta)},
                    {SqlFilter.get(() => IntervaloFimSexta)},
                    {SqlFilter.get(() => TotalHorasSexta)},
                    {SqlFilter.get(() => TotalIntervaloSexta)},
                    {SqlFilter.get(() => EntradaSabado)},
                    {SqlFilter.get(() => SaidaSabado)},
                    {SqlFilter.get(() => IntervaloInicioSabado)},
                    {SqlFilter.get(() => IntervaloFimSabado)},
                    {SqlFilter.get(() => TotalHorasSabado)},
                    {SqlFilter.get(() => TotalIntervaloSabado)},
                    {SqlFilter.get(() => Periodicidade)},
                    {SqlFilter.get(() => TipoIntervalo)},
                    {SqlFilter.get(() => JornadaTipo__Ide)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => Status)}
                    ";
        }

        /// <summary>
        /// SET list for an UPDATE, one equalOnlyField per writable column. The Ide item is the same
        /// string as PK, so the key column appears in this list as well as wherever PK is used. Id
        /// is left out here too.
        /// </summary>
        public override String allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Codigo)},
                    {SqlFilter.equalOnlyField(() => Descricao)},
                    {SqlFilter.equalOnlyField(() => EntradaDomingo)},
                    {SqlFilter.equalOnlyField(() => SaidaDomingo)},
                    {SqlFilter.equalOnlyField(() => IntervaloInicioDomingo)},
                    {SqlFilter.equalOnlyField(() => IntervaloFimDomingo)},
                    {SqlFilter.equalOnlyField(() => TotalHorasDomingo)},
                    {SqlFilter.equalOnlyField(() => TotalIntervaloDomingo)},
                    {SqlFilter.equalOnlyField(() => EntradaSegunda)},
                    {SqlFilter.equalOnlyField(() => SaidaSegunda)},
                    {SqlFilter.equalOnlyField(() => IntervaloInicioSegunda)},
                    {SqlFilter.equalOnlyField(() => IntervaloFimSegunda)},
                    {SqlFilter.equalOnlyField(() => TotalHorasSegunda)},
                    {SqlFilter.equalOnlyField(() => TotalIntervaloSegunda)},
                    {SqlFilter.equalOnlyField(() => EntradaTerca)},
                    {SqlFilter.equalOnlyField(() => SaidaTerca)},
                    {SqlFilter.equalOnlyField(() => IntervaloInicioTerca)},
                    {SqlFilter.equalOnlyField(() => IntervaloFimTerca)},
                    {SqlFilter.equalOnlyField(() => TotalHorasTerca)},
                    {SqlFilter.equalOnlyField(() => TotalIntervaloTerca)},
                    {SqlFilter.equalOnlyField(() => EntradaQuarta)},
                    {SqlFilter.equalOnlyField(() => SaidaQuarta)},
                    {SqlFilter.equalOnlyField(() => IntervaloInicioQuarta)},
                    {SqlFilter.equalOnlyField(() => IntervaloFimQuarta)},
                    {SqlFilter.equalOnlyField(() => TotalHorasQuarta)},
                    {SqlFilter.equalOnlyField(() => TotalIntervaloQuarta)},
                    {SqlFilter.equalOnlyField(() => EntradaQuinta)},
                    {SqlFilter.equalOnlyField(() => SaidaQuinta)},
                    {SqlFilter.equalOnlyField(() => IntervaloInicioQuinta)},
                    {SqlFilter.equalOnlyField(() => IntervaloFimQuinta)},
                    {SqlFilter.equalOnlyField(() => TotalHorasQuinta)},
                    {SqlFilter.equalOnlyField(() => TotalIntervaloQuinta)},
                    {SqlFilter.equalOnlyField(() => EntradaSexta)},
                    {SqlFilter.equalOnlyField(() => SaidaSexta)},
                    {SqlFilter.equalOnlyField(() => IntervaloInicioSexta)},
                    {SqlFilter.equalOnlyField(() => IntervaloFimSexta)},
                    {SqlFilter.equalOnlyField(() => TotalHorasSexta)},
                    {SqlFilter.equalOnlyField(() => TotalIntervaloSexta)},
                    {SqlFilter.equalOnlyField(() => EntradaSabado)},
                    {SqlFilter.equalOnlyField(() => SaidaSabado)},
                    {SqlFilter.equalOnlyField(() => IntervaloInicioSabado)},
                    {SqlFilter.equalOnlyField(() => IntervaloFimSabado)},
                    {SqlFilter.equalOnlyField(() => TotalHorasSabado)},
                    {SqlFilter.equalOnlyField(() => TotalIntervaloSabado)},
                    {SqlFilter.equalOnlyField(() => Periodicidade)},
                    {SqlFilter.equalOnlyField(() => TipoIntervalo)},
                    {SqlFilter.equalOnlyField(() => JornadaTipo__Ide)},
                    {SqlFilter.equalOnlyField(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField(() => Status)}
                    ";
        }

        #endregion

        #region ENTITY

        /// <summary>
        /// Builds an entity from the reader's current row using the ordinals stored by buildIndex.
        /// It never calls Read, so the caller advances the reader and calls this once per row.
        /// Example: if buildIndex found Codigo at position 2, the Codigo field holds 2 and
        /// obj.Codigo = dr.toInt(2). The getters are the dr.toX calls brought in through
        /// Util.Extensions, so what a NULL column becomes is decided there.
        /// </summary>
        public override JornadaTrabalho fill(SqlDataReader dr)
        {
            // A new entity per call, so nothing from a previous row carries over.
            JornadaTrabalho obj = new JornadaTrabalho();
            // Ide and JornadaTipo__Ide are the two Guid columns; getParameters writes both as
            // UniqueIdentifier.
            obj.Ide = dr.toGuid(Ide);
            // Id is loaded here even though no write path sends it.
            obj.Id = dr.toInt(Id);
            obj.Codigo = dr.toInt(Codigo);
            obj.Descricao = dr.toString(Descricao);
            obj.EntradaDomingo = dr.toDateTime(EntradaDomingo);
            obj.SaidaDomingo = dr.toDateTime(SaidaDomingo);
            obj.IntervaloInicioDomingo = dr.toDateTime(IntervaloInicioDomingo);
            obj.IntervaloFimDomingo = dr.toDateTime(IntervaloFimDomingo);
            obj.TotalHorasDomingo = dr.toDecimal(TotalHorasDomingo);
            obj.TotalIntervaloDomingo = dr.toDecimal(TotalIntervaloDomingo);
            obj.EntradaSegunda = dr.toDateTime(EntradaSegunda);
            obj.SaidaSegunda = dr.toDateTime(SaidaSegunda);
            obj.IntervaloInicioSegunda = dr.toDateTime(IntervaloInicioSegunda);
            obj.IntervaloFimSegunda = dr.toDateTime(IntervaloFimSegunda);
            obj.TotalHorasSegunda = dr.toDecimal(TotalHorasSegunda);
            obj.TotalIntervaloSegunda = dr.toDecimal(TotalIntervaloSegunda);
            obj.EntradaTerca = dr.toDateTime(EntradaTerca);
            obj.SaidaTerca = dr.toDateTime(SaidaTerca);
            obj.IntervaloInicioTerca = dr.toDateTime(IntervaloInicioTerca);
            obj.IntervaloFimTerca = dr.toDateTime(IntervaloFimTerca);
            obj.TotalHorasTerca = dr.toDecimal(TotalHorasTerca);
            obj.TotalIntervaloTerca = dr.toDecimal(TotalIntervaloTerca);
            obj.EntradaQuarta = dr.toDateTime(EntradaQuarta);
            obj.SaidaQuarta = dr.toDateTime(SaidaQuarta);
            obj.IntervaloInicioQuarta = dr.toDateTime(IntervaloInicioQuarta);
            obj.IntervaloFimQuarta = dr.toDateTime(IntervaloFimQuarta);
            obj.TotalHorasQuarta = dr.toDecimal(TotalHorasQuarta);
            obj.TotalIntervaloQuarta = dr.toDecimal(TotalIntervaloQuarta);
            obj.EntradaQuinta = dr.toDateTime(EntradaQuinta);
            obj.SaidaQuinta = dr.toDateTime(SaidaQuinta);
            obj.IntervaloInicioQuinta = dr.toDateTime(IntervaloInicioQuinta);
            obj.IntervaloFimQuinta = dr.toDateTime(IntervaloFimQuinta);
            obj.TotalHorasQuinta = dr.toDecimal(TotalHorasQuinta);
            obj.TotalIntervaloQuinta = dr.toDecimal(TotalIntervaloQuinta);
            obj.EntradaSexta = dr.toDateTime(EntradaSexta);
            obj.SaidaSexta = dr.toDateTime(SaidaSexta);
            obj.IntervaloInicioSexta = dr.toDateTime(IntervaloInicioSexta);
            obj.IntervaloFimSexta = dr.toDateTime(IntervaloFimSexta);
            obj.TotalHorasSexta = dr.toDecimal(TotalHorasSexta);
            obj.TotalIntervaloSexta = dr.toDecimal(TotalIntervaloSexta);
            obj.EntradaSabado = dr.toDateTime(EntradaSabado);
            obj.SaidaSabado = dr.toDateTime(SaidaSabado);
            obj.IntervaloInicioSabado = dr.toDateTime(IntervaloInicioSabado);
            obj.IntervaloFimSabado = dr.toDateTime(IntervaloFimSabado);
            obj.TotalHorasSabado = dr.toDecimal(TotalHorasSabado);
            obj.TotalIntervaloSabado = dr.toDecimal(TotalIntervaloSabado);
            obj.Periodicidade = dr.toInt(Periodicidade);
            obj.TipoIntervalo = dr.toInt(TipoIntervalo);
            obj.JornadaTipo__Ide = dr.toGuid(JornadaTipo__Ide);
            // Reads back whatever DataAlteracao value the last insert or update sent through
            // getParameters; nothing in this class sets it.
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.Status = dr.toInt(Status);
            // Properties are read by ordinal, so the order of these assignments does not need to
            // match the column order of the SELECT.
            return obj;
        }

        /// <summary>
        /// Fills the main entity and then the nested tipo record from the same row. It relies on
        /// buildIndexJoin having already indexed both records against this reader.
        /// </summary>
        public override JornadaTrabalho fillJoin(SqlDataReader dr)
        {
            JornadaTrabalho obj = fill(dr);
            // The nested record reads with the ordinals stored by its own buildIndex; the two
            // records share the reader but not their ordinal fields.
            obj.objTipoJornadaTrabalho = tipoJornadaTrabalhoDR.fill(dr);
            return obj;
        }

        #endregion

        #region TABLE_VARS
        /// <summary>
        /// TABLE_NAME is the bare table name. TABLE_ALIAS gives the table the alias
        /// JornadaTrabalhoCoreDR, the class's own name, for queries that refer to it by that alias.
        /// </summary>
        public override String TABLE_NAME { get; } = "JornadaTrabalho";
        public override String TABLE_ALIAS { get; } = "JornadaTrabalho AS JornadaTrabalhoCoreDR";
        #endregion

        #region FIELDS_AND_INDICIES

        /// <summary>
        /// Each instance creates its own join partner, which keeps its own ordinals. buildIndexJoin
        /// indexes it and fillJoin fills from it, so it follows the same
        /// one-reader-layout-at-a-time rule as this record.
        /// </summary>
        public TipoJornadaTrabalhoCoreDR tipoJornadaTrabalhoDR = new TipoJornadaTrabalhoCoreDR();


        /// <summary>
        /// Looks up every column's ordinal in dr and stores it in the field named in the lambda.
        /// alias is passed through to SqlFunction.getIndex, so pass the same alias that allFields
        /// received when the SELECT was built. Run this once per reader, before fill or fillJoin,
        /// because those read only these stored ordinals.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, String alias = null)
        {
            // Id is looked up here as well, matching allFields, which selects it.
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Id = SqlFunction.getIndex(() => Id, dr, alias);
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Descricao = SqlFunction.getIndex(() => Descricao, dr, alias);
            EntradaDomingo = SqlFunction.getIndex(() => EntradaDomingo, dr, alias);
            SaidaDomingo = SqlFunction.getIndex(() => SaidaDomingo, dr, alias);
            IntervaloInicioDomingo = SqlFunction.getIndex(() => IntervaloInicioDomingo, dr, alias);
            IntervaloFimDomingo = SqlFunction.getIndex(() => IntervaloFimDomingo, dr, alias);
            TotalHorasDomingo = SqlFunction.getIndex(() => TotalHorasDomingo, dr, alias);
            TotalIntervaloDomingo = SqlFunction.getIndex(() => TotalIntervaloDomingo, dr, alias);
            EntradaSegunda = SqlFunction.getIndex(() => EntradaSegunda, dr, alias);
            SaidaSegunda = SqlFunction.getIndex(() => SaidaSegunda, dr, alias);
            IntervaloInicioSegunda = SqlFunction.getIndex(() => IntervaloInicioSegunda, dr, alias);
            IntervaloFimSegunda = SqlFunction.getIndex(() => IntervaloFimSegunda, dr, alias);
            TotalHorasSegunda = SqlFunction.getIndex(() => TotalHorasSegunda, dr, alias);
            TotalIntervaloSegunda = SqlFunction.getIndex(() => TotalIntervaloSegunda, dr, alias);
            EntradaTerca = SqlFunction.getIndex(() => EntradaTerca, dr, alias);
            SaidaTerca = SqlFunction.getIndex(() => SaidaTerca, dr, alias);
            IntervaloInicioTerca = SqlFunction.getIndex(() => IntervaloInicioTerca, dr, alias);
            IntervaloFimTerca = SqlFunction.getIndex(() => IntervaloFimTerca, dr, alias);
            TotalHorasTerca = SqlFunction.getIndex(() => TotalHorasTerca, dr, alias);
            TotalIntervaloTerca = SqlFunction.getIndex(() => TotalIntervaloTerca, dr, alias);
            EntradaQuarta = SqlFunction.getIndex(() => EntradaQuarta, dr, alias);
            SaidaQuarta = SqlFunction.getIndex(() => SaidaQuarta, dr, alias);
            IntervaloInicioQuarta = SqlFunction.getIndex(() => IntervaloInicioQuarta, dr, alias);
            IntervaloFimQuarta = SqlFunction.getIndex(() => IntervaloFimQuarta, dr, alias);
            TotalHorasQuarta = SqlFunction.getIndex(() => TotalHorasQuarta, dr, alias);
            TotalIntervaloQuarta = SqlFunction.getIndex(() => TotalIntervaloQuarta, dr, alias);
            EntradaQuinta = SqlFunction.getIndex(() => EntradaQuinta, dr, alias);
            SaidaQuinta = SqlFunction.getIndex(() => SaidaQuinta, dr, alias);
            IntervaloInicioQuinta = SqlFunction.getIndex(() => IntervaloInicioQuinta, dr, alias);
            IntervaloFimQuinta = SqlFunction.getIndex(() => IntervaloFimQuinta, dr, alias);
            TotalHorasQuinta = SqlFunction.getIndex(() => TotalHorasQuinta, dr, alias);
            TotalIntervaloQuinta = SqlFunction.getIndex(() => TotalIntervaloQuinta, dr, alias);
            EntradaSexta = SqlFunction.getIndex(() => EntradaSexta, dr, alias);
            SaidaSexta = SqlFunction.getIndex(() => SaidaSexta, dr, alias);
            IntervaloInicioSexta = SqlFunction.getIndex(() => IntervaloInicioSexta, dr, alias);
            IntervaloFimSexta = SqlFunction.getIndex(() => IntervaloFimSexta, dr, alias);
            TotalHorasSexta = SqlFunction.getIndex(() => TotalHorasSexta, dr, alias);
            TotalIntervaloSexta = SqlFunction.getIndex(() => TotalIntervaloSexta, dr, alias);
            EntradaSabado = SqlFunction.getIndex(() => EntradaSabado, dr, alias);
            SaidaSabado = SqlFunction.getIndex(() => SaidaSabado, dr, alias);
            IntervaloInicioSabado = SqlFunction.getIndex(() => IntervaloInicioSabado, dr, alias);
            IntervaloFimSabado = SqlFunction.getIndex(() => IntervaloFimSabado, dr, alias);
            TotalHorasSabado = SqlFunction.getIndex(() => TotalHorasSabado, dr, alias);
            TotalIntervaloSabado = SqlFunction.getIndex(() => TotalIntervaloSabado, dr, alias);
            Periodicidade = SqlFunction.getIndex(() => Periodicidade, dr, alias);
            TipoIntervalo = SqlFunction.getIndex(() => TipoIntervalo, dr, alias);
            JornadaTipo__Ide = SqlFunction.getIndex(() => JornadaTipo__Ide, dr, alias);
            DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
        }

        /// <summary>
        /// Indexes both records against one reader. The alias goes only to the main record; the
        /// nested record is indexed without one, so its columns are looked up the way
        /// SqlFunction.getIndex resolves a null alias.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, String alias = null)
        {
            buildIndex(dr, alias);
            // Must run before fillJoin, because fillJoin calls tipoJornadaTrabalhoDR.fill, which
            // reads the ordinals this call stores.
            tipoJornadaTrabalhoDR.buildIndex(dr);
        }

        /// <summary>
        /// Select list with all 51 columns, Id included, each passed through SqlField.get with the
        /// optional alias. Passing the same alias here and to buildIndex keeps the selected columns
        /// and the ordinal lookup in step. allInsert instead uses SqlField.onlyField, with no
        /// alias.
        /// </summary>
        public override String allFields(String alias = null)
        {
            // The list ends without a comma, so a caller joining it with another record's fields
            // must add the separator.
            return $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => Codigo, alias)},
                {SqlField.get(() => Descricao, alias)},
                {SqlField.get(() => EntradaDomingo, alias)},
                {SqlField.get(() => SaidaDomingo, alias)},
                {SqlField.get(() => IntervaloInicioDomingo, alias)},
                {SqlField.get(() => IntervaloFimDomingo, alias)},
                {SqlField.get(() => TotalHorasDomingo, alias)},
                {SqlField.get(() => TotalIntervaloDomingo, alias)},
                {SqlField.get(() => EntradaSegunda, alias)},
                {SqlField.get(() => SaidaSegunda, alias)},
                {SqlField.get(() => IntervaloInicioSegunda, alias)},
                {SqlField.get(() => IntervaloFimSegunda, alias)},
                {SqlField.get(() => TotalHorasSegunda, alias)},
                {SqlField.get(() => TotalIntervaloSegunda, alias)},
                {SqlField.get(() => EntradaTerca, alias)},
                {SqlField.get(() => SaidaTerca, alias)},
                {SqlField.get(() => IntervaloInicioTerca, alias)},
                {SqlField.get(() => IntervaloFimTerca, alias)},
                {SqlField.get(() => TotalHorasTerca, alias)},
                {SqlField.get(() => TotalIntervaloTerca, alias)},
                {SqlField.get(() => EntradaQuarta, alias)},
                {SqlField.get(() => SaidaQuarta, alias)},
                {SqlField.get(() => IntervaloInicioQuarta, alias)},
                {SqlField.get(() => IntervaloFimQuarta, alias)},
                {SqlField.get(() => TotalHorasQuarta, alias)},
                {SqlField.get(() => TotalIntervaloQuarta, alias)},
                {SqlField.get(() => EntradaQuinta, alias)},
                {SqlField.get(() => SaidaQuinta, alias)},
                {SqlField.get(() => IntervaloInicioQuinta, alias)},
                {SqlField.get(() => IntervaloFimQuinta, alias)},
                {SqlField.get(() => TotalHorasQuinta, alias)},
                {SqlField.get(() => TotalIntervaloQuinta, alias)},
                {SqlField.get(() => EntradaSexta, alias)},
                {SqlField.get(() => SaidaSexta, alias)},
                {SqlField.get(() => IntervaloInicioSexta, alias)},
                {SqlField.get(() => IntervaloFimSexta, alias)},
                {SqlField.get(() => TotalHorasSexta, alias)},
                {SqlField.get(() => TotalIntervaloSexta, alias)},
                {SqlField.get(() => EntradaSabado, alias)},
                {SqlField.get(() => SaidaSabado, alias)},
                {SqlField.get(() => IntervaloInicioSabado, alias)},
                {SqlField.get(() => IntervaloFimSabado, alias)},
                {SqlField.get(() => TotalHorasSabado, alias)},
                {SqlField.get(() => TotalIntervaloSabado, alias)},
                {SqlField.get(() => Periodicidade, alias)},
                {SqlField.get(() => TipoIntervalo, alias)},
                {SqlField.get(() => JornadaTipo__Ide, alias)},
                {SqlField.get(() => DataAlteracao, alias)},
                {SqlField.get(() => Status, alias)}
                ";
        }
        #endregion
    }
}
