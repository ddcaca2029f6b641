/*
 * A themed WPF window for entering or editing a Cli_For record, with side lists for addresses,
 * contacts, price tables and mailing groups, plus date ranges for several history views. Each
 * constructor either creates a new Cli_For or takes one from the caller, and calls
 * initializeWindow before touching any form controls. The parameterless constructor also pre-fills
 * city and UF from the logged-in branch. The constructor that takes an existing record fills the
 * form from it and, if the record is unsaved, proposes the next free code.
 */
using DevExpress.Xpf.Core;
using System.Windows;
using Entity;
using Util;
using System;
using BLL;
using System.Collections.Generic;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;
using ConstantManager;

namespace MibeVio.CRM
{
    public partial class ClienteUI : ThemedWindow, IDisposable
    {
        /// <summary>
        /// Record being edited: replaced with a new Cli_For by two constructors, or set to the
        /// caller's object by the third.
        /// </summary>
        public Cli_For selectedObject;
        private bool closeOnSave = false;
        public Foto selFoto = new Foto();
        private Pais selPais = new Pais();
        private Cidades selCidade = new Cidades();
        private Veiculo selVeiculo = new Veiculo();
        private Entity.Configs.CliForConfig configTela = new Entity.Configs.CliForConfig();
        private PessoaReceituario pessoa = new PessoaReceituario();
        private List<TabelaPreco> selTabelaPreco = new List<TabelaPreco>();
        private List<EnderecoPessoa> selEnderecos = new List<EnderecoPessoa>();
        private List<Cli_For_Contato> selContatos = new List<Cli_For_Contato>();
        private List<Grupo_Mala_Direta> selGrupos = new List<Grupo_Mala_Direta>();
        private List<Cli_For_Grupo_Mala_Direta> selGruposAdd = new List<Cli_For_Grupo_Mala_Direta>();
        private bool addExterno = false;
        private Guid contatoSelecionado = Guid.Empty;

        private bool confirmOnClose = false;

        // =================================================================================
        //Movimento
        private string tipoMovimento = 'S'.ToString();
        /// <summary>
        /// These start and end dates stay at DateTime.MinValue until code elsewhere assigns them.
        /// </summary>
        private DateTime dataINMovimento;
        private DateTime dataFNMovimento;
        // =================================================================================
        //Movimento Produto
        private string tipoMovimentoProduto = 'S'.ToString();
        private DateTime dataINMovimentoProduto;
        private DateTime dataFNMovimentoProduto;
        // =================================================================================
        //Cheque
        private DateTime dataINCheque;
        private DateTime dataFNCheque;
        // =================================================================================
        //Cartao
        private DateTime dataINCartao;
        private DateTime dataFNCartao;
        // =================================================================================
        //Parcelamento
        private DateTime dataINParcelamento;
        private DateTime dataFNParcelamento;
        // =================================================================================



        public ClienteUI()
        {
            this.selectedObject = new Cli_For();
            this.selFoto = new Foto();
            closeOnSave = false;
            // configTela is checked only after the window has been initialized, so the code text
            // box already exists when it is disabled.
            this.initializeWindow(true);

            if (configTela.BloquearGeradorCodigo)
                txtCodigo.IsEnabled = false;

            // Runs only for a brand-new record, so saved records keep their own city instead of
            // the branch's city.
            fillCidadeEUfPadrao();

            fillReceituario();
        }

        /// <summary>
        /// Adiciona um cliente no banco a com info e checkbox marcados de acordo com o param addext
        /// </summary>
        /// <param name="o">Parametro cliente fornecedor que vira da tela de ConsultaWS ou TelaIntegracao</param>
        /// <param name="addExt">Marcar a opção avançado (Juridico/Fisico) no novo cadastro </param>
        public ClienteUI(Cli_For o, bool addExt = false, bool validUser = true, bool goToParcelamentos = false)
        {
            this.addExterno = addExt;
            // The validUser flag is passed straight through, so a caller can open the window
            // without the check done by the other constructors, which always pass true.
            this.initializeWindow(validUser);
            this.selectedObject = o;
            // fillForm runs only after selectedObject points at o, so the form shows the caller's
            // record.
            fillForm();

            // A new code is generated only when both the code is 0 and the Ide is empty. For
            // example, a record with Codigo 0 but a non-empty Ide keeps the code that fillForm
            // shows.
            if (o.Codigo == 0 && o.Ide.Equals(Guid.Empty))
                txtCodigo.Text = Cli_ForBLL.nextCodigo().ToString();


            if (goToParcelamentos)
                selectAndShowAbaParcelamentos();
        }

        public ClienteUI(bool close)
        {
            this.selectedObject = new Cli_For();
            this.closeOnSave = close;
            this.initializeWindow(true);
        }

        public void Dispose()
        {

        }

        private void fillCidadeEUfPadrao()
        {
            try
            {
                // Both values are read from Login.get.Filial, so a user must be logged in before
                // this window is opened.
                txtCidade.Text = Login.get.Filial.Cidade;
                txtUF.Text = Login.get.Filial.UF;
                getCodigoIbge();
            }
            catch (Exception)
            {
                // Rethrows unchanged, so any failure stops the constructor and the window is not
                // created.
                throw;
            }
        }
    }
}
