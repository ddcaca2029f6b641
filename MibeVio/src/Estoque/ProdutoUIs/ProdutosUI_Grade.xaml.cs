/*
 * Manages the size and color variants of one product. The constructor rejects a product that is
 * not a grade type, then loads the config and the product's existing variants into listObj.
 * Adicionar opens ProdutosUI_GradeAdd and builds every size × color pair from the picks. Each new
 * pair is saved with stock initialization and appended to listObj. Remover deletes the selected
 * rows and reloads the list. Etiqueta sends one product copy per selected variant to label
 * printing. EAN edits are saved as soon as the cell changes.
 */
using DevExpress.Xpf.Ribbon;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BLL;
using DevExpress.Xpf.Printing;
using ExtensionsBasic = Entity.Extensions;
using UtilExt = Util.Extensions;
using Util.Extensions;
using DevExpress.Xpf.Grid;
using Util.CustomClasses;
using Newtonsoft.Json;
using DevExpress.XtraReports.UI;
using Util.Exceptions;
using Util;
using Util.Enumerators;
using DevExpress.Data;
using DevExpress.Mvvm.UI;
using BLL.Configs;
using DevExpress.Data.Filtering;
using MibeVio;
using Estoq = MibeVio.Estoque;

namespace MibeVio.Estoque.ProdutoUIs
{
    /// <summary>
    /// Interação lógica para ProdutosUI_Grade.xaml
    /// </summary>
    public partial class ProdutosUI_Grade : DXRibbonWindow
    {
        /// <summary>
        /// Read once in the constructor; only its ValidarEan flag is used, passed on every EAN
        /// update.
        /// </summary>
        private ProdutoConfig config;
        public Produto obj = new Produto();
        /// <summary>
        /// In-memory copy of the variants behind the grid; new variants are appended here, while
        /// removals reload it from ProdutoGradeBLL.
        /// </summary>
        List<ProdutoGrade> listObj = new List<ProdutoGrade>();

        public ProdutosUI_Grade(Produto obj)
        {
            InitializeComponent();
            this.obj = obj;
            // Checked before anything is loaded, so the caller gets ExceptionFP and no window
            // state is filled.
            if (obj.isNotGrade())
                throw new ExceptionFP("Produto não é do tipo Grade");
            config = ProdutoConfigBLL.get();
            listObj = ProdutoGradeBLL.list(obj.Codigo,"",0,0);
            fillGrid();
        }

        private void btnAdicionar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This local dialog hides the obj field; the product is reached as this.obj below.
                ProdutosUI_GradeAdd obj = new ProdutosUI_GradeAdd();
                obj.ShowDialog();
                // The dialog returns its picks through public lists; when both are empty, e.g.
                // after Voltar, nothing is saved and the grid is not refreshed.
                if(obj.listCorSelected.Count > 0 || obj.listTamSelected.Count > 0)
                {
                    // Picking sizes P and M with colors red, blue and black yields six variants;
                    // sizes only gives one variant per size with an empty Cor; colors only gives
                    // one per color with an empty Tamanho.
                    if (obj.listTamSelected.Count > 0)
                    {
                        foreach (var t in obj.listTamSelected)
                        {
                            if (obj.listCorSelected.Count > 0)
                            {
                                foreach (var c in obj.listCorSelected)
                                {
                                    ProdutoGrade grade = new ProdutoGrade();
                                    grade.Produto__Codigo = this.obj.Codigo;
                                    grade.Produto__Ide = this.obj.Ide;
                                    grade.Tamanho = t;
                                    grade.Cor = c;
                                    addListSeExistir(grade);
                                }
                                
                            }
                                
                            else
                            {
                                ProdutoGrade grade = new ProdutoGrade();
                                grade.Produto__Codigo = this.obj.Codigo;
                                grade.Produto__Ide = this.obj.Ide;
                                grade.Tamanho = t;
                                grade.Cor = new Cor();
                                addListSeExistir(grade);
                            }
                                
                        }
                    }
                    else
                    {
                        foreach (var c in obj.listCorSelected)
                        {
                            ProdutoGrade grade = new ProdutoGrade();
                            grade.Produto__Codigo = this.obj.Codigo;
                            grade.Produto__Ide = this.obj.Ide;
                            grade.Tamanho = new Tamanho();
                            grade.Cor = c;
                            addListSeExistir(grade);
                        }
                    }
                    // Refreshes once after all pairs are added, not once per pair.
                    fillGrid();
                }
            }
            catch (Exception ex)
            {
                // Errors go to the status bar; variants saved before the failure stay in listObj
                // but the grid is not refreshed.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillGrid() {
            int apagado = Registro.Status.Apagado.toInt();
            // Deleted rows may remain in listObj, but this filter keeps them off the grid by
            // comparing Status to the Apagado value as an int.
            gridControl.DataContext = listObj.Where(i => !i.Status.Equals(apagado));
            gridControl.RefreshData();
        }

