/*
 * Builds SPED fiscal files for the logged-in branch over a date period. gerarSPED checks the
 * branch's accountant data, loads the period's movements and paid accounts, and loads inventory
 * products when asked. It then hands them to the ICMS/IPI generator, the Contribuições generator,
 * or both, according to the flags in modelosSPED. Progress text builds up in the static strHistory
 * and the step counter and is reported through the BackgroundWorker, while errors go into
 * errorHistory. These statics are shared by every run; gerarSPED resets only step, so earlier
 * history and errors stay.
 */
using BLL.Sped.EFD_ICMS_IPI;
using BLL.Sped;
using System.Collections.Generic;
using System;
using Entity;
using Util.Collections;
using Util;
using Util.Extensions;
using System.ComponentModel;
using System.Linq;
using Entity.Enumerators;
using Util.Exceptions;
using BLL.Configs;
using System.Web.UI;
using BLL.Sped.EFD_Contribuicoes;

namespace BLL.Sped
{
    public class SpedBLL
    {
        public enum IND_APUR { 
            [System.ComponentModel.Description("Uma vez ao mês")]
            MENSAL,
            [System.ComponentModel.Description("A cada dez dias")]
            DECENDIAL
        }
        public enum IND_MOV
        {
            [System.ComponentModel.Description("Com movimentação física do produto")]
            SIM,
            [System.ComponentModel.Description("Sem movimentação física do produto")]
            NAO
        }

        /// <summary>
        /// The values 1 and 2 sit in separate bits, so a modelosSPED of 3 carries both models and
        /// gerarSPED runs both generators.
        /// </summary>
        public enum MODELO_SPED { 
            [System.ComponentModel.Description("Escrituração Fiscal Digital - ICMS E IPI")]
            EFD_ICMS_IPI = 1,
            [System.ComponentModel.Description("Escrituração Fiscal Digital - CONTRIBUIÇÕES - PIS E COFINS")]
            EFD_CONTRIBUICOES = 2 //bit wise
        }

        /// <summary>
        /// The lists, strings and counters below are static, so every caller and worker thread
        /// shares them.
        /// </summary>
        public static List<string> logHistory = new List<string>();
        public static List<string> errorHistory = new List<string>();
        public static string strHistory;
        public static string strError;
        public static int totalReg = 0;
        public static int step = 0;
        public const string PERIODO_SEM_MOVIMENTACAO = "Não há dados para emissão do SPED no período informado";
        public const string SERIAL_NAO_ENCONTRADO = "Não foi encontrado serial para o módulo do SPED, verifique!";

        public static int TAKE = 1000;

        /// <summary>
        /// Stops at the first missing accountant field and throws its message; either a CNPJ or a
        /// CPF is enough for the tax id.
        /// </summary>
        private static void validGerarSPED() {
            if (string.IsNullOrEmpty(Login.get.Filial.Nome_Contador))
                throw new Exception("Preencha o nome do contador no cadastro da filial");
            if (string.IsNullOrEmpty(Login.get.Filial.CNPJ_Contador) && string.IsNullOrEmpty(Login.get.Filial.CPF_Contador))
                throw new Exception("Preencha o CPF ou CNPJ do contador no cadastro da filial");
            if (string.IsNullOrEmpty(Login.get.Filial.CRC_Contador))
                throw new Exception("Preencha o CRC do contador no cadastro da filial");
            if (string.IsNullOrEmpty(Login.get.Filial.Cidade_Contador))
                throw new Exception("Preencha a cidade do contador no cadastro da filial");
            if (string.IsNullOrEmpty(Login.get.Filial.UF_Contador))
                throw new Exception("Preencha a UF do contador no cadastro da filial");
            if (string.IsNullOrEmpty(Login.get.Filial.Email_Contador))
                throw new Exception("Preencha o email do contador no cadastro da filial");
        }
        
