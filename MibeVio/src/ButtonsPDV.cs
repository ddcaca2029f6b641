using System;
using System.ComponentModel;
using System.Diagnostics;

namespace MibeVio
{
    /// <summary>
    /// Classe para setar os Labels do usuário, disponível o resumo da venda na tela de pagamento (MibeVio.Views.PDVs.Pagamento_UserControl)
    /// </summary>
    public class ButtonsPDV : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no name, the caller's method name is used with "set_" removed. Called from the
        /// Resumo setter, this gives "Resumo". This relies on the caller being the real setter, not
        /// inlined.
        /// </summary>
        public void OnPropertyChanged(String propertyName = null)
        {
            if (propertyName == null)
            {
                StackTrace stackTrace = new StackTrace();       // get call stack
                StackFrame stackFrame = stackTrace.GetFrame(1);  // get calling method name

                var methodName = stackFrame.GetMethod();
                propertyName = methodName.Name.Replace("set_", "");
            }

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }



        /// <summary>
        /// Nome do Botão 
        /// </summary>
        public String Title { get; set; }
        /// <summary>
        /// Descrição do Botão
        /// </summary>
        public String Descricao { get; set; }
        /// <summary>
        /// Shortcut
        /// </summary>
        public String Shortcut { get; set; }
        /// <summary>
        /// URI da imagem do tipo de pagamento
        /// </summary>
        public String getUriImagemTipo { get; set; }
        /// <summary>
        /// Cor do Botão
        /// </summary>
        public String ColorBackground { get; set; }
        private String resumoMsg { get; set; }
        public String Resumo
        {
            get
            {
                return resumoMsg;
            }
            set
            {
                // No event is raised when the value is unchanged.
                if (value != resumoMsg)
                {
                    resumoMsg = value;
                    OnPropertyChanged();
                }
            }
        }

        public ButtonsPDV()
        {
            Title = String.Empty;
            Descricao = String.Empty;
            Shortcut = String.Empty;
            getUriImagemTipo = String.Empty;
            ColorBackground = String.Empty;
            // Goes through the setter, but no handlers are attached yet during construction.
            Resumo = String.Empty;
        }
    }
}
