using Entity;
using System.Data.SqlClient;
using DALCore.Databases;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFunction;
using System.Data;
using Util.Extensions;
using System;

namespace DALCore.DataRecords

{
    /// <summary>
    /// Maps one Financeiro_Caixa_Mov row. Each public int field below holds a column ordinal in the
    /// current reader, not a value. The ordinals are only valid after buildIndex or buildIndexJoin
    /// has run on that same reader.
    /// </summary>
    public class Financeiro_Caixa_MovCoreDR : DataRecord<Financeiro_Caixa_Mov>
    {
        /// <summary>
        /// Index da coluna: Ide
        /// </summary>
        public int Ide;

        /// <summary>
        /// Index da coluna: Filial
        /// </summary>
        public int Filial;

        /// <summary>
        /// Index da coluna: Mov_Caixa
        /// </summary>
        public int Mov_Caixa;

        /// <summary>
        /// Index da coluna: Caixa
        /// </summary>
        public int Caixa;

        /// <summary>
        /// Index da coluna: Abertura
        /// </summary>
        public int Abertura;

        /// <summary>
        /// Index da coluna: Fechamento
        /// </summary>
        public int Fechamento;

        /// <summary>
        /// Index da coluna: Abertura_Usuario
        /// </summary>
        public int Abertura_Usuario;

        /// <summary>
        /// Index da coluna: Abertura_Usuario__Ide
        /// </summary>
        public int Abertura_Usuario__Ide;

        /// <summary>
        /// Index da coluna: Fechamento_Usuario
        /// </summary>
        public int Fechamento_Usuario;

        /// <summary>
        /// Index da coluna: Fechamento_Usuario__Ide
        /// </summary>
        public int Fechamento_Usuario__Ide;

        /// <summary>
        /// Index da coluna: Confere_Dinheiro
        /// </summary>
        public int Confere_Dinheiro;

        /// <summary>
        /// Index da coluna: Confere_Cheque
        /// </summary>
        public int Confere_Cheque;

        /// <summary>
        /// Index da coluna: Confere_Cartao
        /// </summary>
        public int Confere_Cartao;

        /// <summary>
        /// Index da coluna: Confere_Cartao_Credito
        /// </summary>
        public int Confere_Cartao_Credito;

        /// <summary>
        /// Index da coluna: Confere_Cartao_Debito
        /// </summary>
        public int Confere_Cartao_Debito;

        /// <summary>
        /// Index da coluna: Confere_Parcelamento_Boleto
        /// </summary>
        public int Confere_Parcelamento_Boleto;

        /// <summary>
        /// Index da coluna: Confere_Parcelamento_Carne
        /// </summary>
        public int Confere_Parcelamento_Carne;

        /// <summary>
        /// Index da coluna: Confere_Parcelamento_Carteira
        /// </summary>
        public int Confere_Parcelamento_Carteira;

        /// <summary>
        /// Index da coluna: Confere_Outros
        /// </summary>
        public int Confere_Outros;

        /// <summary>
        /// Index da coluna: Data_Alteracao
        /// </summary>
        public int Data_Alteracao;

        /// <summary>
        /// Index da coluna: Id
        /// </summary>
        public int Id;

        /// <summary>
        /// Index da coluna: MachineName
        /// </summary>
        public int MachineName;

        /// <summary>
        /// The key is Ide (a uniqueidentifier), not the int Id, so lookups and updates match on the
        /// GUID.
        /// </summary>
        public override string PK => equalOnlyField(() => Ide);

