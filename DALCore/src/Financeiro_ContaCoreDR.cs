/*
 * Converts Financeiro_Conta entities to and from SQL Server rows. It builds SQL text fragments and
 * parameters from member expressions, and reads rows through column ordinals cached on the
 * instance. A read runs allFields for the select list, then buildIndex or buildIndexJoin on the
 * open reader, then fill or fillJoin once per row. A write pairs allInsert with allInsertValues,
 * or allUpdateValues with PK, while getParameters supplies values under the same names. The
 * mutable state is the int ordinal fields here and in the child records, so indexing must come
 * before filling, and one instance should serve one reader at a time.
 */
using Entity;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
namespace DALCore.DataRecords
{
    /// <summary>
    /// Maps one Financeiro_Conta row between SQL Server and the entity. Each int field below holds
    /// no data. It holds the column ordinal that buildIndex finds in the current SqlDataReader, and
    /// fill reads each value by that ordinal. The lambdas such as () =&gt; Ide pass the member name
    /// through an expression, so each field name must match its column name exactly. Renaming a
    /// field renames the column in every generated SQL fragment and parameter.
    /// </summary>
    public class Financeiro_ContaCoreDR : DataRecord<Financeiro_Conta>
    {
        /// <summary>
        /// Child records fill the joined objects in fillJoin. Each keeps its own ordinals, so one
        /// instance must not be shared by readers whose column layouts differ.
        /// </summary>
        public FilialCoreDR FilialDR = new FilialCoreDR();
        /// <summary>
        /// Fills the Caixa property in fillJoin. Both join indexing methods index it with no alias,
        /// so the joined query has to expose its columns under their plain names.
        /// </summary>
        public CaixaCoreDR CaixaDR = new CaixaCoreDR();
        /// <summary>
        /// Fills the Cliente property in fillJoin. Its ordinals come from buildIndexJoin or
        /// buildIndexJoinRelatorio, and both index it with no alias.
        /// </summary>
        public Cli_ForCoreDR ClienteDR = new Cli_ForCoreDR();
        /// <summary>
        /// VendedorDR, Funcionario_AlteracaoObjDR and FuncionarioQuitacaoDR are separate
        /// FuncionarioCoreDR instances. This lets each one hold its own ordinal set.
        /// </summary>
        public FuncionarioCoreDR VendedorDR = new FuncionarioCoreDR();
        /// <summary>
        /// The only child record indexed under an alias, the literal "alteracao" in both join
        /// indexing methods. Its ordinals are resolved apart from VendedorDR's even though both
        /// read FuncionarioCoreDR columns.
        /// </summary>
        public FuncionarioCoreDR Funcionario_AlteracaoObjDR = new FuncionarioCoreDR();
        public FuncionarioCoreDR FuncionarioQuitacaoDR = new FuncionarioCoreDR();
        /// <summary>
        /// Fills AdministradoraCartao. It is the last child indexed in both join indexing methods
        /// and the last object assigned in fillJoin.
        /// </summary>
        public AdministradoraCartaoCoreDR AdministradoraCartaoDR = new AdministradoraCartaoCoreDR();
        public ContaBancariaCarteiraCoreDR ContaBancariaCarteiraDR = new ContaBancariaCarteiraCoreDR();
        /// <summary>
        /// Indexed with no alias like most children. If two unaliased children share a column name
        /// in the select list, the column each one picks depends on SqlFunction.getIndex, so such
        /// names need care when the join query is written.
        /// </summary>
        public PlanoConta1CoreDR PlanoConta1DR = new PlanoConta1CoreDR();

        /// <summary>
        /// Ordinals are per instance state. They are stale until buildIndex runs on the reader
        /// being read, and a second reader with another column order overwrites them.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Sent as UniqueIdentifier and read back with toGuid. Every __Ide column of this class
        /// uses that same pairing, from Cli_For__Ide through FuncionarioQuitacao__Ide.
        /// </summary>
        public int Movimento__Ide;
        /// <summary>
        /// Int on write, toInt on read. Quitacao_Filial__Codigo further down uses the same pairing,
        /// but it is a separate column with its own ordinal.
        /// </summary>
        public int Filial__Codigo;
        /// <summary>
        /// The five text columns from here through Situacao are sent as VarChar and read with
        /// toString. This class applies no length or allowed-value check to them.
        /// </summary>
        public int Pagar_Receber;
        public int Tipo;
        public int Tipo_Conta;
        public int Tipo_Recebimento;
        public int Situacao;
        /// <summary>
        /// Int column holding this row's own reference. The joined Caixa object is read from
        /// CaixaDR's ordinals, so this value and the child's columns are read independently of each
        /// other.
        /// </summary>
        public int Caixa__Codigo;
        /// <summary>
        /// Of the eight __Codigo columns here, this is the only one that is not Int. A change to
        /// its width has to touch both the parameter type and the reader call together.
        /// </summary>
        public int Cliente__Codigo;
        /// <summary>
        /// The row carries both the numeric Cliente__Codigo and this Guid. Each is written and read
        /// on its own, and nothing in this class ties one to the other.
        /// </summary>
        public int Cli_For__Ide;
        public int Plano_Conta__Codigo;
        public int Centro_Custo__Ide;
        /// <summary>
        /// Vendedor__Codigo (Int) and Vendedor__Ide (UniqueIdentifier) are independent columns.
        /// Both are written on every insert and update, whatever the entity holds.
        /// </summary>
        public int Vendedor__Codigo;
        public int Vendedor__Ide;
        /// <summary>
        /// Sequencia, NFCe and NFe are Int columns read with toInt.
        /// </summary>
        public int Sequencia;
        public int NFCe;
        public int NFe;
        /// <summary>
        /// Fatura and Descricao are free text: VarChar on write, toString on read.
        /// </summary>
        public int Fatura;
        public int Descricao;
        /// <summary>
        /// First of five DateTime columns, Emissao through Quitacao_Original, each sent as DateTime
        /// and read with toDateTime. How a null Quitacao reaches the entity is up to toDateTime
        /// alone.
        /// </summary>
        public int Emissao;
        public int Vencimento;
        public int Vencimento_Original;
        public int Quitacao;
        public int Quitacao_Original;
        /// <summary>
        /// Valor, Desconto, Juros, Multa, Valor_Final and Valor_Quitado are six Decimal columns.
        /// This class computes none of them, and Valor_Final is stored as the entity holds it, with
        /// no check against the others.
        /// </summary>
        public int Valor;
        public int Desconto;
        public int Juros;
        public int Multa;
        public int Valor_Final;
        public int Valor_Quitado;
        /// <summary>
        /// Int key of the card entry on this row. The joined AdministradoraCartao object is built
        /// from AdministradoraCartaoDR's own columns, not from this value.
        /// </summary>
        public int AdministradoraCartao__Codigo;
        /// <summary>
        /// Cartao_Numero, Boleto_Nosso_Numero and Boleto_DV are kept as text, VarChar on write and
        /// toString on read, not as numbers.
        /// </summary>
        public int Cartao_Numero;
        public int Boleto_Nosso_Numero;
        public int Boleto_DV;
        /// <summary>
        /// Int, while the four cheque columns after it (Cheque_Agencia through Cheque_Terceiro) are
        /// VarChar.
        /// </summary>
        public int Cheque_Banco__Codigo;
        public int Cheque_Agencia;
        public int Cheque_Conta;
        public int Cheque_Numero;
        public int Cheque_Terceiro;
        /// <summary>
        /// Written from the entity like any other column. This class does not set it to the current
        /// time, so the caller has to do that before an insert or update.
        /// </summary>
        public int Data_Alteracao;
        /// <summary>
        /// Parcela_Numero is Int and Parcela_Descricao is VarChar. The two are separate columns
        /// with no link enforced here.
        /// </summary>
        public int Parcela_Numero;
        public int Parcela_Descricao;
        /// <summary>
        /// Listed in allUpdateValues, so every update rewrites it with whatever the entity holds.
        /// Nothing here keeps it fixed after the insert.
        /// </summary>
        public int Data_Criacao;
        /// <summary>
        /// Written with no underscore, and the column name is taken from the field name exactly, so
        /// it must stay spelled this way.
        /// </summary>
        public int DataCompetencia;
        /// <summary>
        /// Tela_Origem and Tela_Destino are VarChar. They sit next to Ide_Origem and Ide_Destino,
        /// which are UniqueIdentifier columns read with toGuid.
        /// </summary>
        public int Tela_Origem;
        public int Tela_Destino;
        public int Ide_Origem;
        public int Ide_Destino;
        /// <summary>
        /// Machine_Name and Versao are VarChar, sent on both insert and update.
        /// </summary>
        public int Machine_Name;
        /// <summary>
        /// Versao is the 51st entry in both the read and the write lists. From Ide to here,
        /// positions in allFields and allInsert line up one for one.
        /// </summary>
        public int Versao;
        /// <summary>
        /// Id is read by buildIndex, fill and allFields only. It never appears in allInsert,
        /// allInsertValues, allUpdateValues or getParameters, so it is never written from the
        /// entity.
        /// </summary>
        public int Id;
        /// <summary>
        /// The read and write lists part ways here. allFields selects Id between Versao and
        /// Nosso_Numero, and the write lists skip it. In a query built from allFields alone,
        /// Nosso_Numero is the 53rd column (ordinal 52). In allInsert it is the 52nd entry.
        /// </summary>
        public int Nosso_Numero;
        /// <summary>
        /// UniqueIdentifier and toGuid. The same column is written by insert and update and read
        /// back by fill.
        /// </summary>
        public int Conta_Corrente_Carteira__Ide;
        /// <summary>
        /// Save_Machine_Mac, Machine_Mac_Alteracao and Machine_Name_Alteracao are VarChar text
        /// columns.
        /// </summary>
        public int Save_Machine_Mac;
        public int Machine_Mac_Alteracao;
        public int Machine_Name_Alteracao;
        /// <summary>
        /// Funcionario_Alteracao__Ide is a Guid column and the next field, Funcionario_Alteracao,
        /// is an Int column. The two are stored and read separately.
        /// </summary>
        public int Funcionario_Alteracao__Ide;
        public int Funcionario_Alteracao;
        /// <summary>
        /// Status is numeric (Int, toInt), while Situacao above is text (VarChar, toString). Each
        /// has its own column and ordinal.
        /// </summary>
        public int Status;
        public int Quitacao_Filial__Codigo;
        /// <summary>
        /// Controle is Int. ValorLiquido, next, is Decimal and is stored as given, not derived here
        /// from Valor or the adjustments.
        /// </summary>
        public int Controle;
        public int ValorLiquido;
        /// <summary>
        /// NotaEntrada is an Int column read with toInt.
        /// </summary>
        public int NotaEntrada;
        /// <summary>
        /// ModeloDfe is Int, while SerieDfe, SubserieDfe and ChaveDfe after it are VarChar.
        /// </summary>
        public int ModeloDfe;
        public int SerieDfe;
        public int SubserieDfe;
        public int ChaveDfe;
        /// <summary>
        /// EmissaoDfe and DataHoraEntradaDfe are DateTime on both sides. CfopDfe, after them, is
        /// Int.
        /// </summary>
        public int EmissaoDfe;
        public int DataHoraEntradaDfe;
        public int CfopDfe;
        /// <summary>
        /// Start of ten Decimal columns, BcIcmsDfe through ValorTotalDfe. Each is sent as Decimal
        /// and read with toDecimal, and none is computed from another by this class.
        /// </summary>
        public int BcIcmsDfe;
        public int ValorIcmsDfe;
        public int IcmsPercDfe;
        public int BcIcmsStDfe;
        public int ValorIcmsStDfe;
        public int ValorFreteDfe;
        public int ValorSeguroDfe;
        public int ValorOutrosDfe;
        public int ValorDescontoDfe;
        public int ValorTotalDfe;
        public int ConfirmacaoEntregue;
        /// <summary>
        /// UniqueIdentifier on write and toGuid on read, like the key columns.
        /// </summary>
        public int TokenBridge;
        /// <summary>
        /// A Decimal column that sits after TokenBridge, not beside the other Dfe values. The
        /// position only has to stay the same across the lists that keep order.
        /// </summary>
        public int ValorIsencaoDfe;
        /// <summary>
        /// ModalidadeFreteDfe and CstIcmsDfe are Int columns.
        /// </summary>
        public int ModalidadeFreteDfe;
        public int CstIcmsDfe;
        /// <summary>
        /// IdMercos is an Int column written on every insert and update.
        /// </summary>
        public int IdMercos;
        /// <summary>
        /// Last entry in every list. In allInsert, allInsertValues and allUpdateValues it is the
        /// one with no trailing comma, so a column appended after it needs a comma added here
        /// first.
        /// </summary>
        public int FuncionarioQuitacao__Ide;

		

