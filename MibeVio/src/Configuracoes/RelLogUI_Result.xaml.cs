using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using Entity;
using System;
using System.Collections.Generic;

namespace MibeVio.Configuracoes {
    public partial class RelLogUI_Result : ThemedWindow {
        #region variables
        List<Log> lo;
        DateTime dtmDataIN, dtmDataFN;
        string strTipo;
        string strDescricao, strTela;
        int intFilial;
        #endregion variables
        #region constructores
        public RelLogUI_Result(DateTime datain, DateTime datafn, int filial, Guid funcionario, String tipo, string tela, string descricao) {
            InitializeComponent();
            // The query runs inside the constructor, so the window opens with its data already
            // loaded.
            this.lo = LogBLL.listByData(datain, datafn, filial, funcionario, tipo, tela, descricao);
            this.dtmDataIN = datain;
            this.dtmDataFN = datafn;
            if (string.IsNullOrEmpty(tipo))
                this.strTipo = "Todos";
            else
                this.strTipo = tipo;

            if (string.IsNullOrEmpty(tela))
                this.strTela = "Todas";
            else
                this.strTela = tela;
            this.strDescricao = descricao;
            intFilial = filial;
            RelLog report = new RelLog();
            report.Parameters["DataIN"].Value = dtmDataIN.ToShortDateString();//Necessario converter para string, senão programa não interpreta
            report.Parameters["DataFN"].Value = dtmDataFN.ToShortDateString();//Necessario converter para string, senão programa não interpreta
            report.Parameters["Tipo"].Value = strTipo;
            report.Parameters["Tela"].Value = strTela;
            report.DataSource = lo;
            // CreateDocument is called after the parameters and DataSource are set so the
            // generated pages use them.
            report.CreateDocument();
            this.DocumentPreview.DocumentSource = report;
        }
        #endregion constructores
    }
}
