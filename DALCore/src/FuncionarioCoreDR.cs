/*
 * Converts rows of the Funcionario table into Funcionario entities and converts entities back into
 * SQL text and parameters, filling in the members that DataRecord<Funcionario> overrides. The int
 * fields hold column ordinals, not employee data. buildIndex or buildIndexJoin stores each
 * column's position in a given SqlDataReader, and fill or fillJoin then reads the row through
 * those positions, so the index call must come first for each reader. The write side builds a
 * column list, a value list, a SET list and a SqlParameter array from the same fields, each named
 * through a lambda such as () => Nome. Child records for the default cash register, vehicle and
 * permission group read their parts of the same joined row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Entity;
using Util.Extensions;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlDbParameter;
using static DALCore.Databases.SqlRecords.SqlFilter;
using static DALCore.Databases.SqlRecords.SqlFunction;
using Util;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords
{
    /// <summary>
    /// One instance owns one set of ordinals and its own child records. Reusing an instance on a
    /// reader with a different column layout requires calling buildIndex or buildIndexJoin again
    /// before fill.
    /// </summary>
    public class FuncionarioCoreDR : DataRecord<Funcionario>
    {
        /// <summary>
        /// The bare table name. TABLE_ALIAS below adds an AS clause whose alias equals this class's
        /// name.
        /// </summary>
        public override string TABLE_NAME { get; } = "Funcionario";

        public override string TABLE_ALIAS { get; } = "Funcionario AS FuncionarioCoreDR";

        /// <summary>
        /// Child records, one per related entity, each built fresh for this instance so their
        /// ordinals are not shared with other FuncionarioCoreDR objects. buildIndexJoin indexes and
        /// fillJoin reads only CaixaPadraoDR, VeiculoDR and Permissao_GrupoDR.
        /// </summary>
        public CaixaCoreDR CaixaPadraoDR = new CaixaCoreDR();
        public VeiculoCoreDR VeiculoDR = new VeiculoCoreDR();
        public Permissao_GrupoCoreDR Permissao_GrupoDR = new Permissao_GrupoCoreDR();
        /// <summary>
        /// FuncionarioFuncaoDR, FuncionarioSetorDR and JornadaTrabalhoCoreDR are public but neither
        /// join method in this class calls them. fill still reads the matching Guid keys from the
        /// employee's own columns.
        /// </summary>
        public FuncionarioFuncaoCoreDR FuncionarioFuncaoDR = new FuncionarioFuncaoCoreDR();
        public FuncionarioSetorCoreDR FuncionarioSetorDR = new FuncionarioSetorCoreDR();
        public JornadaTrabalhoCoreDR JornadaTrabalhoCoreDR = new JornadaTrabalhoCoreDR();

        // atributos

        public int Codigo;

        /// <summary>
        /// Like Codigo above and every int down to JornadaTrabalho__Ide, this holds the reader
        /// ordinal of its column as set by buildIndex. It stays 0 until buildIndex runs, so an
        /// unindexed fill reads column 0 for every field.
        /// </summary>
        public int Nome;

        public int Apelido;

        public int Senha;

        public int Endereco;

        public int Num;

        public int Comp;

        public int Bairro;

        public int Cidade;

        public int UF;

        public int CEP;

        public int CPF;

        public int RG;

        public int Telefone;

        public int Cargo;

        /// <summary>
        /// Liberado, Vendedor, Tecnico and Inativo are sent as SqlDbType.Bit and read back with
        /// toBool.
        /// </summary>
        public int Liberado;

        public int Vendedor;

        public int Tecnico;

        public int Inativo;

        /// <summary>
        /// ComissaoVenda, ComissaoServico and DescontoMaximo are sent as SqlDbType.Decimal and read
        /// with toDecimal. Precision and scale are whatever create assigns.
        /// </summary>
        public int ComissaoVenda;

        public int ComissaoServico;

        public int DescontoMaximo;

        public int AutorizaDesconto;

        /// <summary>
        /// An int column written as SqlDbType.Int. It sits beside the CaixaPadrao object that
        /// fillJoin fills from CaixaPadraoDR on the same row.
        /// </summary>
        public int Caixa_Padrao;

        public int Garcom;

        public int Caixa;

        /// <summary>
        /// Sent as SqlDbType.DateTime and read with toDateTime, as are Nascimento and CnhValidade.
        /// </summary>
        public int Data_Alteracao;

        /// <summary>
        /// Guid key sent as UniqueIdentifier and read with toGuid. fillJoin separately fills the
        /// whole Veiculo object from VeiculoDR.
        /// </summary>
        public int Veiculo__Ide;

        public int Entregador;

        /// <summary>
        /// The Guid key that PK builds its condition from. It is also written in inserts and
        /// included in the update SET list.
        /// </summary>
        public int Ide;

        /// <summary>
        /// Id is read in buildIndex, fill and allFields, but it is absent from getParameters,
        /// allInsert, allInsertValues and allUpdateValues, so inserts and updates never send it.
        /// </summary>
        public int Id;

        /// <summary>
        /// Guid key for the permission group. fillJoin fills the Permissao_Grupo object from
        /// Permissao_GrupoDR on the same row.
        /// </summary>
        public int Permissao_Grupo__Ide;

        public int Status;

        public int Linhas;

        public int Theme;

        public int DefaultShortcutData;

        public int ExibirAgendaInicial;

        public int TemplateDigital;

        public int IdMercos;

        public int UserMercos;

        public int Nascimento;

        public int Sexo;

        public int Pis;

        public int TituloEleitor;

        public int Cnh;

        public int CnhCategoria;

        public int CnhValidade;

        public int Ctps;

        public int CtpsSerie;

        public int CtpsUf;

        public int Email;

        public int FormaPagamentoSalario;

        /// <summary>
        /// The SQL-text methods list BancoSalario before TipoContaSalario, while getParameters
        /// lists them the other way round. Keep this in mind when aligning one list against another
        /// by position.
        /// </summary>
        public int BancoSalario;

        public int TipoContaSalario;

        public int AgenciaSalario;

        public int ContaSalario;

        public int CartaoPonto;

        /// <summary>
        /// These three Guid keys are written and read like the others. Their related records are
        /// not joined in fillJoin.
        /// </summary>
        public int FuncionarioFuncao__Ide;

        public int FuncionarioSetor__Ide;

        public int JornadaTrabalho__Ide;

        /// <summary>
        /// Uses the same equality helper as allUpdateValues, applied to Ide alone, so the row is
        /// matched by its Guid rather than by Codigo or Id.
        /// </summary>
        public override string PK => equalOnlyField<int>(() => Ide);

        /// <summary>
        /// Builds one parameter per written column, for every column field except Id. The SqlDbType
        /// is chosen per column: VarChar for text, Bit for flags, Decimal for commission and
        /// discount, DateTime for dates, UniqueIdentifier for Guid keys and Int for the rest. The
        /// first argument of each create is the same get&lt;int&gt;(() =&gt; X) text that
        /// allInsertValues emits, so each placeholder has a parameter produced from the same
        /// expression.
        /// </summary>
        public override SqlParameter[] getParameters(Funcionario obj)
        {
            // Each value is taken directly from the entity property with no conversion here. Any
            // handling of null strings or default Guids and dates is left to create.
            SqlParameter[] pars = new SqlParameter[]
            {		
                create(get<int>(() => Codigo),SqlDbType.Int,obj.Codigo), 
                create(get<int>(() => Nome),SqlDbType.VarChar,obj.Nome), 
                create(get<int>(() => Apelido),SqlDbType.VarChar,obj.Apelido), 
                create(get<int>(() => Senha),SqlDbType.VarChar,obj.Senha), 
                create(get<int>(() => Endereco),SqlDbType.VarChar,obj.Endereco), 
                create(get<int>(() => Num),SqlDbType.VarChar,obj.Num), 
                create(get<int>(() => Comp),SqlDbType.VarChar,obj.Comp), 
                create(get<int>(() => Bairro),SqlDbType.VarChar,obj.Bairro), 
                create(get<int>(() => Cidade),SqlDbType.VarChar,obj.Cidade), 
                create(get<int>(() => UF),SqlDbType.VarChar,obj.UF), 
                create(get<int>(() => CEP),SqlDbType.VarChar,obj.CEP), 
                create(get<int>(() => CPF),SqlDbType.VarChar,obj.CPF), 
                create(get<int>(() => RG),SqlDbType.VarChar,obj.RG), 
                create(get<int>(() => Telefone),SqlDbType.VarChar,obj.Telefone), 
                create(get<int>(() => Cargo),SqlDbType.VarChar,obj.Cargo), 
                create(get<int>(() => Liberado),SqlDbType.Bit,obj.Liberado), 
                create(get<int>(() => Vendedor),SqlDbType.Bit,obj.Vendedor), 
                create(get<int>(() => Tecnico),SqlDbType.Bit,obj.Tecnico), 
                create(get<int>(() => Inativo),SqlDbType.Bit,obj.Inativo), 
                create(get<int>(() => ComissaoVenda),SqlDbType.Decimal,obj.ComissaoVenda), 
                create(get<int>(() => ComissaoServico),SqlDbType.Decimal,obj.ComissaoServico), 
                create(get<int>(() => DescontoMaximo),SqlDbType.Decimal,obj.DescontoMaximo), 
                create(get<int>(() => AutorizaDesconto),SqlDbType.Bit,obj.AutorizaDesconto), 
                create(get<int>(() => Caixa_Padrao),SqlDbType.Int,obj.Caixa_Padrao), 
                create(get<int>(() => Garcom),SqlDbType.Bit,obj.Garcom), 
                create(get<int>(() => Caixa),SqlDbType.Bit,obj.Caixa), 
                create(get<int>(() => Data_Alteracao),SqlDbType.DateTime,obj.Data_Alteracao), 
                create(get<int>(() => Veiculo__Ide),SqlDbType.UniqueIdentifier,obj.Veiculo__Ide), 
                create(get<int>(() => Entregador),SqlDbType.Bit,obj.Entregador), 
                create(get<int>(() => Ide),SqlDbType.UniqueIdentifier,obj.Ide), 
                create(get<int>(() => Permissao_Grupo__Ide),SqlDbType.UniqueIdentifier,obj.Permissao_Grupo__Ide), 
                create(get<int>(() => Status),SqlDbType.Int,obj.Status), 
                create(get<int>(() => Linhas),SqlDbType.Int,obj.Linhas), 
                create(get<int>(() => Theme),SqlDbType.Int,obj.Theme), 
                create(get<int>(() => DefaultShortcutData),SqlDbType.Int,obj.DefaultShortcutData), 
                create(get<int>(() => ExibirAgendaInicial),SqlDbType.Bit,obj.ExibirAgendaInicial), 
                create(get<int>(() => TemplateDigital),SqlDbType.VarChar,obj.TemplateDigital), 
                create(get<int>(() => IdMercos),SqlDbType.Int,obj.IdMercos), 
                create(get<int>(() => UserMercos),SqlDbType.VarChar,obj.UserMercos), 
                create(get<int>(() => Nascimento),SqlDbType.DateTime,obj.Nascimento), 
                create(get<int>(() => Sexo),SqlDbType.Int,obj.Sexo), 
                create(get<int>(() => Pis),SqlDbType.VarChar,obj.Pis), 
                create(get<int>(() => TituloEleitor),SqlDbType.VarChar,obj.TituloEleitor), 
                create(get<int>(() => Cnh),SqlDbType.VarChar,obj.Cnh), 
                create(get<int>(() => CnhCategoria),SqlDbType.VarChar,obj.CnhCategoria), 
                create(get<int>(() => CnhValidade),SqlDbType.DateTime,obj.CnhValidade), 
                create(get<int>(() => Ctps),SqlDbType.VarChar,obj.Ctps), 
                create(get<int>(() => CtpsSerie),SqlDbType.VarChar,obj.CtpsSerie), 
                create(get<int>(() => CtpsUf),SqlDbType.VarChar,obj.CtpsUf), 
                create(get<int>(() => Email),SqlDbType.VarChar,obj.Email), 
                create(get<int>(() => FormaPagamentoSalario),SqlDbType.Int,obj.FormaPagamentoSalario), 
                create(get<int>(() => TipoContaSalario),SqlDbType.Int,obj.TipoContaSalario), 
                create(get<int>(() => BancoSalario),SqlDbType.VarChar,obj.BancoSalario), 
                create(get<int>(() => AgenciaSalario),SqlDbType.VarChar,obj.AgenciaSalario), 
                create(get<int>(() => ContaSalario),SqlDbType.VarChar,obj.ContaSalario), 
                create(get<int>(() => CartaoPonto),SqlDbType.VarChar,obj.CartaoPonto), 
                create(get<int>(() => FuncionarioFuncao__Ide),SqlDbType.UniqueIdentifier,obj.FuncionarioFuncao__Ide), 
                create(get<int>(() => FuncionarioSetor__Ide),SqlDbType.UniqueIdentifier,obj.FuncionarioSetor__Ide), 
                create(get<int>(() => JornadaTrabalho__Ide),SqlDbType.UniqueIdentifier,obj.JornadaTrabalho__Ide)
            };
            // A new array is built on every call, so callers may keep it per command without it
            // being changed by a later call.
            return pars;
        }

        /// <summary>
        /// Column list for an INSERT. It holds the same members in the same order as
        /// allInsertValues, so the Nth column pairs with the Nth value, for example Codigo with the
        /// first value and Nome with the second. Adding a column means adding it here, in
        /// allInsertValues and in getParameters together.
        /// </summary>
        public override string allInsert()
        {
            // Verbatim interpolated string. The embedded newlines and indentation become part of
            // the SQL text, which SQL Server treats as whitespace.
            return $@"
                    {onlyField<int>(() => Codigo)},
                    {onlyField<int>(() => Nome)},
                    {onlyField<int>(() => Apelido)},
                    {onlyField<int>(() => Senha)},
                    {onlyField<int>(() => Endereco)},
                    {onlyField<int>(() => Num)},
                    {onlyField<int>(() => Comp)},
                    {onlyField<int>(() => Bairro)},
                    {onlyField<int>(() => Cidade)},
                    {onlyField<int>(() => UF)},
                    {onlyField<int>(() => CEP)},
                    {onlyField<int>(() => CPF)},
                    {onlyField<int>(() => RG)},
                    {onlyField<int>(() => Telefone)},
                    {onlyField<int>(() => Cargo)},
                    {onlyField<int>(() => Liberado)},
                    {onlyField<int>(() => Vendedor)},
                    {onlyField<int>(() => Tecnico)},
                    {onlyField<int>(() => Inativo)},
                    {onlyField<int>(() => ComissaoVenda)},
                    {onlyField<int>(() => ComissaoServico)},
                    {onlyField<int>(() => DescontoMaximo)},
                    {onlyField<int>(() => AutorizaDesconto)},
                    {onlyField<int>(() => Caixa_Padrao)},
                    {onlyField<int>(() => Garcom)},
                    {onlyField<int>(() => Caixa)},
                    {onlyField<int>(() => Data_Alteracao)},
                    {onlyField<int>(() => Veiculo__Ide)},
                    {onlyField<int>(() => Entregador)},
                    {onlyField<int>(() => Ide)},
                    {onlyField<int>(() => Permissao_Grupo__Ide)},
                    {onlyField<int>(() => Status)},
                    {onlyField<int>(() => Linhas)},
                    {onlyField<int>(() => Theme)},
                    {onlyField<int>(() => DefaultShortcutData)},
                    {onlyField<int>(() => ExibirAgendaInicial)},
                    {onlyField<int>(() => TemplateDigital)},
                    {onlyField<int>(() => IdMercos)},
                    {onlyField<int>(() => UserMercos)},
                    {onlyField<int>(() => Nascimento)},
                    {onlyField<int>(() => Sexo)},
                    {onlyField<int>(() => Pis)},
                    {onlyField<int>(() => TituloEleitor)},
                    {onlyField<int>(() => Cnh)},
                    {onlyField<int>(() => CnhCategoria)},
                    {onlyField<int>(() => CnhValidade)},
                    {onlyField<int>(() => Ctps)},
                    {onlyField<int>(() => CtpsSerie)},
                    {onlyField<int>(() => CtpsUf)},
                    {onlyField<int>(() => Email)},
                    {onlyField<int>(() => FormaPagamentoSalario)},
                    {onlyField<int>(() => BancoSalario)},
                    {onlyField<int>(() => TipoContaSalario)},
                    {onlyField<int>(() => AgenciaSalario)},
                    {onlyField<int>(() => ContaSalario)},
                    {onlyField<int>(() => CartaoPonto)},
                    {onlyField<int>(() => FuncionarioFuncao__Ide)},
                    {onlyField<int>(() => FuncionarioSetor__Ide)},
                    {onlyField<int>(() => JornadaTrabalho__Ide)}
                    ";
        }

        /// <summary>
        /// VALUES list for an INSERT, built with the same get&lt;int&gt; call as the parameter
        /// names in getParameters. Each entry here therefore has a parameter produced from the
        /// identical expression. Id is left out, matching allInsert.
        /// </summary>
        public override string allInsertValues()
        {
            // The field order must match allInsert line for line. A swap here would put values
            // under the wrong columns, even where the parameter names themselves still match.
            return $@"
                    {get<int>(() => Codigo)},
                    {get<int>(() => Nome)},
                    {get<int>(() => Apelido)},
                    {get<int>(() => Senha)},
                    {get<int>(() => Endereco)},
                    {get<int>(() => Num)},
                    {get<int>(() => Comp)},
                    {get<int>(() => Bairro)},
                    {get<int>(() => Cidade)},
                    {get<int>(() => UF)},
                    {get<int>(() => CEP)},
                    {get<int>(() => CPF)},
                    {get<int>(() => RG)},
                    {get<int>(() => Telefone)},
                    {get<int>(() => Cargo)},
                    {get<int>(() => Liberado)},
                    {get<int>(() => Vendedor)},
                    {get<int>(() => Tecnico)},
                    {get<int>(() => Inativo)},
                    {get<int>(() => ComissaoVenda)},
                    {get<int>(() => ComissaoServico)},
                    {get<int>(() => DescontoMaximo)},
                    {get<int>(() => AutorizaDesconto)},
                    {get<int>(() => Caixa_Padrao)},
                    {get<int>(() => Garcom)},
                    {get<int>(() => Caixa)},
                    {get<int>(() => Data_Alteracao)},
                    {get<int>(() => Veiculo__Ide)},
                    {get<int>(() => Entregador)},
                    {get<int>(() => Ide)},
                    {get<int>(() => Permissao_Grupo__Ide)},
                    {get<int>(() => Status)},
                    {get<int>(() => Linhas)},
                    {get<int>(() => Theme)},
                    {get<int>(() => DefaultShortcutData)},
                    {get<int>(() => ExibirAgendaInicial)},
                    {get<int>(() => TemplateDigital)},
                    {get<int>(() => IdMercos)},
                    {get<int>(() => UserMercos)},
                    {get<int>(() => Nascimento)},
                    {get<int>(() => Sexo)},
                    {get<int>(() => Pis)},
                    {get<int>(() => TituloEleitor)},
                    {get<int>(() => Cnh)},
                    {get<int>(() => CnhCategoria)},
                    {get<int>(() => CnhValidade)},
                    {get<int>(() => Ctps)},
                    {get<int>(() => CtpsSerie)},
                    {get<int>(() => CtpsUf)},
                    {get<int>(() => Email)},
                    {get<int>(() => FormaPagamentoSalario)},
                    {get<int>(() => BancoSalario)},
                    {get<int>(() => TipoContaSalario)},
                    {get<int>(() => AgenciaSalario)},
                    {get<int>(() => ContaSalario)},
                    {get<int>(() => CartaoPonto)},
                    {get<int>(() => FuncionarioFuncao__Ide)},
                    {get<int>(() => FuncionarioSetor__Ide)},
                    {get<int>(() => JornadaTrabalho__Ide)}
                    ";
        }

        /// <summary>
        /// SET list for an UPDATE, one equalOnlyField entry per written column. Ide is included, so
        /// the key is written back with the same parameter value that PK matches on. Id is
        /// excluded, so it is never changed by an update.
        /// </summary>
        public override string allUpdateValues()
        {
            // Each entry reuses the helper that PK uses, so the assignment text and the key
            // condition share one format.
            return $@"
                    {equalOnlyField<int>(() => Codigo)},
                    {equalOnlyField<int>(() => Nome)},
                    {equalOnlyField<int>(() => Apelido)},
                    {equalOnlyField<int>(() => Senha)},
                    {equalOnlyField<int>(() => Endereco)},
                    {equalOnlyField<int>(() => Num)},
                    {equalOnlyField<int>(() => Comp)},
                    {equalOnlyField<int>(() => Bairro)},
                    {equalOnlyField<int>(() => Cidade)},
                    {equalOnlyField<int>(() => UF)},
                    {equalOnlyField<int>(() => CEP)},
                    {equalOnlyField<int>(() => CPF)},
                    {equalOnlyField<int>(() => RG)},
                    {equalOnlyField<int>(() => Telefone)},
                    {equalOnlyField<int>(() => Cargo)},
                    {equalOnlyField<int>(() => Liberado)},
                    {equalOnlyField<int>(() => Vendedor)},
                    {equalOnlyField<int>(() => Tecnico)},
                    {equalOnlyField<int>(() => Inativo)},
                    {equalOnlyField<int>(() => ComissaoVenda)},
                    {equalOnlyField<int>(() => ComissaoServico)},
                    {equalOnlyField<int>(() => DescontoMaximo)},
                    {equalOnlyField<int>(() => AutorizaDesconto)},
                    {equalOnlyField<int>(() => Caixa_Padrao)},
                    {equalOnlyField<int>(() => Garcom)},
                    {equalOnlyField<int>(() => Caixa)},
                    {equalOnlyField<int>(() => Data_Alteracao)},
                    {equalOnlyField<int>(() => Veiculo__Ide)},
                    {equalOnlyField<int>(() => Entregador)},
                    {equalOnlyField<int>(() => Ide)},
                    {equalOnlyField<int>(() => Permissao_Grupo__Ide)},
                    {equalOnlyField<int>(() => Status)},
                    {equalOnlyField<int>(() => Linhas)},
                    {equalOnlyField<int>(() => Theme)},
                    {equalOnlyField<int>(() => DefaultShortcutData)},
                    {equalOnlyField<int>(() => ExibirAgendaInicial)},
                    {equalOnlyField<int>(() => TemplateDigital)},
                    {equalOnlyField<int>(() => IdMercos)},
                    {equalOnlyField<int>(() => UserMercos)},
                    {equalOnlyField<int>(() => Nascimento)},
                    {equalOnlyField<int>(() => Sexo)},
                    {equalOnlyField<int>(() => Pis)},
                    {equalOnlyField<int>(() => TituloEleitor)},
                    {equalOnlyField<int>(() => Cnh)},
                    {equalOnlyField<int>(() => CnhCategoria)},
                    {equalOnlyField<int>(() => CnhValidade)},
                    {equalOnlyField<int>(() => Ctps)},
                    {equalOnlyField<int>(() => CtpsSerie)},
                    {equalOnlyField<int>(() => CtpsUf)},
                    {equalOnlyField<int>(() => Email)},
                    {equalOnlyField<int>(() => FormaPagamentoSalario)},
                    {equalOnlyField<int>(() => BancoSalario)},
                    {equalOnlyField<int>(() => TipoContaSalario)},
                    {equalOnlyField<int>(() => AgenciaSalario)},
                    {equalOnlyField<int>(() => ContaSalario)},
                    {equalOnlyField<int>(() => CartaoPonto)},
                    {equalOnlyField<int>(() => FuncionarioFuncao__Ide)},
                    {equalOnlyField<int>(() => FuncionarioSetor__Ide)},
                    {equalOnlyField<int>(() => JornadaTrabalho__Ide)}
                    ";
        }

        /// <summary>
        /// Reads the current row into a new Funcionario, with one call per column using the ordinal
        /// that buildIndex stored. buildIndex must have run on this same reader; otherwise every
        /// field is still 0 and all reads hit column 0. Related objects are not set here; fillJoin
        /// adds them. How DBNull is turned into a value is up to the Util.Extensions converters.
        /// </summary>
        public override Funcionario fill(SqlDataReader dr)
        {
            // A new entity is built per call, so each row yields its own object and nothing
            // carries over between rows.
            Funcionario c = new Funcionario();
            // If buildIndex found Codigo at ordinal 0 and Nome at ordinal 1, this reads
            // dr.toInt(0) and the next line reads dr.toString(1).
            c.Codigo = dr.toInt(Codigo);
            c.Nome = dr.toString(Nome);
            c.Apelido = dr.toString(Apelido);
            c.Senha = dr.toString(Senha);
            c.Endereco = dr.toString(Endereco);
            c.Num = dr.toString(Num);
            c.Comp = dr.toString(Comp);
            c.Bairro = dr.toString(Bairro);
            c.Cidade = dr.toString(Cidade);
            c.UF = dr.toString(UF);
            c.CEP = dr.toString(CEP);
            c.CPF = dr.toString(CPF);
            c.RG = dr.toString(RG);
            c.Telefone = dr.toString(Telefone);
            c.Cargo = dr.toString(Cargo);
            // Columns sent as Bit are read back as bool, matching their SqlDbType in
            // getParameters.
            c.Liberado = dr.toBool(Liberado);
            c.Vendedor = dr.toBool(Vendedor);
            c.Tecnico = dr.toBool(Tecnico);
            c.Inativo = dr.toBool(Inativo);
            c.ComissaoVenda = dr.toDecimal(ComissaoVenda);
            c.ComissaoServico = dr.toDecimal(ComissaoServico);
            c.DescontoMaximo = dr.toDecimal(DescontoMaximo);
            c.AutorizaDesconto = dr.toBool(AutorizaDesconto);
            c.Caixa_Padrao = dr.toInt(Caixa_Padrao);
            c.Garcom = dr.toBool(Garcom);
            c.Caixa = dr.toBool(Caixa);
            c.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            // Columns sent as UniqueIdentifier come back through toGuid.
            c.Veiculo__Ide = dr.toGuid(Veiculo__Ide);
            c.Entregador = dr.toBool(Entregador);
            c.Ide = dr.toGuid(Ide);
            // Id is read here even though no write method sends it.
            c.Id = dr.toInt(Id);
            c.Permissao_Grupo__Ide = dr.toGuid(Permissao_Grupo__Ide);
            c.Status = dr.toInt(Status);
            c.Linhas = dr.toInt(Linhas);
            c.Theme = dr.toInt(Theme);
            c.DefaultShortcutData = dr.toInt(DefaultShortcutData);
            c.ExibirAgendaInicial = dr.toBool(ExibirAgendaInicial);
            c.TemplateDigital = dr.toString(TemplateDigital);
            c.IdMercos = dr.toInt(IdMercos);
            c.UserMercos = dr.toString(UserMercos);
            c.Nascimento = dr.toDateTime(Nascimento);
            c.Sexo = dr.toInt(Sexo);
            c.Pis = dr.toString(Pis);
            c.TituloEleitor = dr.toString(TituloEleitor);
            c.Cnh = dr.toString(Cnh);
            c.CnhCategoria = dr.toString(CnhCategoria);
            c.CnhValidade = dr.toDateTime(CnhValidade);
            c.Ctps = dr.toString(Ctps);
            c.CtpsSerie = dr.toString(CtpsSerie);
            c.CtpsUf = dr.toString(CtpsUf);
            c.Email = dr.toString(Email);
            c.FormaPagamentoSalario = dr.toInt(FormaPagamentoSalario);
            c.BancoSalario = dr.toString(BancoSalario);
            c.TipoContaSalario = dr.toInt(TipoContaSalario);
            c.AgenciaSalario = dr.toString(AgenciaSalario);
            c.ContaSalario = dr.toString(ContaSalario);
            c.CartaoPonto = dr.toString(CartaoPonto);
            c.FuncionarioFuncao__Ide = dr.toGuid(FuncionarioFuncao__Ide);
            c.FuncionarioSetor__Ide = dr.toGuid(FuncionarioSetor__Ide);
            c.JornadaTrabalho__Ide = dr.toGuid(JornadaTrabalho__Ide);
            // The caller owns the returned entity; this record keeps no reference to it.
            return c;
        }

        /// <summary>
        /// Fills the employee, then reads three related objects from the same row of a joined
        /// query. Each child uses the ordinals it got in buildIndexJoin, so this pairs with
        /// buildIndexJoin, not plain buildIndex. Calling it after buildIndex alone leaves the child
        /// ordinals at 0.
        /// </summary>
        public override Funcionario fillJoin(SqlDataReader dr)
        {
            // The employee's own columns are read first through fill, so the join version shares
            // every column rule with the single-table version.
            Funcionario c = this.fill(dr);

			// Each child builds its own entity from the same reader position, so all three reflect
			// the row currently under dr.
			c.CaixaPadrao = CaixaPadraoDR.fill(dr);
            c.Veiculo = VeiculoDR.fill(dr);
            c.Permissao_Grupo = Permissao_GrupoDR.fill(dr);
            return c;
        }

        /// <summary>
        /// Resolves each column of this record in the reader and stores the ordinal in the field of
        /// the same name. The optional alias is passed to every lookup, so the same record can find
        /// its columns when the query qualifies them under a caller-chosen alias. Call it once per
        /// reader, before the first fill.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {

			// Each assignment overwrites the previous ordinal, so calling this again on another
			// reader replaces the whole index set.
			Codigo = getIndex<int>(() => Codigo, dr, alias);
			Nome = getIndex<int>(() => Nome, dr, alias);
			Apelido = getIndex<int>(() => Apelido, dr, alias);
			Senha = getIndex<int>(() => Senha, dr, alias);
			Endereco = getIndex<int>(() => Endereco, dr, alias);
			Num = getIndex<int>(() => Num, dr, alias);
			Comp = getIndex<int>(() => Comp, dr, alias);
			Bairro = getIndex<int>(() => Bairro, dr, alias);
			Cidade = getIndex<int>(() => Cidade, dr, alias);
			UF = getIndex<int>(() => UF, dr, alias);
			CEP = getIndex<int>(() => CEP, dr, alias);
			CPF = getIndex<int>(() => CPF, dr, alias);
			RG = getIndex<int>(() => RG, dr, alias);
			Telefone = getIndex<int>(() => Telefone, dr, alias);
			Cargo = getIndex<int>(() => Cargo, dr, alias);
			Liberado = getIndex<int>(() => Liberado, dr, alias);
			Vendedor = getIndex<int>(() => Vendedor, dr, alias);
			Tecnico = getIndex<int>(() => Tecnico, dr, alias);
			Inativo = getIndex<int>(() => Inativo, dr, alias);
			ComissaoVenda = getIndex<int>(() => ComissaoVenda, dr, alias);
			ComissaoServico = getIndex<int>(() => ComissaoServico, dr, alias);
			DescontoMaximo = getIndex<int>(() => DescontoMaximo, dr, alias);
			AutorizaDesconto = getIndex<int>(() => AutorizaDesconto, dr, alias);
			Caixa_Padrao = getIndex<int>(() => Caixa_Padrao, dr, alias);
			Garcom = getIndex<int>(() => Garcom, dr, alias);
			Caixa = getIndex<int>(() => Caixa, dr, alias);
			Data_Alteracao = getIndex<int>(() => Data_Alteracao, dr, alias);
			Veiculo__Ide = getIndex<int>(() => Veiculo__Ide, dr, alias);
			Entregador = getIndex<int>(() => Entregador, dr, alias);
			Ide = getIndex<int>(() => Ide, dr, alias);
			// Id is indexed here so fill can read it, unlike the write methods, which skip it.
			Id = getIndex<int>(() => Id, dr, alias);
			Permissao_Grupo__Ide = getIndex<int>(() => Permissao_Grupo__Ide, dr, alias);
			Status = getIndex<int>(() => Status, dr, alias);
			Linhas = getIndex<int>(() => Linhas, dr, alias);
			Theme = getIndex<int>(() => Theme, dr, alias);
			DefaultShortcutData = getIndex<int>(() => DefaultShortcutData, dr, alias);
			ExibirAgendaInicial = getIndex<int>(() => ExibirAgendaInicial, dr, alias);
			TemplateDigital = getIndex<int>(() => TemplateDigital, dr, alias);
			IdMercos = getIndex<int>(() => IdMercos, dr, alias);
			UserMercos = getIndex<int>(() => UserMercos, dr, alias);
			Nascimento = getIndex<int>(() => Nascimento, dr, alias);
			Sexo = getIndex<int>(() => Sexo, dr, alias);
			Pis = getIndex<int>(() => Pis, dr, alias);
			TituloEleitor = getIndex<int>(() => TituloEleitor, dr, alias);
			Cnh = getIndex<int>(() => Cnh, dr, alias);
			CnhCategoria = getIndex<int>(() => CnhCategoria, dr, alias);
			CnhValidade = getIndex<int>(() => CnhValidade, dr, alias);
			Ctps = getIndex<int>(() => Ctps, dr, alias);
			CtpsSerie = getIndex<int>(() => CtpsSerie, dr, alias);
			CtpsUf = getIndex<int>(() => CtpsUf, dr, alias);
			Email = getIndex<int>(() => Email, dr, alias);
			FormaPagamentoSalario = getIndex<int>(() => FormaPagamentoSalario, dr, alias);
			BancoSalario = getIndex<int>(() => BancoSalario, dr, alias);
			TipoContaSalario = getIndex<int>(() => TipoContaSalario, dr, alias);
			AgenciaSalario = getIndex<int>(() => AgenciaSalario, dr, alias);
			ContaSalario = getIndex<int>(() => ContaSalario, dr, alias);
			CartaoPonto = getIndex<int>(() => CartaoPonto, dr, alias);
			FuncionarioFuncao__Ide = getIndex<int>(() => FuncionarioFuncao__Ide, dr, alias);
			FuncionarioSetor__Ide = getIndex<int>(() => FuncionarioSetor__Ide, dr, alias);
			JornadaTrabalho__Ide = getIndex<int>(() => JornadaTrabalho__Ide, dr, alias);
        }

        /// <summary>
        /// Indexes this record with the caller's alias, then indexes the three joined children. The
        /// children are given no alias, so their columns have to be findable under each child's
        /// default naming in the joined result.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // The parent's ordinals are set first. The children then resolve their own columns
            // independently in the same reader.
            this.buildIndex(dr, alias);

			// Only these three children are indexed, matching the three that fillJoin reads.
			CaixaPadraoDR.buildIndex(dr);
            VeiculoDR.buildIndex(dr);
            Permissao_GrupoDR.buildIndex(dr);

        }


        /// <summary>
        /// SELECT list of every column field, Id included. Each entry is built with the caller's
        /// alias, so a query that aliases the table gets matching column references. Passing the
        /// same alias to buildIndex lets the ordinals line up with what this list selected.
        /// </summary>
        public override string allFields(string alias = null)
        {
            // The order follows the field declarations, while buildIndex looks each column up
            // individually. Reordering this list does not require reordering buildIndex.
            return $@"
                {get<int>(() => Codigo, alias)},
                {get<int>(() => Nome, alias)},
                {get<int>(() => Apelido, alias)},
                {get<int>(() => Senha, alias)},
                {get<int>(() => Endereco, alias)},
                {get<int>(() => Num, alias)},
                {get<int>(() => Comp, alias)},
                {get<int>(() => Bairro, alias)},
                {get<int>(() => Cidade, alias)},
                {get<int>(() => UF, alias)},
                {get<int>(() => CEP, alias)},
                {get<int>(() => CPF, alias)},
                {get<int>(() => RG, alias)},
                {get<int>(() => Telefone, alias)},
                {get<int>(() => Cargo, alias)},
                {get<int>(() => Liberado, alias)},
                {get<int>(() => Vendedor, alias)},
                {get<int>(() => Tecnico, alias)},
                {get<int>(() => Inativo, alias)},
                {get<int>(() => ComissaoVenda, alias)},
                {get<int>(() => ComissaoServico, alias)},
                {get<int>(() => DescontoMaximo, alias)},
                {get<int>(() => AutorizaDesconto, alias)},
                {get<int>(() => Caixa_Padrao, alias)},
                {get<int>(() => Garcom, alias)},
                {get<int>(() => Caixa, alias)},
                {get<int>(() => Data_Alteracao, alias)},
                {get<int>(() => Veiculo__Ide, alias)},
                {get<int>(() => Entregador, alias)},
                {get<int>(() => Ide, alias)},
                {get<int>(() => Id, alias)},
                {get<int>(() => Permissao_Grupo__Ide, alias)},
                {get<int>(() => Status, alias)},
                {get<int>(() => Linhas, alias)},
                {get<int>(() => Theme, alias)},
                {get<int>(() => DefaultShortcutData, alias)},
                {get<int>(() => ExibirAgendaInicial, alias)},
                {get<int>(() => TemplateDigital, alias)},
                {get<int>(() => IdMercos, alias)},
                {get<int>(() => UserMercos, alias)},
                {get<int>(() => Nascimento, alias)},
                {get<int>(() => Sexo, alias)},
                {get<int>(() => Pis, alias)},
                {get<int>(() => TituloEleitor, alias)},
                {get<int>(() => Cnh, alias)},
                {get<int>(() => CnhCategoria, alias)},
                {get<int>(() => CnhValidade, alias)},
                {get<int>(() => Ctps, alias)},
                {get<int>(() => CtpsSerie, alias)},
                {get<int>(() => CtpsUf, alias)},
                {get<int>(() => Email, alias)},
                {get<int>(() => FormaPagamentoSalario, alias)},
                {get<int>(() => BancoSalario, alias)},
                {get<int>(() => TipoContaSalario, alias)},
                {get<int>(() => AgenciaSalario, alias)},
                {get<int>(() => ContaSalario, alias)},
                {get<int>(() => CartaoPonto, alias)},
                {get<int>(() => FuncionarioFuncao__Ide, alias)},
                {get<int>(() => FuncionarioSetor__Ide, alias)},
                {get<int>(() => JornadaTrabalho__Ide, alias)}
                ";
        }


    }
}