        /// <summary>
        /// TABLE_ALIAS gives the table the class name as its alias. Queries built through
        /// alias-aware helpers can then tell this table's columns apart from joined tables that
        /// share column names.
        /// </summary>
        public override string TABLE_NAME { get; } = "Financeiro_Conta";
        /// <summary>
        /// Because the alias is the class name, once TABLE_ALIAS appears in a FROM clause SQL
        /// Server accepts only Financeiro_ContaCoreDR as the prefix for this table's columns, not
        /// Financeiro_Conta. TABLE_NAME gives the bare name for statements that do not alias the
        /// table.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Financeiro_Conta AS Financeiro_ContaCoreDR";

        /// <summary>
        /// Rows are identified by Ide alone. It is rendered as a column = parameter pair, so
        /// getParameters must keep supplying an Ide parameter for any statement that uses PK.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Ide);

        /// <summary>
        /// Builds one typed parameter per written column. The names come from the same member
        /// expressions as the placeholders in allInsertValues and allUpdateValues, so a column
        /// added to one list needs a matching entry here, or the statement refers to an unsupplied
        /// parameter. The SqlDbType given here is what the server receives, and the type read back
        /// in fill has to agree with it. Cliente__Codigo, for example, is sent as BigInt and read
        /// with toLong, and ConfirmacaoEntregue is sent as Bit and read with toBool.
        /// </summary>
        public override SqlParameter[] getParameters(Financeiro_Conta obj)
        {
            // The placeholders are named, so they bind by name and this array's order is free.
            // What has to match is each name from SqlFilter.get and the same name in
            // allInsertValues or allUpdateValues. The method takes no statement kind, so inserts
            // and updates both get all 87 parameters. obj must not be null, since the first
            // obj.Ide access would throw NullReferenceException.
            SqlParameter[] ret = new []
            {
                    SqlDbParameter.create(SqlFilter.get(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            ,		SqlDbParameter.create(SqlFilter.get(() => Movimento__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Movimento__Ide)
            ,		SqlDbParameter.create(SqlFilter.get(() => Filial__Codigo), System.Data.SqlDbType.Int, obj.Filial__Codigo)
            ,		SqlDbParameter.create(SqlFilter.get(() => Pagar_Receber), System.Data.SqlDbType.VarChar, obj.Pagar_Receber)
            ,		SqlDbParameter.create(SqlFilter.get(() => Tipo), System.Data.SqlDbType.VarChar, obj.Tipo)
            ,		SqlDbParameter.create(SqlFilter.get(() => Tipo_Conta), System.Data.SqlDbType.VarChar, obj.Tipo_Conta)
            ,		SqlDbParameter.create(SqlFilter.get(() => Tipo_Recebimento), System.Data.SqlDbType.VarChar, obj.Tipo_Recebimento)
            ,		SqlDbParameter.create(SqlFilter.get(() => Situacao), System.Data.SqlDbType.VarChar, obj.Situacao)
            ,		SqlDbParameter.create(SqlFilter.get(() => Caixa__Codigo), System.Data.SqlDbType.Int, obj.Caixa__Codigo)
            ,		SqlDbParameter.create(SqlFilter.get(() => Cliente__Codigo), System.Data.SqlDbType.BigInt, obj.Cliente__Codigo)
            ,		SqlDbParameter.create(SqlFilter.get(() => Cli_For__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Cli_For__Ide)
            ,		SqlDbParameter.create(SqlFilter.get(() => Plano_Conta__Codigo), System.Data.SqlDbType.Int, obj.Plano_Conta__Codigo)
            ,		SqlDbParameter.create(SqlFilter.get(() => Centro_Custo__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Centro_Custo__Ide)
            ,		SqlDbParameter.create(SqlFilter.get(() => Vendedor__Codigo), System.Data.SqlDbType.Int, obj.Vendedor__Codigo)
            ,		SqlDbParameter.create(SqlFilter.get(() => Vendedor__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Vendedor__Ide)
            ,		SqlDbParameter.create(SqlFilter.get(() => Sequencia), System.Data.SqlDbType.Int, obj.Sequencia)
            ,		SqlDbParameter.create(SqlFilter.get(() => NFCe), System.Data.SqlDbType.Int, obj.NFCe)
            ,		SqlDbParameter.create(SqlFilter.get(() => NFe), System.Data.SqlDbType.Int, obj.NFe)
            ,		SqlDbParameter.create(SqlFilter.get(() => Fatura), System.Data.SqlDbType.VarChar, obj.Fatura)
            ,		SqlDbParameter.create(SqlFilter.get(() => Descricao), System.Data.SqlDbType.VarChar, obj.Descricao)
            ,		SqlDbParameter.create(SqlFilter.get(() => Emissao), System.Data.SqlDbType.DateTime, obj.Emissao)
            ,		SqlDbParameter.create(SqlFilter.get(() => Vencimento), System.Data.SqlDbType.DateTime, obj.Vencimento)
            ,		SqlDbParameter.create(SqlFilter.get(() => Vencimento_Original), System.Data.SqlDbType.DateTime, obj.Vencimento_Original)
            ,		SqlDbParameter.create(SqlFilter.get(() => Quitacao), System.Data.SqlDbType.DateTime, obj.Quitacao)
            ,		SqlDbParameter.create(SqlFilter.get(() => Quitacao_Original), System.Data.SqlDbType.DateTime, obj.Quitacao_Original)
            ,		SqlDbParameter.create(SqlFilter.get(() => Valor), System.Data.SqlDbType.Decimal, obj.Valor)
            ,		SqlDbParameter.create(SqlFilter.get(() => Desconto), System.Data.SqlDbType.Decimal, obj.Desconto)
            ,		SqlDbParameter.create(SqlFilter.get(() => Juros), System.Data.SqlDbType.Decimal, obj.Juros)
            ,		SqlDbParameter.create(SqlFilter.get(() => Multa), System.Data.SqlDbType.Decimal, obj.Multa)
            ,		SqlDbParameter.create(SqlFilter.get(() => Valor_Final), System.Data.SqlDbType.Decimal, obj.Valor_Final)
            ,		SqlDbParameter.create(SqlFilter.get(() => Valor_Quitado), System.Data.SqlDbType.Decimal, obj.Valor_Quitado)
            ,		SqlDbParameter.create(SqlFilter.get(() => AdministradoraCartao__Codigo), System.Data.SqlDbType.Int, obj.AdministradoraCartao__Codigo)
            ,		SqlDbParameter.create(SqlFilter.get(() => Cartao_Numero), System.Data.SqlDbType.VarChar, obj.Cartao_Numero)
            ,		SqlDbParameter.create(SqlFilter.get(() => Boleto_Nosso_Numero), System.Data.SqlDbType.VarChar, obj.Boleto_Nosso_Numero)
            ,		SqlDbParameter.create(SqlFilter.get(() => Boleto_DV), System.Data.SqlDbType.VarChar, obj.Boleto_DV)
            ,		SqlDbParameter.create(SqlFilter.get(() => Cheque_Banco__Codigo), System.Data.SqlDbType.Int, obj.Cheque_Banco__Codigo)
            ,		SqlDbParameter.create(SqlFilter.get(() => Cheque_Agencia), System.Data.SqlDbType.VarChar, obj.Cheque_Agencia)
            ,		SqlDbParameter.create(SqlFilter.get(() => Cheque_Conta), System.Data.SqlDbType.VarChar, obj.Cheque_Conta)
            ,		SqlDbParameter.create(SqlFilter.get(() => Cheque_Numero), System.Data.SqlDbType.VarChar, obj.Cheque_Numero)
            ,		SqlDbParameter.create(SqlFilter.get(() => Cheque_Terceiro), System.Data.SqlDbType.VarChar, obj.Cheque_Terceiro)
            ,		SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), System.Data.SqlDbType.DateTime, obj.Data_Alteracao)
            ,		SqlDbParameter.create(SqlFilter.get(() => Parcela_Numero), System.Data.SqlDbType.Int, obj.Parcela_Numero)
            ,		SqlDbParameter.create(SqlFilter.get(() => Parcela_Descricao), System.Data.SqlDbType.VarChar, obj.Parcela_Descricao)
            ,		SqlDbParameter.create(SqlFilter.get(() => Data_Criacao), System.Data.SqlDbType.DateTime, obj.Data_Criacao)
            ,		SqlDbParameter.create(SqlFilter.get(() => DataCompetencia), System.Data.SqlDbType.DateTime, obj.DataCompetencia)
            ,		SqlDbParameter.create(SqlFilter.get(() => Tela_Origem), System.Data.SqlDbType.VarChar, obj.Tela_Origem)
            ,		SqlDbParameter.create(SqlFilter.get(() => Tela_Destino), System.Data.SqlDbType.VarChar, obj.Tela_Destino)
            ,		SqlDbParameter.create(SqlFilter.get(() => Ide_Origem), System.Data.SqlDbType.UniqueIdentifier, obj.Ide_Origem)
            ,		SqlDbParameter.create(SqlFilter.get(() => Ide_Destino), System.Data.SqlDbType.UniqueIdentifier, obj.Ide_Destino)
            ,		SqlDbParameter.create(SqlFilter.get(() => Machine_Name), System.Data.SqlDbType.VarChar, obj.Machine_Name)
            ,		SqlDbParameter.create(SqlFilter.get(() => Versao), System.Data.SqlDbType.VarChar, obj.Versao)
            ,		SqlDbParameter.create(SqlFilter.get(() => Nosso_Numero), System.Data.SqlDbType.VarChar, obj.Nosso_Numero)
            ,		SqlDbParameter.create(SqlFilter.get(() => Conta_Corrente_Carteira__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Conta_Corrente_Carteira__Ide)
            ,		SqlDbParameter.create(SqlFilter.get(() => Save_Machine_Mac), System.Data.SqlDbType.VarChar, obj.Save_Machine_Mac)
            ,		SqlDbParameter.create(SqlFilter.get(() => Machine_Mac_Alteracao), System.Data.SqlDbType.VarChar, obj.Machine_Mac_Alteracao)
            ,		SqlDbParameter.create(SqlFilter.get(() => Machine_Name_Alteracao), System.Data.SqlDbType.VarChar, obj.Machine_Name_Alteracao)
            ,		SqlDbParameter.create(SqlFilter.get(() => Funcionario_Alteracao__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Funcionario_Alteracao__Ide)
            ,		SqlDbParameter.create(SqlFilter.get(() => Funcionario_Alteracao), System.Data.SqlDbType.Int, obj.Funcionario_Alteracao)
            ,		SqlDbParameter.create(SqlFilter.get(() => Status), System.Data.SqlDbType.Int, obj.Status)
            ,		SqlDbParameter.create(SqlFilter.get(() => Quitacao_Filial__Codigo), System.Data.SqlDbType.Int, obj.Quitacao_Filial__Codigo)
            ,		SqlDbParameter.create(SqlFilter.get(() => Controle), System.Data.SqlDbType.Int, obj.Controle)
            ,		SqlDbParameter.create(SqlFilter.get(() => ValorLiquido), System.Data.SqlDbType.Decimal, obj.ValorLiquido)
            ,		SqlDbParameter.create(SqlFilter.get(() => NotaEntrada), System.Data.SqlDbType.Int, obj.NotaEntrada)
            ,		SqlDbParameter.create(SqlFilter.get(() => ModeloDfe), System.Data.SqlDbType.Int, obj.ModeloDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => SerieDfe), System.Data.SqlDbType.VarChar, obj.SerieDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => SubserieDfe), System.Data.SqlDbType.VarChar, obj.SubserieDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => ChaveDfe), System.Data.SqlDbType.VarChar, obj.ChaveDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => EmissaoDfe), System.Data.SqlDbType.DateTime, obj.EmissaoDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => DataHoraEntradaDfe), System.Data.SqlDbType.DateTime, obj.DataHoraEntradaDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => CfopDfe), System.Data.SqlDbType.Int, obj.CfopDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => BcIcmsDfe), System.Data.SqlDbType.Decimal, obj.BcIcmsDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => ValorIcmsDfe), System.Data.SqlDbType.Decimal, obj.ValorIcmsDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => IcmsPercDfe), System.Data.SqlDbType.Decimal, obj.IcmsPercDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => BcIcmsStDfe), System.Data.SqlDbType.Decimal, obj.BcIcmsStDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => ValorIcmsStDfe), System.Data.SqlDbType.Decimal, obj.ValorIcmsStDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => ValorFreteDfe), System.Data.SqlDbType.Decimal, obj.ValorFreteDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => ValorSeguroDfe), System.Data.SqlDbType.Decimal, obj.ValorSeguroDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => ValorOutrosDfe), System.Data.SqlDbType.Decimal, obj.ValorOutrosDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => ValorDescontoDfe), System.Data.SqlDbType.Decimal, obj.ValorDescontoDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => ValorTotalDfe), System.Data.SqlDbType.Decimal, obj.ValorTotalDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => ConfirmacaoEntregue), System.Data.SqlDbType.Bit, obj.ConfirmacaoEntregue)
            ,		SqlDbParameter.create(SqlFilter.get(() => TokenBridge), System.Data.SqlDbType.UniqueIdentifier, obj.TokenBridge)
            ,		SqlDbParameter.create(SqlFilter.get(() => ValorIsencaoDfe), System.Data.SqlDbType.Decimal, obj.ValorIsencaoDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => ModalidadeFreteDfe), System.Data.SqlDbType.Int, obj.ModalidadeFreteDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => CstIcmsDfe), System.Data.SqlDbType.Int, obj.CstIcmsDfe)
            ,		SqlDbParameter.create(SqlFilter.get(() => IdMercos), System.Data.SqlDbType.Int, obj.IdMercos)
            ,		SqlDbParameter.create(SqlFilter.get(() => FuncionarioQuitacao__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.FuncionarioQuitacao__Ide)
            };
            // The array has no entry for Id, which matches the insert and update lists that leave
            // that column out.
            return ret;
        }

        /// <summary>
        /// Column list for INSERT. Position n here pairs with position n in allInsertValues, so
        /// both methods must keep the same order and the same count. A field moved in one and not
        /// the other stores values in the wrong columns, or fails on a type mismatch.
        /// </summary>
        public override string allInsert()
        {
            // Plain column names with no alias, since an INSERT target list does not take a table
            // alias. Entries are comma separated and the last one has no trailing comma.
            return @"
                    " + SqlField.onlyField(() => Ide) + @",
                    " + SqlField.onlyField(() => Movimento__Ide) + @",
                    " + SqlField.onlyField(() => Filial__Codigo) + @",
                    " + SqlField.onlyField(() => Pagar_Receber) + @",
                    " + SqlField.onlyField(() => Tipo) + @",
                    " + SqlField.onlyField(() => Tipo_Conta) + @",
                    " + SqlField.onlyField(() => Tipo_Recebimento) + @",
                    " + SqlField.onlyField(() => Situacao) + @",
                    " + SqlField.onlyField(() => Caixa__Codigo) + @",
                    " + SqlField.onlyField(() => Cliente__Codigo) + @",
                    " + SqlField.onlyField(() => Cli_For__Ide) + @",
                    " + SqlField.onlyField(() => Plano_Conta__Codigo) + @",
                    " + SqlField.onlyField(() => Centro_Custo__Ide) + @",
                    " + SqlField.onlyField(() => Vendedor__Codigo) + @",
                    " + SqlField.onlyField(() => Vendedor__Ide) + @",
                    " + SqlField.onlyField(() => Sequencia) + @",
                    " + SqlField.onlyField(() => NFCe) + @",
                    " + SqlField.onlyField(() => NFe) + @",
                    " + SqlField.onlyField(() => Fatura) + @",
                    " + SqlField.onlyField(() => Descricao) + @",
                    " + SqlField.onlyField(() => Emissao) + @",
                    " + SqlField.onlyField(() => Vencimento) + @",
                    " + SqlField.onlyField(() => Vencimento_Original) + @",
                    " + SqlField.onlyField(() => Quitacao) + @",
                    " + SqlField.onlyField(() => Quitacao_Original) + @",
                    " + SqlField.onlyField(() => Valor) + @",
                    " + SqlField.onlyField(() => Desconto) + @",
                    " + SqlField.onlyField(() => Juros) + @",
                    " + SqlField.onlyField(() => Multa) + @",
                    " + SqlField.onlyField(() => Valor_Final) + @",
                    " + SqlField.onlyField(() => Valor_Quitado) + @",
                    " + SqlField.onlyField(() => AdministradoraCartao__Codigo) + @",
                    " + SqlField.onlyField(() => Cartao_Numero) + @",
                    " + SqlField.onlyField(() => Boleto_Nosso_Numero) + @",
                    " + SqlField.onlyField(() => Boleto_DV) + @",
                    " + SqlField.onlyField(() => Cheque_Banco__Codigo) + @",
                    " + SqlField.onlyField(() => Cheque_Agencia) + @",
                    " + SqlField.onlyField(() => Cheque_Conta) + @",
                    " + SqlField.onlyField(() => Cheque_Numero) + @",
                    " + SqlField.onlyField(() => Cheque_Terceiro) + @",
                    " + SqlField.onlyField(() => Data_Alteracao) + @",
                    " + SqlField.onlyField(() => Parcela_Numero) + @",
                    " + SqlField.onlyField(() => Parcela_Descricao) + @",
                    " + SqlField.onlyField(() => Data_Criacao) + @",
                    " + SqlField.onlyField(() => DataCompetencia) + @",
                    " + SqlField.onlyField(() => Tela_Origem) + @",
                    " + SqlField.onlyField(() => Tela_Destino) + @",
                    " + SqlField.onlyField(() => Ide_Origem) + @",
                    " + SqlField.onlyField(() => Ide_Destino) + @",
                    " + SqlField.onlyField(() => Machine_Name) + @",
                    " + SqlField.onlyField(() => Versao) + @",
                    " + SqlField.onlyField(() => Nosso_Numero) + @",
                    " + SqlField.onlyField(() => Conta_Corrente_Carteira__Ide) + @",
                    " + SqlField.onlyField(() => Save_Machine_Mac) + @",
                    " + SqlField.onlyField(() => Machine_Mac_Alteracao) + @",
                    " + SqlField.onlyField(() => Machine_Name_Alteracao) + @",
                    " + SqlField.onlyField(() => Funcionario_Alteracao__Ide) + @",
                    " + SqlField.onlyField(() => Funcionario_Alteracao) + @",
                    " + SqlField.onlyField(() => Status) + @",
                    " + SqlField.onlyField(() => Quitacao_Filial__Codigo) + @",
                    " + SqlField.onlyField(() => Controle) + @",
                    " + SqlField.onlyField(() => ValorLiquido) + @",
                    " + SqlField.onlyField(() => NotaEntrada) + @",
                    " + SqlField.onlyField(() => ModeloDfe) + @",
                    " + SqlField.onlyField(() => SerieDfe) + @",
                    " + SqlField.onlyField(() => SubserieDfe) + @",
                    " + SqlField.onlyField(() => ChaveDfe) + @",
                    " + SqlField.onlyField(() => EmissaoDfe) + @",
                    " + SqlField.onlyField(() => DataHoraEntradaDfe) + @",
                    " + SqlField.onlyField(() => CfopDfe) + @",
                    " + SqlField.onlyField(() => BcIcmsDfe) + @",
                    " + SqlField.onlyField(() => ValorIcmsDfe) + @",
                    " + SqlField.onlyField(() => IcmsPercDfe) + @",
                    " + SqlField.onlyField(() => BcIcmsStDfe) + @",
                    " + SqlField.onlyField(() => ValorIcmsStDfe) + @",
                    " + SqlField.onlyField(() => ValorFreteDfe) + @",
                    " + SqlField.onlyField(() => ValorSeguroDfe) + @",
                    " + SqlField.onlyField(() => ValorOutrosDfe) + @",
                    " + SqlField.onlyField(() => ValorDescontoDfe) + @",
                    " + SqlField.onlyField(() => ValorTotalDfe) + @",
                    " + SqlField.onlyField(() => ConfirmacaoEntregue) + @",
                    " + SqlField.onlyField(() => TokenBridge) + @",
                    " + SqlField.onlyField(() => ValorIsencaoDfe) + @",
                    " + SqlField.onlyField(() => ModalidadeFreteDfe) + @",
                    " + SqlField.onlyField(() => CstIcmsDfe) + @",
                    " + SqlField.onlyField(() => IdMercos) + @",
                    " + SqlField.onlyField(() => FuncionarioQuitacao__Ide) + @"
                    ";
        }

        /// <summary>
        /// Values list for INSERT. Each entry is the parameter placeholder for the column in the
        /// same position of allInsert, and getParameters supplies its value.
        /// </summary>
        public override string allInsertValues()
        {
            // The order must stay identical to allInsert, entry for entry.
            return @"
                    " + SqlFilter.get(() => Ide) + @",
                    " + SqlFilter.get(() => Movimento__Ide) + @",
                    " + SqlFilter.get(() => Filial__Codigo) + @",
                    " + SqlFilter.get(() => Pagar_Receber) + @",
                    " + SqlFilter.get(() => Tipo) + @",
                    " + SqlFilter.get(() => Tipo_Conta) + @",
                    " + SqlFilter.get(() => Tipo_Recebimento) + @",
                    " + SqlFilter.get(() => Situacao) + @",
                    " + SqlFilter.get(() => Caixa__Codigo) + @",
                    " + SqlFilter.get(() => Cliente__Codigo) + @",
                    " + SqlFilter.get(() => Cli_For__Ide) + @",
                    " + SqlFilter.get(() => Plano_Conta__Codigo) + @",
                    " + SqlFilter.get(() => Centro_Custo__Ide) + @",
                    " + SqlFilter.get(() => Vendedor__Codigo) + @",
                    " + SqlFilter.get(() => Vendedor__Ide) + @",
                    " + SqlFilter.get(() => Sequencia) + @",
                    " + SqlFilter.get(() => NFCe) + @",
                    " + SqlFilter.get(() => NFe) + @",
                    " + SqlFilter.get(() => Fatura) + @",
                    " + SqlFilter.get(() => Descricao) + @",
                    " + SqlFilter.get(() => Emissao) + @",
                    " + SqlFilter.get(() => Vencimento) + @",
                    " + SqlFilter.get(() => Vencimento_Original) + @",
                    " + SqlFilter.get(() => Quitacao) + @",
                    " + SqlFilter.get(() => Quitacao_Original) + @",
                    " + SqlFilter.get(() => Valor) + @",
                    " + SqlFilter.get(() => Desconto) + @",
                    " + SqlFilter.get(() => Juros) + @",
                    " + SqlFilter.get(() => Multa) + @",
                    " + SqlFilter.get(() => Valor_Final) + @",
                    " + SqlFilter.get(() => Valor_Quitado) + @",
                    " + SqlFilter.get(() => AdministradoraCartao__Codigo) + @",
                    " + SqlFilter.get(() => Cartao_Numero) + @",
                    " + SqlFilter.get(() => Boleto_Nosso_Numero) + @",
                    " + SqlFilter.get(() => Boleto_DV) + @",
                    " + SqlFilter.get(() => Cheque_Banco__Codigo) + @",
                    " + SqlFilter.get(() => Cheque_Agencia) + @",
                    " + SqlFilter.get(() => Cheque_Conta) + @",
                    " + SqlFilter.get(() => Cheque_Numero) + @",
                    " + SqlFilter.get(() => Cheque_Terceiro) + @",
                    " + SqlFilter.get(() => Data_Alteracao) + @",
                    " + SqlFilter.get(() => Parcela_Numero) + @",
                    " + SqlFilter.get(() => Parcela_Descricao) + @",
                    " + SqlFilter.get(() => Data_Criacao) + @",
                    " + SqlFilter.get(() => DataCompetencia) + @",
                    " + SqlFilter.get(() => Tela_Origem) + @",
                    " + SqlFilter.get(() => Tela_Destino) + @",
                    " + SqlFilter.get(() => Ide_Origem) + @",
                    " + SqlFilter.get(() => Ide_Destino) + @",
                    " + SqlFilter.get(() => Machine_Name) + @",
                    " + SqlFilter.get(() => Versao) + @",
                    " + SqlFilter.get(() => Nosso_Numero) + @",
                    " + SqlFilter.get(() => Conta_Corrente_Carteira__Ide) + @",
                    " + SqlFilter.get(() => Save_Machine_Mac) + @",
                    " + SqlFilter.get(() => Machine_Mac_Alteracao) + @",
                    " + SqlFilter.get(() => Machine_Name_Alteracao) + @",
                    " + SqlFilter.get(() => Funcionario_Alteracao__Ide) + @",
                    " + SqlFilter.get(() => Funcionario_Alteracao) + @",
                    " + SqlFilter.get(() => Status) + @",
                    " + SqlFilter.get(() => Quitacao_Filial__Codigo) + @",
                    " + SqlFilter.get(() => Controle) + @",
                    " + SqlFilter.get(() => ValorLiquido) + @",
                    " + SqlFilter.get(() => NotaEntrada) + @",
                    " + SqlFilter.get(() => ModeloDfe) + @",
                    " + SqlFilter.get(() => SerieDfe) + @",
                    " + SqlFilter.get(() => SubserieDfe) + @",
                    " + SqlFilter.get(() => ChaveDfe) + @",
                    " + SqlFilter.get(() => EmissaoDfe) + @",
                    " + SqlFilter.get(() => DataHoraEntradaDfe) + @",
                    " + SqlFilter.get(() => CfopDfe) + @",
                    " + SqlFilter.get(() => BcIcmsDfe) + @",
                    " + SqlFilter.get(() => ValorIcmsDfe) + @",
                    " + SqlFilter.get(() => IcmsPercDfe) + @",
                    " + SqlFilter.get(() => BcIcmsStDfe) + @",
                    " + SqlFilter.get(() => ValorIcmsStDfe) + @",
                    " + SqlFilter.get(() => ValorFreteDfe) + @",
                    " + SqlFilter.get(() => ValorSeguroDfe) + @",
                    " + SqlFilter.get(() => ValorOutrosDfe) + @",
                    " + SqlFilter.get(() => ValorDescontoDfe) + @",
                    " + SqlFilter.get(() => ValorTotalDfe) + @",
                    " + SqlFilter.get(() => ConfirmacaoEntregue) + @",
                    " + SqlFilter.get(() => TokenBridge) + @",
                    " + SqlFilter.get(() => ValorIsencaoDfe) + @",
                    " + SqlFilter.get(() => ModalidadeFreteDfe) + @",
                    " + SqlFilter.get(() => CstIcmsDfe) + @",
                    " + SqlFilter.get(() => IdMercos) + @",
                    " + SqlFilter.get(() => FuncionarioQuitacao__Ide) + @"
                    ";
        }

        /// <summary>
        /// SET list for UPDATE, written as column = parameter pairs. Ide is included, so Ide is
        /// assigned to its own parameter value. The row filter still comes from PK, so the
        /// parameter must hold the key of the row being changed.
        /// </summary>
        public override string allUpdateValues()
        {
            // Every listed column is overwritten on each update. An entity loaded without some
            // fields sends its defaults for them, and those defaults replace what is stored.
            return @"
                    " + SqlFilter.equalOnlyField(() => Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Movimento__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Filial__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Pagar_Receber) + @",
                    " + SqlFilter.equalOnlyField(() => Tipo) + @",
                    " + SqlFilter.equalOnlyField(() => Tipo_Conta) + @",
                    " + SqlFilter.equalOnlyField(() => Tipo_Recebimento) + @",
                    " + SqlFilter.equalOnlyField(() => Situacao) + @",
                    " + SqlFilter.equalOnlyField(() => Caixa__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Cliente__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Cli_For__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Plano_Conta__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Centro_Custo__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Vendedor__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Vendedor__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Sequencia) + @",
                    " + SqlFilter.equalOnlyField(() => NFCe) + @",
                    " + SqlFilter.equalOnlyField(() => NFe) + @",
                    " + SqlFilter.equalOnlyField(() => Fatura) + @",
                    " + SqlFilter.equalOnlyField(() => Descricao) + @",
                    " + SqlFilter.equalOnlyField(() => Emissao) + @",
                    " + SqlFilter.equalOnlyField(() => Vencimento) + @",
                    " + SqlFilter.equalOnlyField(() => Vencimento_Original) + @",
                    " + SqlFilter.equalOnlyField(() => Quitacao) + @",
                    " + SqlFilter.equalOnlyField(() => Quitacao_Original) + @",
                    " + SqlFilter.equalOnlyField(() => Valor) + @",
                    " + SqlFilter.equalOnlyField(() => Desconto) + @",
                    " + SqlFilter.equalOnlyField(() => Juros) + @",
                    " + SqlFilter.equalOnlyField(() => Multa) + @",
                    " + SqlFilter.equalOnlyField(() => Valor_Final) + @",
                    " + SqlFilter.equalOnlyField(() => Valor_Quitado) + @",
                    " + SqlFilter.equalOnlyField(() => AdministradoraCartao__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Cartao_Numero) + @",
                    " + SqlFilter.equalOnlyField(() => Boleto_Nosso_Numero) + @",
                    " + SqlFilter.equalOnlyField(() => Boleto_DV) + @",
                    " + SqlFilter.equalOnlyField(() => Cheque_Banco__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Cheque_Agencia) + @",
                    " + SqlFilter.equalOnlyField(() => Cheque_Conta) + @",
                    " + SqlFilter.equalOnlyField(() => Cheque_Numero) + @",
                    " + SqlFilter.equalOnlyField(() => Cheque_Terceiro) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Parcela_Numero) + @",
                    " + SqlFilter.equalOnlyField(() => Parcela_Descricao) + @",
                    " + SqlFilter.equalOnlyField(() => Data_Criacao) + @",
                    " + SqlFilter.equalOnlyField(() => DataCompetencia) + @",
                    " + SqlFilter.equalOnlyField(() => Tela_Origem) + @",
                    " + SqlFilter.equalOnlyField(() => Tela_Destino) + @",
                    " + SqlFilter.equalOnlyField(() => Ide_Origem) + @",
                    " + SqlFilter.equalOnlyField(() => Ide_Destino) + @",
                    " + SqlFilter.equalOnlyField(() => Machine_Name) + @",
                    " + SqlFilter.equalOnlyField(() => Versao) + @",
                    " + SqlFilter.equalOnlyField(() => Nosso_Numero) + @",
                    " + SqlFilter.equalOnlyField(() => Conta_Corrente_Carteira__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Save_Machine_Mac) + @",
                    " + SqlFilter.equalOnlyField(() => Machine_Mac_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Machine_Name_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Funcionario_Alteracao__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => Funcionario_Alteracao) + @",
                    " + SqlFilter.equalOnlyField(() => Status) + @",
                    " + SqlFilter.equalOnlyField(() => Quitacao_Filial__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => Controle) + @",
                    " + SqlFilter.equalOnlyField(() => ValorLiquido) + @",
                    " + SqlFilter.equalOnlyField(() => NotaEntrada) + @",
                    " + SqlFilter.equalOnlyField(() => ModeloDfe) + @",
                    " + SqlFilter.equalOnlyField(() => SerieDfe) + @",
                    " + SqlFilter.equalOnlyField(() => SubserieDfe) + @",
                    " + SqlFilter.equalOnlyField(() => ChaveDfe) + @",
                    " + SqlFilter.equalOnlyField(() => EmissaoDfe) + @",
                    " + SqlFilter.equalOnlyField(() => DataHoraEntradaDfe) + @",
                    " + SqlFilter.equalOnlyField(() => CfopDfe) + @",
                    " + SqlFilter.equalOnlyField(() => BcIcmsDfe) + @",
                    " + SqlFilter.equalOnlyField(() => ValorIcmsDfe) + @",
                    " + SqlFilter.equalOnlyField(() => IcmsPercDfe) + @",
                    " + SqlFilter.equalOnlyField(() => BcIcmsStDfe) + @",
                    " + SqlFilter.equalOnlyField(() => ValorIcmsStDfe) + @",
                    " + SqlFilter.equalOnlyField(() => ValorFreteDfe) + @",
                    " + SqlFilter.equalOnlyField(() => ValorSeguroDfe) + @",
                    " + SqlFilter.equalOnlyField(() => ValorOutrosDfe) + @",
                    " + SqlFilter.equalOnlyField(() => ValorDescontoDfe) + @",
                    " + SqlFilter.equalOnlyField(() => ValorTotalDfe) + @",
                    " + SqlFilter.equalOnlyField(() => ConfirmacaoEntregue) + @",
                    " + SqlFilter.equalOnlyField(() => TokenBridge) + @",
                    " + SqlFilter.equalOnlyField(() => ValorIsencaoDfe) + @",
                    " + SqlFilter.equalOnlyField(() => ModalidadeFreteDfe) + @",
                    " + SqlFilter.equalOnlyField(() => CstIcmsDfe) + @",
                    " + SqlFilter.equalOnlyField(() => IdMercos) + @",
                    " + SqlFilter.equalOnlyField(() => FuncionarioQuitacao__Ide) + @"
                    ";
        }

        /// <summary>
        /// Builds the entity from the current reader row using the ordinals stored on this
        /// instance. buildIndex or buildIndexJoin must run on the same reader first. Otherwise the
        /// ordinals are zero and every member reads the first column.
        /// </summary>
        public override Financeiro_Conta fill(SqlDataReader dr)
        {
            // The extension readers toGuid, toInt, toLong, toString, toDateTime, toDecimal and
            // toBool decide how database nulls come out. This method adds no null handling of its
            // own.
            Financeiro_Conta ret = new Financeiro_Conta()
            {
                    Ide=dr.toGuid(Ide)
            ,		Movimento__Ide=dr.toGuid(Movimento__Ide)
            ,		Filial__Codigo=dr.toInt(Filial__Codigo)
            ,		Pagar_Receber=dr.toString(Pagar_Receber)
            ,		Tipo=dr.toString(Tipo)
            ,		Tipo_Conta=dr.toString(Tipo_Conta)
            ,		Tipo_Recebimento=dr.toString(Tipo_Recebimento)
            ,		Situacao=dr.toString(Situacao)
            ,		Caixa__Codigo=dr.toInt(Caixa__Codigo)
            ,		Cliente__Codigo=dr.toLong(Cliente__Codigo)
            ,		Cli_For__Ide=dr.toGuid(Cli_For__Ide)
            ,		Plano_Conta__Codigo=dr.toInt(Plano_Conta__Codigo)
            ,		Centro_Custo__Ide=dr.toGuid(Centro_Custo__Ide)
            ,		Vendedor__Codigo=dr.toInt(Vendedor__Codigo)
            ,		Vendedor__Ide=dr.toGuid(Vendedor__Ide)
            ,		Sequencia=dr.toInt(Sequencia)
            ,		NFCe=dr.toInt(NFCe)
            ,		NFe=dr.toInt(NFe)
            ,		Fatura=dr.toString(Fatura)
            ,		Descricao=dr.toString(Descricao)
            ,		Emissao=dr.toDateTime(Emissao)
            ,		Vencimento=dr.toDateTime(Vencimento)
            ,		Vencimento_Original=dr.toDateTime(Vencimento_Original)
            ,		Quitacao=dr.toDateTime(Quitacao)
            ,		Quitacao_Original=dr.toDateTime(Quitacao_Original)
            ,		Valor=dr.toDecimal(Valor)
            ,		Desconto=dr.toDecimal(Desconto)
            ,		Juros=dr.toDecimal(Juros)
            ,		Multa=dr.toDecimal(Multa)
            ,		Valor_Final=dr.toDecimal(Valor_Final)
            ,		Valor_Quitado=dr.toDecimal(Valor_Quitado)
            ,		AdministradoraCartao__Codigo=dr.toInt(AdministradoraCartao__Codigo)
            ,		Cartao_Numero=dr.toString(Cartao_Numero)
            ,		Boleto_Nosso_Numero=dr.toString(Boleto_Nosso_Numero)
            ,		Boleto_DV=dr.toString(Boleto_DV)
            ,		Cheque_Banco__Codigo=dr.toInt(Cheque_Banco__Codigo)
            ,		Cheque_Agencia=dr.toString(Cheque_Agencia)
            ,		Cheque_Conta=dr.toString(Cheque_Conta)
            ,		Cheque_Numero=dr.toString(Cheque_Numero)
            ,		Cheque_Terceiro=dr.toString(Cheque_Terceiro)
            ,		Data_Alteracao=dr.toDateTime(Data_Alteracao)
            ,		Parcela_Numero=dr.toInt(Parcela_Numero)
            ,		Parcela_Descricao=dr.toString(Parcela_Descricao)
            ,		Data_Criacao=dr.toDateTime(Data_Criacao)
            ,		DataCompetencia=dr.toDateTime(DataCompetencia)
            ,		Tela_Origem=dr.toString(Tela_Origem)
            ,		Tela_Destino=dr.toString(Tela_Destino)
            ,		Ide_Origem=dr.toGuid(Ide_Origem)
            ,		Ide_Destino=dr.toGuid(Ide_Destino)
            ,		Machine_Name=dr.toString(Machine_Name)
            ,		Versao=dr.toString(Versao)
            ,		Id=dr.toInt(Id)
            ,		Nosso_Numero=dr.toString(Nosso_Numero)
            ,		Conta_Corrente_Carteira__Ide=dr.toGuid(Conta_Corrente_Carteira__Ide)
            ,		Save_Machine_Mac=dr.toString(Save_Machine_Mac)
            ,		Machine_Mac_Alteracao=dr.toString(Machine_Mac_Alteracao)
            ,		Machine_Name_Alteracao=dr.toString(Machine_Name_Alteracao)
            ,		Funcionario_Alteracao__Ide=dr.toGuid(Funcionario_Alteracao__Ide)
            ,		Funcionario_Alteracao=dr.toInt(Funcionario_Alteracao)
            ,		Status=dr.toInt(Status)
            ,		Quitacao_Filial__Codigo=dr.toInt(Quitacao_Filial__Codigo)
            ,		Controle=dr.toInt(Controle)
            ,		ValorLiquido=dr.toDecimal(ValorLiquido)
            ,		NotaEntrada=dr.toInt(NotaEntrada)
            ,		ModeloDfe=dr.toInt(ModeloDfe)
            ,		SerieDfe=dr.toString(SerieDfe)
            ,		SubserieDfe=dr.toString(SubserieDfe)
            ,		ChaveDfe=dr.toString(ChaveDfe)
            ,		EmissaoDfe=dr.toDateTime(EmissaoDfe)
            ,		DataHoraEntradaDfe=dr.toDateTime(DataHoraEntradaDfe)
            ,		CfopDfe=dr.toInt(CfopDfe)
            ,		BcIcmsDfe=dr.toDecimal(BcIcmsDfe)
            ,		ValorIcmsDfe=dr.toDecimal(ValorIcmsDfe)
            ,		IcmsPercDfe=dr.toDecimal(IcmsPercDfe)
            ,		BcIcmsStDfe=dr.toDecimal(BcIcmsStDfe)
            ,		ValorIcmsStDfe=dr.toDecimal(ValorIcmsStDfe)
            ,		ValorFreteDfe=dr.toDecimal(ValorFreteDfe)
            ,		ValorSeguroDfe=dr.toDecimal(ValorSeguroDfe)
            ,		ValorOutrosDfe=dr.toDecimal(ValorOutrosDfe)
            ,		ValorDescontoDfe=dr.toDecimal(ValorDescontoDfe)
            ,		ValorTotalDfe=dr.toDecimal(ValorTotalDfe)
            ,		ConfirmacaoEntregue=dr.toBool(ConfirmacaoEntregue)
            ,		TokenBridge=dr.toGuid(TokenBridge)
            ,		ValorIsencaoDfe=dr.toDecimal(ValorIsencaoDfe)
            ,		ModalidadeFreteDfe=dr.toInt(ModalidadeFreteDfe)
            ,		CstIcmsDfe=dr.toInt(CstIcmsDfe)
            ,		IdMercos=dr.toInt(IdMercos)
            ,		FuncionarioQuitacao__Ide=dr.toGuid(FuncionarioQuitacao__Ide)
            };
            // A new entity is built on every call and this instance keeps no reference to it.
            // Callers can keep entities from earlier rows while the instance holds only ordinals.
            // fill assigns no joined objects; fillJoin adds them afterwards.
            return ret;
        }

        /// <summary>
        /// Fills the entry and then each joined object from the same row. This relies on
        /// buildIndexJoin having indexed both this record and every child record against this
        /// reader. A child whose columns are absent from the query reads whatever ordinals it last
        /// had.
        /// </summary>
        public override Financeiro_Conta fillJoin(SqlDataReader dr)
        {
            // The entry's own columns are read first. Each child then reads its own ordinals, so
            // the order of these calls does not change the values.
            Financeiro_Conta ret = fill(dr);
            // fill has already returned the entity. This and the following assignments attach
            // child objects built from the same current row, and nothing here advances the reader
            // between them.
            ret.Filial = FilialDR.fill(dr);
            // CaixaDR reads the columns it resolved with no alias. Its values are independent of
            // Caixa__Codigo on the entry.
            ret.Caixa = CaixaDR.fill(dr);
            // Built from ClienteDR's own ordinals. Cliente__Codigo and Cli_For__Ide on the entry
            // stay as fill read them.
            ret.Cliente = ClienteDR.fill(dr);
            // Two assignments use separate FuncionarioCoreDR instances. If one instance served
            // both, the second buildIndex call would overwrite the first set of ordinals, and
            // Vendedor would read the editor's columns.
            ret.Vendedor = VendedorDR.fill(dr);
            // Reads the columns that the join indexing matched under "alteracao".
            ret.Funcionario_AlteracaoObj = Funcionario_AlteracaoObjDR.fill(dr);
            // The Plano_Conta object is filled by PlanoConta1DR.
            ret.Plano_Conta = PlanoConta1DR.fill(dr);
            // The last child assigned. Only the seven objects set from Filial down to here are
            // filled by this method.
            ret.AdministradoraCartao = AdministradoraCartaoDR.fill(dr);
            // The returned entity carries the entry's own columns plus the seven child objects,
            // all read from one reader row.
            return ret;
        }

        /// <summary>
        /// Resolves each column's ordinal in dr once, so fill can read by index instead of by name
        /// for every row. The alias selects which table's columns are matched when the query
        /// exposes the same column name under several aliases. It must be the same alias that was
        /// passed to allFields.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Each assignment overwrites the previous ordinal. The method must run again for every
            // new reader, even when the query text is the same, before fill is used.
            Ide= SqlFunction.getIndex(() => Ide, dr, alias);
            // getIndex looks each column up by name and alias, so the order of these assignments
            // does not change any ordinal, unlike the order in allInsert. For example, with a
            // query selecting only allFields, Ide would get ordinal 0 and Movimento__Ide 1. If
            // twelve child columns came first, the same two fields would get 12 and 13.
            Movimento__Ide= SqlFunction.getIndex(() => Movimento__Ide, dr, alias);
            // Every lookup gets the same alias. All 88 columns of this record therefore have to
            // sit under one alias in the query, or under none.
            Filial__Codigo= SqlFunction.getIndex(() => Filial__Codigo, dr, alias);
            Pagar_Receber= SqlFunction.getIndex(() => Pagar_Receber, dr, alias);
            Tipo= SqlFunction.getIndex(() => Tipo, dr, alias);
            Tipo_Conta= SqlFunction.getIndex(() => Tipo_Conta, dr, alias);
            Tipo_Recebimento= SqlFunction.getIndex(() => Tipo_Recebimento, dr, alias);
            Situacao= SqlFunction.getIndex(() => Situacao, dr, alias);
            // Resolved under this record's alias, while CaixaDR later looks up its own columns
            // with no alias. The alias is what keeps the two lookups apart.
            Caixa__Codigo= SqlFunction.getIndex(() => Caixa__Codigo, dr, alias);
            // The ordinal found here is the one fill passes to toLong.
            Cliente__Codigo= SqlFunction.getIndex(() => Cliente__Codigo, dr, alias);
            Cli_For__Ide= SqlFunction.getIndex(() => Cli_For__Ide, dr, alias);
            Plano_Conta__Codigo= SqlFunction.getIndex(() => Plano_Conta__Codigo, dr, alias);
            Centro_Custo__Ide= SqlFunction.getIndex(() => Centro_Custo__Ide, dr, alias);
            Vendedor__Codigo= SqlFunction.getIndex(() => Vendedor__Codigo, dr, alias);
            Vendedor__Ide= SqlFunction.getIndex(() => Vendedor__Ide, dr, alias);
            Sequencia= SqlFunction.getIndex(() => Sequencia, dr, alias);
            NFCe= SqlFunction.getIndex(() => NFCe, dr, alias);
            NFe= SqlFunction.getIndex(() => NFe, dr, alias);
            Fatura= SqlFunction.getIndex(() => Fatura, dr, alias);
            Descricao= SqlFunction.getIndex(() => Descricao, dr, alias);
            // The five DateTime ordinals, Emissao through Quitacao_Original, are resolved in a
            // row. fill uses each one with toDateTime.
            Emissao= SqlFunction.getIndex(() => Emissao, dr, alias);
            Vencimento= SqlFunction.getIndex(() => Vencimento, dr, alias);
            Vencimento_Original= SqlFunction.getIndex(() => Vencimento_Original, dr, alias);
            Quitacao= SqlFunction.getIndex(() => Quitacao, dr, alias);
            Quitacao_Original= SqlFunction.getIndex(() => Quitacao_Original, dr, alias);
            // The six Decimal value columns start here. Each ordinal must point at a column
            // toDecimal can read.
            Valor= SqlFunction.getIndex(() => Valor, dr, alias);
            Desconto= SqlFunction.getIndex(() => Desconto, dr, alias);
            Juros= SqlFunction.getIndex(() => Juros, dr, alias);
            Multa= SqlFunction.getIndex(() => Multa, dr, alias);
            Valor_Final= SqlFunction.getIndex(() => Valor_Final, dr, alias);
            Valor_Quitado= SqlFunction.getIndex(() => Valor_Quitado, dr, alias);
            // This record's own card key column. The joined card object's columns are resolved
            // separately by AdministradoraCartaoDR at the end of buildIndexJoin.
            AdministradoraCartao__Codigo= SqlFunction.getIndex(() => AdministradoraCartao__Codigo, dr, alias);
            Cartao_Numero= SqlFunction.getIndex(() => Cartao_Numero, dr, alias);
            Boleto_Nosso_Numero= SqlFunction.getIndex(() => Boleto_Nosso_Numero, dr, alias);
            Boleto_DV= SqlFunction.getIndex(() => Boleto_DV, dr, alias);
            Cheque_Banco__Codigo= SqlFunction.getIndex(() => Cheque_Banco__Codigo, dr, alias);
            Cheque_Agencia= SqlFunction.getIndex(() => Cheque_Agencia, dr, alias);
            Cheque_Conta= SqlFunction.getIndex(() => Cheque_Conta, dr, alias);
            Cheque_Numero= SqlFunction.getIndex(() => Cheque_Numero, dr, alias);
            Cheque_Terceiro= SqlFunction.getIndex(() => Cheque_Terceiro, dr, alias);
            // Data_Alteracao ordinal, used by fill with toDateTime.
            Data_Alteracao= SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Parcela_Numero= SqlFunction.getIndex(() => Parcela_Numero, dr, alias);
            Parcela_Descricao= SqlFunction.getIndex(() => Parcela_Descricao, dr, alias);
            // Data_Criacao and DataCompetencia are looked up by their exact field names, the
            // second with no underscore.
            Data_Criacao= SqlFunction.getIndex(() => Data_Criacao, dr, alias);
            DataCompetencia= SqlFunction.getIndex(() => DataCompetencia, dr, alias);
            Tela_Origem= SqlFunction.getIndex(() => Tela_Origem, dr, alias);
            Tela_Destino= SqlFunction.getIndex(() => Tela_Destino, dr, alias);
            // Ide_Origem and Ide_Destino ordinals, both read with toGuid.
            Ide_Origem= SqlFunction.getIndex(() => Ide_Origem, dr, alias);
            Ide_Destino= SqlFunction.getIndex(() => Ide_Destino, dr, alias);
            Machine_Name= SqlFunction.getIndex(() => Machine_Name, dr, alias);
            Versao= SqlFunction.getIndex(() => Versao, dr, alias);
            // Id is indexed like the other columns, so the query must select it whenever fill is
            // used.
            Id= SqlFunction.getIndex(() => Id, dr, alias);
            // In a query built from allFields alone, this resolves to ordinal 52, one past its
            // 52nd place in allInsert, because Id sits before it in the select list.
            Nosso_Numero= SqlFunction.getIndex(() => Nosso_Numero, dr, alias);
            Conta_Corrente_Carteira__Ide= SqlFunction.getIndex(() => Conta_Corrente_Carteira__Ide, dr, alias);
            Save_Machine_Mac= SqlFunction.getIndex(() => Save_Machine_Mac, dr, alias);
            Machine_Mac_Alteracao= SqlFunction.getIndex(() => Machine_Mac_Alteracao, dr, alias);
            Machine_Name_Alteracao= SqlFunction.getIndex(() => Machine_Name_Alteracao, dr, alias);
            Funcionario_Alteracao__Ide= SqlFunction.getIndex(() => Funcionario_Alteracao__Ide, dr, alias);
            Funcionario_Alteracao= SqlFunction.getIndex(() => Funcionario_Alteracao, dr, alias);
            // Status ordinal, read as an int by fill.
            Status= SqlFunction.getIndex(() => Status, dr, alias);
            Quitacao_Filial__Codigo= SqlFunction.getIndex(() => Quitacao_Filial__Codigo, dr, alias);
            Controle= SqlFunction.getIndex(() => Controle, dr, alias);
            ValorLiquido= SqlFunction.getIndex(() => ValorLiquido, dr, alias);
            NotaEntrada= SqlFunction.getIndex(() => NotaEntrada, dr, alias);
            // ModeloDfe is read with toInt, while SerieDfe, SubserieDfe and ChaveDfe after it are
            // read as strings.
            ModeloDfe= SqlFunction.getIndex(() => ModeloDfe, dr, alias);
            SerieDfe= SqlFunction.getIndex(() => SerieDfe, dr, alias);
            SubserieDfe= SqlFunction.getIndex(() => SubserieDfe, dr, alias);
            ChaveDfe= SqlFunction.getIndex(() => ChaveDfe, dr, alias);
            EmissaoDfe= SqlFunction.getIndex(() => EmissaoDfe, dr, alias);
            DataHoraEntradaDfe= SqlFunction.getIndex(() => DataHoraEntradaDfe, dr, alias);
            CfopDfe= SqlFunction.getIndex(() => CfopDfe, dr, alias);
            // Start of the ten Decimal DFe ordinals, through ValorTotalDfe.
            BcIcmsDfe= SqlFunction.getIndex(() => BcIcmsDfe, dr, alias);
            ValorIcmsDfe= SqlFunction.getIndex(() => ValorIcmsDfe, dr, alias);
            IcmsPercDfe= SqlFunction.getIndex(() => IcmsPercDfe, dr, alias);
            BcIcmsStDfe= SqlFunction.getIndex(() => BcIcmsStDfe, dr, alias);
            ValorIcmsStDfe= SqlFunction.getIndex(() => ValorIcmsStDfe, dr, alias);
            ValorFreteDfe= SqlFunction.getIndex(() => ValorFreteDfe, dr, alias);
            ValorSeguroDfe= SqlFunction.getIndex(() => ValorSeguroDfe, dr, alias);
            ValorOutrosDfe= SqlFunction.getIndex(() => ValorOutrosDfe, dr, alias);
            ValorDescontoDfe= SqlFunction.getIndex(() => ValorDescontoDfe, dr, alias);
            ValorTotalDfe= SqlFunction.getIndex(() => ValorTotalDfe, dr, alias);
            // The ordinal fill hands to toBool.
            ConfirmacaoEntregue= SqlFunction.getIndex(() => ConfirmacaoEntregue, dr, alias);
            TokenBridge= SqlFunction.getIndex(() => TokenBridge, dr, alias);
            ValorIsencaoDfe= SqlFunction.getIndex(() => ValorIsencaoDfe, dr, alias);
            ModalidadeFreteDfe= SqlFunction.getIndex(() => ModalidadeFreteDfe, dr, alias);
            CstIcmsDfe= SqlFunction.getIndex(() => CstIcmsDfe, dr, alias);
            IdMercos= SqlFunction.getIndex(() => IdMercos, dr, alias);
            // The last of the 88 ordinals set here, one for every int field of the class. After
            // this call only the child records' ordinals can still be stale.
            FuncionarioQuitacao__Ide= SqlFunction.getIndex(() => FuncionarioQuitacao__Ide, dr, alias);
        }

        /// <summary>
        /// Indexes this record with the given alias and each child record with no alias, except the
        /// last editor: the seller comes from the same table, so the editor is indexed under the
        /// "alteracao" alias that the query must give it. The other child columns have to be
        /// selectable under their own default names in the joined query.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // The entry is indexed first with the caller's alias. The children follow, and each
            // resolves its own columns separately.
            buildIndex(dr, alias);
            // No alias is passed, so FilialDR matches its columns by plain name. If another
            // unaliased child has a column of the same name, which one each gets depends on
            // SqlFunction.getIndex.
            FilialDR.buildIndex(dr);
            // CaixaDR is indexed with no alias, like FilialDR.
            CaixaDR.buildIndex(dr);
            // ClienteDR is indexed with no alias, so the client columns must be selected under
            // their plain names.
            ClienteDR.buildIndex(dr);
            // VendedorDR and Funcionario_AlteracaoObjDR are both FuncionarioCoreDR. This one
            // matches unaliased names and the next matches "alteracao", which keeps seller and
            // editor columns apart.
            VendedorDR.buildIndex(dr);
            // The literal has to equal the alias written in the query text. Changing one without
            // the other leaves this instance matching a different alias than the query uses.
            Funcionario_AlteracaoObjDR.buildIndex(dr, "alteracao");
            // PlanoConta1DR is indexed with no alias. fillJoin later assigns what it reads to
            // Plano_Conta.
            PlanoConta1DR.buildIndex(dr);
            // The last child indexed. Once it returns, all seven children that fillJoin reads hold
            // ordinals from this reader.
            AdministradoraCartaoDR.buildIndex(dr);
        }

        /// <summary>
        /// Runs the same indexing steps as buildIndexJoin, in the same order. It is used where a
        /// report query selects the same joined set, and the same rule applies: the reader must
        /// contain every child's columns.
        /// </summary>
        public void buildIndexJoinRelatorio(SqlDataReader dr, string alias = null)
        {
            // Same first step as buildIndexJoin, this record under the caller's alias. Neither
            // method calls the other, so a change to one must be copied into the other by hand.
            buildIndex(dr, alias);
            // Filial, Caixa and Cliente are indexed with no alias, in the same order as
            // buildIndexJoin.
            FilialDR.buildIndex(dr);
            CaixaDR.buildIndex(dr);
            ClienteDR.buildIndex(dr);
            // The seller is indexed without an alias, as in buildIndexJoin.
            VendedorDR.buildIndex(dr);
            // The same "alteracao" literal as buildIndexJoin, so a report query has to alias the
            // editor's table that way too.
            Funcionario_AlteracaoObjDR.buildIndex(dr, "alteracao");
            PlanoConta1DR.buildIndex(dr);
            // After this step fillJoin can read the row, since it fills exactly the seven children
            // indexed here.
            AdministradoraCartaoDR.buildIndex(dr);
        }

        /// <summary>
        /// SELECT list for this record. The alias prefixes the columns that pass it, so the text
        /// must be built with the same alias later given to buildIndex. Otherwise the ordinals will
        /// not be found.
        /// </summary>
        public override string allFields(string alias = null)
        {
            // Unlike the insert and update lists, this one includes Id, so reads return the column
            // even though writes never set it.
            return @"
                " + SqlField.get(() => Ide, alias) + @",
                " + SqlField.get(() => Movimento__Ide, alias) + @",
                " + SqlField.get(() => Filial__Codigo, alias) + @",
                " + SqlField.get(() => Pagar_Receber, alias) + @",
                " + SqlField.get(() => Tipo, alias) + @",
                " + SqlField.get(() => Tipo_Conta, alias) + @",
                " + SqlField.get(() => Tipo_Recebimento, alias) + @",
                " + SqlField.get(() => Situacao, alias) + @",
                " + SqlField.get(() => Caixa__Codigo, alias) + @",
                " + SqlField.get(() => Cliente__Codigo, alias) + @",
                " + SqlField.get(() => Cli_For__Ide, alias) + @",
                " + SqlField.get(() => Plano_Conta__Codigo, alias) + @",
                " + SqlField.get(() => Centro_Custo__Ide, alias) + @",
                " + SqlField.get(() => Vendedor__Codigo, alias) + @",
                " + SqlField.get(() => Vendedor__Ide, alias) + @",
                " + SqlField.get(() => Sequencia, alias) + @",
                " + SqlField.get(() => NFCe, alias) + @",
                " + SqlField.get(() => NFe, alias) + @",
                " + SqlField.get(() => Fatura, alias) + @",
                " + SqlField.get(() => Descricao, alias) + @",
                " + SqlField.get(() => Emissao, alias) + @",
                " + SqlField.get(() => Vencimento, alias) + @",
                " + SqlField.get(() => Vencimento_Original, alias) + @",
                " + SqlField.get(() => Quitacao, alias) + @",
                " + SqlField.get(() => Quitacao_Original, alias) + @",
                " + SqlField.get(() => Valor, alias) + @",
                " + SqlField.get(() => Desconto, alias) + @",
                " + SqlField.get(() => Juros, alias) + @",
                " + SqlField.get(() => Multa, alias) + @",
                " + SqlField.get(() => Valor_Final, alias) + @",
                " + SqlField.get(() => Valor_Quitado, alias) + @",
                " + SqlField.get(() => AdministradoraCartao__Codigo, alias) + @",
                " + SqlField.get(() => Cartao_Numero, alias) + @",
                " + SqlField.get(() => Boleto_Nosso_Numero, alias) + @",
                " + SqlField.get(() => Boleto_DV, alias) + @",
                " + SqlField.get(() => Cheque_Banco__Codigo, alias) + @",
                " + SqlField.get(() => Cheque_Agencia, alias) + @",
                " + SqlField.get(() => Cheque_Conta, alias) + @",
                " + SqlField.get(() => Cheque_Numero, alias) + @",
                " + SqlField.get(() => Cheque_Terceiro, alias) + @",
                " + SqlField.get(() => Data_Alteracao, alias) + @",
                " + SqlField.get(() => Parcela_Numero, alias) + @",
                " + SqlField.get(() => Parcela_Descricao, alias) + @",
                " + SqlField.get(() => Data_Criacao, alias) + @",
                " + SqlField.get(() => DataCompetencia, alias) + @",
                " + SqlField.get(() => Tela_Origem, alias) + @",
                " + SqlField.get(() => Tela_Destino, alias) + @",
                " + SqlField.get(() => Ide_Origem, alias) + @",
                " + SqlField.get(() => Ide_Destino, alias) + @",
                " + SqlField.get(() => Machine_Name, alias) + @",
                " + SqlField.get(() => Versao, alias) + @",
                " + SqlField.get(() => Id, alias) + @",
                " + SqlField.get(() => Nosso_Numero, alias) + @",
                " + SqlField.get(() => Conta_Corrente_Carteira__Ide, alias) + @",
                " + SqlField.get(() => Save_Machine_Mac, alias) + @",
                " + SqlField.get(() => Machine_Mac_Alteracao, alias) + @",
                " + SqlField.get(() => Machine_Name_Alteracao, alias) + @",
                " + SqlField.get(() => Funcionario_Alteracao__Ide, alias) + @",
                " + SqlField.get(() => Funcionario_Alteracao, alias) + @",
                " + SqlField.get(() => Status, alias) + @",
                " + SqlField.get(() => Quitacao_Filial__Codigo, alias) + @",
                " + SqlField.get(() => Controle, alias) + @",
                " + SqlField.get(() => ValorLiquido, alias) + @",
                " + SqlField.get(() => NotaEntrada, alias) + @",
                " + SqlField.get(() => ModeloDfe, alias) + @",
                " + SqlField.get(() => SerieDfe, alias) + @",
                " + SqlField.get(() => SubserieDfe, alias) + @",
                " + SqlField.get(() => ChaveDfe, alias) + @",
                " + SqlField.get(() => EmissaoDfe, alias) + @",
                " + SqlField.get(() => DataHoraEntradaDfe, alias) + @",
                " + SqlField.get(() => CfopDfe, alias) + @",
                " + SqlField.get(() => BcIcmsDfe, alias) + @",
                " + SqlField.get(() => ValorIcmsDfe, alias) + @",
                " + SqlField.get(() => IcmsPercDfe, alias) + @",
                " + SqlField.get(() => BcIcmsStDfe, alias) + @",
                " + SqlField.get(() => ValorIcmsStDfe, alias) + @",
                " + SqlField.get(() => ValorFreteDfe, alias) + @",
                " + SqlField.get(() => ValorSeguroDfe, alias) + @",
                " + SqlField.get(() => ValorOutrosDfe, alias) + @",
                " + SqlField.get(() => ValorDescontoDfe, alias) + @",
                " + SqlField.get(() => ValorTotalDfe, alias) + @",
                " + SqlField.get(() => ConfirmacaoEntregue, alias) + @",
                " + SqlField.get(() => TokenBridge, alias) + @",
                " + SqlField.get(() => ValorIsencaoDfe, alias) + @",
                " + SqlField.get(() => ModalidadeFreteDfe, alias) + @",
                " + SqlField.get(() => CstIcmsDfe, alias) + @",
                " + SqlField.get(() => IdMercos, alias) + @",
                " + SqlField.get(() => FuncionarioQuitacao__Ide, alias) + @"
                ";
        }

    }
}
