using System;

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
    }
}
