/*
 * Maps ProdutoPromocao entities to and from a SQL table. It builds the column lists, value
 * placeholders, update assignments and typed parameters that the DataRecord base turns into
 * statements, and it reads result rows back into entities. The int fields do double duty: lambdas
 * over them identify columns when SQL text is generated, and after buildIndex they hold each
 * column's ordinal in the current reader, which fill then uses to read values. buildIndex (or
 * buildIndexJoin) has to run on a reader before fill (or fillJoin) is called on its rows. The join
 * variants add the price table's columns through a nested TabelaPrecoCoreDR.
 */
using Entity;
using System.Data.SqlClient;
using DALCore.Databases;
using System;
using static DALCore.Databases.SqlRecords.SqlFunction;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using Util.Extensions;
using static DALCore.Databases.SqlRecords.SqlField;
using System.Data;

namespace DALCore.DataRecords
{
    public class ProdutoPromocaoCoreDR : DataRecord<ProdutoPromocao>
    {
        public override string TABLE_NAME { get; } = "ProdutoPromocao";
        public override string TABLE_ALIAS { get; } = "ProdutoPromocao AS ProdutoPromocaoCoreDR";

        /// <summary>
        /// The primary key condition comes from the same equalOnlyField helper used for each update
        /// assignment, applied to Ide alone.
        /// </summary>
        public override string PK => equalOnlyField(() => Ide);

        /// <summary>
        /// Each int field stays 0 until buildIndex stores the reader ordinal for its column, so
        /// without indexing every read in fill would hit the first column. Every column appears in
        /// the parallel lists below (parameters, insert columns, insert values, update assignments,
        /// fill, buildIndex, select fields), so a column that is added or renamed must be changed
        /// in all of them.
        /// </summary>
        public int Ide;
        public int Produto__Codigo;
        public int Tipo;
        public int Tabela__Ide;
        public int DataIn;
        public int DataFn;
        public int HoraIn;
        public int HoraFn;
        public int DiaSemana;
        public int Qtde;
        public int Perc;
        public int Valor;
        public int Status;
        public int DataAlteracao;
        public int Produto__Ide;
        public int QtdeMaxima;
        public int IdScanntech;
        public int Descricao;
        public int QtdeAPagar;

        /// <summary>
        /// Created along with the record, so fillJoin and buildIndexJoin can use it without setup;
        /// it reads the joined price table's columns from the same reader as this record.
        /// </summary>
        public TabelaPrecoCoreDR TabelaPrecoDR = new TabelaPrecoCoreDR();
        public ProdutoCoreDR produtoDR;

