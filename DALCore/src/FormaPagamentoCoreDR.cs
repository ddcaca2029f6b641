/*
 * Maps FormaPagamento entities to and from the FormaPagamento table. It supplies SQL column lists,
 * command parameters and row-to-entity copying to the DataRecord base. Each public int field has
 * two roles: the lambda () => Field identifies its column to the SqlField, SqlFilter and
 * SqlFunction helpers, and the field's value holds that column's ordinal in the current
 * SqlDataReader once buildIndex has run. Reading follows a fixed order: select with allFields or a
 * joined query, call buildIndex or buildIndexJoin on the reader, then call fill or fillJoin for
 * each row. The write fragments name their values through SqlFilter helpers with the same lambdas
 * that name the parameters in getParameters. The four child records at the end carry their own
 * ordinals for joined reads.
 */
namespace DALCore.DataRecords
{
    using DALCore.Databases;
    using DALCore.Databases.SqlRecords;
    using Entity;
    using System;
    using System.Data.SqlClient;
    using Util.Extensions;

    /// <summary>
    /// An instance holds no row data of its own. Its ordinal fields and child records are
    /// overwritten by every buildIndex call, so one instance describes the column layout of the
    /// reader it last indexed. Calling fill on a reader with a different layout reads the positions
    /// recorded for the old one.
    /// </summary>
    public class FormaPagamentoCoreDR : DataRecord<FormaPagamento>
    {
        /// <summary>
        /// Every int field below is a column ordinal, not a value. Each one stays 0 until
        /// buildIndex assigns it, so calling fill first would read column 0 for every property.
        /// Columns reach the helpers only through () =&gt; Field lambdas, so renaming a field
        /// changes what every fragment built from that lambda refers to.
        /// </summary>
        public int Ide;
        public int Descricao;
        public int UtilizarEm;
        public int Tipo;
        public int TipoParcelamento;
        public int AdministradoraCartao__Codigo;
        public int Banco__Codigo;
        public int DividirEm;
        public int Intervalo;
        public int TipoIntervalo;
        public int DiaBase;
        public int ComEntradaObrigatoria;
        public int SolicitarCliente;
        public int SelfSendNfce;
        public int Inativo;
        public int ContaBancariaCarteira__Ide;
        public int UtilizarTef;
        public int ContaBancaria__Ide;
        public int TicketAutomatico;
        public int DataAlteracao;
        public int SelfSendCfe;
        public int LayoutTicket__Ide;
        public int FinanciadoAdministradora;
        public int Comportamento;
        public int SolicitarAutorizacao;
        public int ParcelaQtdeMax;
        public int TabelaPreco__Ide;
        public int ValorMinimoAceito;
        public int UsarComoEntrada;
        public int Status;
        /// <summary>
        /// Id is read in fill, buildIndex and allFields. It is left out of getParameters,
        /// allInsert, allInsertValues and allUpdateValues, so this record reads Id but never writes
        /// it.
        /// </summary>
        public int Id;
        public int EntradaPercMinimo;
        public int ViasTef;
        public int Codigo;

