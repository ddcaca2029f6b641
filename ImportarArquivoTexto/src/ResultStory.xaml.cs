/*
 * Dialog that lists the collected import error messages in its text box, one per line, in order.
 */
using System;
using System.Collections.Generic;

namespace ImportarArquivoTexto
{
    /// <summary>
    /// Lógica interna para ResultStory.xam
    /// </summary>
    public partial class ResultStory : DevExpress.Xpf.Core.DXWindow
    {
        public ResultStory(List<String> story)
        {
            InitializeComponent();
            foreach (String val in story)
            {
                txtHistory.Text += val + Environment.NewLine;
            }
        }
    }
}
