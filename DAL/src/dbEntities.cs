/*
 * Entity Framework context that exposes each entity class as a DbSet for LINQ queries and change
 * tracking, connecting through Connection.getConnEntity. OnModelCreating refuses Code First model
 * building, so the model comes from the metadata the connection supplies. Several of these entity
 * types, such as Filial, Etiqueta and Financeiro_Caixa, are also read by the DbRepository classes,
 * which run SQL through DataWorker.db instead. Entities already tracked by a context do not pick
 * up changes made by that other path until reloaded.
 */
using Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace DAL
{
	/// <summary>
	/// Each instance holds its own tracked entities; EF contexts are disposable and not safe for
	/// concurrent use from several threads.
	/// </summary>
	public class dbEntities : DbContext
	{
	    /// <summary>
	    /// The base constructor receives Connection.getConnEntity; EF opens the connection only
	    /// when a query or SaveChanges needs it.
	    /// </summary>
	    public dbEntities()
            : base(Connection.getConnEntity)
        {
        }
      
        /// <summary>
        /// EF calls this only when building a model by Code First. Throwing
        /// UnintentionalCodeFirstException makes a connection lacking model metadata fail on first
        /// use rather than infer a model from these classes.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        /// <summary>
        /// EF assigns a DbSet to every public DbSet property with a setter when the context is
        /// constructed, so none of these needs initializing; being virtual lets a test double
        /// override them.
        /// </summary>
        public virtual DbSet<ICMS_UFs> ICMS_UFs { get; set; }
        /// <summary>
        /// Some property names differ from their type names, as Subclasses for Subclasse here. Code
        /// must use the property name, so Familias and Bancos below, not Familia or Banco.
        /// </summary>
        public virtual DbSet<Subclasse> Subclasses { get; set; }
        public virtual DbSet<Banco> Bancos { get; set; }
        /// <summary>
        /// FamiliaDAL reads this same Familia type through DbRepository.
        /// </summary>
        public virtual DbSet<Familia> Familias { get; set; }
        public virtual DbSet<CEST> CEST { get; set; }
        public virtual DbSet<Grupo_Mala_Direta> Grupo_Mala_Direta { get; set; }
        /// <summary>
        /// FilialDAL inner-joins these rows on Filial = Filial.Codigo, so a branch with none drops
        /// out of its join queries.
        /// </summary>
        public virtual DbSet<Filial_Foto> Filial_Foto { get; set; }
        public virtual DbSet<Cli_For_Grupo_Mala_Direta> Cli_For_Grupo_Mala_Direta { get; set; }
        public virtual DbSet<Configuracao> Configuracao { get; set; }
        public virtual DbSet<Keys> Keys { get; set; }
        public virtual DbSet<Classe_Foto> Classe_Foto { get; set; }
        public virtual DbSet<Familia_Foto> Familia_Foto { get; set; }
        public virtual DbSet<Grupo_Foto> Grupo_Foto { get; set; }
        public virtual DbSet<Subclasse_Foto> Subclasse_Foto { get; set; }
        public virtual DbSet<Setor> Setor { get; set; }
        public virtual DbSet<Marca> Marca { get; set; }
        public virtual DbSet<Unidades> Unidades { get; set; }
        public virtual DbSet<Favorito_Produto> Favorito_Produto { get; set; }
        public virtual DbSet<Post> Post { get; set; }
        public virtual DbSet<Produto_Comissao> Produto_Comissao { get; set; }
        public virtual DbSet<Funcionario_Filial> Funcionario_Filial { get; set; }
        public virtual DbSet<Usuarios_Ativos> Usuarios_Ativos { get; set; }
        public virtual DbSet<Produto_RemarcaPreco> Produto_RemarcaPreco { get; set; }
        public virtual DbSet<Funcionario_Operacao> Funcionario_Operacao { get; set; }
        /// <summary>
        /// Named NFe_WebServices, plural, for the NFe_WebService type.
        /// </summary>
        public virtual DbSet<NFe_WebService> NFe_WebServices { get; set; }
        public virtual DbSet<Financeiro_Caixa_Link> Financeiro_Caixa_Link { get; set; }
        public virtual DbSet<Area_Impressao> Area_Impressao { get; set; }
        /// <summary>
        /// Another renamed set: FuncionariosPermissoes holds FuncionarioPermissao entities.
        /// </summary>
        public virtual DbSet<FuncionarioPermissao> FuncionariosPermissoes { get; set; }
        public virtual DbSet<Usuarios_Ativos_Log> Usuarios_Ativos_Log { get; set; }
        public virtual DbSet<PDV> PDV { get; set; }
        public virtual DbSet<Transferencia> Transferencia { get; set; }
        /// <summary>
        /// EtiquetaDAL also loads Etiqueta, through joined and paged SQL.
        /// </summary>
        public virtual DbSet<Etiqueta> Etiqueta { get; set; }
        public virtual DbSet<Fuel_Status> Fuel_Status { get; set; }
        public virtual DbSet<Fuel_Abastecimento> Fuel_Abastecimento { get; set; }
        public virtual DbSet<Canal_Abastecimento> Canal_Abastecimento { get; set; }
        public virtual DbSet<Canal_Abastecimento_Bico> Canal_Abastecimento_Bico { get; set; }
        public virtual DbSet<Fuel_Abastecimento_Online> Fuel_Abastecimento_Online { get; set; }
        /// <summary>
        /// Delivery and Email_Log are also covered by DeliveryDAL and Email_LogDAL, which add
        /// nothing to their base repository.
        /// </summary>
        public virtual DbSet<Delivery> Delivery { get; set; }
        public virtual DbSet<Email_Log> Email_Log { get; set; }
        public virtual DbSet<Permissao> Permissao { get; set; }
        public virtual DbSet<Permissao_Grupo_Filial> Permissao_Grupo_Filial { get; set; }
        public virtual DbSet<Pais> Pais { get; set; }
        public virtual DbSet<Permissao_Grupo_Operacao> Permissao_Grupo_Operacao { get; set; }
        public virtual DbSet<Jardim> Jardim { get; set; }
        public virtual DbSet<Jazigo> Jazigo { get; set; }
        public virtual DbSet<Grupo> Grupo { get; set; }
        public virtual DbSet<Movimento_NFe_Evento> Movimento_NFe_Evento { get; set; }
        public virtual DbSet<Permissao_Grupo> Permissao_Grupo { get; set; }
        public virtual DbSet<OS_Tipo> OS_Tipo { get; set; }
        public virtual DbSet<Partner> Partner { get; set; }
        public virtual DbSet<OS_Situacao> OS_Situacao { get; set; }
        public virtual DbSet<Transferencia_Produto> Transferencia_Produto { get; set; }
        public virtual DbSet<CliForTabelaPrecoPadrao> CliForTabelaPrecoPadrao { get; set; }
        public virtual DbSet<MesaReserva> MesaReserva { get; set; }
        public virtual DbSet<Cfop> Cfop { get; set; }
        public virtual DbSet<MovimentoMDFe> MovimentoMDFe { get; set; }
        public virtual DbSet<Veiculo> Veiculo { get; set; }
        public virtual DbSet<Carga_Tributaria> Carga_Tributaria { get; set; }
        /// <summary>
        /// FilialDAL matches Cidades on both UF and Cidade, so a branch needs a city row with the
        /// same pair to appear in its results.
        /// </summary>
        public virtual DbSet<Cidades> Cidades { get; set; }
        public virtual DbSet<ContaBancariaMov> ContaBancariaMov { get; set; }
        public virtual DbSet<Ncm> Ncm { get; set; }
        public virtual DbSet<Romaneio> Romaneio { get; set; }
        public virtual DbSet<AdministradoraCartao> AdministradoraCartao { get; set; }
        public virtual DbSet<ManifestoDestinatarioEvento> ManifestoDestinatarioEvento { get; set; }
        public virtual DbSet<ContaBancariaCarteira> ContaBancariaCarteira { get; set; }
        public virtual DbSet<AreaEntrega> AreaEntrega { get; set; }
        public virtual DbSet<ContaBancaria> ContaBancaria { get; set; }
        public virtual DbSet<Cor> Cor { get; set; }
        public virtual DbSet<Tamanho> Tamanho { get; set; }
        public virtual DbSet<Produto_Fornecedores> Produto_Fornecedores { get; set; }
        public virtual DbSet<MovimentoEmprestimoAcerto> MovimentoEmprestimoAcerto { get; set; }
        public virtual DbSet<ProdutoPreco> ProdutoPreco { get; set; }
        public virtual DbSet<ProducaoProduto> ProducaoProduto { get; set; }
        public virtual DbSet<ProdutoComposicao> ProdutoComposicao { get; set; }
        public virtual DbSet<ProdutoInsumo> ProdutoInsumo { get; set; }
        public virtual DbSet<Servidor_Email> Servidor_Email { get; set; }
        public virtual DbSet<Moeda> Moeda { get; set; }
        public virtual DbSet<CentroCusto> CentroCusto { get; set; }
        public virtual DbSet<ManifestoDestinatario> ManifestoDestinatario { get; set; }
        public virtual DbSet<MoedaCotacao> MoedaCotacao { get; set; }
        public virtual DbSet<ObrigacaoIcms> ObrigacaoIcms { get; set; }
        public virtual DbSet<MotivoCancelamento> MotivoCancelamento { get; set; }
        /// <summary>
        /// Classes, plural, holds Classe entities.
        /// </summary>
        public virtual DbSet<Classe> Classes { get; set; }
        public virtual DbSet<Classificacao_Mercadologica> Classificacao_Mercadologica { get; set; }
        /// <summary>
        /// Financeiro_CaixaDAL also queries Financeiro_Caixa for counts, totals and movement lists.
        /// </summary>
        public virtual DbSet<Financeiro_Caixa> Financeiro_Caixa { get; set; }
        public virtual DbSet<Movimento_OS> Movimento_OS { get; set; }
        public virtual DbSet<Movimento_TEF> Movimento_TEF { get; set; }
        public virtual DbSet<Producao> Producao { get; set; }
        public virtual DbSet<TabelaPreco> TabelaPreco { get; set; }
        public virtual DbSet<FormaPagamentoParcela> FormaPagamentoParcela { get; set; }
        public virtual DbSet<ProdutoValidade> ProdutoValidade { get; set; }
        /// <summary>
        /// PlanoConta3 is declared before PlanoConta1 and PlanoConta2; declaration order changes
        /// nothing in the mapping.
        /// </summary>
        public virtual DbSet<PlanoConta3> PlanoConta3 { get; set; }
        public virtual DbSet<PlanoConta1> PlanoConta1 { get; set; }
        public virtual DbSet<PlanoConta2> PlanoConta2 { get; set; }
        public virtual DbSet<MovimentoDocumentoReferenciado> MovimentoDocumentoReferenciado { get; set; }
        public virtual DbSet<Budget> Budget { get; set; }
        public virtual DbSet<FormaPagamento> FormaPagamento { get; set; }
        /// <summary>
        /// Caixas, plural, holds Caixa entities.
        /// </summary>
        public virtual DbSet<Caixa> Caixas  { get; set; }
        public virtual DbSet<MovimentoNFeCartaCorrecao> MovimentoNFeCartaCorrecao { get; set; }
        public virtual DbSet<ProdutoPromocao> ProdutoPromocao { get; set; }
        public virtual DbSet<Operacao> Operacao { get; set; }
        public virtual DbSet<Movimento_Delivery_Status> Movimento_Delivery_Status { get; set; }
        public virtual DbSet<EtiquetaReport> EtiquetaReport { get; set; }
        public virtual DbSet<InformacaoNutricional> InformacaoNutricional { get; set; }
        public virtual DbSet<ProdutoCodigoAdicional> ProdutoCodigoAdicional { get; set; }
        public virtual DbSet<Mesa> Mesa { get; set; }
        public virtual DbSet<ProdutoGrade> ProdutoGrade { get; set; }
        /// <summary>
        /// This is also the type that Financeiro_CaixaDAL.getTotalPessoasAtendidas fills from one
        /// totals row.
        /// </summary>
        public virtual DbSet<Financeiro_Caixa_Mov> Financeiro_Caixa_Mov { get; set; }
        public virtual DbSet<Cli_For_Contato> Cli_For_Contato { get; set; }
        public virtual DbSet<Foto> Foto { get; set; }
        public virtual DbSet<PessoaReceituario> PessoaReceituario { get; set; }
        public virtual DbSet<PessoaReceituarioDetalhes> PessoaReceituarioDetalhes { get; set; }
        public virtual DbSet<Cli_For> Cli_For { get; set; }
        /// <summary>
        /// Filial is the type FilialDAL loads with its city and photo columns joined in.
        /// </summary>
        public virtual DbSet<Filial> Filial { get; set; }
        public virtual DbSet<MovimentoEmprestimo> MovimentoEmprestimo  { get; set; }
        public virtual DbSet<ClasseImposto> ClasseImposto { get; set; }
        public virtual DbSet<ClasseImpostoOperacao> ClasseImpostoOperacao { get; set; }
        public virtual DbSet<Produto> Produto { get; set; }
        public virtual DbSet<HorarioFuncionamento> HorarioFuncionamento { get; set; }
        public virtual DbSet<Funcionario> Funcionario { get; set; }
        public virtual DbSet<Adicional> Adicional { get; set; }
        public virtual DbSet<ClasseImpostoOperacaoUf> ClasseImpostoOperacaoUf { get; set; }
        public virtual DbSet<Cst> Cst { get; set; }
        public virtual DbSet<CustomReport> CustomReport { get; set; }
        public virtual DbSet<EnderecoPessoa> EnderecoPessoa { get; set; }
        /// <summary>
        /// Estoque_AtualDAL also reads Estoque_Atual with grouped SQL.
        /// </summary>
        public virtual DbSet<Estoque_Atual> Estoque_Atual { get; set; }
        public virtual DbSet<Log> Log { get; set; }
        public virtual DbSet<Financeiro_Conta> Financeiro_Conta { get; set; }
        public virtual DbSet<Movimento> Movimento  { get; set; }
        public virtual DbSet<Movimento_Financeiro> Movimento_Financeiro { get; set; }
        public virtual DbSet<Movimento_Mesa> Movimento_Mesa { get; set; }
        public virtual DbSet<Movimento_NFe> Movimento_NFe { get; set; }
        /// <summary>
        /// As with every set here, changes to Movimento_Produto entities reach the database only
        /// when SaveChanges is called on the same context instance.
        /// </summary>
        public virtual DbSet<Movimento_Produto> Movimento_Produto { get; set; }
    }
}
