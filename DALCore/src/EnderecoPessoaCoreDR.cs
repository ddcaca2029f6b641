/*
 * Maps the EnderecoPessoa entity to and from SQL Server rows. The int fields play two roles: they
 * are passed as lambdas to the column helpers that build the SQL text, and their values hold
 * reader column ordinals that buildIndex assigns and fill reads back. A caller must run buildIndex
 * (or buildIndexJoin) on a reader before fill (or fillJoin), because the ordinals are otherwise
 * all zero. The embedded PaisCoreDR carries its own ordinals, so joined reads fill a Pais object
 * from the same row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Entity;
using Util.Extensions;
using static DALCore.Databases.SqlRecords.SqlFunction;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFilter;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords {
    public class EnderecoPessoaCoreDR : DataRecord<EnderecoPessoa> {
        /// <summary>
        /// The primary key condition is built on Ide alone, the same helper allUpdateValues uses
        /// for each assignment.
        /// </summary>
        public override string PK => equalOnlyField(() => Ide);

        /// <summary>
        /// Kept as an instance so its ordinals, set in buildIndexJoin, are still there when
        /// fillJoin runs on the same reader.
        /// </summary>
        public PaisCoreDR PaisDR = new PaisCoreDR();
        /// <summary>
        /// Each int starts at 0 and holds a column ordinal only after buildIndex; before that, fill
        /// would read column 0 for every field.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is selected, indexed and filled but appears in no insert, update or parameter list,
        /// so this class never writes it.
        /// </summary>
        public int Id;
        public int Pessoa__Ide;
        public int Descricao;
        public int Logradouro;
        public int Numero;
        public int Complemento;
        public int Bairro;
        public int PontoReferencia;
        public int Cidade;
        public int Uf;
        public int Cep;
        public int Pais__Ide;
        public int Inativo;
        public int DataAlteracao;
        public int Status;

        /// <summary>
        /// Builds one parameter per writable column, 15 in all; Id is not among them. The SqlDbType
        /// chosen for each one matches the reader call fill uses for it, for example
        /// UniqueIdentifier with toGuid and Bit with toBool.
        /// </summary>
        public override SqlParameter[] getParameters( EnderecoPessoa obj ) {
            SqlParameter[] parameters = {
                create( get( () => Ide ), SqlDbType.UniqueIdentifier, obj.Ide ),
                create( get( () => Pessoa__Ide ), SqlDbType.UniqueIdentifier, obj.Pessoa__Ide ),
                create( get( () => Descricao ), SqlDbType.VarChar, obj.Descricao ),
                create( get( () => Logradouro ), SqlDbType.VarChar, obj.Logradouro ),
                create( get( () => Numero ), SqlDbType.VarChar, obj.Numero ),
                create( get( () => Complemento ), SqlDbType.VarChar, obj.Complemento ),
                create( get( () => Bairro ), SqlDbType.VarChar, obj.Bairro ),
                create( get( () => PontoReferencia ), SqlDbType.VarChar, obj.PontoReferencia ),
                create( get( () => Cidade ), SqlDbType.VarChar, obj.Cidade ),
                create( get( () => Uf ), SqlDbType.VarChar, obj.Uf ),
                create( get( () => Cep ), SqlDbType.VarChar, obj.Cep ),
                create( get( () => Pais__Ide ), SqlDbType.UniqueIdentifier, obj.Pais__Ide ),
                create( get( () => Inativo ), SqlDbType.Bit, obj.Inativo ),
                create( get( () => DataAlteracao ), SqlDbType.DateTime, obj.DataAlteracao ),
                create( get( () => Status ), SqlDbType.Int, obj.Status )
            };

            return parameters;
        }

        /// <summary>
        /// Column list for an INSERT. It must keep the same order as allInsertValues, because
        /// INSERT pairs columns with values by position.
        /// </summary>
        public override string allInsert() {
            return $@"
                    {onlyField( () => Ide )},
                    {onlyField( () => Pessoa__Ide )},
                    {onlyField( () => Descricao )},
                    {onlyField( () => Logradouro )},
                    {onlyField( () => Numero )},
                    {onlyField( () => Complemento )},
                    {onlyField( () => Bairro )},
                    {onlyField( () => PontoReferencia )},
                    {onlyField( () => Cidade )},
                    {onlyField( () => Uf )},
                    {onlyField( () => Cep )},
                    {onlyField( () => Pais__Ide )},
                    {onlyField( () => Inativo )},
                    {onlyField( () => DataAlteracao )},
                    {onlyField( () => Status )}
                    ";
        }

        /// <summary>
        /// Value list for the INSERT, one entry per column in allInsert, each produced by get for
        /// the matching field.
        /// </summary>
        public override string allInsertValues() {
            return $@"
                    {get( () => Ide )},
                    {get( () => Pessoa__Ide )},
                    {get( () => Descricao )},
                    {get( () => Logradouro )},
                    {get( () => Numero )},
                    {get( () => Complemento )},
                    {get( () => Bairro )},
                    {get( () => PontoReferencia )},
                    {get( () => Cidade )},
                    {get( () => Uf )},
                    {get( () => Cep )},
                    {get( () => Pais__Ide )},
                    {get( () => Inativo )},
                    {get( () => DataAlteracao )},
                    {get( () => Status )}
                    ";
        }

        /// <summary>
        /// Assignment list for an UPDATE. It also includes the key column Ide, so the key is set to
        /// the value that PK already matches.
        /// </summary>
        public override string allUpdateValues() {
            return $@"
                    {equalOnlyField( () => Ide )},
                    {equalOnlyField( () => Pessoa__Ide )},
                    {equalOnlyField( () => Descricao )},
                    {equalOnlyField( () => Logradouro )},
                    {equalOnlyField( () => Numero )},
                    {equalOnlyField( () => Complemento )},
                    {equalOnlyField( () => Bairro )},
                    {equalOnlyField( () => PontoReferencia )},
                    {equalOnlyField( () => Cidade )},
                    {equalOnlyField( () => Uf )},
                    {equalOnlyField( () => Cep )},
                    {equalOnlyField( () => Pais__Ide )},
                    {equalOnlyField( () => Inativo )},
                    {equalOnlyField( () => DataAlteracao )},
                    {equalOnlyField( () => Status )}
                    ";
        }

        /// <summary>
        /// Builds a new entity from the current reader row using the ordinals stored by buildIndex.
        /// The reader call for each field sets the CLR type, and a column left out of the query
        /// would leave its field at a stale or zero ordinal.
        /// </summary>
        public override EnderecoPessoa fill( SqlDataReader dr ) {
            EnderecoPessoa obj = new EnderecoPessoa();
            obj.Ide = dr.toGuid( Ide );
            obj.Id = dr.toInt( Id );
            obj.Pessoa__Ide = dr.toGuid( Pessoa__Ide );
            obj.Descricao = dr.toString( Descricao );
            obj.Logradouro = dr.toString( Logradouro );
            obj.Numero = dr.toString( Numero );
            obj.Complemento = dr.toString( Complemento );
            obj.Bairro = dr.toString( Bairro );
            obj.PontoReferencia = dr.toString( PontoReferencia );
            obj.Cidade = dr.toString( Cidade );
            obj.Uf = dr.toString( Uf );
            obj.Cep = dr.toString( Cep );
            obj.Pais__Ide = dr.toGuid( Pais__Ide );
            obj.Inativo = dr.toBool( Inativo );
            obj.DataAlteracao = dr.toDateTime( DataAlteracao );
            obj.Status = dr.toInt( Status );
            return obj;
        }

        /// <summary>
        /// Fills the address and then the Pais object from the same row. This needs buildIndexJoin
        /// to have indexed both this record and PaisDR.
        /// </summary>
        public override EnderecoPessoa fillJoin( SqlDataReader dr ) {
            EnderecoPessoa obj = fill( dr );
            obj.Pais = PaisDR.fill( dr );
            return obj;
        }

        /// <summary>
        /// Resolves each column's ordinal in the reader, passing alias through to getIndex. This
        /// overwrites the ordinals from any earlier reader, so one instance should not be shared
        /// between readers that are read at the same time.
        /// </summary>
        public override void buildIndex( SqlDataReader dr, string alias = null ) {
            Ide = getIndex( () => Ide, dr, alias );
            Id = getIndex( () => Id, dr, alias );
            Pessoa__Ide = getIndex( () => Pessoa__Ide, dr, alias );
            Descricao = getIndex( () => Descricao, dr, alias );
            Logradouro = getIndex( () => Logradouro, dr, alias );
            Numero = getIndex( () => Numero, dr, alias );
            Complemento = getIndex( () => Complemento, dr, alias );
            Bairro = getIndex( () => Bairro, dr, alias );
            PontoReferencia = getIndex( () => PontoReferencia, dr, alias );
            Cidade = getIndex( () => Cidade, dr, alias );
            Uf = getIndex( () => Uf, dr, alias );
            Cep = getIndex( () => Cep, dr, alias );
            Pais__Ide = getIndex( () => Pais__Ide, dr, alias );
            Inativo = getIndex( () => Inativo, dr, alias );
            DataAlteracao = getIndex( () => DataAlteracao, dr, alias );
            Status = getIndex( () => Status, dr, alias );
        }

        /// <summary>
        /// The address columns are looked up with the caller's alias, while the Pais columns always
        /// use a null alias.
        /// </summary>
        public override void buildIndexJoin( SqlDataReader dr, string alias = null ) {
            buildIndex( dr, alias );
            PaisDR.buildIndex( dr, null );
        }

        /// <summary>
        /// SELECT list with all 16 columns, including Id, in the same order buildIndex indexes
        /// them.
        /// </summary>
        public override string allFields( string alias = null ) {
            return $@"
                {get( () => Ide, alias )},
                {get( () => Id, alias )},
                {get( () => Pessoa__Ide, alias )},
                {get( () => Descricao, alias )},
                {get( () => Logradouro, alias )},
                {get( () => Numero, alias )},
                {get( () => Complemento, alias )},
                {get( () => Bairro, alias )},
                {get( () => PontoReferencia, alias )},
                {get( () => Cidade, alias )},
                {get( () => Uf, alias )},
                {get( () => Cep, alias )},
                {get( () => Pais__Ide, alias )},
                {get( () => Inativo, alias )},
                {get( () => DataAlteracao, alias )},
                {get( () => Status, alias )}
                ";
        }

        public override string TABLE_NAME { get; } = "EnderecoPessoa";
        /// <summary>
        /// Carries the table name together with an AS clause, so it fits where a FROM source is
        /// expected, not a bare table name.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "EnderecoPessoa AS EnderecoPessoaCoreDR";
    }
}
