/*
 * Maps the Movimento_Financeiro table to and from the Movimento_Financeiro entity through
 * SqlClient. Each int field of the record class is named after a column and does two jobs. Lambdas
 * such as () => Ide hand the member's name to the SqlField, SqlFilter and SqlFunction helpers,
 * which build column lists, placeholders and assignments from it. The int itself holds that
 * column's ordinal in the current reader. Writes combine getParameters with allInsert,
 * allInsertValues or allUpdateValues and the PK filter, while reads need buildIndex or
 * buildIndexJoin on a reader before fill or fillJoin turn its rows into entities.
 */
using System;
using System.Data.SqlClient;

using System.Linq.Expressions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util;
using System.Data;
using Util.Extensions;
using Entity;
namespace DALCore.DataRecords
{
    /// <summary>
    /// Record definition for Movimento_Financeiro. An instance holds ordinal state for one reader
    /// layout at a time, plus six helper records of its own for the joined tables. Calling
    /// buildIndex again overwrites every ordinal, so the indexes always describe the reader most
    /// recently passed in.
    /// </summary>
    public class Movimento_FinanceiroCoreDR : DataRecord<Movimento_Financeiro>
    {

        /// <summary>
        /// Bare table name, for statements that do not qualify columns with an alias.
        /// </summary>
        public override string TABLE_NAME { get; } = "Movimento_Financeiro";
        /// <summary>
        /// Table plus alias for FROM clauses. The alias equals the class name, so SQL that
        /// qualifies columns with that name must use this form of the table.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Movimento_Financeiro AS Movimento_FinanceiroCoreDR";
        /// <summary>
        /// Key filter used to target a single row in updates and similar statements.
        /// </summary>
        public override String PK
        {
            get
            {
                // Built from Ide alone, so the key is one column. The filter reads its value from
                // the Ide parameter that getParameters supplies.
                return SqlFilter.equalOnlyField(() => Ide);
            }
        }

        /// <summary>
        /// Like every int below, this holds a reader ordinal set by buildIndex, not row data. The
        /// entity's own Ide is read as a Guid.
        /// </summary>
        public int Ide;
        public int Movimento__Ide;
        public int Filial;
        public int Sequencia;
        public int Tipo;
        public int Banco__Codigo;
        public int AdministradoraCartao__Codigo;
        public int Linha;
        /// <summary>
        /// Ordinal of the due-date column. The matching parameter is DateTime and fill reads it
        /// with toDateTime.
        /// </summary>
        public int Vencimento;
        /// <summary>
        /// Ordinal of the amount column. The value itself is a decimal: SqlDbType.Decimal in
        /// getParameters and toDecimal in fill.
        /// </summary>
        public int Valor;
        public int Cheque_Numero;
        public int Cheque_Terceiro;
        public int Cheque_Agencia;
        public int Cheque_Conta;
        public int Cartao_Numero;
        public int Cartao_Qtde;
        public int Tipo_Parcelamento;
        public int Forma_Pagamento__Ide;
        public int Parcelamento_Numero;
        public int Conta_Corrente__Ide;
        public int Conta_Corrente_Carteira__Ide;
        public int Save_Machine_Name;
        public int Save_Versao;
        public int Data_Alteracao;
        public int Save_Machine_Mac;
        public int Machine_Name_Alteracao;
        public int Machine_Mac_Alteracao;
        public int Liberar_Movimento;
        public int Status;
        public int Movimento_TEF__Ide;
        public int Finalidade;
        public int Descricao;
        /// <summary>
        /// Declared out of column order, but every generated list places DataCompetencia right
        /// after Vencimento. Keep the lists consistent with each other rather than with this
        /// declaration order.
        /// </summary>
        public int DataCompetencia;
        /// <summary>
        /// Ordinal of a column that getParameters sends as UniqueIdentifier and fill reads as a
        /// Guid.
        /// </summary>
        public int TokenBridge;
        public int FormaPagamentoParcela__Ide;
        public int FormaPagamentoJuros;
        public int FormaPagamentoDesconto;


