// Stand-in for the PayGo TEF library's operator window (not served by any registry): shows nothing, and a menu gets no choice from the operator.
using System.Collections.Generic;

namespace Muxx.UI.Windows
{
    /// <summary>A menu offered to the operator: a title and its options.</summary>
    public class TefMenu
    {
        public string Titulo { get; set; }
        public List<string> Opcoes { get; } = new List<string>();
    }

    /// <summary>The operator's answer to a menu; Valor is empty when nothing was chosen.</summary>
    public class TefMenuResposta
    {
        public string Valor { get; set; } = string.Empty;
    }

    public class TefWindow
    {
        public static TefWindow Instance { get; } = new TefWindow();

        /// <summary>Seconds before the window closes by itself; null waits for the operator.</summary>
        public int? TimeOut { get; set; }

        public bool Visivel { get; private set; }

        public void BindMuxxLib() => Visivel = true;

        public void BindDisplayAguarde() { }

        /// <summary>Options "1" and "2" under the given title.</summary>
        public TefMenu MenuConfirmarCancelar(string titulo)
        {
            var menu = new TefMenu { Titulo = titulo };
            menu.Opcoes.Add("1");
            menu.Opcoes.Add("2");
            return menu;
        }

        /// <summary>No operator screen here, so no option is chosen.</summary>
        public TefMenuResposta BindCapturaMenu(TefMenu menu) => new TefMenuResposta();

        public void Hide() => Visivel = false;
    }
}
