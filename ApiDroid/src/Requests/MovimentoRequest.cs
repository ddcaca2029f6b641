/*
 * Request model for the item operations on an order: adding items, adicionais and combinados,
 * cancelling, observations, printing, and linking comandas to mesas. Each static factory fills
 * only the fields its operation uses. Every other field keeps its default: Guid.Empty, 0, null,
 * or, for CodProduto, the empty string set by the constructor. Object initializers run after the
 * constructor, so factories that set CodProduto replace that empty string.
 */
using EntityDroid;
using System;

namespace ApiDroid.Requests
{
    public class MovimentoRequest : BaseEntity
    {
        #region Public Properties
        public Guid IdeMovimento { get; set; }
        public Guid IdeMovProd { get; set; }
        public Guid IdeMovProdAdicional { get; set; }
        public int NumeroMesa { get; set; }
        public Guid IdeVendedor { get; set; }
        public string CodProduto { get; set; }
        /// <summary>
        /// Qtde is a decimal while the factories take int quantities, so an int qtde of 2 is stored
        /// as 2m.
        /// </summary>
        public decimal Qtde { get; set; }
        public int QtdePessoasNaMesa { get; set; }
        public int TipoAdicional { get; set; }
        public int QtdeAdicional { get; set; }
        public string ObsAdicional { get; set; }
        public Guid IdeFuncionario { get; set; }
        /// <summary>
        /// These two redeclare MacAddress and HostName from ModelBaseDroid and hide them. The
        /// factories set these two, while code reading through a ModelBaseDroid reference sees the
        /// inherited pair, which the factories leave null.
        /// </summary>
        public string MacAddress { get; set; }
        public string HostName { get; set; }
        public int NumeroComanda { get; set; }
        public string ObsItem { get; set; }
        #endregion Public Properties

        /// <summary>
        /// Keeps CodProduto non-null for the factories that do not set it.
        /// </summary>
        public MovimentoRequest() { this.CodProduto = string.Empty; }

        #region Factories

        /// <summary>
        /// adicional and its ProdutoAdicional must be non-null. The product code comes from
        /// ProdutoAdicional.Codigo and TipoAdicional from adicional.Tipo. The quantity goes to
        /// QtdeAdicional, not Qtde.
        /// </summary>
        public static MovimentoRequest fillForIncluirAdicional(Guid ideMovimento, Guid ideMovimentoProduto, AdicionalDroid adicional, Guid ideVendedor, int qtde, string obsAdicional,
            String macAddress, String hostName)
        {
            return new MovimentoRequest
            {
                IdeMovimento = ideMovimento,
                IdeMovProd = ideMovimentoProduto,
                CodProduto = adicional.ProdutoAdicional.Codigo,
                IdeVendedor = ideVendedor,
                TipoAdicional = adicional.Tipo,
                QtdeAdicional = qtde,
                ObsAdicional = obsAdicional,
                MacAddress = macAddress,
                HostName = hostName
            };
        }

        /// <summary>
        /// combinado and its Produto must be non-null. Only the product code is taken from it, and
        /// no quantity or IdeFuncionario is set.
        /// </summary>
        public static MovimentoRequest fillForIncluiCombinado(Guid ideMovimento, Guid ideMovimentoProduto, ClassificacaoMercadologicaWrapperDroid combinado, Guid ideVendedor,
            String macAddress, String hostName)
        {
            return new MovimentoRequest
            {
                IdeMovimento = ideMovimento,
                IdeMovProd = ideMovimentoProduto,
                CodProduto = combinado.Produto.Codigo,
                IdeVendedor = ideVendedor,
                MacAddress = macAddress,
                HostName = hostName
            };
        }

        /// <summary>
        /// Identifies the order by NumeroMesa, leaving IdeMovimento as Guid.Empty, and fixes
        /// QtdePessoasNaMesa at 1. fillForAddDemaisItens instead carries IdeMovimento and leaves
        /// NumeroMesa at 0.
        /// </summary>
        public static MovimentoRequest fillForAddPrimeiroItem(int numeroMesa, string codProduto, int qtde, Guid ideVendedor, Guid ideFuncionario, String macAddress, String hostName)
        {
            return new MovimentoRequest
            {
                NumeroMesa = numeroMesa,
                CodProduto = codProduto,
                IdeVendedor = ideVendedor,
                Qtde = qtde,
                QtdePessoasNaMesa = 1,
                IdeFuncionario = ideFuncionario,
                MacAddress = macAddress,
                HostName = hostName
            };
        }