        /// <summary>
        /// Builds one named parameter per column from the entity, for use with the statement text
        /// from allInsertValues, allUpdateValues and PK.
        /// </summary>
        public override SqlParameter[] getParameters(Movimento_Financeiro obj)
        {
            // Each entry takes its name from SqlFilter.get on the same member that allInsertValues
            // uses, so the placeholder text and the parameter name match. The SqlDbType must agree
            // with the reader call in fill: UniqueIdentifier with toGuid, VarChar with toString,
            // Int with toInt, DateTime with toDateTime, Decimal with toDecimal. A column added to
            // the record needs an entry here as well as in every list and in fill.
            var Parms = new SqlParameter[] {
                    SqlDbParameter.create(SqlFilter.get(()=> Ide), SqlDbType.UniqueIdentifier, obj.Ide), SqlDbParameter.create(SqlFilter.get(()=> Movimento__Ide), SqlDbType.UniqueIdentifier, obj.Movimento__Ide), SqlDbParameter.create(SqlFilter.get(()=> Filial), SqlDbType.Int, obj.Filial), SqlDbParameter.create(SqlFilter.get(()=> Sequencia), SqlDbType.Int, obj.Sequencia), SqlDbParameter.create(SqlFilter.get(()=> Tipo), SqlDbType.VarChar, obj.Tipo), SqlDbParameter.create(SqlFilter.get(()=> Banco__Codigo), SqlDbType.Int, obj.Banco__Codigo), SqlDbParameter.create(SqlFilter.get(()=> AdministradoraCartao__Codigo), SqlDbType.Int, obj.AdministradoraCartao__Codigo), SqlDbParameter.create(SqlFilter.get(()=> Linha), SqlDbType.Int, obj.Linha), SqlDbParameter.create(SqlFilter.get(()=> Vencimento), SqlDbType.DateTime, obj.Vencimento), SqlDbParameter.create(SqlFilter.get(()=> DataCompetencia), SqlDbType.DateTime, obj.DataCompetencia), SqlDbParameter.create(SqlFilter.get(()=> Valor), SqlDbType.Decimal, obj.Valor), SqlDbParameter.create(SqlFilter.get(()=> Cheque_Numero), SqlDbType.VarChar, obj.Cheque_Numero), SqlDbParameter.create(SqlFilter.get(()=> Cheque_Terceiro), SqlDbType.VarChar, obj.Cheque_Terceiro), SqlDbParameter.create(SqlFilter.get(()=> Cheque_Agencia), SqlDbType.VarChar, obj.Cheque_Agencia), SqlDbParameter.create(SqlFilter.get(()=> Cheque_Conta), SqlDbType.VarChar, obj.Cheque_Conta), SqlDbParameter.create(SqlFilter.get(()=> Cartao_Numero), SqlDbType.VarChar, obj.Cartao_Numero), SqlDbParameter.create(SqlFilter.get(()=> Cartao_Qtde), SqlDbType.Int, obj.Cartao_Qtde), SqlDbParameter.create(SqlFilter.get(()=> Tipo_Parcelamento), SqlDbType.VarChar, obj.Tipo_Parcelamento), SqlDbParameter.create(SqlFilter.get(()=> Forma_Pagamento__Ide), SqlDbType.UniqueIdentifier, obj.Forma_Pagamento__Ide), SqlDbParameter.create(SqlFilter.get(()=> Parcelamento_Numero), SqlDbType.VarChar, obj.Parcelamento_Numero), SqlDbParameter.create(SqlFilter.get(()=> Conta_Corrente__Ide), SqlDbType.UniqueIdentifier, obj.Conta_Corrente__Ide), SqlDbParameter.create(SqlFilter.get(()=> Conta_Corrente_Carteira__Ide), SqlDbType.UniqueIdentifier, obj.Conta_Corrente_Carteira__Ide), SqlDbParameter.create(SqlFilter.get(()=> Save_Machine_Name), SqlDbType.VarChar, obj.Save_Machine_Name), SqlDbParameter.create(SqlFilter.get(()=> Save_Versao), SqlDbType.VarChar, obj.Save_Versao), SqlDbParameter.create(SqlFilter.get(()=> Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao), SqlDbParameter.create(SqlFilter.get(()=> Save_Machine_Mac), SqlDbType.VarChar, obj.Save_Machine_Mac), SqlDbParameter.create(SqlFilter.get(()=> Machine_Name_Alteracao), SqlDbType.VarChar, obj.Machine_Name_Alteracao), SqlDbParameter.create(SqlFilter.get(()=> Machine_Mac_Alteracao), SqlDbType.VarChar, obj.Machine_Mac_Alteracao), SqlDbParameter.create(SqlFilter.get(()=> Liberar_Movimento), SqlDbType.Int, obj.Liberar_Movimento), SqlDbParameter.create(SqlFilter.get(()=> Status), SqlDbType.Int, obj.Status), SqlDbParameter.create(SqlFilter.get(()=> Movimento_TEF__Ide), SqlDbType.UniqueIdentifier, obj.Movimento_TEF__Ide), SqlDbParameter.create(SqlFilter.get(()=> Finalidade), SqlDbType.Int, obj.Finalidade), SqlDbParameter.create(SqlFilter.get(()=> Descricao), SqlDbType.VarChar, obj.Descricao), SqlDbParameter.create(SqlFilter.get(()=> TokenBridge), SqlDbType.UniqueIdentifier, obj.TokenBridge), SqlDbParameter.create(SqlFilter.get(()=> FormaPagamentoParcela__Ide), SqlDbType.UniqueIdentifier, obj.FormaPagamentoParcela__Ide), SqlDbParameter.create(SqlFilter.get(()=> FormaPagamentoJuros), SqlDbType.Decimal, obj.FormaPagamentoJuros), SqlDbParameter.create(SqlFilter.get(()=> FormaPagamentoDesconto), SqlDbType.Decimal, obj.FormaPagamentoDesconto), 
                    };
            // Returns all 37 parameters, including Ide. The same array therefore serves an insert,
            // and an update filtered by PK.
            return Parms;
        }

        /// <summary>
        /// Column-name list for an INSERT, with no alias, because INSERT target columns are not
        /// qualified.
        /// </summary>
        public override String allInsert()
        {
            // The order here must match allInsertValues entry by entry, because an INSERT pairs
            // columns and values by position. Moving one line without moving its partner stores
            // values in the wrong columns.
            return $@"
                    {SqlField.onlyField(()=> Ide)},
                    {SqlField.onlyField(()=> Movimento__Ide)},
                    {SqlField.onlyField(()=> Filial)},
                    {SqlField.onlyField(()=> Sequencia)},
                    {SqlField.onlyField(()=> Tipo)},
                    {SqlField.onlyField(()=> Banco__Codigo)},
                    {SqlField.onlyField(()=> AdministradoraCartao__Codigo)},
                    {SqlField.onlyField(()=> Linha)},
                    {SqlField.onlyField(()=> Vencimento)},
                    {SqlField.onlyField(()=> DataCompetencia)},
                    {SqlField.onlyField(()=> Valor)},
                    {SqlField.onlyField(()=> Cheque_Numero)},
                    {SqlField.onlyField(()=> Cheque_Terceiro)},
                    {SqlField.onlyField(()=> Cheque_Agencia)},
                    {SqlField.onlyField(()=> Cheque_Conta)},
                    {SqlField.onlyField(()=> Cartao_Numero)},
                    {SqlField.onlyField(()=> Cartao_Qtde)},
                    {SqlField.onlyField(()=> Tipo_Parcelamento)},
                    {SqlField.onlyField(()=> Forma_Pagamento__Ide)},
                    {SqlField.onlyField(()=> Parcelamento_Numero)},
                    {SqlField.onlyField(()=> Conta_Corrente__Ide)},
                    {SqlField.onlyField(()=> Conta_Corrente_Carteira__Ide)},
                    {SqlField.onlyField(()=> Save_Machine_Name)},
                    {SqlField.onlyField(()=> Save_Versao)},
                    {SqlField.onlyField(()=> Data_Alteracao)},
                    {SqlField.onlyField(()=> Save_Machine_Mac)},
                    {SqlField.onlyField(()=> Machine_Name_Alteracao)},
                    {SqlField.onlyField(()=> Machine_Mac_Alteracao)},
                    {SqlField.onlyField(()=> Liberar_Movimento)},
                    {SqlField.onlyField(()=> Status)},
                    {SqlField.onlyField(()=> Movimento_TEF__Ide)},
                    {SqlField.onlyField(()=> Finalidade)},
                    {SqlField.onlyField(()=> Descricao)},
                    {SqlField.onlyField(()=> TokenBridge)},
                    {SqlField.onlyField(()=> FormaPagamentoParcela__Ide)},
                    {SqlField.onlyField(()=> FormaPagamentoJuros)},
                    {SqlField.onlyField(()=> FormaPagamentoDesconto)}
                    ";
        }
        /// <summary>
        /// Placeholder list for the VALUES part of an INSERT, one entry per column named in
        /// allInsert.
        /// </summary>
        public override String allInsertValues()
        {
            // Uses SqlFilter.get, the same helper that names the parameters in getParameters. Each
            // placeholder therefore resolves to a parameter in that array.
            return $@"
                    {SqlFilter.get(()=> Ide)},
                    {SqlFilter.get(()=> Movimento__Ide)},
                    {SqlFilter.get(()=> Filial)},
                    {SqlFilter.get(()=> Sequencia)},
                    {SqlFilter.get(()=> Tipo)},
                    {SqlFilter.get(()=> Banco__Codigo)},
                    {SqlFilter.get(()=> AdministradoraCartao__Codigo)},
                    {SqlFilter.get(()=> Linha)},
                    {SqlFilter.get(()=> Vencimento)},
                    {SqlFilter.get(()=> DataCompetencia)},
                    {SqlFilter.get(()=> Valor)},
                    {SqlFilter.get(()=> Cheque_Numero)},
                    {SqlFilter.get(()=> Cheque_Terceiro)},
                    {SqlFilter.get(()=> Cheque_Agencia)},
                    {SqlFilter.get(()=> Cheque_Conta)},
                    {SqlFilter.get(()=> Cartao_Numero)},
                    {SqlFilter.get(()=> Cartao_Qtde)},
                    {SqlFilter.get(()=> Tipo_Parcelamento)},
                    {SqlFilter.get(()=> Forma_Pagamento__Ide)},
                    {SqlFilter.get(()=> Parcelamento_Numero)},
                    {SqlFilter.get(()=> Conta_Corrente__Ide)},
                    {SqlFilter.get(()=> Conta_Corrente_Carteira__Ide)},
                    {SqlFilter.get(()=> Save_Machine_Name)},
                    {SqlFilter.get(()=> Save_Versao)},
                    {SqlFilter.get(()=> Data_Alteracao)},
                    {SqlFilter.get(()=> Save_Machine_Mac)},
                    {SqlFilter.get(()=> Machine_Name_Alteracao)},
                    {SqlFilter.get(()=> Machine_Mac_Alteracao)},
                    {SqlFilter.get(()=> Liberar_Movimento)},
                    {SqlFilter.get(()=> Status)},
                    {SqlFilter.get(()=> Movimento_TEF__Ide)},
                    {SqlFilter.get(()=> Finalidade)},
                    {SqlFilter.get(()=> Descricao)},
                    {SqlFilter.get(()=> TokenBridge)},
                    {SqlFilter.get(()=> FormaPagamentoParcela__Ide)},
                    {SqlFilter.get(()=> FormaPagamentoJuros)},
                    {SqlFilter.get(()=> FormaPagamentoDesconto)}
                    ";
        }
        /// <summary>
        /// SET list for an UPDATE, pairing each column with its placeholder.
        /// </summary>
        public override String allUpdateValues()
        {
            // Ide is included here too. equalOnlyField with () => Ide is also what PK returns, so
            // the column is assigned from the same parameter the key filter reads, and its value
            // is rewritten unchanged. The final entry has no trailing comma, so text appended
            // after this string must add its own separator.
            return $@"
                    {SqlFilter.equalOnlyField(()=> Ide)},
                    {SqlFilter.equalOnlyField(()=> Movimento__Ide)},
                    {SqlFilter.equalOnlyField(()=> Filial)},
                    {SqlFilter.equalOnlyField(()=> Sequencia)},
                    {SqlFilter.equalOnlyField(()=> Tipo)},
                    {SqlFilter.equalOnlyField(()=> Banco__Codigo)},
                    {SqlFilter.equalOnlyField(()=> AdministradoraCartao__Codigo)},
                    {SqlFilter.equalOnlyField(()=> Linha)},
                    {SqlFilter.equalOnlyField(()=> Vencimento)},
                    {SqlFilter.equalOnlyField(()=> DataCompetencia)},
                    {SqlFilter.equalOnlyField(()=> Valor)},
                    {SqlFilter.equalOnlyField(()=> Cheque_Numero)},
                    {SqlFilter.equalOnlyField(()=> Cheque_Terceiro)},
                    {SqlFilter.equalOnlyField(()=> Cheque_Agencia)},
                    {SqlFilter.equalOnlyField(()=> Cheque_Conta)},
                    {SqlFilter.equalOnlyField(()=> Cartao_Numero)},
                    {SqlFilter.equalOnlyField(()=> Cartao_Qtde)},
                    {SqlFilter.equalOnlyField(()=> Tipo_Parcelamento)},
                    {SqlFilter.equalOnlyField(()=> Forma_Pagamento__Ide)},
                    {SqlFilter.equalOnlyField(()=> Parcelamento_Numero)},
                    {SqlFilter.equalOnlyField(()=> Conta_Corrente__Ide)},
                    {SqlFilter.equalOnlyField(()=> Conta_Corrente_Carteira__Ide)},
                    {SqlFilter.equalOnlyField(()=> Save_Machine_Name)},
                    {SqlFilter.equalOnlyField(()=> Save_Versao)},
                    {SqlFilter.equalOnlyField(()=> Data_Alteracao)},
                    {SqlFilter.equalOnlyField(()=> Save_Machine_Mac)},
                    {SqlFilter.equalOnlyField(()=> Machine_Name_Alteracao)},
                    {SqlFilter.equalOnlyField(()=> Machine_Mac_Alteracao)},
                    {SqlFilter.equalOnlyField(()=> Liberar_Movimento)},
                    {SqlFilter.equalOnlyField(()=> Status)},
                    {SqlFilter.equalOnlyField(()=> Movimento_TEF__Ide)},
                    {SqlFilter.equalOnlyField(()=> Finalidade)},
                    {SqlFilter.equalOnlyField(()=> Descricao)},
                    {SqlFilter.equalOnlyField(()=> TokenBridge)},
                    {SqlFilter.equalOnlyField(()=> FormaPagamentoParcela__Ide)},
                    {SqlFilter.equalOnlyField(()=> FormaPagamentoJuros)},
                    {SqlFilter.equalOnlyField(()=> FormaPagamentoDesconto)}
                    ";
        }
        /// <summary>
        /// Preeche o Model com o Resultado do Reader
        /// </summary>
        public override Movimento_Financeiro fill(SqlDataReader dr)
        {
            // Only this entity's own columns are read here. The navigation properties filled by
            // fillJoin stay as the entity constructor leaves them.
            Movimento_Financeiro obj = new Movimento_Financeiro();

            // Each read uses the ordinal that buildIndex stored in the like-named field. If
            // buildIndex was not run on this reader's layout, the ordinals are stale or zero, and
            // values come from the wrong column.
            obj.Ide = dr.toGuid(Ide);
            obj.Movimento__Ide = dr.toGuid(Movimento__Ide);
            obj.Filial = dr.toInt(Filial);
            obj.Sequencia = dr.toInt(Sequencia);
            obj.Tipo = dr.toString(Tipo);
            obj.Banco__Codigo = dr.toInt(Banco__Codigo);
            obj.AdministradoraCartao__Codigo = dr.toInt(AdministradoraCartao__Codigo);
            obj.Linha = dr.toInt(Linha);
            // Read with toDateTime, matching SqlDbType.DateTime in getParameters. Null handling is
            // up to the reader extension.
            obj.Vencimento = dr.toDateTime(Vencimento);
            obj.DataCompetencia = dr.toDateTime(DataCompetencia);
            // Read as decimal through the ordinal held in the int field Valor, matching
            // SqlDbType.Decimal on write.
            obj.Valor = dr.toDecimal(Valor);
            obj.Cheque_Numero = dr.toString(Cheque_Numero);
            obj.Cheque_Terceiro = dr.toString(Cheque_Terceiro);
            obj.Cheque_Agencia = dr.toString(Cheque_Agencia);
            obj.Cheque_Conta = dr.toString(Cheque_Conta);
            obj.Cartao_Numero = dr.toString(Cartao_Numero);
            obj.Cartao_Qtde = dr.toInt(Cartao_Qtde);
            obj.Tipo_Parcelamento = dr.toString(Tipo_Parcelamento);
            obj.Forma_Pagamento__Ide = dr.toGuid(Forma_Pagamento__Ide);
            obj.Parcelamento_Numero = dr.toString(Parcelamento_Numero);
            obj.Conta_Corrente__Ide = dr.toGuid(Conta_Corrente__Ide);
            obj.Conta_Corrente_Carteira__Ide = dr.toGuid(Conta_Corrente_Carteira__Ide);
            obj.Save_Machine_Name = dr.toString(Save_Machine_Name);
            obj.Save_Versao = dr.toString(Save_Versao);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Save_Machine_Mac = dr.toString(Save_Machine_Mac);
            obj.Machine_Name_Alteracao = dr.toString(Machine_Name_Alteracao);
            obj.Machine_Mac_Alteracao = dr.toString(Machine_Mac_Alteracao);
            obj.Liberar_Movimento = dr.toInt(Liberar_Movimento);
            obj.Status = dr.toInt(Status);
            obj.Movimento_TEF__Ide = dr.toGuid(Movimento_TEF__Ide);
            obj.Finalidade = dr.toInt(Finalidade);
            obj.Descricao = dr.toString(Descricao);
            obj.TokenBridge = dr.toGuid(TokenBridge);
            obj.FormaPagamentoParcela__Ide = dr.toGuid(FormaPagamentoParcela__Ide);
            obj.FormaPagamentoJuros = dr.toDecimal(FormaPagamentoJuros);
            obj.FormaPagamentoDesconto = dr.toDecimal(FormaPagamentoDesconto);

            // Returns a new entity for each call, so the caller may keep it after the reader
            // advances.
            return obj;
        }

        /// <summary>
        /// These six helper records keep ordinal state separate from this record's own.
        /// buildIndexJoin fills their ordinals and fillJoin reads through them. Each instance of
        /// this class creates its own set.
        /// </summary>
        public AdministradoraCartaoCoreDR AdministradoraCartaoDR = new AdministradoraCartaoCoreDR();
        public ContaBancariaCarteiraCoreDR ContaBancariaCarteiraDR = new ContaBancariaCarteiraCoreDR();
        public BancoCoreDR BancoDR = new BancoCoreDR();
        public FormaPagamentoCoreDR Forma_PagamentoDR = new FormaPagamentoCoreDR();
        public ContaBancariaCoreDR ContaBancariaDR = new ContaBancariaCoreDR();
        public Movimento_TEFCoreDR Movimento_TEFDR = new Movimento_TEFCoreDR();
        /// <summary>
        /// Builds the entity plus its six related entities from one joined row. It needs
        /// buildIndexJoin to have run on the same reader first.
        /// </summary>
        public override Movimento_Financeiro fillJoin(SqlDataReader dr)
        {
            // Own columns come first, through the ordinals set by buildIndex with the caller's
            // alias.
            var item = fill(dr);
            // Every related fill reads the same current row of dr, each through its own ordinals.
            // The order of these assignments therefore does not change the result.
            item.Banco = BancoDR.fill(dr);
            item.AdministradoraCartao = AdministradoraCartaoDR.fill(dr);
            item.Forma_Pagamento = Forma_PagamentoDR.fill(dr);
            item.Conta_Corrente = ContaBancariaDR.fill(dr);
            item.ContaBancariaCarteira = ContaBancariaCarteiraDR.fill(dr);
            // Property names differ from the helper names in places: Conta_Corrente is filled by
            // ContaBancariaDR and ContaBancariaCarteira by ContaBancariaCarteiraDR.
            item.Movimento_TEF = Movimento_TEFDR.fill(dr);
            return item;
        }
        /// <summary>
        /// Resolves and stores each column's reader ordinal from the member's name and the optional
        /// alias. It must run before fill on every reader whose column layout differs from the last
        /// one.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // For example, if a SELECT begins with this record's allFields output, Ide resolves to
            // ordinal 0, Movimento__Ide to 1, and so on in list order.
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
            Movimento__Ide = SqlFunction.getIndex(() => Movimento__Ide, dr, alias);
            Filial = SqlFunction.getIndex(() => Filial, dr, alias);
            Sequencia = SqlFunction.getIndex(() => Sequencia, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Banco__Codigo = SqlFunction.getIndex(() => Banco__Codigo, dr, alias);
            AdministradoraCartao__Codigo = SqlFunction.getIndex(() => AdministradoraCartao__Codigo, dr, alias);
            Linha = SqlFunction.getIndex(() => Linha, dr, alias);
            Vencimento = SqlFunction.getIndex(() => Vencimento, dr, alias);
            // Resolved in the position DataCompetencia holds in the lists, not in the field
            // declarations. Following the example above, it gets ordinal 9, after Vencimento at 8.
            DataCompetencia = SqlFunction.getIndex(() => DataCompetencia, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
            Cheque_Numero = SqlFunction.getIndex(() => Cheque_Numero, dr, alias);
            Cheque_Terceiro = SqlFunction.getIndex(() => Cheque_Terceiro, dr, alias);
            Cheque_Agencia = SqlFunction.getIndex(() => Cheque_Agencia, dr, alias);
            Cheque_Conta = SqlFunction.getIndex(() => Cheque_Conta, dr, alias);
            Cartao_Numero = SqlFunction.getIndex(() => Cartao_Numero, dr, alias);
            Cartao_Qtde = SqlFunction.getIndex(() => Cartao_Qtde, dr, alias);
            Tipo_Parcelamento = SqlFunction.getIndex(() => Tipo_Parcelamento, dr, alias);
            Forma_Pagamento__Ide = SqlFunction.getIndex(() => Forma_Pagamento__Ide, dr, alias);
            Parcelamento_Numero = SqlFunction.getIndex(() => Parcelamento_Numero, dr, alias);
            Conta_Corrente__Ide = SqlFunction.getIndex(() => Conta_Corrente__Ide, dr, alias);
            Conta_Corrente_Carteira__Ide = SqlFunction.getIndex(() => Conta_Corrente_Carteira__Ide, dr, alias);
            Save_Machine_Name = SqlFunction.getIndex(() => Save_Machine_Name, dr, alias);
            Save_Versao = SqlFunction.getIndex(() => Save_Versao, dr, alias);
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Save_Machine_Mac = SqlFunction.getIndex(() => Save_Machine_Mac, dr, alias);
            Machine_Name_Alteracao = SqlFunction.getIndex(() => Machine_Name_Alteracao, dr, alias);
            Machine_Mac_Alteracao = SqlFunction.getIndex(() => Machine_Mac_Alteracao, dr, alias);
            Liberar_Movimento = SqlFunction.getIndex(() => Liberar_Movimento, dr, alias);
            Status = SqlFunction.getIndex(() => Status, dr, alias);
            Movimento_TEF__Ide = SqlFunction.getIndex(() => Movimento_TEF__Ide, dr, alias);
            Finalidade = SqlFunction.getIndex(() => Finalidade, dr, alias);
            Descricao = SqlFunction.getIndex(() => Descricao, dr, alias);
            TokenBridge = SqlFunction.getIndex(() => TokenBridge, dr, alias);
            FormaPagamentoParcela__Ide = SqlFunction.getIndex(() => FormaPagamentoParcela__Ide, dr, alias);
            FormaPagamentoJuros = SqlFunction.getIndex(() => FormaPagamentoJuros, dr, alias);
            // With this record's 37 columns selected first, the last one lands at ordinal 36, and
            // columns of joined tables start at 37.
            FormaPagamentoDesconto = SqlFunction.getIndex(() => FormaPagamentoDesconto, dr, alias);

        }

        /// <summary>
        /// Prepares ordinals for fillJoin: this record's own with the alias, then those of each
        /// joined table.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // The alias applies only to this record's columns. The caller's SELECT must qualify
            // them the same way so the lookup matches.
            buildIndex(dr, alias);
            // Related records are indexed with no alias, so their columns must appear in the
            // SELECT in the form their own buildIndex resolves by default.
            BancoDR.buildIndex(dr);
            AdministradoraCartaoDR.buildIndex(dr);
            Forma_PagamentoDR.buildIndex(dr);
            ContaBancariaDR.buildIndex(dr);
            ContaBancariaCarteiraDR.buildIndex(dr);
            // Every helper used in fillJoin is indexed here. A helper added there without a
            // matching call here would read with unset ordinals.
            Movimento_TEFDR.buildIndex(dr);
        }

        /// <summary>
        /// Select list for this table, each column qualified by the optional alias, for building
        /// queries whose readers buildIndex then resolves.
        /// </summary>
        public override String allFields(String alias = null)
        {
            // Uses the same column order as the insert lists, so a reader from a SELECT led by
            // this text produces the ordinal layout in the buildIndex examples. The final entry
            // has no trailing comma, so further columns need a separator added by the caller.
            return $@"
                {SqlField.get(()=> Ide, alias)},
                {SqlField.get(()=> Movimento__Ide, alias)},
                {SqlField.get(()=> Filial, alias)},
                {SqlField.get(()=> Sequencia, alias)},
                {SqlField.get(()=> Tipo, alias)},
                {SqlField.get(()=> Banco__Codigo, alias)},
                {SqlField.get(()=> AdministradoraCartao__Codigo, alias)},
                {SqlField.get(()=> Linha, alias)},
                {SqlField.get(()=> Vencimento, alias)},
                {SqlField.get(()=> DataCompetencia, alias)},
                {SqlField.get(()=> Valor, alias)},
                {SqlField.get(()=> Cheque_Numero, alias)},
                {SqlField.get(()=> Cheque_Terceiro, alias)},
                {SqlField.get(()=> Cheque_Agencia, alias)},
                {SqlField.get(()=> Cheque_Conta, alias)},
                {SqlField.get(()=> Cartao_Numero, alias)},
                {SqlField.get(()=> Cartao_Qtde, alias)},
                {SqlField.get(()=> Tipo_Parcelamento, alias)},
                {SqlField.get(()=> Forma_Pagamento__Ide, alias)},
                {SqlField.get(()=> Parcelamento_Numero, alias)},
                {SqlField.get(()=> Conta_Corrente__Ide, alias)},
                {SqlField.get(()=> Conta_Corrente_Carteira__Ide, alias)},
                {SqlField.get(()=> Save_Machine_Name, alias)},
                {SqlField.get(()=> Save_Versao, alias)},
                {SqlField.get(()=> Data_Alteracao, alias)},
                {SqlField.get(()=> Save_Machine_Mac, alias)},
                {SqlField.get(()=> Machine_Name_Alteracao, alias)},
                {SqlField.get(()=> Machine_Mac_Alteracao, alias)},
                {SqlField.get(()=> Liberar_Movimento, alias)},
                {SqlField.get(()=> Status, alias)},
                {SqlField.get(()=> Movimento_TEF__Ide, alias)},
                {SqlField.get(()=> Finalidade, alias)},
                {SqlField.get(()=> Descricao, alias)},
                {SqlField.get(()=> TokenBridge, alias)},
                {SqlField.get(()=> FormaPagamentoParcela__Ide, alias)},
                {SqlField.get(()=> FormaPagamentoJuros, alias)},
                {SqlField.get(()=> FormaPagamentoDesconto, alias)}
                ";
        }
        

    }
}
