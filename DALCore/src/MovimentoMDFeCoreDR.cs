/*
 * Maps MovimentoMDFe entities to and from the MovimentoMDFe table for the generic DataRecord base.
 * Each public int field stands for one column: its name is what the SQL helpers receive through a
 * lambda, and its value is that column's ordinal in the current reader. buildIndex or
 * buildIndexJoin must run on a reader before fill or fillJoin, because every read goes through
 * those ordinals. Writes take the other path: getParameters supplies values whose names match the
 * placeholders that allInsertValues and allUpdateValues emit. The join variants also index and
 * fill the nested city and related-movement records from the same reader row.
 */
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Data;
using Entity;
using Util.Extensions;
using System;
using DALCore.Databases;
using DALCore.DataRecords;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Holds mutable per-reader state: the ordinal fields and the nested records' ordinals change
    /// with every buildIndex call, so one instance fits one reader layout at a time.
    /// </summary>
    public class MovimentoMDFeCoreDR : DataRecord<MovimentoMDFe>
    {
        /// <summary>
        /// Two separate instances of the same city record are needed because each keeps its own
        /// ordinals; buildIndexJoin indexes them under different aliases, so loading and unloading
        /// columns in one row do not overwrite each other.
        /// </summary>
        public CidadesCoreDR CidadeCarregamentoDR = new CidadesCoreDR();
        public CidadesCoreDR CidadeDescarregamentoDR = new CidadesCoreDR();
        /// <summary>
        /// Read only by the join path: buildIndexJoin indexes it and fillJoin fills
        /// MovimentoRelacionado from it.
        /// </summary>
        public MovimentoCoreDR MovimentoRelacionadoDR = new MovimentoCoreDR();

        /// <summary>
        /// Each of these ints starts at 0 and holds a reader ordinal only after buildIndex; until
        /// then every fill read would target column 0.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is indexed, selected and filled, but it is absent from getParameters, allInsert,
        /// allInsertValues and allUpdateValues, so this record never writes it.
        /// </summary>
        public int Id;
        public int Movimento__Ide;
        public int Tipo;
        public int UFCarregamento;
        public int CidadeNomeCarregamento;
        public int UFPercurso;
        public int InicioViagem;
        public int UFDescarregamento;
        public int CidadeNomeDescarregamento;
        public int MovimentoRelacionado__Ide;
        public int ChaveNFe;
        public int SegundoCodigoBarras;
        public int IndicadorReentrega;
        public int CondutorNome;
        public int CondutorCPF;
        public int CondutorPendente;
        public int ValorCarga;
        public int PesoTotalCarga;
        public int SaveMachineName;
        public int SaveMachineMac;
        public int SaveVersao;
        public int DataAlteracao;
        public int Status;

        
        /// <summary>
        /// Plain table name, used where no alias is wanted.
        /// </summary>
        public override string TABLE_NAME { get; } = "MovimentoMDFe";
        /// <summary>
        /// The alias matches the class name, so expressions that qualify columns with
        /// MovimentoMDFeCoreDR line up with this FROM clause.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "MovimentoMDFe AS MovimentoMDFeCoreDR";
        
        /// <summary>
        /// Built with the same equalOnlyField call as the first entry of allUpdateValues, so the
        /// key condition uses the same parameter name that getParameters supplies for Ide.
        /// </summary>
        public override string PK
        {
            get { return SqlFilter.equalOnlyField<int>(() => Ide); }
        }

        /// <summary>
        /// Returns 23 parameters, one per column in allInsert, in the same order. Each name comes
        /// from the same SqlFilter.get call that allInsertValues and allUpdateValues use, so adding
        /// a column means adding it to all of these methods together.
        /// </summary>
        public override SqlParameter[] getParameters(MovimentoMDFe obj)
        {
            // The loading and unloading UF and city name are taken from the entity's nested city
            // objects, so a null CidadeCarregamento or CidadeDescarregamento throws
            // NullReferenceException here rather than writing a null column.
            SqlParameter[] param = new SqlParameter[]{
                SqlDbParameter.create(SqlFilter.get<int>(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => Movimento__Ide), SqlDbType.UniqueIdentifier, obj.Movimento__Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => Tipo), SqlDbType.Int, (int)(obj.Tipo)),
                SqlDbParameter.create(SqlFilter.get<int>(() => UFCarregamento), SqlDbType.VarChar, obj.CidadeCarregamento.UF),
                SqlDbParameter.create(SqlFilter.get<int>(() => CidadeNomeCarregamento), SqlDbType.VarChar, obj.CidadeCarregamento.Cidade),
                SqlDbParameter.create(SqlFilter.get<int>(() => UFPercurso), SqlDbType.Int, (int)(obj.UFPercurso)),
                SqlDbParameter.create(SqlFilter.get<int>(() => InicioViagem), SqlDbType.DateTime, (DateTime)(obj.InicioViagem)),
                SqlDbParameter.create(SqlFilter.get<int>(() => UFDescarregamento), SqlDbType.VarChar, obj.CidadeDescarregamento.UF),
                SqlDbParameter.create(SqlFilter.get<int>(() => CidadeNomeDescarregamento), SqlDbType.VarChar, obj.CidadeDescarregamento.Cidade),
                SqlDbParameter.create(SqlFilter.get<int>(() => MovimentoRelacionado__Ide), SqlDbType.UniqueIdentifier, obj.MovimentoRelacionado__Ide),
                SqlDbParameter.create(SqlFilter.get<int>(() => ChaveNFe), SqlDbType.VarChar, obj.ChaveNFe),
                SqlDbParameter.create(SqlFilter.get<int>(() => SegundoCodigoBarras), SqlDbType.VarChar, obj.SegundoCodigoBarras),
                SqlDbParameter.create(SqlFilter.get<int>(() => IndicadorReentrega), SqlDbType.Int, (int)(obj.IndicadorReentrega)),
                SqlDbParameter.create(SqlFilter.get<int>(() => CondutorNome), SqlDbType.VarChar, obj.CondutorNome),
                SqlDbParameter.create(SqlFilter.get<int>(() => CondutorCPF), SqlDbType.VarChar, obj.CondutorCPF),
                SqlDbParameter.create(SqlFilter.get<int>(() => CondutorPendente), SqlDbType.Bit, (bool)(obj.CondutorPendente)),
                SqlDbParameter.create(SqlFilter.get<int>(() => ValorCarga), SqlDbType.Decimal, (decimal)(obj.ValorCarga)),
                SqlDbParameter.create(SqlFilter.get<int>(() => PesoTotalCarga), SqlDbType.Decimal, (decimal)(obj.PesoTotalCarga)),
                SqlDbParameter.create(SqlFilter.get<int>(() => SaveMachineName), SqlDbType.VarChar, obj.SaveMachineName),
                SqlDbParameter.create(SqlFilter.get<int>(() => SaveMachineMac), SqlDbType.VarChar, obj.SaveMachineMac),
                SqlDbParameter.create(SqlFilter.get<int>(() => SaveVersao), SqlDbType.VarChar, obj.SaveVersao),
                SqlDbParameter.create(SqlFilter.get<int>(() => DataAlteracao), SqlDbType.DateTime, (DateTime)(obj.DataAlteracao)),
                SqlDbParameter.create(SqlFilter.get<int>(() => Status), SqlDbType.Int, (int)(obj.Status)),
            };
            // The array is built fresh on every call, so callers can attach it to a command
            // without sharing parameter objects between commands.
            return param;
        }

        /// <summary>
        /// Column list for an INSERT, without Id. Its order must stay aligned with allInsertValues,
        /// because the two lists are paired by position.
        /// </summary>
        public override string allInsert()
        {
            // Names only, with no alias, since an INSERT column list cannot carry a table
            // qualifier.
            return $@"
                    {SqlField.onlyField<int>(() => Ide)},
                    {SqlField.onlyField<int>(() => Movimento__Ide)},
                    {SqlField.onlyField<int>(() => Tipo)},
                    {SqlField.onlyField<int>(() => UFCarregamento)},
                    {SqlField.onlyField<int>(() => CidadeNomeCarregamento)},
                    {SqlField.onlyField<int>(() => UFPercurso)},
                    {SqlField.onlyField<int>(() => InicioViagem)},
                    {SqlField.onlyField<int>(() => UFDescarregamento)},
                    {SqlField.onlyField<int>(() => CidadeNomeDescarregamento)},
                    {SqlField.onlyField<int>(() => MovimentoRelacionado__Ide)},
                    {SqlField.onlyField<int>(() => ChaveNFe)},
                    {SqlField.onlyField<int>(() => SegundoCodigoBarras)},
                    {SqlField.onlyField<int>(() => IndicadorReentrega)},
                    {SqlField.onlyField<int>(() => CondutorNome)},
                    {SqlField.onlyField<int>(() => CondutorCPF)},
                    {SqlField.onlyField<int>(() => CondutorPendente)},
                    {SqlField.onlyField<int>(() => ValorCarga)},
                    {SqlField.onlyField<int>(() => PesoTotalCarga)},
                    {SqlField.onlyField<int>(() => SaveMachineName)},
                    {SqlField.onlyField<int>(() => SaveMachineMac)},
                    {SqlField.onlyField<int>(() => SaveVersao)},
                    {SqlField.onlyField<int>(() => DataAlteracao)},
                    {SqlField.onlyField<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// Placeholder list for the INSERT, the same 23 names in the same order as allInsert, each
        /// matching a parameter from getParameters.
        /// </summary>
        public override string allInsertValues()
        {
            return $@"
                    {SqlFilter.get<int>(() => Ide)},
                    {SqlFilter.get<int>(() => Movimento__Ide)},
                    {SqlFilter.get<int>(() => Tipo)},
                    {SqlFilter.get<int>(() => UFCarregamento)},
                    {SqlFilter.get<int>(() => CidadeNomeCarregamento)},
                    {SqlFilter.get<int>(() => UFPercurso)},
                    {SqlFilter.get<int>(() => InicioViagem)},
                    {SqlFilter.get<int>(() => UFDescarregamento)},
                    {SqlFilter.get<int>(() => CidadeNomeDescarregamento)},
                    {SqlFilter.get<int>(() => MovimentoRelacionado__Ide)},
                    {SqlFilter.get<int>(() => ChaveNFe)},
                    {SqlFilter.get<int>(() => SegundoCodigoBarras)},
                    {SqlFilter.get<int>(() => IndicadorReentrega)},
                    {SqlFilter.get<int>(() => CondutorNome)},
                    {SqlFilter.get<int>(() => CondutorCPF)},
                    {SqlFilter.get<int>(() => CondutorPendente)},
                    {SqlFilter.get<int>(() => ValorCarga)},
                    {SqlFilter.get<int>(() => PesoTotalCarga)},
                    {SqlFilter.get<int>(() => SaveMachineName)},
                    {SqlFilter.get<int>(() => SaveMachineMac)},
                    {SqlFilter.get<int>(() => SaveVersao)},
                    {SqlFilter.get<int>(() => DataAlteracao)},
                    {SqlFilter.get<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// SET list for an UPDATE. Ide itself is assigned here too, from the same parameter the PK
        /// condition reads, so the key column is written back with its own value.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField<int>(() => Ide)},
                    {SqlFilter.equalOnlyField<int>(() => Movimento__Ide)},
                    {SqlFilter.equalOnlyField<int>(() => Tipo)},
                    {SqlFilter.equalOnlyField<int>(() => UFCarregamento)},
                    {SqlFilter.equalOnlyField<int>(() => CidadeNomeCarregamento)},
                    {SqlFilter.equalOnlyField<int>(() => UFPercurso)},
                    {SqlFilter.equalOnlyField<int>(() => InicioViagem)},
                    {SqlFilter.equalOnlyField<int>(() => UFDescarregamento)},
                    {SqlFilter.equalOnlyField<int>(() => CidadeNomeDescarregamento)},
                    {SqlFilter.equalOnlyField<int>(() => MovimentoRelacionado__Ide)},
                    {SqlFilter.equalOnlyField<int>(() => ChaveNFe)},
                    {SqlFilter.equalOnlyField<int>(() => SegundoCodigoBarras)},
                    {SqlFilter.equalOnlyField<int>(() => IndicadorReentrega)},
                    {SqlFilter.equalOnlyField<int>(() => CondutorNome)},
                    {SqlFilter.equalOnlyField<int>(() => CondutorCPF)},
                    {SqlFilter.equalOnlyField<int>(() => CondutorPendente)},                    
                    {SqlFilter.equalOnlyField<int>(() => ValorCarga)},
                    {SqlFilter.equalOnlyField<int>(() => PesoTotalCarga)},
                    {SqlFilter.equalOnlyField<int>(() => SaveMachineName)},
                    {SqlFilter.equalOnlyField<int>(() => SaveMachineMac)},
                    {SqlFilter.equalOnlyField<int>(() => SaveVersao)},
                    {SqlFilter.equalOnlyField<int>(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// Reads one row through the ordinals stored by buildIndex; calling it on a reader whose
        /// columns differ from the one last indexed reads the wrong columns.
        /// </summary>
        public override MovimentoMDFe fill(SqlDataReader dr)
        {
            // A new entity per row, so each returned object is independent of the reader and of
            // later fill calls.
            MovimentoMDFe tb = new MovimentoMDFe();
            // The field is an int ordinal, but the column value is read as a Guid, matching the
            // UniqueIdentifier type used for it in getParameters.
            tb.Ide = dr.toGuid(Ide);
            tb.Id = dr.toInt(Id);
            tb.Movimento__Ide = dr.toGuid(Movimento__Ide);
            tb.Tipo = dr.toInt(Tipo);
            // Writes into the city objects the new entity already holds. fill itself creates none,
            // so these four lines depend on MovimentoMDFe supplying them.
            tb.CidadeCarregamento.UF = dr.toString(UFCarregamento);
            tb.CidadeCarregamento.Cidade = dr.toString(CidadeNomeCarregamento);
            tb.UFPercurso = dr.toInt(UFPercurso);            
            tb.InicioViagem = dr.toDateTime(InicioViagem);
            tb.CidadeDescarregamento.UF = dr.toString(UFDescarregamento);
            tb.CidadeDescarregamento.Cidade = dr.toString(CidadeNomeDescarregamento);
            tb.MovimentoRelacionado__Ide = dr.toGuid(MovimentoRelacionado__Ide);
            tb.ChaveNFe = dr.toString(ChaveNFe);
            tb.SegundoCodigoBarras = dr.toString(SegundoCodigoBarras);
            tb.IndicadorReentrega = dr.toInt(IndicadorReentrega);
            tb.CondutorNome = dr.toString(CondutorNome);
            tb.CondutorCPF = dr.toString(CondutorCPF);
            // Read as bool to match the Bit type used for this column in getParameters.
            tb.CondutorPendente = dr.toBool(CondutorPendente);
            // Both amounts are read as decimal to match the Decimal parameters written for them.
            tb.ValorCarga = dr.toDecimal(ValorCarga);
            tb.PesoTotalCarga = dr.toDecimal(PesoTotalCarga);
            tb.SaveMachineName = dr.toString(SaveMachineName);
            tb.SaveMachineMac = dr.toString(SaveMachineMac);
            tb.SaveVersao = dr.toString(SaveVersao);
            tb.DataAlteracao = dr.toDateTime(DataAlteracao);
            tb.Status = dr.toInt(Status);
            return tb;
        }

        /// <summary>
        /// Requires buildIndexJoin on the same reader, since the nested records read through their
        /// own ordinals.
        /// </summary>
        public override MovimentoMDFe fillJoin(SqlDataReader dr)
        {
            // The base fields come first; the steps below then replace the nested objects.
            MovimentoMDFe tb = fill(dr);
            tb.MovimentoRelacionado = MovimentoRelacionadoDR.fill(dr);
            // Assigning the joined city replaces the object that fill wrote UF and city name into,
            // so after fillJoin both cities hold the values of the joined city columns, not this
            // table's UF and city-name columns.
            tb.CidadeCarregamento = CidadeCarregamentoDR.fill(dr);
            tb.CidadeDescarregamento = CidadeDescarregamentoDR.fill(dr);
            return tb;
        }
        
        /// <summary>
        /// Resolves each column's ordinal once per reader so that fill can read by position. The
        /// optional alias is passed through so aliased column names can be matched.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // For example, if the select lists Ide first and Id second with no alias, Ide becomes
            // 0 and Id becomes 1, and fill then reads the Guid from ordinal 0.
            Ide = SqlFunction.getIndex<int>(() => Ide, dr, alias);
            Id = SqlFunction.getIndex<int>(() => Id, dr, alias);
            Movimento__Ide = SqlFunction.getIndex<int>(() => Movimento__Ide, dr, alias);
            Tipo = SqlFunction.getIndex<int>(() => Tipo, dr, alias);
            UFCarregamento = SqlFunction.getIndex<int>(() => UFCarregamento, dr, alias);
            CidadeNomeCarregamento = SqlFunction.getIndex<int>(() => CidadeNomeCarregamento, dr, alias);
            UFPercurso = SqlFunction.getIndex<int>(() => UFPercurso, dr, alias);
            InicioViagem = SqlFunction.getIndex<int>(() => InicioViagem, dr, alias);
            UFDescarregamento = SqlFunction.getIndex<int>(() => UFDescarregamento, dr, alias);
            CidadeNomeDescarregamento = SqlFunction.getIndex<int>(() => CidadeNomeDescarregamento, dr, alias);
            MovimentoRelacionado__Ide = SqlFunction.getIndex<int>(() => MovimentoRelacionado__Ide, dr, alias);
            ChaveNFe = SqlFunction.getIndex<int>(() => ChaveNFe, dr, alias);
            SegundoCodigoBarras = SqlFunction.getIndex<int>(() => SegundoCodigoBarras, dr, alias);
            IndicadorReentrega = SqlFunction.getIndex<int>(() => IndicadorReentrega, dr, alias);
            CondutorNome = SqlFunction.getIndex<int>(() => CondutorNome, dr, alias);
            CondutorCPF = SqlFunction.getIndex<int>(() => CondutorCPF, dr, alias);
            // Each assignment overwrites the lambda's own field. The lambda only names the field,
            // so the order of these lines does not matter.
            CondutorPendente = SqlFunction.getIndex<int>(() => CondutorPendente, dr, alias);
            ValorCarga = SqlFunction.getIndex<int>(() => ValorCarga, dr, alias);
            PesoTotalCarga = SqlFunction.getIndex<int>(() => PesoTotalCarga, dr, alias);
            SaveMachineName = SqlFunction.getIndex<int>(() => SaveMachineName, dr, alias);
            SaveMachineMac = SqlFunction.getIndex<int>(() => SaveMachineMac, dr, alias);
            SaveVersao = SqlFunction.getIndex<int>(() => SaveVersao, dr, alias);
            DataAlteracao = SqlFunction.getIndex<int>(() => DataAlteracao, dr, alias);
            Status = SqlFunction.getIndex<int>(() => Status, dr, alias);
        }

        /// <summary>
        /// The related movement is indexed without an alias. The loading and unloading cities come
        /// from the same table, so each is indexed under its property name as alias, which the
        /// query must give its columns too.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // This record's own columns are looked up with the caller's alias, the same alias
            // allFields accepts when it builds the select list.
            buildIndex(dr, alias);
            // The related movement's ordinals are found with no alias, so its column names must
            // not collide with this table's column names.
            MovimentoRelacionadoDR.buildIndex(dr);
            // The alias is the field name of the nested record, so renaming CidadeCarregamentoDR
            // changes the alias the query must use for those columns.
            CidadeCarregamentoDR.buildIndex(dr, SqlField.onlyField(() => CidadeCarregamentoDR));
            CidadeDescarregamentoDR.buildIndex(dr, SqlField.onlyField(() => CidadeDescarregamentoDR));

        }        

        /// <summary>
        /// Unlike the insert and update lists, this includes Id, so selects built from it return
        /// all 24 columns that buildIndex looks up.
        /// </summary>
        public override string allFields(string alias = null)
        {
            // Each field is qualified with the optional alias. Passing the same alias here and to
            // buildIndex keeps the select list and the ordinal lookup in step.
            return $@"
                {SqlField.get<int>(() => Ide, alias)},
                {SqlField.get<int>(() => Id, alias)},
                {SqlField.get<int>(() => Movimento__Ide, alias)},
                {SqlField.get<int>(() => Tipo, alias)},
                {SqlField.get<int>(() => UFCarregamento, alias)},
                {SqlField.get<int>(() => CidadeNomeCarregamento, alias)},
                {SqlField.get<int>(() => UFPercurso, alias)},
                {SqlField.get<int>(() => InicioViagem, alias)},
                {SqlField.get<int>(() => UFDescarregamento, alias)},
                {SqlField.get<int>(() => CidadeNomeDescarregamento, alias)},
                {SqlField.get<int>(() => MovimentoRelacionado__Ide, alias)},
                {SqlField.get<int>(() => ChaveNFe, alias)},
                {SqlField.get<int>(() => SegundoCodigoBarras, alias)},
                {SqlField.get<int>(() => IndicadorReentrega, alias)},
                {SqlField.get<int>(() => CondutorNome, alias)},
                {SqlField.get<int>(() => CondutorCPF, alias)},
                {SqlField.get<int>(() => CondutorPendente, alias)},
                {SqlField.get<int>(() => ValorCarga, alias)},
                {SqlField.get<int>(() => PesoTotalCarga, alias)},
                {SqlField.get<int>(() => SaveMachineName, alias)},
                {SqlField.get<int>(() => SaveMachineMac, alias)},
                {SqlField.get<int>(() => SaveVersao, alias)},
                {SqlField.get<int>(() => DataAlteracao, alias)},
                {SqlField.get<int>(() => Status, alias)}
                ";
        }
    }
}