        public static MovimentoRequest fillForAddDemaisItens(Guid ideMovimento, Guid ideVendedor, string codProduto, int qtde, Guid ideFuncionario, 
            String macAddress, String hostName)
        {
            return new MovimentoRequest
            {
                IdeMovimento = ideMovimento,
                IdeVendedor = ideVendedor,
                CodProduto = codProduto,
                Qtde = qtde,
                IdeFuncionario = ideFuncionario,
                MacAddress = macAddress,
                HostName = hostName
            };
        }

        public static MovimentoRequest fillForGetMovimentoProduto(Guid ideMovimentoProduto)
        {
            return new MovimentoRequest
            {
                IdeMovProd = ideMovimentoProduto
            };
        }

        /// <summary>
        /// No IdeVendedor is sent here. fillForRemoverAdicional differs in adding
        /// IdeMovProdAdicional and dropping IdeFuncionario.
        /// </summary>
        public static MovimentoRequest fillForCancelarItem(Guid ideMovimento, Guid ideMovProd, Guid ideFuncionario, string macAddress, string hostName)
        {
            return new MovimentoRequest
            {
                IdeMovimento = ideMovimento,
                IdeMovProd = ideMovProd,
                IdeFuncionario = ideFuncionario,
                MacAddress = macAddress,
                HostName = hostName
            };
        }

        public static MovimentoRequest fillForRemoverAdicional(Guid ideMovimento, Guid ideMovProd, Guid ideMovProdAdicional, string macAddress, string hostName)
        {
            return new MovimentoRequest
            {
                IdeMovimento = ideMovimento,
                IdeMovProd = ideMovProd,
                IdeMovProdAdicional = ideMovProdAdicional,
                MacAddress = macAddress,
                HostName = hostName
            };
        }

        /// <summary>
        /// Unlike fillForIncluirAdicional, this takes the code and the tipo directly and sets no
        /// MacAddress, HostName or QtdeAdicional.
        /// </summary>
        public static MovimentoRequest fillForValidIncluirAdicional(Guid ideMovimentoProduto, string codProduto, int tipoAdicional, Guid ideMovimento, Guid ideVendedor)
        {
            return new MovimentoRequest
            {
                IdeMovProd = ideMovimentoProduto,
                CodProduto = codProduto,
                TipoAdicional = tipoAdicional,
                IdeMovimento = ideMovimento,
                IdeVendedor = ideVendedor
            };
        }

        /// <summary>
        /// Sends only the item and funcionario ids, with no device fields.
        /// </summary>
        public static MovimentoRequest fillForPrintItemAfterSelecao(Guid ideMovProd, Guid ideFuncionario)
        {
            return new MovimentoRequest
            {
                IdeMovProd = ideMovProd,
                IdeFuncionario = ideFuncionario
            };
        }

        public static MovimentoRequest fillForPrintItensAfterLeavingMesa(Guid ideMovimento)
        {
            return new MovimentoRequest
            {
                IdeMovimento = ideMovimento
            };
        }

        public static MovimentoRequest fillForSetMesaConferencia(int numeroMesa, Guid ideVendedor)
        {
            return new MovimentoRequest
            {
                NumeroMesa = numeroMesa,
                IdeVendedor = ideVendedor
            };
        }

        /// <summary>
        /// fillForDisconnectComandaMesa below sends only NumeroComanda, so NumeroMesa is 0 in that
        /// request.
        /// </summary>
        public static MovimentoRequest fillForConnectComandaMesa(int numeroComanda, int numeroMesa)
        {
            return new MovimentoRequest
            {
                NumeroComanda = numeroComanda,
                NumeroMesa = numeroMesa
            };
        }

        public static MovimentoRequest fillForDisconnectComandaMesa(int numeroComanda)
        {
            return new MovimentoRequest
            {
                NumeroComanda = numeroComanda
            };
        }

        /// <summary>
        /// The observation goes to ObsItem, which is separate from the ObsAdicional used for
        /// adicionais.
        /// </summary>
        public static MovimentoRequest fillForIncluirObsItem(Guid ideMovimento, Guid movimentoProduto, string observacao, String macAddress, String hostName)
        {
            return new MovimentoRequest
            {
                IdeMovimento = ideMovimento,
                IdeMovProd = movimentoProduto,
                ObsItem = observacao,
                MacAddress = macAddress,
                HostName = hostName
            };
        }
        #endregion
    }
}
