using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Util.Extensions;
using Util;
using Util.Enumerators;

namespace Entity
{
    [Serializable]
    public class Producao
    {
        public Guid Ide { get; set; }
        public int Sequencia { get; set; }
        public Guid Movimento__Ide { get; set; }
        /// <summary>
        /// Like Produto__Ide, this reads through Produto; only the setter here recreates a null
        /// Produto.
        /// </summary>
        public string ProdutoProduzido__Codigo { get { return this.Produto.Codigo; } set { if (this.Produto == null) this.Produto = new Produto(); this.Produto.Codigo = value; } }
        public Guid Produto__Ide { get { return this.Produto.Ide; } set { this.Produto.Ide = value; } }
        public DateTime DataProducao { get; set; }
        public DateTime DataValidade { get; set; }
        public Decimal Qtde { get; set; }
        public Boolean Efetivado { get; set; }
        public DateTime EfetivadoData { get; set; }
        public Funcionario Funcionario { get; set; }
        /// <summary>
        /// Efetivado_Por and EfetivadoPor__Ide create Funcionario on demand, so both are safe to
        /// use even after Funcionario is set to null.
        /// </summary>
        public int Efetivado_Por { 
            get 
            {
                if (Funcionario == null) Funcionario = new Funcionario();
                return Funcionario.Codigo;
            } 
            set 
            {
                if (Funcionario == null) Funcionario = new Funcionario();
                Funcionario.Codigo = value;
            } 
        }
        public List<ProducaoProduto> ProducaoProduto { get; set; }
        public Produto Produto { get; set; }
        public string Ordem { get; set; }
        public decimal QtdeEstimada { get; set; }
        public decimal QtdeProduzida { get; set; }
        public int StatusProducao { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Id { get; set; }
        public int Status { get; set; }
        public int Tipo { get; set; }
        public Guid EfetivadoPor__Ide 
        { 
            get 
            {
                if (Funcionario == null) Funcionario = new Funcionario();
                return Funcionario.Ide; 
            } 
            set 
            {
                if (Funcionario == null) Funcionario = new Funcionario();
                Funcionario.Ide = value;
            } 
        }
        public Movimento MovimentoDesagregado { get; set; }
        public Movimento MovimentoSubprodutos { get; set; }
        public Movimento MovimentoPerda { get; set; }

        /// <summary>
        /// These getters create an empty Movimento when it is missing, so reading an Ide never
        /// throws but can return Guid.Empty.
        /// </summary>
        public Guid MovimentoDesagregado__Ide
        {
            get 
            {
                if (MovimentoDesagregado == null) MovimentoDesagregado = new Movimento();
                return MovimentoDesagregado.Ide; 
            }
            set 
            {
                if (MovimentoDesagregado == null) MovimentoDesagregado = new Movimento();
                MovimentoDesagregado.Ide = value;    
            }
        }

        public Guid MovimentoSubprodutos__Ide
        {
            get
            { 
                if (MovimentoSubprodutos == null) MovimentoSubprodutos = new Movimento();
                return MovimentoSubprodutos.Ide; 
            }
            set
            { 
                if (MovimentoSubprodutos == null) MovimentoSubprodutos = new Movimento();
                MovimentoSubprodutos.Ide = value; 
            }
        }

        public Guid MovimentoPerda__Ide
        {
            get 
            {
                if (MovimentoPerda == null) MovimentoPerda = new Movimento();
                return MovimentoPerda.Ide; 
            }
            set 
            {
                if (MovimentoPerda == null) MovimentoPerda = new Movimento();
                MovimentoPerda.Ide = value; 
            }
        }


        public Producao()
        {
            Ide = Guid.Empty;
            Sequencia = 0;
            Movimento__Ide = Guid.Empty;
            DataProducao = Tool.getDefaultDateTime();
            DataValidade = Tool.getDefaultDateTime();
            Qtde = 0;
            Efetivado = false;
            EfetivadoData = Tool.getDefaultDateTime();
            Funcionario = new Funcionario();
            Efetivado_Por = 0;
            Ordem = string.Empty;
            QtdeEstimada = 0;
            QtdeProduzida = 0;
            StatusProducao = 0;
            DataAlteracao = Tool.getDefaultDateTime();
            ProducaoProduto = new List<ProducaoProduto>();
            Produto = new Produto();
            EfetivadoPor__Ide = Guid.Empty;
            Id = 0;
            Tipo = 0;
            MovimentoDesagregado = new Movimento();
            MovimentoSubprodutos = new Movimento();
            MovimentoPerda = new Movimento();
        }

        public string getDataValidade { get { return DataValidade.isDefaultDate() ? string.Empty : DataValidade.ToString("dd/MM/yyyy"); } }
        /// <summary>
        /// The quantity format comes from the produced product's mask, so Produto must not be null.
        /// </summary>
        public string getQtde { get { return Qtde.ToString(Produto.getMaskQtde); } }
        public string getQtdeEstimada { get { return QtdeEstimada.ToString(Produto.getMaskQtde); } }
        public string getQtdeProduzida { get { return QtdeProduzida.ToString(Produto.getMaskQtde); } }
        public string getStatus { get { return ((STATUS)this.Status).toStringDescription(); } }
        
        /// <summary>
        /// Obtem a próxima linha do insumo nos itens da produção levando em conta apenas os insumos.
        /// A próxima linha do insumo é obtida apartir da contagem de todos os itens ativos de insumos com o acréscimo de 1.
        /// Obs: O vereficador de INSUMO|PRODUTOFINAL é chamado pelo método 'isInsumo' utilizado &deste método
        /// O método 'isInsumo' é chamado pelo método 'InsumoOnly'
        /// E o método 'InsumoOnly' utilizado &deste método
        /// </summary>
        /// <returns>Próxima linha utilizada pelo insumo na produção</returns>
        public int getNextLinhaInsumo()
        {
            // This counts only active inputs, so line numbers stay contiguous only while
            // recalculeLinhasInsumos runs after each removal.
            return this.InsumoOnly.Count + 1;
        }

        
        /// <summary>
        /// Obtem a próxima linha da perda nos itens da produção levando em conta apenas as perdas.
        /// A próxima linha da perda é obtida apartir da contagem de todos os itens ativos de perda com o acréscimo de 1.
        /// Obs: O vereficador de PERDA é chamado pelo método 'isPerda' utilizado &deste método
        /// O método 'isPerda' é chamado pelo método 'PerdaOnly'
        /// E o método 'PerdaOnly' utilizado &deste método
        /// </summary>
        /// <returns>Próxima linha utilizada pela perda na produção</returns>
        public int getNextLinhaPerda()
        {
            return this.PerdaOnly.Count + 1;
        }

        public string Produto__Nome
        {
            get { return Produto.getNome; }
        }

        public string Produto__CodigoPadraoFilial
        {
            get { return Produto.getCodigo_PadraoFilial; }
        }


        /// <summary>
        /// Adiciona Insumo na produção
        /// </summary>
        /// <param name="insumo">Insumo a ser adicionado</param>
        public void AddInsumo(ProducaoProduto insumo)
        {
            this.ProducaoProduto.Add(insumo);
        }



        /// <summary>
        /// Remove o insumo da produção alterando apenas o status do item selecionado para apagado.
        /// </summary>
        /// <param name="item_linha">Linha do insumo à ser removido</param>
        public void RemoveInsumo(int item_linha)
        {
            // Line 0 marks every active input as deleted. A line above the active count is
            // ignored. First throws if no active input has that line.
            if (item_linha <= this.InsumoOnly.Count)
            {
                if (item_linha.Equals(0))
                {
                    foreach (ProducaoProduto pp in InsumoOnly)
                        pp.Status = Registro.Status.Apagar.toInt();
                }
                else
                {
                    ProducaoProduto item = InsumoOnly.First(i => i.Linha.Equals(item_linha));
                    item.Status = Registro.Status.Apagar.toInt();
                }

                // Renumbering must follow the status change: deleted items get line 0 and the rest
                // get 1..n in list order.
                recalculeLinhasInsumos(Entity.ProducaoProduto.TIPO.INSUMO);
            }
        }



        /// <summary>
        /// Remove o perda da produção alterando apenas o status do item selecionado para apagado.
        /// </summary>
        /// <param name="item_linha">Linha do perda à ser removido</param>
        public void RemovePerda(int item_linha)
        {
            // The same rules as RemoveInsumo apply, but to losses.
            if (item_linha <= this.PerdaOnly.Count)
            {
                if (item_linha.Equals(0))
                {
                    foreach (ProducaoProduto pp in PerdaOnly)
                        pp.Status = Registro.Status.Apagar.toInt();
                }
                else
                {
                    ProducaoProduto item = PerdaOnly.First(i => i.Linha.Equals(item_linha));
                    item.Status = Registro.Status.Apagar.toInt();
                }

                recalculeLinhasInsumos(Entity.ProducaoProduto.TIPO.PERDA);
            }
        }


        /// <summary>
        /// Percorre os itens da produção excluíndo os itens apagados e recalculando a linha do item.
        /// </summary>
        private void recalculeLinhasInsumos(ProducaoProduto.TIPO tipo)
        {
            int linha = 0;
            // Items are matched by the description text of the type, not its numeric value.
            foreach (ProducaoProduto pp in this.ProducaoProduto.Where(i=> i.Tipo.Equals(tipo.toStringDescription())))
            {
                if (pp.Status.Equals(Registro.Status.Apagar.toInt()))
                    pp.Linha = 0;
                else
                {
                    linha++;
                    pp.Linha = linha;
                }
            }
        }



        /// <summary>
        /// Atualiza a qtde da desagregação nos produtos finais.
        /// A qtde é definida pela solicitação.
        /// </summary>
        public void updateDesagregacaoQtdeNosProdutosFinais()
        {
            // Zero or negative quantities leave the items unchanged. Every item is updated,
            // including deleted ones and those of any type.
            if (this.Qtde > 0)
            {
               foreach (ProducaoProduto pp in this.ProducaoProduto)
                    pp.Desagregacao__Qtde = this.Qtde;
            }
        }

        /// <summary>
        /// Each of these properties returns a new filtered list on every read, so changes to the
        /// list itself do not reach ProducaoProduto.
        /// </summary>
        public List<ProducaoProduto> InsumoOnly
        {
            get
            {
                return ProducaoProduto.Where(i => i.isInsumo() && i.Status.isNotApagado()).ToList();
            }
        }

        public List<ProducaoProduto> InsumoAndPerdaOnly
        {
            get
            {
                return ProducaoProduto.Where(i => (i.isInsumo() || i.isPerda()) && i.Status.isNotApagado()).ToList();
            }
        }

        public List<ProducaoProduto> PerdaOnly
        {
            get
            {
                return ProducaoProduto.Where(i => i.isPerda() && i.Status.isNotApagado()).ToList();
            }
        }

        public List<ProducaoProduto> ItensAtivos
        {
            get
            {
                return ProducaoProduto.Where(i => i.Status.isNotApagado()).ToList();
            }
        }

        public bool isFabricacao()
        {
            return Tipo.Equals((int)TIPO.FABRICACAO);
        }

        public bool isDesagregacao()
        {
            return Tipo.Equals((int)TIPO.DESAGREGACAO);
        }

        public enum STATUS
        {
            [Description("Pré produção")]
            PRE_PRODUCAO = 1,
            [Description("Pós produção")]
            POS_PRODUCAO = 2,
            [Description("Concluído")]
            CONCLUIDO = 3,
            [Description("Pré produção")] PRE_FABRICACAO = PRE_PRODUCAO,
            [Description("Pós produção")] POS_FABRICACAO = POS_PRODUCAO,
            [Description("Concluído")] FINALIZADO = CONCLUIDO
        }

        public enum TIPO
        {
            [Description("Fabricação")]
            FABRICACAO = 1,
            [Description("Desagregação")]
            DESAGREGACAO = 2,
            // The production order window saves its orders as VENDA and its list reads ORDEM_PRODUCAO.
            [Description("Fabricação")] ORDEM_PRODUCAO = FABRICACAO,
            [Description("Fabricação")] VENDA = FABRICACAO,
            [Description("Desagregação")] Desagregacao = DESAGREGACAO
        }
    }
}
