/*
 * Window that shows, as a bound list, the product codes passed to its constructor; calling Dispose
 * does nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Xpf.Core;
using Util.Extensions;

namespace MibeVio.Estoque.Contagem_EstoqueUIs
{
    public partial class ProdutosNaoEncontradosUI : ThemedWindow, IDisposable
    {

        public void Dispose() { }

        public ProdutosNaoEncontradosUI(List<string> codigos)
        {
            InitializeComponent();
            listCodigos.ItemsSource = codigos;
        }

    }
}
