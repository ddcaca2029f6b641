namespace Entity
{
    [System.Serializable()]
    public class Movimento_ProdutoWrapper
    {
        public System.Guid Ide { get; set; }
        public Entity.Movimento_Produto Movimento_Produto { get; set; }
        public Entity.Movimento_Produto Movimento_Produto_Relacionado_Pai { get; set; }
        public Entity.Movimento Movimento { get; set; }
        public Entity.MovimentoEmprestimoAcerto MovimentoEmprestimoAcerto { get; set; }
        public Entity.MovimentoEmprestimo MovimentoEmprestimo { get; set; }

        public string Produto__Codigo
        {
            get
            {
                if (this.Produto == null)
                    this.Produto = new Produto();
                return this.Produto.Codigo;
            }
            set
            {
                if (this.Produto == null)
                    this.Produto = new Produto();
                this.Produto.Codigo = value;
            }
        }

        public Entity.Produto Produto
        {
            get
            {
                return this.Movimento_Produto.Produto;
            }
            set
            {
                this.Movimento_Produto.Produto = value;
            }
        }

        public Entity.Cli_For Fornecedor
        {
            get
            {
                if (this.Movimento.Cli_For == null)
                    this.Movimento.Cli_For = new Cli_For();
                return this.Movimento.Cli_For;
            }
            set
            {
                if (this.Movimento == null)
                    this.Movimento = new Movimento();
                this.Movimento.Cli_For = value;
            }
        }

        public Entity.Cli_For Cliente { get => Movimento.Cli_For; set => Movimento.Cli_For = value; }

        public decimal Saldo_Anterior { get; set; }

        public decimal Saldo_Final { get; set; }

        public string getSaldo_Anterior
        {
            get
            {
                return this.Saldo_Anterior.ToString(this.Movimento_Produto.Produto.getMaskQtde);
            }
            private set
            {
            }
        }

        public string getSaldo_Final
        {
            get
            {
                return this.Saldo_Final.ToString(this.Movimento_Produto.Produto.getMaskQtde);
            }
            private set
            {
            }
        }


        public Entity.Funcionario Vendedor
        {
            get
            {
                return this.Movimento_Produto.Vendedor;
            }
            set
            {
                this.Movimento_Produto.Vendedor = value;
            }
        }

        public Entity.Caixa Vendedor__Caixa_Padrao
        {
            get
            {
                if (this.Movimento_Produto.Vendedor.CaixaPadrao == null)
                    this.Movimento_Produto.Vendedor.CaixaPadrao = new Caixa();
                return this.Movimento_Produto.Vendedor.CaixaPadrao;
            }
            set
            {
                if (this.Movimento_Produto.Vendedor == null)
                    this.Movimento_Produto.Vendedor = new Funcionario();
                this.Movimento_Produto.Vendedor.CaixaPadrao = value;
            }
        }

        public Entity.Funcionario Funcionario_Cancelado
        {
            get
            {
                return this.Movimento_Produto.Cancelado_FuncionarioObj;
            }
            set
            {
                this.Movimento_Produto.Cancelado_FuncionarioObj = value;
            }
        }

        public Entity.Unidades Unidade
        {
            get
            {
                return this.Movimento_Produto.Produto.Unidade;
            }
            set
            {
                this.Movimento_Produto.Produto.Unidade = value;
            }
        }

        public Entity.ProdutoComposicao Composicao
        {
            get
            {
                return this.Movimento_Produto.Composicao;
            }
            set
            {
                this.Movimento_Produto.Composicao = value;
            }
        }

        public System.Collections.Generic.List<Entity.ProdutoInsumo> Insumos
        {
            get
            {
                if (this.Movimento_Produto.Composicao == null)
                    this.Movimento_Produto.Composicao = new ProdutoComposicao();
                return this.Movimento_Produto.Composicao.Insumos;
            }
            set
            {
                if (this.Movimento_Produto.Composicao == null)
                    this.Movimento_Produto.Composicao = new ProdutoComposicao();
                this.Movimento_Produto.Composicao.Insumos = value;
            }
        }

        public Entity.ProdutoGrade Grade
        {
            get
            {
                if (this.Produto.SelectedGrade == null)
                    this.Produto.SelectedGrade = new ProdutoGrade();
                return this.Produto.SelectedGrade;
            }
            set
            {
                if (value != null)
                    this.Produto.SelectedGrade = value;
            }
        }

        public Entity.Tamanho Tamanho
        {
            get
            {
                return this.Produto.SelectedGrade == null ? new Tamanho() : this.Produto.SelectedGrade.Tamanho ?? new Tamanho();
            }
            set
            {
                if (this.Produto.SelectedGrade != null)
                    this.Produto.SelectedGrade.Tamanho = value;
            }
        }


        public Entity.Cor Cor
        {
            get
            {
                return this.Produto.SelectedGrade == null ? new Cor() : this.Produto.SelectedGrade.Cor ?? new Cor();
            }
            set
            {
                if (this.Produto.SelectedGrade != null)
                    this.Produto.SelectedGrade.Cor = value;
            }
        }

        public Entity.Classe Classe
        {
            get
            {
                if (this.Movimento_Produto.Produto.objClasse == null)
                    this.Movimento_Produto.Produto.objClasse = new Classe();
                return this.Movimento_Produto.Produto.objClasse;
            }
            set
            {
                if (this.Movimento_Produto.Produto == null)
                    this.Movimento_Produto.Produto = new Produto();
                this.Movimento_Produto.Produto.objClasse = value;
            }
        }

        public Entity.Subclasse Subclasse
        {
            get
            {
                if (this.Movimento_Produto.Produto.objSubclasse == null)
                    this.Movimento_Produto.Produto.objSubclasse = new Subclasse();
                return this.Movimento_Produto.Produto.objSubclasse;
            }
            set
            {
                if (this.Movimento_Produto.Produto == null)
                    this.Movimento_Produto.Produto = new Produto();
                this.Movimento_Produto.Produto.objSubclasse = value;
            }
        }

        public Entity.Grupo Grupo
        {
            get
            {
                if (this.Movimento_Produto.Produto.objGrupo == null)
                    this.Movimento_Produto.Produto.objGrupo = new Grupo();
                return this.Movimento_Produto.Produto.objGrupo;
            }
            set
            {
                if (this.Movimento_Produto.Produto == null)
                    this.Movimento_Produto.Produto = new Produto();
                this.Movimento_Produto.Produto.objGrupo = value;
            }
        }

        public Entity.Familia Familia
        {
            get
            {
                if (this.Movimento_Produto.Produto.objFamilia == null)
                    this.Movimento_Produto.Produto.objFamilia = new Familia();
                return this.Movimento_Produto.Produto.objFamilia;
            }
            set
            {
                if (this.Movimento_Produto.Produto == null)
                    this.Movimento_Produto.Produto = new Produto();
                this.Movimento_Produto.Produto.objFamilia = value;
            }
        }

        public Entity.Classificacao_Mercadologica Classificacao_Mercadologica
        {
            get
            {
                if (this.Movimento_Produto.Produto.Classificacao_Mercadologica == null)
                    this.Movimento_Produto.Produto.Classificacao_Mercadologica = new Classificacao_Mercadologica();
                return this.Movimento_Produto.Produto.Classificacao_Mercadologica;
            }
            set
            {
                if (this.Movimento_Produto.Produto == null)
                    this.Movimento_Produto.Produto = new Produto();
                this.Movimento_Produto.Produto.Classificacao_Mercadologica = value;
            }
        }

        public Entity.CEST Cest
        {
            get
            {
                if (this.Movimento_Produto.Produto.CESTobj == null)
                    this.Movimento_Produto.Produto.CESTobj = new CEST();
                return this.Movimento_Produto.Produto.CESTobj;
            }
            set
            {
                if (this.Movimento_Produto.Produto == null)
                    this.Movimento_Produto.Produto = new Produto();
                this.Movimento_Produto.Produto.CESTobj = value;
            }
        }

        public Entity.Marca Marca
        {
            get
            {
                if (this.Movimento_Produto.Produto.objMarca == null)
                    this.Movimento_Produto.Produto.objMarca = new Marca();
                return this.Movimento_Produto.Produto.objMarca;
            }
            set
            {
                if (this.Movimento_Produto.Produto == null)
                    this.Movimento_Produto.Produto = new Produto();
                this.Movimento_Produto.Produto.objMarca = value;
            }
        }

        public Entity.Area_Impressao Area_Impressao
        {
            get
            {
                if (this.Movimento_Produto.Produto.Area_Impressao == null)
                    this.Movimento_Produto.Produto.Area_Impressao = new Area_Impressao();
                return this.Movimento_Produto.Produto.Area_Impressao;
            }
            set
            {
                if (this.Movimento_Produto.Produto == null)
                    this.Movimento_Produto.Produto = new Produto();
                this.Movimento_Produto.Produto.Area_Impressao = value;
            }
        }


        public Entity.Foto Foto
        {
            get
            {
                return this.Movimento_Produto.Produto.FotoPrincipal;
            }
        }

        public System.Collections.Generic.List<Entity.Produto_Comissao> Comissoes
        {
            get
            {
                if (this.Movimento_Produto.Produto.Comissoes == null)
                    this.Movimento_Produto.Produto.Comissoes = new System.Collections.Generic.List<Produto_Comissao>();
                return this.Movimento_Produto.Produto.Comissoes;
            }
            set
            {
                if (this.Movimento_Produto.Produto == null)
                    this.Movimento_Produto.Produto = new Produto();
                this.Movimento_Produto.Produto.Comissoes = value;
            }
        }

        public System.Collections.Generic.List<Entity.ProdutoPreco> Precos
        {
            get
            {
                if (this.Movimento_Produto.Produto.Precos == null)
                    this.Movimento_Produto.Produto.Precos = new System.Collections.Generic.List<ProdutoPreco>();
                return this.Movimento_Produto.Produto.Precos;
            }
            set
            {
                if (this.Movimento_Produto.Produto == null)
                    this.Movimento_Produto.Produto = new Produto();
                this.Movimento_Produto.Produto.Precos = value;
            }
        }

        public System.Collections.Generic.List<Entity.Produto_Fornecedores> Fornecedores
        {
            get
            {
                if (this.Movimento_Produto.Produto.Fornecedores == null)
                    this.Movimento_Produto.Produto.Fornecedores = new System.Collections.Generic.List<Produto_Fornecedores>();
                return this.Movimento_Produto.Produto.Fornecedores;
            }
            set
            {
                if (this.Movimento_Produto.Produto == null)
                    this.Movimento_Produto.Produto = new Produto();
                this.Movimento_Produto.Produto.Fornecedores = value;
            }
        }

        public System.Collections.Generic.List<Entity.Produto_PromocaoWrapper> Produto_PromocaoWrapper { get; set; }

        public System.Collections.Generic.List<Entity.ProdutoPromocao> Promocao
        {
            get
            {
                if (this.Movimento_Produto.Produto.Promocao == null)
                    this.Movimento_Produto.Produto.Promocao = new System.Collections.Generic.List<ProdutoPromocao>();
                return this.Movimento_Produto.Produto.Promocao;
            }
            set
            {
                if (this.Movimento_Produto.Produto == null)
                    this.Movimento_Produto.Produto = new Produto();
                this.Movimento_Produto.Produto.Promocao = value;
            }
        }


        public Entity.ClasseImposto Classe_Imposto
        {
            get
            {
                return this.Movimento_Produto.Produto.ClasseImposto;
            }
            set
            {
                this.Movimento_Produto.Produto.ClasseImposto = value;
            }
        }

        public Entity.Transferencia Transferencia { get; set; }

        public int getSequenciaOrTransf
        {
            get
            {
                return this.Movimento.Transferencia__Ide.Equals(System.Guid.Empty) ? this.Movimento.Sequencia : this.Transferencia.Sequencia;
            }
        }

        public string getStrDataAndSequenciaForGourmet
        {
            get
            {
                return $"{this.Movimento.Sequencia} - {this.Movimento.Data.ToShortDateString()} - {this.Produto.Codigo} ";
            }
        }

        public Entity.Movimento_Mesa Movimento_Mesa
        {
            get
            {
                if (this.Movimento.Movimento_Mesa == null)
                    this.Movimento.Movimento_Mesa = new Movimento_Mesa();
                return this.Movimento.Movimento_Mesa;
            }
            set
            {
                if (this.Movimento.Movimento_Mesa == null)
                    this.Movimento.Movimento_Mesa = new Movimento_Mesa();
                this.Movimento.Movimento_Mesa = value;
            }
        }

        public Entity.Mesa Mesa
        {
            get
            {
                if (this.Movimento.Movimento_Mesa == null)
                    this.Movimento.Movimento_Mesa = new Movimento_Mesa();
                return this.Movimento.Movimento_Mesa.Mesa;
            }
            set
            {
                if (this.Movimento.Movimento_Mesa == null)
                    this.Movimento.Movimento_Mesa = new Movimento_Mesa();
                this.Movimento.Movimento_Mesa.Mesa = value;
            }
        }
        public decimal Quantidade { get; set; }
        public decimal Valor_Final { get; set; }
        public System.DateTime Data_Movimento { get; set; }
        public int Sequencia_Movimento { get; set; }
        public System.Collections.Generic.List<Movimento_Produto> Relacionados { get; set; }
        public MedicaoItem MedicaoItem { get; set; }

        public Movimento_ProdutoWrapper()
        {
            this.Movimento = new Movimento();
            this.Movimento_Produto = new Movimento_Produto();
            this.Relacionados = new System.Collections.Generic.List<Movimento_Produto>();
            this.MedicaoItem = new MedicaoItem();
            this.Transferencia = new Transferencia();
            this.Movimento_Produto_Relacionado_Pai = new Movimento_Produto();
            this.MovimentoEmprestimoAcerto = new MovimentoEmprestimoAcerto();
            this.MovimentoEmprestimo = new MovimentoEmprestimo();
        }
    }
}