        private void addListSeExistir(ProdutoGrade grade) {
            // Codigo is derived before the duplicate check, so a size/color pair already in
            // listObj is skipped silently and is not saved again.
            grade.genCodigo();
            if (!this.listObj.Exists(x => x.Codigo.Equals(grade.Codigo)))
            {
                // The Guid is only generated when Ide is empty. Saving happens before Add, so a
                // failing save leaves listObj unchanged.
                grade.Ide = grade.Ide.genGuidIfEmpty();
                ProdutoGradeBLL.saveComInicializacaoEstoque(this.obj, grade);
                listObj.Add(grade);
            }
        }

        private void btnRemover_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(tableView1.Grid.GetSelectedRowHandles().Count() > 0)
                {
                    // Rows are deleted one at a time; an exception partway stops the loop and
                    // skips the reload, leaving earlier deletions done but still shown.
                    foreach (var item in tableView1.Grid.GetSelectedRowHandles())
                    {
                        var row = gridControl.GetRow(item);
                        var grade = (ProdutoGrade)row;
                        ProdutoGradeBLL.del(grade);
                    }
                    // Reloads from ProdutoGradeBLL instead of removing the rows from listObj
                    // locally.
                    listObj = ProdutoGradeBLL.list(obj.Codigo, "", 0, 0);
                    fillGrid();
                }else
                    throw new ExceptionFP("Selecione as grades que deseja remover");

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnEtiqueta_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tableView1.Grid.GetSelectedRowHandles().Count() > 0)
                {
                    List<Produto> localListObj = new List<Produto>();
                    foreach (var item in tableView1.Grid.GetSelectedRowHandles())
                    {
                        var row = gridControl.GetRow(item);
                        var grade = (ProdutoGrade)row;
                        // Each selected variant gets its own Produto from Converter.Clone, with
                        // SelectedGrade set to that variant, and the list goes to
                        // EtiquetaUI_PrintFast.
                        var objAux = (Produto)Converter.Clone(this.obj);
                        objAux.SelectedGrade = grade;
                        localListObj.Add(objAux);
                    }
                    var obj = new EtiquetaUI_PrintFast(localListObj);
                    obj.ShowDialog();
                }else
                    throw new ExceptionFP("Selecione as grades que deseja remover");

            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void TableView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                // Clears any earlier message, so the status bar only reflects this edit.
                bStatus.Content = string.Empty;
                var grade = e.Row as ProdutoGrade;
                // Only edits to CodigoEan on rows with a non-empty Ide are saved; a null EAN is
                // sent as an empty string, and ValidarEan decides whether it is validated.
                if (e.Column.FieldName.Equals("CodigoEan") && grade.Ide.isNotEmpty())
                    ProdutoGradeBLL.updateCodigoEan(grade.Ide,grade.CodigoEan ?? string.Empty, config.ValidarEan);
            }
            catch (Exception ex)
            {
                // Uses the complete message here, unlike the other handlers, so EAN errors show in
                // full.
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void TableView1_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
            // Opens the cell editor whenever focus moves, so the focused row can be edited without
            // an extra click.
            tableView1.ShowEditor();
        }
    }
}
