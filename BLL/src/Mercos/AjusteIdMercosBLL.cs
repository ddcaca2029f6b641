using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ApiMercos;
using ApiMercos.Requests;
using Entity;
using Util.Extensions;

namespace BLL.Mercos
{
    /// <summary>
    /// Realigns the remote ids of the products: every product of the remote service is matched
    /// by code to the local product, whose IdMercos is rewritten when it differs.
    /// </summary>
    public class AjusteIdMercosBLL
    {
        /// <summary>
        /// A product as the remote service lists it.
        /// </summary>
        public class ProdutoMercos : ModelBaseMercos
        {
            public int id { get; set; }
            public string codigo { get; set; }
        }

        public class ProdutoListaProvider : Api
        {
            /// <summary>
            /// Every product of the company (changed after 2000-01-01).
            /// </summary>
            public List<ProdutoMercos> listProdutos() => requestGetList<ProdutoMercos>(ProdutoRequest.produtoUri, new DateTime(2000, 1, 1));
        }

        /// <summary>
        /// status carries the text of the step under way; progress gets the count of products
        /// handled. Cancelling stops between two products.
        /// </summary>
        public static void adjustmentIdMercos(CancellationToken token, IProgress<int> progress, ref string status)
        {
            status = "Buscando produtos no Mercos...";
            progress?.Report(0);
            List<ProdutoMercos> remotos = new ProdutoListaProvider().listProdutos()
                                            .Where(i => i.codigo.isNotEmpty() && i.id > 0).ToList();

            int feitos = 0;
            foreach (ProdutoMercos remoto in remotos)
            {
                token.ThrowIfCancellationRequested();
                feitos++;
                status = string.Format("Ajustando produto {0} ({1} de {2})", remoto.codigo, feitos, remotos.Count);
                Produto produto = ProdutoBLL.get(remoto.codigo);
                if (produto.Ide.isNotEmpty() && produto.IdMercos != remoto.id)
                {
                    produto.IdMercos = remoto.id;
                    ProdutoMercosBLL.updateIdMercosProduto(produto);
                }
                progress?.Report(feitos);
            }
            status = "Processo concluído!";
        }
    }
}
