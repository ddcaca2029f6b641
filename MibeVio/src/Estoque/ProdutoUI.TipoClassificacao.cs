/*
 * Adds to the ProdutoUI window a private parameterless delegate type and the TIPO_CLASSIFICACAO
 * enum with two classification kinds.
 */
#region Using_Directives

using DevExpress.Xpf.Ribbon;
using System;

#endregion Using_Directives

namespace MibeVio.Estoque
{
    public partial class ProdutoUI : DXRibbonWindow, IDisposable
    {
        private delegate void SimpleDelegate();
    }

#region Enumerators

    public partial class ProdutoUI
    {
        public enum TIPO_CLASSIFICACAO
        {
            MERCADOLOGICA = 1,
            COMBINACAO = 2,
        }
    }

    #endregion Enumerators
}
