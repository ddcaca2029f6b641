using System;
using System.Collections.Generic;
using System.Linq;

namespace Entity.Configs
{
    /// <summary>
    /// Links a print area to the name of a printer used for its output.
    /// </summary>
    public class AreaImpressaoSaidaConfig
    {
        public Guid AreaImpressao__Ide { get; set; }

        public string PrinterName { get; set; }

        public string AreaImpressao__Nome { get; set; }

        /// <summary>
        /// The area's name under the spelling the ticket printing uses (TicketBLL.printItens).
        /// </summary>
        public string Area { get => AreaImpressao__Nome; set => AreaImpressao__Nome = value; }

        /// <summary>
        /// The printer's name under the spelling the ticket printing uses.
        /// </summary>
        public string Name { get => PrinterName; set => PrinterName = value; }

        /// <summary>
        /// Copies of each ticket printed on this printer.
        /// </summary>
        public int Copias { get; set; }

        public AreaImpressaoSaidaConfig()
        {
            Copias = 1;
        }

        /// <summary>
        /// The Gourmet's outputs configured for the product's print area (none when it has no area).
        /// </summary>
        public static List<AreaImpressaoSaidaConfig> getByProduto(Produto produto)
        {
            if (produto == null || produto.Area_Impressao__Ide.Equals(Guid.Empty) || Login.get.Gourmet == null)
                return new List<AreaImpressaoSaidaConfig>();
            return Login.get.Gourmet.AreasImpressao.Where(i => i.AreaImpressao__Ide.Equals(produto.Area_Impressao__Ide)).ToList();
        }
    }
}