        /// <summary>
        /// Obtém uma lista de parâmetros a partir do objt Financeiro_Caixa_Mov utilizado no CommandSqlRead
        /// </summary>
        /// <param name="obj">Financeiro_Caixa_Mov usado como parametro</param>
        /// <returns>Lista de SqlParameter</returns>
        public override SqlParameter[] getParameters(Financeiro_Caixa_Mov obj)
        {
            // The entries are matched to the placeholders in allInsertValues and allUpdateValues
            // by parameter name, so their order here is free. Every placeholder those fragments
            // emit still needs a matching entry, or the command fails for lack of a value. The
            // SqlDbType set here has to agree with the column type; the dates go as DateTime and
            // the counted amounts as Decimal.
            SqlParameter[] lista =
                {
                    create (get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                    create (get(() => Filial), SqlDbType.Int, obj.Filial),
                    create (get(() => Mov_Caixa), SqlDbType.Int, obj.Mov_Caixa),
                    create (get(() => Caixa), SqlDbType.Int, obj.Caixa),
                    create (get(() => Abertura), SqlDbType.DateTime, obj.Abertura),
                    create (get(() => Fechamento), SqlDbType.DateTime, obj.Fechamento),
                    create (get(() => Abertura_Usuario), SqlDbType.Int, obj.Abertura_Usuario),
                    create (get(() => Abertura_Usuario__Ide), SqlDbType.UniqueIdentifier, obj.Abertura_Usuario__Ide),
                    create (get(() => Fechamento_Usuario), SqlDbType.Int, obj.Fechamento_Usuario),
                    create (get(() => Fechamento_Usuario__Ide), SqlDbType.UniqueIdentifier, obj.Fechamento_Usuario__Ide),
                    create (get(() => Confere_Dinheiro), SqlDbType.Decimal, obj.Confere_Dinheiro),
                    create (get(() => Confere_Cheque), SqlDbType.Decimal, obj.Confere_Cheque),
                    create (get(() => Confere_Cartao), SqlDbType.Decimal, obj.Confere_Cartao),
                    create (get(() => Confere_Cartao_Credito), SqlDbType.Decimal, obj.Confere_Cartao_Credito),
                    create (get(() => Confere_Cartao_Debito), SqlDbType.Decimal, obj.Confere_Cartao_Debito),
                    create (get(() => Confere_Parcelamento_Boleto), SqlDbType.Decimal, obj.Confere_Parcelamento_Boleto),
                    create (get(() => Confere_Parcelamento_Carne), SqlDbType.Decimal, obj.Confere_Parcelamento_Carne),
                    create (get(() => Confere_Parcelamento_Carteira), SqlDbType.Decimal, obj.Confere_Parcelamento_Carteira),
                    create (get(() => Confere_Outros), SqlDbType.Decimal, obj.Confere_Outros),
                    create (get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                    create (get(() => MachineName), SqlDbType.VarChar, obj.MachineName)
                };

            return lista;
        }

        /// <summary>
        /// Obtém uma lista com todos os campos da tabela a partir do objeto Financeiro_Caixa_Mov utilizado no SQL.
        /// </summary>
        /// <returns>lista com todos os campos da tabela Financeiro_Caixa_Mov (Ide, Filial, Mov_Caixa, Caixa, Abertura, Fechamento, Abertura_Usuario, Abertura_Usuario__Ide, Fechamento_Usuario, Fechamento_Usuario__Ide, Confere_Dinheiro, Confere_Cheque, Confere_Cartao, Confere_Cartao_Credito, Confere_Cartao_Debito, Confere_Parcelamento_Boleto, Confere_Parcelamento_Carne, Confere_Parcelamento_Carteira, Confere_Outros, Data_Alteracao, MachineName)</returns>
        public override string allInsert()
        {
            // The column order here must match allInsertValues one for one, since INSERT pairs the
            // column list with the VALUES list by position. Moving a line in only one of the two
            // silently stores values in the wrong columns.
            return $@"
                    {onlyField(() => Ide)},
                    {onlyField(() => Filial)},
                    {onlyField(() => Mov_Caixa)},
                    {onlyField(() => Caixa)},
                    {onlyField(() => Abertura)},
                    {onlyField(() => Fechamento)},
                    {onlyField(() => Abertura_Usuario)},
                    {onlyField(() => Abertura_Usuario__Ide)},
                    {onlyField(() => Fechamento_Usuario)},
                    {onlyField(() => Fechamento_Usuario__Ide)},
                    {onlyField(() => Confere_Dinheiro)},
                    {onlyField(() => Confere_Cheque)},
                    {onlyField(() => Confere_Cartao)},
                    {onlyField(() => Confere_Cartao_Credito)},
                    {onlyField(() => Confere_Cartao_Debito)},
                    {onlyField(() => Confere_Parcelamento_Boleto)},
                    {onlyField(() => Confere_Parcelamento_Carne)},
                    {onlyField(() => Confere_Parcelamento_Carteira)},
                    {onlyField(() => Confere_Outros)},
                    {onlyField(() => Data_Alteracao)},
                    {onlyField(() => MachineName)}
                    ";
        }

        /// <summary>
        /// Obtém um conjunto de parametros em uma lista com todos os campos da tabela a partir do objeto Financeiro_Caixa_Mov utilizado no SQL.
        /// </summary>
        /// <returns>lista com todos os valores da tabela Financeiro_Caixa_Mov (Ide, Filial, Mov_Caixa, Caixa, Abertura, Fechamento, Abertura_Usuario, Abertura_Usuario__Ide, Fechamento_Usuario, Fechamento_Usuario__Ide, Confere_Dinheiro, Confere_Cheque, Confere_Cartao, Confere_Cartao_Credito, Confere_Cartao_Debito, Confere_Parcelamento_Boleto, Confere_Parcelamento_Carne, Confere_Parcelamento_Carteira, Confere_Outros, Data_Alteracao, MachineName)</returns>
        public override string allInsertValues()
        {
            // Same order as allInsert; both lists must gain or lose a column together.
            return $@"
                    {get(() => Ide)},
                    {get(() => Filial)},
                    {get(() => Mov_Caixa)},
                    {get(() => Caixa)},
                    {get(() => Abertura)},
                    {get(() => Fechamento)},
                    {get(() => Abertura_Usuario)},
                    {get(() => Abertura_Usuario__Ide)},
                    {get(() => Fechamento_Usuario)},
                    {get(() => Fechamento_Usuario__Ide)},
                    {get(() => Confere_Dinheiro)},
                    {get(() => Confere_Cheque)},
                    {get(() => Confere_Cartao)},
                    {get(() => Confere_Cartao_Credito)},
                    {get(() => Confere_Cartao_Debito)},
                    {get(() => Confere_Parcelamento_Boleto)},
                    {get(() => Confere_Parcelamento_Carne)},
                    {get(() => Confere_Parcelamento_Carteira)},
                    {get(() => Confere_Outros)},
                    {get(() => Data_Alteracao)},
                    {get(() => MachineName)}
                    ";
        }

        public override string allUpdateValues()
        {
            // Emits a "column = parameter" pair for every written column, including the key Ide.
            // The row itself is picked by the filter built from PK.
            return $@"
                    {equalOnlyField(() => Ide)},
                    {equalOnlyField(() => Filial)},
                    {equalOnlyField(() => Mov_Caixa)},
                    {equalOnlyField(() => Caixa)},
                    {equalOnlyField(() => Abertura)},
                    {equalOnlyField(() => Fechamento)},
                    {equalOnlyField(() => Abertura_Usuario)},
                    {equalOnlyField(() => Abertura_Usuario__Ide)},
                    {equalOnlyField(() => Fechamento_Usuario)},
                    {equalOnlyField(() => Fechamento_Usuario__Ide)},
                    {equalOnlyField(() => Confere_Dinheiro)},
                    {equalOnlyField(() => Confere_Cheque)},
                    {equalOnlyField(() => Confere_Cartao)},
                    {equalOnlyField(() => Confere_Cartao_Credito)},
                    {equalOnlyField(() => Confere_Cartao_Debito)},
                    {equalOnlyField(() => Confere_Parcelamento_Boleto)},
                    {equalOnlyField(() => Confere_Parcelamento_Carne)},
                    {equalOnlyField(() => Confere_Parcelamento_Carteira)},
                    {equalOnlyField(() => Confere_Outros)},
                    {equalOnlyField(() => Data_Alteracao)},
                    {equalOnlyField(() => MachineName)}
                    ";
        }

        /// <summary>
        /// Preenche e retorna um Financeiro_Caixa_Mov a partir de um SqlReader
        /// </summary>
        /// <param name="dr">SqlReader</param>
        /// <returns>Objeto Financeiro_Caixa_Mov</returns>
        public override Financeiro_Caixa_Mov fill(SqlDataReader dr)
        {
            // fill reads by the ordinals cached in this instance. Calling it before buildIndex, or
            // with a reader whose column layout differs, reads the wrong columns or throws.
            var obj = new Financeiro_Caixa_Mov();
            obj.Ide = dr.toGuid(Ide);
            obj.Filial = dr.toInt(Filial);
            obj.Mov_Caixa = dr.toInt(Mov_Caixa);
            obj.Caixa = dr.toInt(Caixa);
            obj.Abertura = dr.toDateTime(Abertura);
            obj.Fechamento = dr.toDateTime(Fechamento);
            obj.Abertura_Usuario = dr.toInt(Abertura_Usuario);
            obj.Abertura_Usuario__Ide = dr.toGuid(Abertura_Usuario__Ide);
            obj.Fechamento_Usuario = dr.toInt(Fechamento_Usuario);
            obj.Fechamento_Usuario__Ide = dr.toGuid(Fechamento_Usuario__Ide);
            obj.Confere_Dinheiro = dr.toDecimal(Confere_Dinheiro);
            obj.Confere_Cheque = dr.toDecimal(Confere_Cheque);
            obj.Confere_Cartao = dr.toDecimal(Confere_Cartao);
            obj.Confere_Cartao_Credito = dr.toDecimal(Confere_Cartao_Credito);
            obj.Confere_Cartao_Debito = dr.toDecimal(Confere_Cartao_Debito);
            obj.Confere_Parcelamento_Boleto = dr.toDecimal(Confere_Parcelamento_Boleto);
            obj.Confere_Parcelamento_Carne = dr.toDecimal(Confere_Parcelamento_Carne);
            obj.Confere_Parcelamento_Carteira = dr.toDecimal(Confere_Parcelamento_Carteira);
            obj.Confere_Outros = dr.toDecimal(Confere_Outros);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            // Id is read here and listed in allFields, but it is left out of getParameters,
            // allInsert, allInsertValues and allUpdateValues. It flows from the database into the
            // object only. Adding it to one write list without the others would put the column and
            // value lists out of step.
            obj.Id = dr.toInt(Id);
            obj.MachineName = dr.toString(MachineName);
            return obj;
        }

        /// <summary>
        /// Expects a reader whose row holds this table's columns together with the branch, register
        /// and both user tables. It also expects buildIndexJoin, not just buildIndex, to have been
        /// run on it. Each related record is filled from the same row.
        /// </summary>
        public override Financeiro_Caixa_Mov fillJoin(SqlDataReader dr)
        {
            // The movement's own columns are read first; the related objects are then added on top
            // of it.
            Financeiro_Caixa_Mov obj = fill(dr);

            obj.FilialObj = FilialObjDR.fill(dr);
            obj.CaixaObj = CaixaDR.fill(dr);
            obj.Abertura_UsuarioObj = Abertura_UsuarioObjDR.fill(dr);
            obj.Fechamento_UsuarioObj = Fechamento_UsuarioObjDR.fill(dr);

            return obj;
        }

        /// <summary>
        /// Tabela utilizada no comando SELECT
        /// </summary>
        public override string TABLE_NAME => "Financeiro_Caixa_Mov";

        /// <summary>
        /// Queries refer to this table by the alias Financeiro_Caixa_MovCoreDR. Column references
        /// that are qualified with this name depend on it staying the same.
        /// </summary>
        public override string TABLE_ALIAS => "Financeiro_Caixa_Mov AS Financeiro_Caixa_MovCoreDR";


        /// <summary>
        /// Each related table keeps its own DataRecord instance because the ordinals live in
        /// instance fields. The opening and closing users need two separate FuncionarioCoreDR
        /// objects so their cached indexes don't overwrite each other.
        /// </summary>
        public FilialCoreDR FilialObjDR = new FilialCoreDR();
        public CaixaCoreDR CaixaDR = new CaixaCoreDR();
        public FuncionarioCoreDR Abertura_UsuarioObjDR = new FuncionarioCoreDR();
        public FuncionarioCoreDR Fechamento_UsuarioObjDR = new FuncionarioCoreDR();



        /// <summary>
        /// Resolves each column name, optionally prefixed by alias, to its ordinal in dr. Run it
        /// once per reader, before the first fill. If a column is missing from the result set, the
        /// outcome is left to getIndex.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {

            Ide = getIndex(() => Ide, dr, alias);
            Filial = getIndex(() => Filial, dr, alias);
            Mov_Caixa = getIndex(() => Mov_Caixa, dr, alias);
            Caixa = getIndex(() => Caixa, dr, alias);
            Abertura = getIndex(() => Abertura, dr, alias);
            Fechamento = getIndex(() => Fechamento, dr, alias);
            Abertura_Usuario = getIndex(() => Abertura_Usuario, dr, alias);
            Abertura_Usuario__Ide = getIndex(() => Abertura_Usuario__Ide, dr, alias);
            Fechamento_Usuario = getIndex(() => Fechamento_Usuario, dr, alias);
            Fechamento_Usuario__Ide = getIndex(() => Fechamento_Usuario__Ide, dr, alias);
            Confere_Dinheiro = getIndex(() => Confere_Dinheiro, dr, alias);
            Confere_Cheque = getIndex(() => Confere_Cheque, dr, alias);
            Confere_Cartao = getIndex(() => Confere_Cartao, dr, alias);
            Confere_Cartao_Credito = getIndex(() => Confere_Cartao_Credito, dr, alias);
            Confere_Cartao_Debito = getIndex(() => Confere_Cartao_Debito, dr, alias);
            Confere_Parcelamento_Boleto = getIndex(() => Confere_Parcelamento_Boleto, dr, alias);
            Confere_Parcelamento_Carne = getIndex(() => Confere_Parcelamento_Carne, dr, alias);
            Confere_Parcelamento_Carteira = getIndex(() => Confere_Parcelamento_Carteira, dr, alias);
            Confere_Outros = getIndex(() => Confere_Outros, dr, alias);
            Data_Alteracao = getIndex(() => Data_Alteracao, dr, alias);
            Id = getIndex(() => Id, dr, alias);
            MachineName = getIndex(() => MachineName, dr, alias);
        }

        /// <summary>
        /// Runs this record's own buildIndex with the given alias. The branch and register are
        /// indexed without an alias; the two users come from the same table, so they are indexed
        /// under the "abertura" and "fechamento" aliases that the query must give them.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);

            FilialObjDR.buildIndex(dr);
            CaixaDR.buildIndex(dr);
            Abertura_UsuarioObjDR.buildIndex(dr, "abertura");
            Fechamento_UsuarioObjDR.buildIndex(dr, "fechamento");
        }