        /// <summary>
        /// Builds one typed parameter per column, with the name from get on the field and the value
        /// from the entity property. Ide, Tabela__Ide and Produto__Ide are sent as
        /// UniqueIdentifier, dates and times as DateTime, and amounts as Decimal, so the entity
        /// values must convert to those types.
        /// </summary>
        public override SqlParameter[] getParameters(ProdutoPromocao obj)
        {
            var ps = new SqlParameter[]
            {
                (create(get(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide)),
                (create(get(() => Produto__Codigo), SqlDbType.VarChar, obj.Produto__Codigo)),
                (create(get(() => Tipo), SqlDbType.Int, obj.Tipo)),
                (create(get(() => Tabela__Ide), SqlDbType.UniqueIdentifier, obj.Tabela__Ide)),
                (create(get(() => DataIn), SqlDbType.DateTime, obj.DataIn)),
                (create(get(() => DataFn), SqlDbType.DateTime, obj.DataFn)),
                (create(get(() => HoraIn), SqlDbType.DateTime, obj.HoraIn)),
                (create(get(() => HoraFn), SqlDbType.DateTime, obj.HoraFn)),
                (create(get(() => DiaSemana), SqlDbType.Int, obj.DiaSemana)),
                (create(get(() => Qtde), SqlDbType.Decimal, obj.Qtde)),
                (create(get(() => Perc), SqlDbType.Decimal, obj.Perc)),
                (create(get(() => Valor), SqlDbType.Decimal, obj.Valor)),
                (create(get(() => Status), SqlDbType.Int, obj.Status)),
                (create(get(() => DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao)),
                (create(get(() => Produto__Ide), SqlDbType.UniqueIdentifier, obj.Produto__Ide)),
                (create(get(() => QtdeMaxima), SqlDbType.Int, obj.QtdeMaxima)),
                (create(get(() => IdScanntech), SqlDbType.Int, obj.IdScanntech)),
                (create(get(() => Descricao), SqlDbType.VarChar, obj.Descricao)),
                (create(get(() => QtdeAPagar), SqlDbType.Decimal, obj.QtdeAPagar))
            };
            return ps;
        }

        /// <summary>
        /// Column names for an INSERT, in the same order as allInsertValues, so the nth column
        /// receives the nth placeholder.
        /// </summary>
        public override string allInsert() => $@"
                    {onlyField(() => Ide)},
                    {onlyField(() => Produto__Codigo)},
                    {onlyField(() => Tipo)},
                    {onlyField(() => Tabela__Ide)},
                    {onlyField(() => DataIn)},
                    {onlyField(() => DataFn)},
                    {onlyField(() => HoraIn)},
                    {onlyField(() => HoraFn)},
                    {onlyField(() => DiaSemana)},
                    {onlyField(() => Qtde)},
                    {onlyField(() => Perc)},
                    {onlyField(() => Valor)},
                    {onlyField(() => Status)},
                    {onlyField(() => DataAlteracao)},
                    {onlyField(() => Produto__Ide)},
                    {onlyField(() => QtdeMaxima)},
                    {onlyField(() => IdScanntech)},
                    {onlyField(() => Descricao)},
                    {onlyField(() => QtdeAPagar)}
                    ";

        /// <summary>
        /// Placeholder list for the INSERT values, produced by the same get calls that name the
        /// parameters in getParameters, so each placeholder binds to the parameter for its column.
        /// </summary>
        public override string allInsertValues() => $@"
                    {get(() => Ide)},
                    {get(() => Produto__Codigo)},
                    {get(() => Tipo)},
                    {get(() => Tabela__Ide)},
                    {get(() => DataIn)},
                    {get(() => DataFn)},
                    {get(() => HoraIn)},
                    {get(() => HoraFn)},
                    {get(() => DiaSemana)},
                    {get(() => Qtde)},
                    {get(() => Perc)},
                    {get(() => Valor)},
                    {get(() => Status)},
                    {get(() => DataAlteracao)},
                    {get(() => Produto__Ide)},
                    {get(() => QtdeMaxima)},
                    {get(() => IdScanntech)},
                    {get(() => Descricao)},
                    {get(() => QtdeAPagar)}
                    ";

        /// <summary>
        /// SET list for an UPDATE; Ide appears here too, giving the same fragment as PK.
        /// </summary>
        public override string allUpdateValues() => $@"
                    {equalOnlyField(() => Ide)},
                    {equalOnlyField(() => Produto__Codigo)},
                    {equalOnlyField(() => Tipo)},
                    {equalOnlyField(() => Tabela__Ide)},
                    {equalOnlyField(() => DataIn)},
                    {equalOnlyField(() => DataFn)},
                    {equalOnlyField(() => HoraIn)},
                    {equalOnlyField(() => HoraFn)},
                    {equalOnlyField(() => DiaSemana)},
                    {equalOnlyField(() => Qtde)},
                    {equalOnlyField(() => Perc)},
                    {equalOnlyField(() => Valor)},
                    {equalOnlyField(() => Status)},
                    {equalOnlyField(() => DataAlteracao)},
                    {equalOnlyField(() => Produto__Ide)},
                    {equalOnlyField(() => QtdeMaxima)},
                    {equalOnlyField(() => IdScanntech)},
                    {equalOnlyField(() => Descricao)},
                    {equalOnlyField(() => QtdeAPagar)}
                    ";

        /// <summary>
        /// Reads one row into a new entity using the ordinals stored by buildIndex; the toGuid,
        /// toString, toInt, toDateTime and toDecimal reader extensions pick the conversion for each
        /// column.
        /// </summary>
        public override ProdutoPromocao fill(SqlDataReader dr)
        {
            var obj = new ProdutoPromocao();
            obj.Ide = dr.toGuid( Ide);
            obj.Produto__Codigo = dr.toString( Produto__Codigo);
            obj.Tipo = dr.toInt( Tipo);
            obj.Tabela__Ide = dr.toGuid( Tabela__Ide);
            obj.DataIn = dr.toDateTime( DataIn);
            obj.DataFn = dr.toDateTime( DataFn);
            obj.HoraIn = dr.toDateTime( HoraIn);
            obj.HoraFn = dr.toDateTime( HoraFn);
            obj.DiaSemana = dr.toInt( DiaSemana);
            obj.Qtde = dr.toDecimal( Qtde);
            obj.Perc = dr.toDecimal( Perc);
            obj.Valor = dr.toDecimal( Valor);
            obj.Status = dr.toInt( Status);
            obj.DataAlteracao = dr.toDateTime( DataAlteracao);
            obj.Produto__Ide = dr.toGuid( Produto__Ide);
            obj.QtdeMaxima = dr.toInt( QtdeMaxima);
            obj.IdScanntech = dr.toInt( IdScanntech);
            obj.Descricao = dr.toString( Descricao);
            obj.QtdeAPagar = dr.toDecimal( QtdeAPagar);
            return obj;
        }

        /// <summary>
        /// Fills this row's own columns, then lets the nested price record fill the entity's Tabela
        /// from the same row, so both sets of ordinals must have been stored by buildIndexJoin.
        /// </summary>
        public override ProdutoPromocao fillJoin(SqlDataReader dr)
        {
            var obj = fill(dr);
            obj.Tabela = TabelaPrecoDR.fill(dr);
            return obj;
        }

        /// <summary>
        /// Stores the reader ordinal of every column on this instance, passing alias to each
        /// lookup. A later call overwrites all of them, so an instance can index only one reader
        /// shape at a time, and it must be called before fill reads any row.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = getIndex(()=> Ide, dr, alias);
            Produto__Codigo = getIndex(()=> Produto__Codigo, dr, alias);
            Tipo = getIndex(()=> Tipo, dr, alias);
            Tabela__Ide = getIndex(()=> Tabela__Ide, dr, alias);
            DataIn = getIndex(()=> DataIn, dr, alias);
            DataFn = getIndex(()=> DataFn, dr, alias);
            HoraIn = getIndex(()=> HoraIn, dr, alias);
            HoraFn = getIndex(()=> HoraFn, dr, alias);
            DiaSemana = getIndex(()=> DiaSemana, dr, alias);
            Qtde = getIndex(()=> Qtde, dr, alias);
            Perc = getIndex(()=> Perc, dr, alias);
            Valor = getIndex(()=> Valor, dr, alias);
            Status = getIndex(()=> Status, dr, alias);
            DataAlteracao = getIndex(()=> DataAlteracao, dr, alias);
            Produto__Ide = getIndex(()=> Produto__Ide, dr, alias);
            QtdeMaxima = getIndex(()=> QtdeMaxima, dr, alias);
            IdScanntech = getIndex(()=> IdScanntech, dr, alias);
            Descricao = getIndex(()=> Descricao, dr, alias);
            QtdeAPagar = getIndex(()=> QtdeAPagar, dr, alias);
        }

        /// <summary>
        /// Indexes this record's columns with the given alias and the price record's columns with
        /// no alias, so the price columns in the joined result have to be found without one.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            TabelaPrecoDR.buildIndex(dr);
        }

        /// <summary>
        /// Comma-separated select list of every column, each passed through get with the optional
        /// alias; when alias is null, get receives null for every column.
        /// </summary>
        public override string allFields(string alias = null)
        {
            return $@"
                {get(() => Ide, alias)},
                {get(() => Produto__Codigo, alias)},
                {get(() => Tipo, alias)},
                {get(() => Tabela__Ide, alias)},
                {get(() => DataIn, alias)},
                {get(() => DataFn, alias)},
                {get(() => HoraIn, alias)},
                {get(() => HoraFn, alias)},
                {get(() => DiaSemana, alias)},
                {get(() => Qtde, alias)},
                {get(() => Perc, alias)},
                {get(() => Valor, alias)},
                {get(() => Status, alias)},
                {get(() => DataAlteracao, alias)},
                {get(() => Produto__Ide, alias)},
                {get(() => QtdeMaxima, alias)},
                {get(() => IdScanntech, alias)},
                {get(() => Descricao, alias)},
                {get(() => QtdeAPagar, alias)}
                ";
        }
    }
}
