/*
 * Builds and reads CNAB 400 bank files. For a remittance it builds a header from the first bill's
 * bank account. It then adds one type-1 detail record per bill, plus a type-2 fine record for the
 * banks listed in codBancosMultaDepois, and closes with a type-9 trailer, carrying a running
 * sequence number, record count and value total through all of them. The finished layout goes to a
 * bank-specific writer chosen by the header's bank code. For a return file, each header line sets
 * the bank code and account fields that later detail lines are parsed with, and only liquidation
 * occurrences are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity;
using DAL;
using System.IO;
using Util;
using Entity.Cnab.Cnab400;
using BLL.Cnab.Cnab400.BancoBrasil;
using BLL.Cnab.Cnab400.CaixaEconomica;
using BLL.Cnab.Cnab400.Itau;
using BLL.Cnab.Cnab400.Santander;
using Entity.Cnab;
using BLL.Cnab.Cnab400.Bradesco;
using BLL.Cnab.Cnab400.Sicoob;
using Util.Extensions;

namespace BLL.Cnab.Cnab400
{
    public class Cnab400RemessaBLL
    {
        #region Gerar
        /// <summary>
        /// Header values come only from boletos[0], while each detail record reads its own bill's
        /// account, so an empty list throws on the first index before anything is built. The
        /// returned text is whatever the bank writer returns.
        /// </summary>
        public static string gerarCNAB400(List<Financeiro_Conta> boletos, string caminho)
        {
            string mensagem;
            int numSeqRegistro;
            int quantRegistros;
            decimal valorTotal;
            // Banks in this array get a separate type-2 fine record after each detail record; only
            // 341 is listed.
            int[] codBancosMultaDepois = new[] { 341 };
            // Grace period in whole days from the logged-in branch, added to each due date for the
            // fine date: with Carencia 5 and a due date on the 10th, DataCobrancaMulta is the
            // 15th.
            TimeSpan carencia = new TimeSpan((int)Login.get.Filial.Carencia, 0, 0, 0);

            Cnab400Layout cnab = new Cnab400Layout();
            // The header takes sequence 1, and each record after it increments before taking its
            // number, so the first detail record is 2.
            numSeqRegistro = 1;
            quantRegistros = 0;
            valorTotal = 0;

            // Runs before the header initializer reads any ContaBancaria field of the first bill's
            // carteira.
            ContaBancariaCarteiraBLL.carregarContaCorrente(boletos[0].ContaCorrenteCarteira);

            // NumRemessa calls generateRemessa, which reads and stores the last remittance number
            // as the header is built, and yields 0 if that fails.
            Cnab400Header header = new Cnab400Header
            {
                CodRegistro = 0,                                                        //Posição 001 -> Código do Registro.
                CodRemessa = 1,                                                         //Posição 002 -> Código da Remessa.
                LitTransmissao = "REMESSA",    // Posições 003.009 -> Literal de transmissão.
                CodServico = 1,                                                         //Posições 010.011, Código do serviço.
                LitServico = "COBRANCA",                                                //Posições 012.026, Literal do serviço.
                CodTransmissao = boletos[0].ContaCorrenteCarteira.CodTransmissao,            //Posições 027.038, Código de Transmissão.
                NomeCedente = boletos[0].Filial.Razao,                              //Posições 047.076, Nome do Cedente.
                CodBanco = boletos[0].ContaCorrenteCarteira.ContaBancaria.Banco.Codigo,           //Posições 077.079, Código do Banco
                CodAgenciaCedente = boletos[0].ContaCorrenteCarteira.ContaBancaria.Agencia.toInt(),   //Posições 081.084, Código da Agência do Cedente
                DigitoAgenciaCedente = boletos[0].ContaCorrenteCarteira.ContaBancaria.AgenciaDigito,   //Posições 085.085, Dígito da Agencia do Cedente
                ContaCorrenteCedente = boletos[0].ContaCorrenteCarteira.ContaBancaria.Conta.toInt(),    //Posições 103.107, Conta corrente do Cedente
                DigitoContaCorrenteCedente = boletos[0].ContaCorrenteCarteira.ContaBancaria.ContaDigito,//Posição 108 -> Dígito da conta corrente do Cedente
                CodCedente = boletos[0].ContaCorrenteCarteira.Convenio.toInt(),               //Posições 119.123, Código do Cedente junto ao banco
                DigitoCedente = boletos[0].ContaCorrenteCarteira.ConvenioDigito,       //Dígito do Cedente junto ao banco
                CodCedenteLider = boletos[0].ContaCorrenteCarteira.Cedente,             //Posições 377.394, Número do convênio líder do cedente
                DataGravacao = DateTime.Now,                                // Gravação na remessa.
                Mensagem1 = string.Empty,
                Mensagem2 = string.Empty,
                Mensagem3 = string.Empty,
                Mensagem4 = string.Empty,
                Mensagem5 = string.Empty,
                NumRemessa = CnabRemessaBLL.generateRemessa(boletos[0].ContaCorrenteCarteira),                         //Posição 387.394, número da remessa
                NumSeqRegistro = numSeqRegistro
            };
            cnab.Header = header;

            // Each bill advances the sequence and count and adds its Valor_Final to the trailer
            // total before its record is built.
            foreach (Financeiro_Conta bol in boletos)
            {
                numSeqRegistro++;
                quantRegistros++;
                valorTotal += bol.Valor_Final;

                // Loaded per bill, because the detail fields below read this bill's own carteira
                // and bank account.
                ContaBancariaCarteiraBLL.carregarContaCorrente(bol.ContaCorrenteCarteira);

                // Derived fields: ValorMulta is Multa percent of the value (Multa 2 on 150.00
                // gives 3.00). ValMoraDia spreads the Juros rate over 30 days (Juros 3 on 150.00
                // gives 3 × 150 / 3000 = 0.15 a day). TipoInscSacado is "01" only when
                // FisicaJuridica equals the Física description, otherwise "02". The digits-only
                // CEP feeds both CepSacado and ComplCepSacado.
                Cnab400Movimento movimento = new Cnab400Movimento
                {

                    #region Campos Obrigatórios
                    CodRegistro = 1, //Posição 001 -> Códido do Registro.
                    TipoInscCedente = "02", //Posição 002 -> Tipo de Inscrição do Cedente.
                    CnpjCpfCedente = bol.Filial.CNPJ.filterNumbers(), //Posições 003.016, CNPJ do Cedente
                    NumBanco = bol.ContaCorrenteCarteira.ContaBancaria.Banco.Codigo, //Código do Banco
                    CodAgenciaBeneficiario = bol.ContaCorrenteCarteira.ContaBancaria.Agencia.toInt(),    //Posições 024.027, Código da agência do Cedente 
                    DigitoAgenciaBeneficiario = bol.ContaCorrenteCarteira.ContaBancaria.AgenciaDigito, //Posição 028 -> Dígito da agência do Cedente 
                    ContaCorrenteBeneficiario = bol.ContaCorrenteCarteira.ContaBancaria.Conta.toInt(),    //Conta corrente do Cedente
                    DigitoContaCorrenteBeneficiario = bol.ContaCorrenteCarteira.ContaBancaria.ContaDigito, //Dígito da conta corrente do Cedente
                    CodTransmissao = bol.ContaCorrenteCarteira.CodTransmissao,   //Código da Transmissão
                    CodCedente = bol.ContaCorrenteCarteira.Convenio.toInt(),
                    DigitoCedente = bol.ContaCorrenteCarteira.ConvenioDigito,
                    NumControleParticipante = string.Empty,  //Posições 039.063, Controle do Participante - Campo será retornado no arquivo de retorno.
                    NossoNumero = bol.Nosso_Numero.toLong(),                      //Posições 071.081, Nosso Número
                    DataSegundoDesconto = Tool.getDefaultDateTime(),
                    InfMulta = Cnab400Movimento.INFO_MULTA_SANTANDER.SemMulta.toStringDescription(),
                    PercentMulta = Login.get.Filial.Multa, //Valor percentual a ser aplicado
                    ValorMulta = (Login.get.Filial.Multa * bol.Valor_Final) / 100,
                    ValOutraMoeda = 0,   //Valor do Outra Moeda
                    DataCobrancaMulta = bol.Vencimento.Add(carencia),   //Data para cálculo da multa
                    CodCarteiraRemessa = bol.ContaCorrenteCarteira.CarteiraRemessa,    //Código da carteira de remessa fornecido pelo banco
                    CodCarteira = bol.ContaCorrenteCarteira.Carteira,    //Código da Carteira
                    DigitoCarteira = bol.ContaCorrenteCarteira.CarteiraVariacao,
                    Emitente = TIPO_EMITENTE.Cliente.toInt(),
                    CodOcorrencia = "01", //Posições 109.110, Código de Movimento.Entrada de título = '01'
                    SeuNumero = bol.Nosso_Numero,
                    DataVencimentoTitulo = bol.Vencimento, //Posições 147.152, Vencimento.
                    ValTituloMoedaCorrente = bol.Valor_Final, //Posições 153.165, Valor do título.
                    EspecieDocumento = "01", //Posições 175.176, Espécie do documento.
                    DataEmissaoTitulo = bol.Data_Alteracao,
                    PrimeiraInstrucaoCobranca = 0,
                    SegundaInstrucaoCobranca = 0,
                    ValMoraDia = (Login.get.Filial.Juros * bol.Valor_Final) / (30 * 100), //Valor de juros por dia de atraso.     
                    DataLimiteDesconto = Tool.getDefaultDateTime(),
                    ValDesconto = 0,  //Valor do desconto a ser concedido
                    ValIOF = 0, //Valor do IOF a ser recolhido pelo banco para o Governo Federal.
                    ValAbatimento = 0,    //Valor do abatimento a ser concedido
                    TipoInscSacado = (bol.Cliente.FisicaJuridica.Equals(Cli_For.FISICA_JURIDICA.Física.toStringDescription())) ? "01" : "02", //Tipo de Insc. do Sacado
                    CpfSacado = bol.Cliente.CNPJ.filterNumbers(), //CNPJ do Sacado
                    NomeSacado = bol.Cliente.Nome, //Nome do Sacado
                    EndSacado = bol.Cliente.Endereco, //Endereço do Sacado
                    BairroSacado = bol.Cliente.Bairro, //Bairro do Sacado
                    CepSacado = bol.Cliente.CEP.filterNumbers().formatMaxLenght(5),  //Cep do sacado                
                    ComplCepSacado = bol.Cliente.CEP.filterNumbers().right(3),  //Complemento do Cep do sacado            
                    MunicipioSacado = bol.Cliente.Cidade, //Município do Sacado
                    UfSacado = bol.Cliente.UF, //UF do sacado                
                    NomeSacador = string.Empty,   //Sacador do título
                    DiasProtesto = 0, //Número de dias para execução do protesto
                    TipoAceite = "N",   //Campo aceite do título
                    NumSeqRegistro = numSeqRegistro

                    #endregion


                };

                #region Multa 
                // The fine record takes its own sequence number and is counted in the trailer's
                // record count, but not in its total value.
                if (codBancosMultaDepois.Contains(movimento.NumBanco))
                {
                    // The fine record takes the number right after its detail record, so on bank
                    // 341 the first bill's detail is 2, its fine record 3, and the next detail 4.
                    numSeqRegistro++;
                    quantRegistros++;
                    // Copies the fine code, date and percent already computed on the movement, so
                    // both records carry the same values.
                    Cnab400Multa multa = new Cnab400Multa()
                    {
                        CodRegistro = 2,
                        CodMulta = movimento.InfMulta,
                        DataMulta = movimento.DataCobrancaMulta,
                        PercentMulta = movimento.PercentMulta,
                        NumSeqRegistro = numSeqRegistro
                    };
                    // The fine record is attached to its movement instead of being added to
                    // Movimentos, so the bank writer gets it through the movement.
                    movimento.Cnab400Multa = multa;
                }
                #endregion Multa

                cnab.Movimentos.Add(movimento);
            }

            // The trailer takes the last sequence number. QuantRegistros counts detail and fine
            // records but not header or trailer: three bills at bank 237 give header 1, details
            // 2–4, trailer 5 and QuantRegistros 3.
            numSeqRegistro++;
            Cnab400Trailler trailler = new Cnab400Trailler
            {
                CodRegistro = 9, //Posição 001 -> Código do Registro.
                QuantRegistros = quantRegistros,                //Quantidade de registros
                ValTotal = valorTotal,                              //Valor total
                NumSeqRegistro = numSeqRegistro
            };
            cnab.Trailler = trailler;
            mensagem = processarArquivoCNAB400(cnab, caminho);
            return mensagem;
        }
        /// <summary>
        /// Chooses the writer from the header's bank code, which came from the first bill, and sets
        /// NomeBanco before delegating. The literals 001 and 033 are plain integers 1 and 33.
        /// </summary>
        private static string processarArquivoCNAB400(Cnab400Layout cnab, string caminho)
        {
            try
            {
                switch (cnab.Header.CodBanco)
                {
                    case 001:
                        cnab.Header.NomeBanco = "BANCODOBRASIL";
                        return Cnab400RemessaBbBLL.processarArquivoBb(cnab, caminho);
                    case 104:
                        cnab.Header.NomeBanco = "CAIXA ECONOMICA";
                        return Cnab400RemessaCefBLL.processarArquivoCef(cnab, caminho);
                    case 237:
                        cnab.Header.NomeBanco = "BRADESCO";
                        // Only the Bradesco branch also sets IdentificacaoSistema.
                        cnab.Header.IdentificacaoSistema = "MX";
                        return Cnab400RemessaBradescoBLL.processarArquivoBradesco(cnab, caminho);
                    case 341:
                        cnab.Header.NomeBanco = "BANCO ITAU SA";
                        return Cnab400RemessaItauBLL.processarArquivoItau(cnab, caminho);
                    case 033:
                    case 353:
                        cnab.Header.NomeBanco = "SANTANDER";
                        return Cnab400RemessaSantanderBLL.processarArquivoSantander(cnab, caminho);
                    case 756:
                        cnab.Header.NomeBanco = "BANCOOBCED";
                        return Cnab400RemessaSicoobBLL.processarArquivoSicoob(cnab, caminho);
                    default:
                        // An unlisted bank code calls no writer and returns an empty string.
                        return string.Empty;
                }
            }
            catch
            {
                // Rethrows unchanged, so exceptions reach the caller as if there were no try
                // block.
                throw;
            }
        }
        #endregion
    }

    public class Cnab400RetornoBLL
    {
        #region Processar retorno Cnab400
        /// <summary>
        /// Reads the stream to its end. A 400-character line starting with "0" is a header. One
        /// starting with "1", or with "7" once the header's bank is Banco do Brasil, is a detail
        /// record. Other lines, including those of any other length, are skipped.
        /// </summary>
        public static List<CnabRetorno> processarRetornoCnab400(StreamReader file)
        {
            try
            {
                string linha, codBanco = string.Empty;
                int codTransmissao = 0;
                string dvCodTransmissao = string.Empty;
                string conta = string.Empty;
                string convenio = string.Empty;

                List<CnabRetorno> retornos = new List<CnabRetorno>();
                // One ret variable is reused across detail lines and reassigned by whichever bank
                // parser matches.
                CnabRetorno ret = new CnabRetorno();
                while ((linha = file.ReadLine()) != null)
                {
                    // codBanco stays empty until a header line is read, so detail lines depend on
                    // a header appearing first.
                    if (linha.Length.Equals(400) && linha.formatMaxLenght(1).Equals("0"))
                        processarRetornoHeader(linha, out codBanco, out codTransmissao, out dvCodTransmissao, out conta, out convenio);
                    else if (linha.Length.Equals(400) && (linha.formatMaxLenght(1).Equals("1") || (codBanco.toInt().Equals(CnabRemessa.CnabBancoCodigo.BancoBrasil.toInt()) && linha.formatMaxLenght(1).Equals("7"))))
                    {
                        // Codes are compared as integers, so "033" from the header matches
                        // Santander's 33 and "001" matches Banco do Brasil.
                        if (codBanco.toInt().Equals(CnabRemessa.CnabBancoCodigo.BancoBrasil.toInt()))
                            ret = Cnab400RetornoBbBLL.processarRetornoBb(linha);
                        else if (codBanco.toInt().Equals(CnabRemessa.CnabBancoCodigo.CaixaEconomica.toInt()))
                            ret = Cnab400RetornoCefBLL.processarRetornoCef(linha);
                        else if (codBanco.toInt().Equals(CnabRemessa.CnabBancoCodigo.Bradesco.toInt()))
                            ret = Cnab400RetornoBradescoBLL.processarRetornoBradesco(linha);
                        else if (codBanco.toInt().Equals(CnabRemessa.CnabBancoCodigo.Itaú.toInt()))
                            ret = Cnab400RetornoItauBLL.processarRetornoItau(linha);
                        else if (codBanco.toInt().Equals(CnabRemessa.CnabBancoCodigo.Santander.toInt()) || codBanco.toInt().Equals(CnabRemessa.CnabBancoCodigo.Santander353.toInt()))
                            ret = Cnab400RetornoSantanderBLL.processarRetornoSantander(linha);
                        else if (codBanco.toInt().Equals(CnabRemessa.CnabBancoCodigo.Sicoob.toInt()))
                            ret = Cnab400RetornoSicoobBLL.processarRetornoSicoob(linha);

                        // Header values are stamped onto every detail: the header's cedente goes
                        // to CodCedenteBeneficiario, and the fifth header output, held in
                        // convenio, goes to CodTransmissao.
                        ret.CodCedenteBeneficiario = codTransmissao;
                        ret.DigitoCedenteBeneficiario = dvCodTransmissao;
                        ret.CodTransmissao = convenio;
                        // Only occurrences whose code equals the Liquidacao enum name are
                        // returned; every other occurrence is dropped.
                        if (ret.CodOcorrencia.Equals(CnabRetorno.TipoOcorrenciaRetorno.Liquidacao.ToString()))
                            retornos.Add(ret);
                    }
                }
                return retornos;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Substring offsets are zero-based, so the bank code is taken from characters 77–79 of the
        /// line. Each case assigns all five out parameters, as C# requires before return.
        /// </summary>
        private static void processarRetornoHeader(string linha, out string banco, out int cedente, out string dvCedente, out string conta, out string codTransmissao)
        {
            banco = linha.Substring(76, 3);
            switch (banco)
            {
                case "001":
                    cedente = linha.Substring(149, 7).toInt();
                    dvCedente = string.Empty;
                    conta = linha.Substring(31, 8).TrimStart(new Char[] { '0' });
                    codTransmissao = string.Empty;
                    break;
                case "104":
                    cedente = linha.Substring(31, 6).toInt();
                    dvCedente = string.Empty;
                    conta = string.Empty;
                    codTransmissao = string.Empty;
                    break;
                case "237":
                    cedente = 0;
                    dvCedente = string.Empty;
                    conta = string.Empty;
                    // Twenty characters with leading zeros removed, e.g. "00000000000001234567"
                    // becomes "1234567".
                    codTransmissao = linha.Substring(26, 20).TrimStart(new Char[] { '0' });
                    break;
                case "341":
                    cedente = 0;
                    dvCedente = string.Empty;
                    conta = linha.Substring(32, 5);
                    codTransmissao = string.Empty;
                    break;
                case "033":
                case "353":
                    cedente = 0;
                    dvCedente = string.Empty;
                    conta = linha.Substring(38, 8);
                    codTransmissao = string.Empty;
                    break;
                case "756":
                    // Eight digits of cedente followed by a one-character check digit right after
                    // them.
                    cedente = linha.Substring(31, 8).toInt();
                    dvCedente = linha.Substring(39, 1);
                    conta = string.Empty;
                    codTransmissao = string.Empty;
                    break;
                // Unknown banks get zeros and empty strings, and no bank parser in
                // processarRetornoCnab400 matches their detail lines.
                default:
                    cedente = 0;
                    dvCedente = string.Empty;
                    conta = string.Empty;
                    codTransmissao = string.Empty;
                    break;
            }
        }
        #endregion Processar retorno Cnab400
    }
}