        /// <summary>
        /// Work runs in a fixed order: status message, validation, data loading, the empty-period
        /// check, then each chosen generator. Any failure is recorded and thrown back to the
        /// caller.
        /// </summary>
        public static void gerarSPED(string caminho, DateRange periodo, int modelosSPED, bool gerarInventario, DateTime dataInventario, int motivoInventario, BackgroundWorker worker)
        {
            try
            {
                SpedBLL.step = 0;
                DateTime dtInicial = DateTime.Now;
                List<Produto> produtos = new List<Produto>();

                // The message comes before validation, so even a failed run leaves step 1 in
                // strHistory.
                criaMensagemUsuario(worker, "Carregando dados para a geração do SPED", true);
                validGerarSPED();
                List<Movimento> movimentos = MovimentoBLL.listForSpedAndSintegra(Login.get.Filial.Codigo, periodo, false);
                List<Financeiro_Conta> cts = Financeiro_ContaBLL.listContaPagaForSintegra(periodo);

                // When no inventory is requested, produtos stays an empty list and is still passed
                // to the ICMS/IPI generator.
                if (gerarInventario)
                    produtos = ProdutoBLL.listInventarioForSpedAndSintegra(Tabela_Preco_ConfigBLL.get().Tabela_Padrao_Custo, Login.get.Filial, dataInventario);

                // The empty-period check runs only after accounts and inventory have been loaded;
                // no movements aborts the run even if an inventory was asked for.
                if (!movimentos.Any())
                    throw new ExceptionFP(PERIODO_SEM_MOVIMENTACAO);

                if (modelosSPED.containsBitwise(SpedBLL.MODELO_SPED.EFD_ICMS_IPI.toInt()))
                {
                    criaMensagemUsuario(worker, "Carregando formas de pagamento", true);
                    // Card payments are loaded only for the ICMS/IPI model, the only generator
                    // here that receives them.
                    List<Movimento_Financeiro> movimentosPag = listPagamentos(movimentos);
                    criaMensagemUsuario(worker, "Gerando SPED ICMS/IPI", true);
                    Sped_Icms_IpiBLL.gerarSPED(movimentos, caminho, periodo, produtos, dataInventario, motivoInventario, cts, movimentosPag, worker);
                }
                if (modelosSPED.containsBitwise(SpedBLL.MODELO_SPED.EFD_CONTRIBUICOES.toInt()))
                {
                    criaMensagemUsuario(worker, "Gerando SPED PIS/COFINS", true);
                    Sped_ContribuicoesBLL.gerarSPED(movimentos, caminho, periodo, worker);
                }

                criaMensagemUsuario(worker, "SPED gerado com sucesso. Tempo: " + (DateTime.Now - dtInicial).ToString());
                // criaMensagemUsuario already raised step for the final message; this raises it
                // once more after the run is done.
                SpedBLL.step++;
                strHistory += Environment.NewLine;
                worker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                // The message is kept in errorHistory before the exception goes back up, so the
                // history still shows why the run stopped.
                errorHistory.Add(ex.getExceptionMessage());
                throw ex;
            }
        }

        /// <summary>
        /// Raises step before formatting, so with step at 1 the text "Gerando SPED ICMS/IPI"
        /// becomes "2&gt; Gerando SPED ICMS/IPI...". With showStep false the counter still rises
        /// but the text is added bare, and every call reports 15 percent.
        /// </summary>
        public static void criaMensagemUsuario(BackgroundWorker worker, string msg, bool showStep = true)
        {
            SpedBLL.step++;
            msg = showStep ? string.Format("{0}> {1}...", step, msg) : msg;
            strHistory = strHistory + msg + Environment.NewLine;
            worker.ReportProgress(15);
        }
        /// <summary>
        /// Logs the error with the object's type name and message as a prefix, without throwing, so
        /// generation can go on.
        /// </summary>
        public static void customException(object o, string msg, Exception ex)
        {
            string error = o.getObjectTypeName() + ": " + msg + " " + ex.getExceptionMessage();
            errorHistory.Add(error);
        }
        public static void customException(object o, Exception ex)
        {
            string error = o.getObjectTypeName() + ": " + ex.getExceptionMessage();
            errorHistory.Add(error);
        }

        /// <summary>
        /// Checks in order: Denegada gives 02; pending, or an empty authorization protocol, gives
        /// 05 for every model but NFCe; anything else gives 00. So an NFCe with no protocol is
        /// reported as 00.
        /// </summary>
        public static int sitNFe(Movimento_NFe dadosNF)
        {
            if (dadosNF.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.Denegada.toStringDescription()))
                return CodigoSituacaoDfe._02_Denegados.toInt();
            else if ((dadosNF.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.PENDENTE.toStringDescription()) || dadosNF.Protocolo_Autorizacao.isEmpty()) && !dadosNF.Modelo.Equals(Movimento_NFe.MODELO.NFCe.toInt()))
                return CodigoSituacaoDfe._05_Extemporaneo.toInt();
            
            return CodigoSituacaoDfe._00_Document_Regular.toInt();
        }

        /// <summary>
        /// Fetches only card payments for the movements, loads each distinct card administrator
        /// once, and attaches it to every payment. An id with no match gets a new empty Cli_For, so
        /// AdministradoraCartao.Cli_For is never left null.
        /// </summary>
        public static List<Movimento_Financeiro> listPagamentos(List<Movimento> movimentos)
        {
            List<string> tipos = new List<string>() { Financeiro_Conta.TIPO.Cartao.toStringDescription() };
            List<Movimento_Financeiro> pagamentosTotal = Movimento_FinanceiroBLL.listByMovimentos(movimentos.Select(j => j.Ide).ToList(), true, tipos);
            List<Cli_For> administradoras = Cli_ForBLL.listWithPaisCidade(pagamentosTotal.Select(i => i.AdministradoraCartao.Cli_For__Ide).Distinct().ToList(), true);

            foreach (var fin in pagamentosTotal)
                fin.AdministradoraCartao.Cli_For = administradoras.Where(i => i.Ide.Equals(fin.AdministradoraCartao.Cli_For__Ide)).FirstOrDefault() ?? new Cli_For();
            
            return pagamentosTotal;
        }
    }
}