        /// <summary>
        /// Builds the SELECT column list with the optional alias prefix. Unlike the insert lists,
        /// it includes Id, so reads return it even though writes never set it.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {get(() => Ide, alias)},
                {get(() => Filial, alias)},
                {get(() => Mov_Caixa, alias)},
                {get(() => Caixa, alias)},
                {get(() => Abertura, alias)},
                {get(() => Fechamento, alias)},
                {get(() => Abertura_Usuario, alias)},
                {get(() => Abertura_Usuario__Ide, alias)},
                {get(() => Fechamento_Usuario, alias)},
                {get(() => Fechamento_Usuario__Ide, alias)},
                {get(() => Confere_Dinheiro, alias)},
                {get(() => Confere_Cheque, alias)},
                {get(() => Confere_Cartao, alias)},
                {get(() => Confere_Cartao_Credito, alias)},
                {get(() => Confere_Cartao_Debito, alias)},
                {get(() => Confere_Parcelamento_Boleto, alias)},
                {get(() => Confere_Parcelamento_Carne, alias)},
                {get(() => Confere_Parcelamento_Carteira, alias)},
                {get(() => Confere_Outros, alias)},
                {get(() => Data_Alteracao, alias)},
                {get(() => Id, alias)},
                {get(() => MachineName, alias)}
                "; // note a falta da virgula ao final.
        }

    }
}