        /// <summary>
        /// Rows are identified by Ide. This uses the same equalOnlyField helper as the entries in
        /// allUpdateValues.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        /// <summary>
        /// Builds one parameter per written column. Each parameter is named with SqlFilter.get, the
        /// same call that produces the entries in allInsertValues, so the names match by
        /// construction. Each SqlDbType has to agree with the reader conversion fill uses for that
        /// column: UniqueIdentifier with toGuid, Bit with toBool, Decimal with toDecimal, DateTime
        /// with toDateTime, Int with toInt, VarChar with toString. Id gets no parameter.
        /// </summary>
        public override SqlParameter[] getParameters(FormaPagamento obj)
        {
            // A new array is built from the given entity on every call; nothing from an earlier
            // call is kept on this record.
            SqlParameter[] pars =
            {
                SqlDbParameter.create(SqlFilter.get(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                        SqlDbParameter.create(SqlFilter.get(() => Descricao), System.Data.SqlDbType.VarChar, obj.Descricao),
                        SqlDbParameter.create(SqlFilter.get(() => UtilizarEm), System.Data.SqlDbType.VarChar, obj.UtilizarEm),
                        SqlDbParameter.create(SqlFilter.get(() => Tipo), System.Data.SqlDbType.Int, obj.Tipo),
                        SqlDbParameter.create(SqlFilter.get(() => TipoParcelamento), System.Data.SqlDbType.VarChar, obj.TipoParcelamento),
                        SqlDbParameter.create(SqlFilter.get(() => AdministradoraCartao__Codigo), System.Data.SqlDbType.Int, obj.AdministradoraCartao__Codigo),
                        SqlDbParameter.create(SqlFilter.get(() => Banco__Codigo), System.Data.SqlDbType.Int, obj.Banco__Codigo),
                        SqlDbParameter.create(SqlFilter.get(() => DividirEm), System.Data.SqlDbType.Int, obj.DividirEm),
                        SqlDbParameter.create(SqlFilter.get(() => Intervalo), System.Data.SqlDbType.Int, obj.Intervalo),
                        SqlDbParameter.create(SqlFilter.get(() => TipoIntervalo), System.Data.SqlDbType.VarChar, obj.TipoIntervalo),
                        SqlDbParameter.create(SqlFilter.get(() => DiaBase), System.Data.SqlDbType.Int, obj.DiaBase),
                        SqlDbParameter.create(SqlFilter.get(() => ComEntradaObrigatoria), System.Data.SqlDbType.Bit, obj.ComEntradaObrigatoria),
                        SqlDbParameter.create(SqlFilter.get(() => SolicitarCliente), System.Data.SqlDbType.Bit, obj.SolicitarCliente),
                        SqlDbParameter.create(SqlFilter.get(() => SelfSendNfce), System.Data.SqlDbType.Bit, obj.SelfSendNfce),
                        SqlDbParameter.create(SqlFilter.get(() => Inativo), System.Data.SqlDbType.Bit, obj.Inativo),
                        SqlDbParameter.create(SqlFilter.get(() => ContaBancariaCarteira__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.ContaBancariaCarteira__Ide),
                        SqlDbParameter.create(SqlFilter.get(() => UtilizarTef), System.Data.SqlDbType.Bit, obj.UtilizarTef),
                        SqlDbParameter.create(SqlFilter.get(() => ContaBancaria__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.ContaBancaria__Ide),
                        SqlDbParameter.create(SqlFilter.get(() => TicketAutomatico), System.Data.SqlDbType.Bit, obj.TicketAutomatico),
                        SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao),
                        SqlDbParameter.create(SqlFilter.get(() => SelfSendCfe), System.Data.SqlDbType.Bit, obj.SelfSendCfe),
                        SqlDbParameter.create(SqlFilter.get(() => LayoutTicket__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.LayoutTicket__Ide),
                        SqlDbParameter.create(SqlFilter.get(() => FinanciadoAdministradora), System.Data.SqlDbType.Bit, obj.FinanciadoAdministradora),
                        SqlDbParameter.create(SqlFilter.get(() => Comportamento), System.Data.SqlDbType.Int, obj.Comportamento),
                        SqlDbParameter.create(SqlFilter.get(() => SolicitarAutorizacao), System.Data.SqlDbType.Bit, obj.SolicitarAutorizacao),
                        SqlDbParameter.create(SqlFilter.get(() => ParcelaQtdeMax), System.Data.SqlDbType.Int, obj.ParcelaQtdeMax),
                        SqlDbParameter.create(SqlFilter.get(() => TabelaPreco__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.TabelaPreco__Ide),
                        SqlDbParameter.create(SqlFilter.get(() => ValorMinimoAceito), System.Data.SqlDbType.Decimal, obj.ValorMinimoAceito),
                        SqlDbParameter.create(SqlFilter.get(() => UsarComoEntrada), System.Data.SqlDbType.Bit, obj.UsarComoEntrada),
                        SqlDbParameter.create(SqlFilter.get(() => Status), System.Data.SqlDbType.Int, obj.Status),
                        SqlDbParameter.create(SqlFilter.get(() => EntradaPercMinimo), System.Data.SqlDbType.Decimal, obj.EntradaPercMinimo),
                        SqlDbParameter.create(SqlFilter.get(() => ViasTef), System.Data.SqlDbType.Int, obj.ViasTef),
                        SqlDbParameter.create(SqlFilter.get(() => Codigo), System.Data.SqlDbType.VarChar, obj.Codigo),
                    };

            return pars;
        }

        /// <summary>
        /// Column list for INSERT, paired by position with allInsertValues, so both lists must keep
        /// the same order. Adding a column means adding it here, in allInsertValues and in
        /// getParameters, and, for reading, in allFields, buildIndex and fill.
        /// </summary>
        public override string allInsert()
        {

            // Uses onlyField rather than SqlField.get, so no table alias is applied. The verbatim
            // string adds leading and trailing whitespace lines, which SQL ignores.
            return $@"
                    {SqlField.onlyField(() => Ide)},
                    {SqlField.onlyField(() => Descricao)},
                    {SqlField.onlyField(() => UtilizarEm)},
                    {SqlField.onlyField(() => Tipo)},
                    {SqlField.onlyField(() => TipoParcelamento)},
                    {SqlField.onlyField(() => AdministradoraCartao__Codigo)},
                    {SqlField.onlyField(() => Banco__Codigo)},
                    {SqlField.onlyField(() => DividirEm)},
                    {SqlField.onlyField(() => Intervalo)},
                    {SqlField.onlyField(() => TipoIntervalo)},
                    {SqlField.onlyField(() => DiaBase)},
                    {SqlField.onlyField(() => ComEntradaObrigatoria)},
                    {SqlField.onlyField(() => SolicitarCliente)},
                    {SqlField.onlyField(() => SelfSendNfce)},
                    {SqlField.onlyField(() => Inativo)},
                    {SqlField.onlyField(() => ContaBancariaCarteira__Ide)},
                    {SqlField.onlyField(() => UtilizarTef)},
                    {SqlField.onlyField(() => ContaBancaria__Ide)},
                    {SqlField.onlyField(() => TicketAutomatico)},
                    {SqlField.onlyField(() => DataAlteracao)},
                    {SqlField.onlyField(() => SelfSendCfe)},
                    {SqlField.onlyField(() => LayoutTicket__Ide)},
                    {SqlField.onlyField(() => FinanciadoAdministradora)},
                    {SqlField.onlyField(() => Comportamento)},
                    {SqlField.onlyField(() => SolicitarAutorizacao)},
                    {SqlField.onlyField(() => ParcelaQtdeMax)},
                    {SqlField.onlyField(() => TabelaPreco__Ide)},
                    {SqlField.onlyField(() => ValorMinimoAceito)},
                    {SqlField.onlyField(() => UsarComoEntrada)},
                    {SqlField.onlyField(() => Status)},
                    {SqlField.onlyField(() => EntradaPercMinimo)},
                    {SqlField.onlyField(() => ViasTef)},
                    {SqlField.onlyField(() => Codigo)}
                    ";
        }
        /// <summary>
        /// Value list for the same INSERT: one SqlFilter.get entry per column of allInsert, in the
        /// same order. For example, the third entry belongs to UtilizarEm in both lists.
        /// </summary>
        public override string allInsertValues()
        {



            // Holds no data, only the names SqlFilter.get produces for each lambda. These are the
            // same names getParameters gives its parameters, so each entry lines up with the value
            // supplied for that column.
            return $@"
                    {SqlFilter.get(() => Ide)},
                    {SqlFilter.get(() => Descricao)},
                    {SqlFilter.get(() => UtilizarEm)},
                    {SqlFilter.get(() => Tipo)},
                    {SqlFilter.get(() => TipoParcelamento)},
                    {SqlFilter.get(() => AdministradoraCartao__Codigo)},
                    {SqlFilter.get(() => Banco__Codigo)},
                    {SqlFilter.get(() => DividirEm)},
                    {SqlFilter.get(() => Intervalo)},
                    {SqlFilter.get(() => TipoIntervalo)},
                    {SqlFilter.get(() => DiaBase)},
                    {SqlFilter.get(() => ComEntradaObrigatoria)},
                    {SqlFilter.get(() => SolicitarCliente)},
                    {SqlFilter.get(() => SelfSendNfce)},
                    {SqlFilter.get(() => Inativo)},
                    {SqlFilter.get(() => ContaBancariaCarteira__Ide)},
                    {SqlFilter.get(() => UtilizarTef)},
                    {SqlFilter.get(() => ContaBancaria__Ide)},
                    {SqlFilter.get(() => TicketAutomatico)},
                    {SqlFilter.get(() => DataAlteracao)},
                    {SqlFilter.get(() => SelfSendCfe)},
                    {SqlFilter.get(() => LayoutTicket__Ide)},
                    {SqlFilter.get(() => FinanciadoAdministradora)},
                    {SqlFilter.get(() => Comportamento)},
                    {SqlFilter.get(() => SolicitarAutorizacao)},
                    {SqlFilter.get(() => ParcelaQtdeMax)},
                    {SqlFilter.get(() => TabelaPreco__Ide)},
                    {SqlFilter.get(() => ValorMinimoAceito)},
                    {SqlFilter.get(() => UsarComoEntrada)},
                    {SqlFilter.get(() => Status)},
                    {SqlFilter.get(() => EntradaPercMinimo)},
                    {SqlFilter.get(() => ViasTef)},
                    {SqlFilter.get(() => Codigo)}
                    ";
        }

        /// <summary>
        /// SET list for UPDATE, built from one equalOnlyField fragment per written column, the same
        /// helper PK uses for its row filter. Ide appears here as well as in PK, so an update also
        /// assigns Ide from the entity's own Ide. Id is absent and is never changed.
        /// </summary>
        public override string allUpdateValues()
        {
            return $@"
                    {SqlFilter.equalOnlyField(() => Ide)},
                    {SqlFilter.equalOnlyField(() => Descricao)},
                    {SqlFilter.equalOnlyField(() => UtilizarEm)},
                    {SqlFilter.equalOnlyField(() => Tipo)},
                    {SqlFilter.equalOnlyField(() => TipoParcelamento)},
                    {SqlFilter.equalOnlyField(() => AdministradoraCartao__Codigo)},
                    {SqlFilter.equalOnlyField(() => Banco__Codigo)},
                    {SqlFilter.equalOnlyField(() => DividirEm)},
                    {SqlFilter.equalOnlyField(() => Intervalo)},
                    {SqlFilter.equalOnlyField(() => TipoIntervalo)},
                    {SqlFilter.equalOnlyField(() => DiaBase)},
                    {SqlFilter.equalOnlyField(() => ComEntradaObrigatoria)},
                    {SqlFilter.equalOnlyField(() => SolicitarCliente)},
                    {SqlFilter.equalOnlyField(() => SelfSendNfce)},
                    {SqlFilter.equalOnlyField(() => Inativo)},
                    {SqlFilter.equalOnlyField(() => ContaBancariaCarteira__Ide)},
                    {SqlFilter.equalOnlyField(() => UtilizarTef)},
                    {SqlFilter.equalOnlyField(() => ContaBancaria__Ide)},
                    {SqlFilter.equalOnlyField(() => TicketAutomatico)},
                    {SqlFilter.equalOnlyField(() => DataAlteracao)},
                    {SqlFilter.equalOnlyField(() => SelfSendCfe)},
                    {SqlFilter.equalOnlyField(() => LayoutTicket__Ide)},
                    {SqlFilter.equalOnlyField(() => FinanciadoAdministradora)},
                    {SqlFilter.equalOnlyField(() => Comportamento)},
                    {SqlFilter.equalOnlyField(() => SolicitarAutorizacao)},
                    {SqlFilter.equalOnlyField(() => ParcelaQtdeMax)},
                    {SqlFilter.equalOnlyField(() => TabelaPreco__Ide)},
                    {SqlFilter.equalOnlyField(() => ValorMinimoAceito)},
                    {SqlFilter.equalOnlyField(() => UsarComoEntrada)},
                    {SqlFilter.equalOnlyField(() => Status)},
                    {SqlFilter.equalOnlyField(() => EntradaPercMinimo)},
                    {SqlFilter.equalOnlyField(() => ViasTef)},
                    {SqlFilter.equalOnlyField(() => Codigo)}
                    ";
        }


        /// <summary>
        /// Copies the current reader row into a new entity, using the ordinals captured by
        /// buildIndex. Nothing here advances the reader, so the caller must already be positioned
        /// on a row. Each conversion call matches the SqlDbType that getParameters gives the same
        /// column.
        /// </summary>
        public override FormaPagamento fill(SqlDataReader dr)
        {
            // A fresh entity on every call, so rows read in a loop never share an instance.
            FormaPagamento formaPagamento = new FormaPagamento();
            // Ide is read with toGuid to match the UniqueIdentifier parameter. The four other
            // __Ide keys below are read the same way.
            formaPagamento.Ide = dr.toGuid(Ide);
            formaPagamento.Descricao = dr.toString(Descricao);
            formaPagamento.UtilizarEm = dr.toString(UtilizarEm);
            formaPagamento.Tipo = dr.toInt(Tipo);
            formaPagamento.TipoParcelamento = dr.toString(TipoParcelamento);
            formaPagamento.AdministradoraCartao__Codigo = dr.toInt(AdministradoraCartao__Codigo);
            formaPagamento.Banco__Codigo = dr.toInt(Banco__Codigo);
            formaPagamento.DividirEm = dr.toInt(DividirEm);
            formaPagamento.Intervalo = dr.toInt(Intervalo);
            formaPagamento.TipoIntervalo = dr.toString(TipoIntervalo);
            formaPagamento.DiaBase = dr.toInt(DiaBase);
            // Every column written as SqlDbType.Bit is read back with toBool. Keep the two sides
            // in step when a flag changes type.
            formaPagamento.ComEntradaObrigatoria = dr.toBool(ComEntradaObrigatoria);
            formaPagamento.SolicitarCliente = dr.toBool(SolicitarCliente);
            formaPagamento.SelfSendNfce = dr.toBool(SelfSendNfce);
            formaPagamento.Inativo = dr.toBool(Inativo);
            formaPagamento.ContaBancariaCarteira__Ide = dr.toGuid(ContaBancariaCarteira__Ide);
            formaPagamento.UtilizarTef = dr.toBool(UtilizarTef);
            formaPagamento.ContaBancaria__Ide = dr.toGuid(ContaBancaria__Ide);
            formaPagamento.TicketAutomatico = dr.toBool(TicketAutomatico);
            // DataAlteracao is read with toDateTime and written as SqlDbType.DateTime.
            formaPagamento.DataAlteracao = dr.toDateTime(DataAlteracao);
            formaPagamento.SelfSendCfe = dr.toBool(SelfSendCfe);
            formaPagamento.LayoutTicket__Ide = dr.toGuid(LayoutTicket__Ide);
            formaPagamento.FinanciadoAdministradora = dr.toBool(FinanciadoAdministradora);
            formaPagamento.Comportamento = dr.toInt(Comportamento);
            formaPagamento.SolicitarAutorizacao = dr.toBool(SolicitarAutorizacao);
            formaPagamento.ParcelaQtdeMax = dr.toInt(ParcelaQtdeMax);
            formaPagamento.TabelaPreco__Ide = dr.toGuid(TabelaPreco__Ide);
            // ValorMinimoAceito and EntradaPercMinimo are the decimal columns, read with toDecimal
            // and written as SqlDbType.Decimal.
            formaPagamento.ValorMinimoAceito = dr.toDecimal(ValorMinimoAceito);
            formaPagamento.UsarComoEntrada = dr.toBool(UsarComoEntrada);
            formaPagamento.Status = dr.toInt(Status);
            // The only place Id reaches the entity. Its ordinal comes from buildIndex, and the
            // column itself from the allFields select list.
            formaPagamento.Id = dr.toInt(Id);
            formaPagamento.EntradaPercMinimo = dr.toDecimal(EntradaPercMinimo);
            formaPagamento.ViasTef = dr.toInt(ViasTef);
            // Codigo is a string, read with toString and written as VarChar. It is separate from
            // the int Id read above.
            formaPagamento.Codigo = dr.toString(Codigo);

            return formaPagamento;
        }

        /// <summary>
        /// Reads one row of a joined query: the base entity first, then four related records from
        /// the same row, each using the ordinals its child record captured in buildIndexJoin. Only
        /// these four relations are attached; LayoutTicket__Ide and TabelaPreco__Ide are filled
        /// only as key values.
        /// </summary>
        public override FormaPagamento fillJoin(SqlDataReader dr)
        {
            // Reusing fill means the base columns are read exactly as in a non-joined query.
            FormaPagamento entity = fill(dr);
            // This and the three lines after it depend on buildIndexJoin having run against a
            // reader with the same columns, since each child record reads with ordinals it stored
            // then.
            entity.AdministradoraCartao = AdministradoraCartaoDR.fill(dr);
            entity.Banco = BancoDR.fill(dr);
            entity.ContaBancariaCarteira = ContaBancariaCarteiraDR.fill(dr);
            entity.ContaBancaria = ContaBancariaDR.fill(dr);

            return entity;
        }

        /// <summary>
        /// Stores, for each column, the ordinal that SqlFunction.getIndex returns for this reader
        /// and the optional alias. allFields accepts the same alias parameter when the select list
        /// is built.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Runs once per reader, before the first fill. The ordinals stay valid for every row
            // of that reader because a result set's column layout does not change between rows.
            this.Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            this.Descricao = SqlFunction.getIndex(() => Descricao, dr, alias);
            this.UtilizarEm = SqlFunction.getIndex(() => UtilizarEm, dr, alias);
            this.Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            this.TipoParcelamento = SqlFunction.getIndex(() => TipoParcelamento, dr, alias);
            this.AdministradoraCartao__Codigo = SqlFunction.getIndex(() => AdministradoraCartao__Codigo, dr, alias);
            this.Banco__Codigo = SqlFunction.getIndex(() => Banco__Codigo, dr, alias);
            this.DividirEm = SqlFunction.getIndex(() => DividirEm, dr, alias);
            this.Intervalo = SqlFunction.getIndex(() => Intervalo, dr, alias);
            this.TipoIntervalo = SqlFunction.getIndex(() => TipoIntervalo, dr, alias);
            this.DiaBase = SqlFunction.getIndex(() => DiaBase, dr, alias);
            this.ComEntradaObrigatoria = SqlFunction.getIndex(() => ComEntradaObrigatoria, dr, alias);
            this.SolicitarCliente = SqlFunction.getIndex(() => SolicitarCliente, dr, alias);
            this.SelfSendNfce = SqlFunction.getIndex(() => SelfSendNfce, dr, alias);
            this.Inativo = SqlFunction.getIndex(() => Inativo, dr, alias);
            this.ContaBancariaCarteira__Ide = SqlFunction.getIndex(() => ContaBancariaCarteira__Ide, dr, alias);
            this.UtilizarTef = SqlFunction.getIndex(() => UtilizarTef, dr, alias);
            this.ContaBancaria__Ide = SqlFunction.getIndex(() => ContaBancaria__Ide, dr, alias);
            this.TicketAutomatico = SqlFunction.getIndex(() => TicketAutomatico, dr, alias);
            this.DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
            this.SelfSendCfe = SqlFunction.getIndex(() => SelfSendCfe, dr, alias);
            this.LayoutTicket__Ide = SqlFunction.getIndex(() => LayoutTicket__Ide, dr, alias);
            this.FinanciadoAdministradora = SqlFunction.getIndex(() => FinanciadoAdministradora, dr, alias);
            this.Comportamento = SqlFunction.getIndex(() => Comportamento, dr, alias);
            this.SolicitarAutorizacao = SqlFunction.getIndex(() => SolicitarAutorizacao, dr, alias);
            this.ParcelaQtdeMax = SqlFunction.getIndex(() => ParcelaQtdeMax, dr, alias);
            this.TabelaPreco__Ide = SqlFunction.getIndex(() => TabelaPreco__Ide, dr, alias);
            this.ValorMinimoAceito = SqlFunction.getIndex(() => ValorMinimoAceito, dr, alias);
            this.UsarComoEntrada = SqlFunction.getIndex(() => UsarComoEntrada, dr, alias);
            this.Status = SqlFunction.getIndex(() => Status, dr, alias);
            // Id is indexed here because allFields selects it, even though no write fragment
            // includes it.
            this.Id = SqlFunction.getIndex(() => Id, dr, alias);
            this.EntradaPercMinimo = SqlFunction.getIndex(() => EntradaPercMinimo, dr, alias);
            this.ViasTef = SqlFunction.getIndex(() => ViasTef, dr, alias);
            this.Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
        }

        /// <summary>
        /// Prepares ordinals for fillJoin: first this table's columns with the given alias, then
        /// each of the four child records against the same reader.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // Must run before the child calls so the base ordinals are set even if a child lookup
            // fails partway.
            buildIndex(dr, alias);

            // The child records are indexed without an alias, so they use their own default lookup
            // whatever alias is passed to this method.
            AdministradoraCartaoDR.buildIndex(dr);
            BancoDR.buildIndex(dr);
            ContaBancariaCarteiraDR.buildIndex(dr);
            ContaBancariaDR.buildIndex(dr);
        }

        /// <summary>
        /// The plain table name. TABLE_ALIAS below names the same table with an alias.
        /// </summary>
        public override string TABLE_NAME { get; } = "FormaPagamento";
        /// <summary>
        /// An AS clause, so SQL built with it refers to the table as FormaPagamentoCoreDR.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "FormaPagamento AS FormaPagamentoCoreDR";


        /// <summary>
        /// Select list for reading. It includes Id, which the write lists omit. Passing an alias
        /// hands it to SqlField.get for every column. Each column listed here has a matching line
        /// in buildIndex and an assignment in fill.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {SqlField.get(() => Ide, alias)},
                {SqlField.get(() => Descricao, alias)},
                {SqlField.get(() => UtilizarEm, alias)},
                {SqlField.get(() => Tipo, alias)},
                {SqlField.get(() => TipoParcelamento, alias)},
                {SqlField.get(() => AdministradoraCartao__Codigo, alias)},
                {SqlField.get(() => Banco__Codigo, alias)},
                {SqlField.get(() => DividirEm, alias)},
                {SqlField.get(() => Intervalo, alias)},
                {SqlField.get(() => TipoIntervalo, alias)},
                {SqlField.get(() => DiaBase, alias)},
                {SqlField.get(() => ComEntradaObrigatoria, alias)},
                {SqlField.get(() => SolicitarCliente, alias)},
                {SqlField.get(() => SelfSendNfce, alias)},
                {SqlField.get(() => Inativo, alias)},
                {SqlField.get(() => ContaBancariaCarteira__Ide, alias)},
                {SqlField.get(() => UtilizarTef, alias)},
                {SqlField.get(() => ContaBancaria__Ide, alias)},
                {SqlField.get(() => TicketAutomatico, alias)},
                {SqlField.get(() => DataAlteracao, alias)},
                {SqlField.get(() => SelfSendCfe, alias)},
                {SqlField.get(() => LayoutTicket__Ide, alias)},
                {SqlField.get(() => FinanciadoAdministradora, alias)},
                {SqlField.get(() => Comportamento, alias)},
                {SqlField.get(() => SolicitarAutorizacao, alias)},
                {SqlField.get(() => ParcelaQtdeMax, alias)},
                {SqlField.get(() => TabelaPreco__Ide, alias)},
                {SqlField.get(() => ValorMinimoAceito, alias)},
                {SqlField.get(() => UsarComoEntrada, alias)},
                {SqlField.get(() => Status, alias)},
                {SqlField.get(() => Id, alias)},
                {SqlField.get(() => EntradaPercMinimo, alias)},
                {SqlField.get(() => ViasTef, alias)},
                {SqlField.get(() => Codigo, alias)}
                ";
        }


        /// <summary>
        /// Child records used only by buildIndexJoin and fillJoin. Each instance belongs to this
        /// record and keeps the ordinals stored by buildIndexJoin for every later fillJoin call.
        /// Sharing one FormaPagamentoCoreDR between readers with different layouts mixes those
        /// ordinals.
        /// </summary>
        public AdministradoraCartaoCoreDR AdministradoraCartaoDR = new AdministradoraCartaoCoreDR();
        public BancoCoreDR BancoDR = new BancoCoreDR();
        public ContaBancariaCarteiraCoreDR ContaBancariaCarteiraDR = new ContaBancariaCarteiraCoreDR();
        public ContaBancariaCoreDR ContaBancariaDR = new ContaBancariaCoreDR();

    }
}
