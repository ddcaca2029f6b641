using Entity;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.Sat
{
    /// <summary>
    /// api Sat
    /// </summary>
    public class Sat
    {

        #region "Chamada de funções da DLL"

        /// <summary>
        /// With the DLL equipment model, the session number comes from the device library.
        /// Otherwise it comes from the branch's stored counter via FilialBLL. Every device command
        /// needs a session number, and the device repeats it in its reply.
        /// </summary>
        public static int gerarNumeroSessao ()
        {
            int num = 0;
            if (Login.get.Filial.CFeModeloEquipamento.Equals(Filial.MODELO_SAT.DLL.toInt()))
                num = GeraNumeroSessao();
            else
                num = FilialBLL.upLastNumeroSessaoSat(0);

            return num;
        }

        private const CallingConvention callConvention = CallingConvention.StdCall;
        /// <summary>
        /// A função AtivarSAT deve ser utilizada para configurar o SAT de acordo com a UF do contribuinte, o código da UF específica pode ser informado no parâmetro iSubCmd
        /// </summary>
        /// <param name="codigoUF">Código numérico da UF do contribuinte da lista abaixo: ( SE NÃO ESPECIFICAR, SERÁ USADA A UF35 - SP, QUE É A UF PRÓPRIA PARA TESTES E HOMOLOGAÇÃO.)
        /// UF12 – AC
        /// UF27 – AL
        /// UF16 – AP
        /// UF13 – AM
        /// UF29 – BA
        /// UF23 – CE
        /// UF53 – DF
        /// UF32 – ES
        /// UF52 – GO
        /// UF21 – MA
        /// UF51 – MT
        /// UF50 – MS
        /// UF31 – MG
        /// UF15 – PA
        /// UF25 – PB
        /// UF41 – PR
        /// UF26 – PE
        /// UF22 – PI
        /// UF33 – RJ
        /// UF24 – RN
        /// UF11 – RO
        /// UF14 – RR
        /// UF42 – SC
        /// UF28 – SE
        /// UF17 – TO
        /// UF35 – SP ( APENAS PARA TESTE E HOMOLOGAÇÃO )
        /// </param>
        /// <param name="codAtivacao">Código de ativação previamente definido, com pelo menos 8 digitos.</param>
        /// <param name="cnpjUsuario">CNPJ do Software House e que deve ser utilizado para assinar os comandos enviados ao equipamento SAT. Este CNPJ deve estar associado na equipamento passo a passo no Portal Equipamento SAT.</param>
        /// <returns>Retorna o código de retorno da função ativarSAT
        /// 6008 : Ativar interface do equipamento SAT-Fiscal
        /// 6009 : Associar Assinatura do equipamento SAT-Fiscal
        /// 6010 : Ativar interface e associar assinatura do equipamento SAT-Fiscal
        /// 6999 : <demais exceções ocorridas na execução do comando> */
        [DllImport("dllsat.dll", EntryPoint = "AtivarSAT", CallingConvention = callConvention)]
        private static extern IntPtr AtivarSAT(int iNumSessao, int iSubCmd, [MarshalAs(UnmanagedType.LPStr)] string pcCodAtivacao, [MarshalAs(UnmanagedType.LPStr)] string pcCnpj, int icF);
        /// <summary>
        /// EnviarDadosVenda
        /// </summary>
        /// <param name="iNumSessao">Número de sessão do comando informado pelo Software Básico na invocação da função EnviarDadosVenda, o número de sessão deverá ser repetido na resposta ao aplicativo comercial.</param>
        /// <param name="codigoAtivacao">Código de ativação previamente definido, com pelo menos 8 digitos. Este código visa evitar acessos, configurações e uso indevidos do equipamento SAT por pessoas não autorizadas</param>
        /// <param name="dadosVenda">
        /// `<![CDATA[<envCFe 
        /// xmlns="http://www.portalfiscal.inf.br/cfe" versao="0.06">
        /// <CFe> 
        /// <infCFe versao="0.06" Id="" >
        ///<ide>
        ///	<cUF>35</cUF>
        ///	<cNF>111981<cNF>
        ///	<mod>59</mod>
        ///	<nserieSAT>9000025</nSerieSAT>
        ///	<nCFe>000002</nCFe>
        ///	<dEmi>20210112</dEmi>
        ///	<hEmi>154041</hEmi>
        ///	<tpAmb>2</tpAmb>
        /// </ide>
        /// <Desconst>0.00</desconst>
        /// </infCFe>
        /// </CFe></envCFe>`]]></param> 
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "EnviarDadosVenda", CallingConvention = callConvention)]
        private static extern IntPtr EnviarDadosVenda(int iNumSessao,
            [MarshalAs(UnmanagedType.LPStr)] string pcCodAtivacao,
            [MarshalAs(UnmanagedType.LPStr)] string pcDadosVenda);

        /// <summary>
        /// CancelarUltimaVenda
        /// </summary>
        /// <param name="iNumSessao">Número de sessão do comando informado pelo Software Básico na invocação da função CancelarUltimaVenda , o número de sessão deverá ser repetido na resposta ao aplicativo.</param>
        /// <param name="pcCodAtivacao">Código de ativação previamente definido, com pelo menos 8 digitos. Este código visa evitar acessos, configurações e uso indevidos do equipamento SAT por pessoas não autorizadas</param>
        /// <param name="pcChaveCfe">Chave de acesso da última CF-e emitida, Esta chave possui 44 posições mas pode ser informada mesmo que a última venda tenha chave menor. Ex: Se a última venda tiver 35 dígitos, pode–se enviar no parametro os 35 primeiros e completar o restante com 9 posições vazias.</param>
        /// <param name="cDadosCanc">
        ///`<![CDATA[
        /// <CFeCanc xmlns="http://www.portalfiscal.inf.br/cfe" versao="0.06">
        /// <infCFe chCanc="CFe...">
        /// <dEmi>20210114</dEmi>
        /// <hEmi>160000</hEmi>
        /// </infCFe>
        /// </CFeCanc>
        /// ]]>`
        /// </param>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "CancelarUltimaVenda", CallingConvention = callConvention)]
        private static extern IntPtr CancelarUltimaVenda(int iNumSessao, [MarshalAs(UnmanagedType.LPStr)] string pcCodAtivacao, [MarshalAs(UnmanagedType.LPStr)] string pcChaveCfe, [MarshalAs(UnmanagedType.LPStr)] string cDadosCanc);

        /// <summary>
        /// ConsultarSAT
        /// </summary>
        /// <param name="iNumSessao">Número de sessão do comando informado pelo Software Básico na invocação da função ConsultarSAT, o número de sessão deverá ser repetido na resposta ao aplicativo.</param>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "ConsultarSAT", CallingConvention = callConvention)]
        private static extern IntPtr ConsultarSAT(int iNumSessao);


        /// <summary>
        /// TesteFimAFim
        /// </summary>
        /// <param name="numeroSessao">Número de sessão do comando informado pelo Software Básico na invocação da função TesteFimAFim, o número de sessão deverá ser repetido na resposta ao aplicativo.</param>
        /// <param name="codigoDeAtivacao">Código de ativação previamente definido, com pelo menos 8 digitos. Este código visa evitar acessos, configurações e uso indevidos do equipamento SAT por pessoas não autorizadas</param>
        /// <param name="dadosVenda">
        ///`<![CDATA[<envCFe 
        ///xmlns="http://www.portalfiscal.inf.br/cfe" versao="0.06"> 
        ///  <CFe>
        ///    <infCFe versao="0.06"
        ///    Id="" >
        ///      <ide>
        ///	    <cUF>50</cUF>
        ///	    <cNF>111982</cNF>
        ///	    <mod>59</mod>
        ///	    <nserieSAT>900025</nSerieSAT>
        ///	    <nCFe>000003</nCFe>
        ///	    <dEmi>20210112</dEmi>
        ///	    <hEmi>131106</hEmi>
        ///	    <tpAmb>2</tpAmb>
        ///      </ide>
        ///    </infCFe>
        ///    <Signature>
        ///    </Signature>
        ///  </CFe>
        /// </envCFe>`]]>
        ///</param>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "TesteFimAFim", CallingConvention = callConvention)]
        private static extern IntPtr TesteFimAFim(int numeroSessao, string codigoDeAtivacao, string dadosVenda);

        /// <summary>
        /// ConsultarStatusOperacional
        /// </summary>
        /// <param name="iNumSessao">Número de sessão do comando informado pelo Software Básico na invocação da função ConsultarStatusOperacional, o número de sessão deverá ser repetido na resposta ao aplicativo.</param>
        /// <param name="pcCodAtivacao">Código de ativação previamente definido, com pelo menos 8 digitos. Este código visa evitar acessos, configurações e uso indevidos do equipamento SAT por pessoas não autorizadas</param>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "ConsultarStatusOperacional", CallingConvention = callConvention)]
        private static extern IntPtr ConsultarStatusOperacional(int iNumSessao, string pcCodAtivacao);

        /// <summary>
        /// ConsultarNumeroSessao
        /// </summary>
        /// <param name="iNumSessao">Número de sessão do comando informado pelo Software Básico na invocação da função ConsultarNumeroSessao, o número de sessão deverá ser repetido no retorno ao aplicativo, NÃO SERÁ ENVIADO ao SAT.</param>
        /// <param name="pcCodAtivacao">Código de ativação previamente definido, com pelo menos 8 digitos. Este código visa evitar acessos, configurações e uso indevidos do equipamento SAT por pessoas não autorizadas</param>
        /// <param name="iNumSessaoConsultada">Número de sessão da requisição a ser consultado, varia de 900000 a 999999</param>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "ConsultarNumeroSessao", CallingConvention = callConvention)]
        private static extern IntPtr ConsultarNumeroSessao(int iNumSessao, string pcCodAtivacao, int iNumSessaoConsultada);

        /// <summary>
        /// ConfigurarInterfaceDeRede
        /// </summary>
        /// <param name="iNumSessao">Número de sessão do comando informado pelo Software Básico na invocação da função ConfigurarInterfaceDeRede, o número de sessão deverá ser repetido na resposta ao aplicativo.</param>
        /// <param name="pcCodAtivacao">Código de ativação previamente definido, com pelo menos 8 digitos. Este código visa evitar acessos, configurações e uso indevidos do equipamento SAT por pessoas não autorizadas</param>
        /// <param name="pcDadosConfiguracao">'{"IP":"192.168.0.10","MASCARA":"255.255.255.0",
        /// "GATEWAY":"0.0.0.0",
        /// "DNS_01":"8.8.8.8",
        /// "DNS_02":"8.8.4.4"}'</param>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "ConfigurarInterfaceDeRede", CallingConvention = callConvention)]
        private static extern IntPtr ConfigurarInterfaceDeRede(int iNumSessao, string pcCodAtivacao, string pcDadosConfiguracao);

        /// <summary>
        /// AssociarAssinatura 
        /// </summary>
        /// <param name="iNumSessao">Número de sessão do comando informado pelo Software Básico na invocação da função AssociarAssinatura, o número de sessão deverá ser repetido na resposta ao aplicativo.</param>
        /// <param name="pcCodAtivacao">Código de ativação previamente definido, com pelo menos 8 digitos. Este código visa evitar acessos, configurações e uso indevidos do equipamento SAT por pessoas não autorizadas</param>
        /// <param name="pcCnpj">CNPJ do Software House e que deve ser utilizado para assinar os comandos enviados ao equipamento SAT. Este CNPJ deve estar associado na equipamento passo a passo no Portal Equipamento SAT.</param>
        /// <param name="pcAssinaturaCnpjs">CNPJ da empresa a ser associado na equipamento SAT e o CNPJ da Software House concatenados em conjunto com a Chave Pública do Certificado ICP-Brasil do Software Básico. A Assinatura do CNPJ da Empresa e da Software House com a Chave Privada e certificado ICP Brasil têm o seguinte formato: CNPJSH+CNPJEmpresa+CertificadoICPBrasil. Caso o mesmo informe o CNPJ do contribuinte usuário do SAT-Fiscal. O valor 11.222.333/9999-89 (CNPJSH) + 80.721.924/0001-66 (CNPJ Contribuinte) + AssinaturaRSASHA1_Base64 (onde AssinaturaRSASHA1_Base64 é a Assinatura RSA com SHA-1 em base64:
        ///11222333999989807219240001665eFg...AB31pQ== )</param>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "AssociarAssinatura", CallingConvention = callConvention)]
        private static extern IntPtr AssociarAssinatura(int iNumSessao, string pcCodAtivacao, string pcCnpj, string pcAssinaturaCnpjs);

        /// <summary>
        /// AtualizarSoftwareSAT
        /// </summary>
        /// <param name="iNumSessao">Número de sessão do comando informado pelo Software Básico na invocação da função AtualizarSoftwareSAT, o número de sessão deverá ser repetido na resposta ao aplicativo.</param>
        /// <param name="pcCodAtivacao">Código de ativação previamente definido, com pelo menos 8 digitos. Este código visa evitar acessos, configurações e uso indevidos do equipamento SAT por pessoas não autorizadas</param>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "AtualizarSoftwareSAT", CallingConvention = callConvention)]
        private static extern IntPtr AtualizarSoftwareSAT(int iNumSessao, string pcCodAtivacao);

        /// <summary>
        /// ExtrairLogs
        /// </summary>
        /// <param name="iNumSessao">Número de sessão do comando informado pelo Software Básico na invocação da função ExtrairLogs, o número de sessão deverá ser repetido na resposta ao aplicativo.</param>
        /// <param name="pcCodAtivacao">Código de ativação previamente definido, com pelo menos 8 digitos. Este código visa evitar acessos, configurações e uso indevidos do equipamento SAT por pessoas não autorizadas</param>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "ExtrairLogs", CallingConvention = callConvention)]
        private static extern IntPtr ExtrairLogs(int iNumSessao, string pcCodAtivacao);

        /// <summary>
        /// BloquearSAT
        /// </summary>
        /// <param name="iNumSessao">Número de sessão do comando informado pelo Software Básico na invocação da função BloquearSAT, o número de sessão deverá ser repetido na resposta ao aplicativo.</param>
        /// <param name="pcCodAtivacao">Código de ativação previamente definido, com pelo menos 8 digitos. Este código visa evitar acessos, configurações e uso indevidos do equipamento SAT por pessoas não autorizadas</param>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "BloquearSAT", CallingConvention = callConvention)]
        private static extern IntPtr BloquearSAT(int iNumSessao, string pcCodAtivacao);

        /// <summary>
        /// DesbloquearSAT
        /// </summary>
        /// <param name="iNumSessao">Número de sessão do comando informado pelo Software Básico na invocação da função DesbloquearSAT, o número de sessão deverá ser repetido na resposta ao aplicativo.</param>
        /// <param name="pcCodAtivacao">Código de ativação previamente definido, com pelo menos 8 digitos. Este código visa evitar acessos, configurações e uso indevidos do equipamento SAT por pessoas não autorizadas</param>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "DesbloquearSAT", CallingConvention = callConvention)]
        private static extern IntPtr DesbloquearSAT(int iNumSessao, string pcCodAtivacao);

        /// <summary>
        /// TrocarCodigoDeAtivacao
        /// </summary>
        /// <param name="iNumSessao">Número de sessão do comando informado pelo Software Básico na invocação da função TrocarCodigoDeAtivacao, o número de sessão deverá ser repetido na resposta ao aplicativo.</param>
        /// <param name="pcCodAtivacao">Código de ativação que será trocado pelo novo código. Caso a função não tenha sucesso este código continuará válido.</param>
        /// <param name="iOpcao">1 - Opção de troca para código de ativação; 2–opção de troca para CSR</param>
        /// <param name="pcNovoCod">Novo código de ativação ou novo CSR caso iOpcao seja 2– Troca CSR</param>
        /// <param name="pcConfirmaNovoCod">Confirmação do novo código de ativação ou confirmação do novo CSR caso iOpcao seja 2– Troca CSR.</param>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "TrocarCodigoDeAtivacao", CallingConvention = callConvention)]
        private static extern IntPtr TrocarCodigoDeAtivacao(int iNumSessao, string pcCodAtivacao, int iOpcao, string pcNovoCod, string pcConfirmaNovoCod);

        /// <summary>
        /// GeraNumeroSessao
        /// </summary>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "GeraNumeroSessao", CallingConvention = callConvention)]
        private static extern int GeraNumeroSessao();

        #region Funções USB


        /// <summary>
        ///Estabelece uma sessao serial com o equipamento SAT
        /// </summary>
        /// <param name="commPort">0 - USB, número da serial</param>
        /// <param name="baud">Baud rate</param>
        /// <param name="nBits">Número de bits</param>
        /// <param name="paridade"></param>
        /// <param name="nStops">Número de paradas</param>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "AbreSerialSAT", CallingConvention = callConvention)]
        private static extern IntPtr AbreSerialSAT(int commPort, int baud, int nBits, int paridade, int nStops);


        /// <summary>
        ///Fecha a sessao serial aberta
        /// </summary>
        /// <returns></returns>
        [DllImport("dllsat.dll", EntryPoint = "CloseSerial", CallingConvention = callConvention)]
        private static extern IntPtr CloseSerial();
        #endregion

        #endregion

        /// <summary>
        /// Reinterprets text that was decoded with the system ANSI code page as UTF-8. The ANSI
        /// bytes are recovered and decoded again, so accented characters sent as UTF-8 by the
        /// device display correctly.
        /// </summary>
        public static string returnStringUtf8(string text)
        {
            byte[] bytes = Encoding.Default.GetBytes(text);
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Throws FormatException when the text is not valid Base64.
        /// </summary>
        public static string convertStringFromBase64(string text)
        {
            byte[] data = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// Sends a sale XML to the device and parses its reply. The reply is a '|' separated
        /// string: field 1 is the numeric return code, field 3 is the message, and field 6 holds
        /// the Base64-encoded authorized CF-e XML.
        /// </summary>
        public static CFeRespostaSat enviarDadosCFeToSat(string xml)
        {
            try
            {
                // Only message is used below. The other locals are assigned and never read.
                string PcCodAtivacao = "", message = "", retChavedeAcesso = "", retASign = "", retMACconta = "";
                string[] spliterkey;
                int IcNumeroErro = 0, iNumSessao = gerarNumeroSessao();
                PcCodAtivacao = Login.get.Filial.CFeCodigoAtivacao;

                // The device returns a pointer to an ANSI string, and it is read as such on the
                // next line.
                IntPtr Ret_SatEnviarDadosCfeEncapsulado = EnviarDadosVenda(iNumSessao, PcCodAtivacao, xml);

                string retchar = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(Ret_SatEnviarDadosCfeEncapsulado);
                // An empty reply is treated as a communication failure, not a device error code.
                if (retchar.isEmpty())
                    throw new Exception("Ocorreu um erro na comunicação com o equipamento SAT. Entre em contato com o suporte");

                spliterkey = retchar.Split('|');
                // Fewer than four fields means there is no code and message to read, so the raw
                // reply becomes the error text.
                if (spliterkey.Length < 4)
                    throw new ExceptionFP(retchar);

                // A non-numeric code field leaves the code at 0. That matches neither the error
                // range nor success, so the response is returned without XML.
                if (int.TryParse(spliterkey[1], out int nRetCode))
                    IcNumeroErro = nRetCode;
                // Only the 6000 branch reads field 6. A reply with four to six fields still passes
                // this point.
                message = returnStringUtf8(spliterkey[3]);

                var cfeRespostaSat = new CFeRespostaSat()
                {
                    Codigo = IcNumeroErro,
                    Mensagem = message
                };

                // Codes 6001 to 6099 are device rejections and are raised as exceptions. A message
                // containing "null" gets a generic text that points to the device log instead.
                if (cfeRespostaSat.Codigo >= 6001 && cfeRespostaSat.Codigo <= 6099)
                {
                    if (message.ToLower().Contains("null"))
                        throw new Exception("Erro desconhecido. Verifique o conteúdo do log do sat para maiores informações");

                    throw new Exception(message);
                }
                else if (cfeRespostaSat.Codigo.Equals(6000))
                {
                    // Leaving XmlResolver null stops LoadXml from resolving external entities or
                    // DTDs referenced by the returned XML.
                    XmlDocument xmlDoc = new XmlDocument
                    {
                        PreserveWhitespace = false,
                        XmlResolver = null
                    };

                    var movNfe = new Movimento_NFe();
                    movNfe.Codigo_Status = cfeRespostaSat.Codigo;
                    movNfe.Descricao_Status = cfeRespostaSat.Mensagem;

                    cfeRespostaSat.Xml = convertStringFromBase64(spliterkey[6]);
                    xmlDoc.LoadXml(cfeRespostaSat.Xml);
                    XDocument xmlD = XDocument.Parse(cfeRespostaSat.Xml);

                    var dataCFe = from x in xmlD.Descendants("infCFe")
                                  select new
                                  {
                                      // The Id attribute carries a 3-character prefix ahead of the
                                      // key. It is stripped below, so a 47-character Id yields a
                                      // 44-character key.
                                      ChaveAcesso = (string)x.Attribute("Id"),
                                      tpAmb = (string)x.Element("ide").Elements("tpAmb").SingleOrDefault(),
                                      nSerieSAT = (string)x.Element("ide").Elements("nserieSAT").SingleOrDefault(),
                                      nCFe = (string)x.Element("ide").Elements("nCFe").SingleOrDefault(),
                                      dEmi = (string)x.Element("ide").Elements("dEmi").SingleOrDefault(),
                                      hEmi = (string)x.Element("ide").Elements("hEmi").SingleOrDefault(),
                                      cNF = (string)x.Element("ide").Elements("cNF").SingleOrDefault(),
                                      mod = (string)x.Element("ide").Elements("mod").SingleOrDefault(),
                                      serieCupom = (string)x.Element("ide").Elements("numeroCaixa").SingleOrDefault(),
                                      assinaturaQRCode = (string)x.Element("ide").Elements("assinaturaQRCODE").SingleOrDefault()
                                  };
                    // The string produced depends on the toString extension applied to the node
                    // list, not on the DigestValue text.
                    string digest = xmlDoc.GetElementsByTagName("DigestValue").toString();
                    // FirstOrDefault returns null when there is no infCFe element. The member
                    // accesses that follow would then throw.
                    var data = dataCFe.FirstOrDefault();
                    var dt = CFeBLL.retornaDataEmissao(data.dEmi, data.hEmi);
                    movNfe.Chave_Acesso = data.ChaveAcesso;
                    // Substring throws if the Id is shorter than 3 characters, or if it is
                    // missing.
                    movNfe.Chave_Acesso = movNfe.Chave_Acesso.Substring(3, movNfe.Chave_Acesso.Length - 3);
                    movNfe.Tipo_Ambiente = data.tpAmb.toInt();
                    movNfe.NumeroSerieSatEmissao = data.nSerieSAT.toInt();
                    movNfe.Numero_Nota = data.nCFe.toInt();
                    movNfe.Data_Emissao = dt;
                    movNfe.Lote = data.cNF;
                    movNfe.Modelo = data.mod.toInt();
                    // The series is taken from the numeroCaixa element.
                    movNfe.Serie = data.serieCupom.toInt();
                    movNfe.XML_Autorizacao = cfeRespostaSat.Xml;
                    movNfe.Digest_Value = digest;
                    movNfe.AssinaturaQRCodeCupom = data.assinaturaQRCode;
                    cfeRespostaSat.MovimentoNFe = movNfe;
                }

                return cfeRespostaSat;
            }
            catch (Exception ex)
            {
                // Rethrows unchanged so the original stack trace is kept.
                throw;
            }
        }

        /// <summary>
        /// Cancels the last sale on the device. pcChaveCfe is the access key of that sale, and xml
        /// is the cancellation document. The reply uses the same '|' layout as a sale, with
        /// 7000-range codes.
        /// </summary>
        public static CFeRespostaSat cancelarDadosCFe(string xml, string pcChaveCfe)
        {
            try
            {
                string PcCodAtivacao = string.Empty;
                string message = string.Empty;
                string retASign = string.Empty;
                string retMACconta = string.Empty;
                string[] spliterkey;
                string retChavedeAcesso, dEmi, hEmi;
                int IcNumeroErro = 0, iNumSessao = gerarNumeroSessao();
                PcCodAtivacao = Login.get.Filial.CFeCodigoAtivacao;

                IntPtr Ret_SatEnviarDadosCfeEncapsulado = CancelarUltimaVenda(iNumSessao, PcCodAtivacao, pcChaveCfe, xml);

                string retchar = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(Ret_SatEnviarDadosCfeEncapsulado);
                if (retchar.isEmpty())
                    throw new Exception("Ocorreu um erro na comunicação com o equipamento SAT. Entre em contato com o suporte");

                // Unlike the sale path, there is no field-count check here. A reply with fewer
                // than four fields throws IndexOutOfRangeException.
                spliterkey = retchar.Split('|');

                if (int.TryParse(spliterkey[1], out int nRetCode))
                    IcNumeroErro = nRetCode;
                message = returnStringUtf8(spliterkey[3]);

                var cfeRespostaSat = new CFeRespostaSat()
                {
                    Codigo = IcNumeroErro,
                    Mensagem = message
                };

                // Codes 7001 to 7099 are cancellation rejections and are raised with the device's
                // message.
                if (cfeRespostaSat.Codigo >= 7001 && cfeRespostaSat.Codigo <= 7099)
                {
                    throw new Exception(message);
                }
                else if (cfeRespostaSat.Codigo.Equals(7000))
                {
                    XmlDocument xmlDoc = new XmlDocument
                    {
                        PreserveWhitespace = false,
                        XmlResolver = null
                    };

                    var movNfe = new Movimento_NFe();
                    movNfe.Codigo_Status = cfeRespostaSat.Codigo;
                    movNfe.Descricao_Status = cfeRespostaSat.Mensagem;
                    cfeRespostaSat.Xml = convertStringFromBase64(spliterkey[6]);
                    XDocument xmlD = XDocument.Parse(cfeRespostaSat.Xml);
                    xmlDoc.LoadXml(cfeRespostaSat.Xml);

                    var dataCFe = from x in xmlD.Descendants("infCFe")
                                  select new
                                  {
                                      ChaveAcesso = (string)x.Attribute("Id"),
                                      nSerie = (string)x.Element("ide").Elements("nserieSAT").SingleOrDefault(),
                                      nCFe = (string)x.Element("ide").Elements("nCFe").SingleOrDefault(),
                                      dEmi = (string)x.Element("ide").Elements("dEmi").SingleOrDefault(),
                                      hEmi = (string)x.Element("ide").Elements("hEmi").SingleOrDefault(),
                                      assinaturaQRCode = (string)x.Element("ide").Elements("assinaturaQRCODE").SingleOrDefault()
                                  };

                    string digest = xmlDoc.GetElementsByTagName("DigestValue").toString();
                    var data = dataCFe.FirstOrDefault();

                    dEmi = data.dEmi;
                    hEmi = data.hEmi;
                    var dt = CFeBLL.retornaDataEmissao(dEmi, hEmi);

                    // The emission date and time in the returned document become the cancellation
                    // date and time. The date and time are stored as separate fields, with the
                    // time formatted as "HH:mm:ss".
                    movNfe.Data_Cancelamento = dt.Date;
                    movNfe.Hora_Cancelamento = dt.ToString("HH:mm:ss");
                    movNfe.NumeroSerieSatCancelamento = data.nSerie.toInt();
                    movNfe.NumeroCupomCancelamento = data.nCFe.toInt();
                    movNfe.AssinaturaQRCodeCupomCancelado = data.assinaturaQRCode;
                    movNfe.DigestValueCFeCancelamento = digest;
                    movNfe.ChaveAcessoCancelamento = data.ChaveAcesso;
                    // The 3-character prefix is dropped from the returned key, the same as for a
                    // sale's access key.
                    movNfe.ChaveAcessoCancelamento = movNfe.ChaveAcessoCancelamento.Substring(3, movNfe.ChaveAcessoCancelamento.Length - 3);
                    movNfe.XML_Retorno_Canc = cfeRespostaSat.Xml;
                    cfeRespostaSat.MovimentoNFe = movNfe;
                }
                return cfeRespostaSat;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Queries the device's operational status and returns the raw '|' separated reply
        /// unparsed.
        /// </summary>
        public static string testarComunicacaoCFe()
        {
            // The session number comes from gerarNumeroSessao.
            IntPtr Ret_SatEnviarDadosCfeEncapsulado = ConsultarStatusOperacional(gerarNumeroSessao(),
                                                                                   Login.get.Filial.CFeCodigoAtivacao);

            string retchar = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(Ret_SatEnviarDadosCfeEncapsulado);

            // An empty reply is raised as the SAT communication error constant.
            if (retchar.isEmpty())
                throw new ExceptionFP(ConstantManager.Exceptions.SatExceptionConstant.ErroComunicacaoSat);

            return retchar;
        }
    }
}
