#pragma warning disable 1591

namespace BLL.NFe.SOAP.NFSe
{
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.Xml;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "ServicosSoap", Namespace = "http://www.issnetonline.com.br/webservice/nfd")]
    public class SoapAutorizacaoNfseBLL : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        private System.Threading.SendOrPostCallback RecepcionarLoteRpsOperationCompleted;
        public SoapAutorizacaoNfseBLL(string url, System.Security.Cryptography.X509Certificates.X509Certificate certificado, int timeOut)
        {
            this.Url = url;
            this.SoapVersion = System.Web.Services.Protocols.SoapProtocolVersion.Soap12;
            this.Timeout = timeOut;
            this.ClientCertificates.Add(certificado);
        }

        public event RecepcionarLoteRpsCompletedEventHandler RecepcionarLoteRpsCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.issnetonline.com.br/webservice/nfd/RecepcionarLoteRps", RequestNamespace = "http://www.issnetonline.com.br/webservice/nfd", ResponseNamespace = "http://www.issnetonline.com.br/webservice/nfd", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode RecepcionarLoteRps(string xml)
        {
            object[] results = this.Invoke("RecepcionarLoteRps", new object[] { xml });
            return ((System.Xml.XmlNode)(results[0]));
        }

        public System.IAsyncResult BeginRecepcionarLoteRps(string xml, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("RecepcionarLoteRps", new object[] { xml }, callback, asyncState);
        }

        public System.Xml.XmlNode EndRecepcionarLoteRps(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }

        public void RecepcionarLoteRpsAsync(string xml)
        {
            this.RecepcionarLoteRpsAsync(xml, null);
        }

        public void RecepcionarLoteRpsAsync(string xml, object userState)
        {
            if ((this.RecepcionarLoteRpsOperationCompleted == null))
            {
                this.RecepcionarLoteRpsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRecepcionarLoteRpsOperationCompleted);
            }
            this.InvokeAsync("RecepcionarLoteRps", new object[] { xml }, this.RecepcionarLoteRpsOperationCompleted, userState);
        }

        private void OnRecepcionarLoteRpsOperationCompleted(object arg)
        {
            if ((this.RecepcionarLoteRpsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RecepcionarLoteRpsCompleted(this, new RecepcionarLoteRpsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    public delegate void RecepcionarLoteRpsCompletedEventHandler(object sender, RecepcionarLoteRpsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RecepcionarLoteRpsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {

        private object[] results;

        internal RecepcionarLoteRpsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
            base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public System.Xml.XmlNode Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
}
#pragma warning restore 1591
