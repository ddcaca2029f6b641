/*
 * Builds a CNAB 240 remittance from a list of boletos and hands it to a bank-specific writer. It
 * builds one file header and one batch header, then for each boleto a P segment linked to its Q, R
 * and S segments, then a batch trailer and a file trailer. Bank account, company and agreement
 * data come only from the first boleto. Interest, fine, discount and grace-period settings come
 * from Entity.Login.get.Filial. The result is whatever the chosen writer returns, or an empty
 * string when the bank code matches none of the handled banks.
 */
using System.Collections.Generic;
using Entity;
using Entity.Cnab.Cnab240;
using Util.Extensions;

namespace BLL.Cnab.Cnab240
{
    public class Cnab240RemessaBLL
    {
        /// <summary>
        /// Written into the file header's Arquivo.Layout; the batch header carries its own
        /// LayoutLote value, set separately below.
        /// </summary>
        private const int LayoutArquivo = 81;

        /// <summary>
        /// boletos must hold at least one item, since boletos[0] is read before the loop; an empty
        /// list throws ArgumentOutOfRangeException. Header data such as the account, CNPJ,
        /// agreement and remittance sequence comes from the first boleto only. Each boleto's own
        /// ContaCorrenteCarteira is used only for its carteira, variation and boleto messages.
        /// caminho is passed unchanged to the bank writer.
        /// </summary>
        public static string gerarCNAB240(List<Financeiro_Conta> boletos, string caminho)
        {
            string retorno;
            // qtdeRegistros counts boletos, while countRegistro counts detail records, four per
            // boleto (P, Q, R, S); with 3 boletos they end at 3 and 12.
            int qtdeRegistros = 0;
            int countRegistro = 0;
            decimal valorTitulos;
            valorTitulos = 0.0M;
            // The TimeSpan(days, hours, minutes, seconds) constructor makes this Filial.Carencia
            // whole days, and the int cast drops any fraction. It is added to each due date for
            // the interest and fine start dates; with a due date on the 10th and Carencia 2, those
            // dates fall on the 12th.
            System.TimeSpan carencia = new System.TimeSpan((int)Entity.Login.get.Filial.Carencia, 0, 0, 0);
            
            Cnab240LayoutRemessa cnab = new Cnab240LayoutRemessa();

            // The bank account is looked up once from the first boleto's carteira, and its bank
            // code goes into every Controle record below.
            ContaBancaria contaBancaria = ContaBancariaBLL.get(boletos[0].ContaCorrenteCarteira.ContaBancaria__Ide);

            // The file header uses batch 0 and record type 0. The later controls use batch 1 with
            // record types 1 (batch header), 3 (segments) and 5 (batch trailer), and batch 9999
            // with type 9 for the file trailer.
            Controle controle = new Controle
            {
                Banco = contaBancaria.Banco.Codigo, Lote = 0, Registro = 0
            };

            // The company is always registered as CNPJ; the branch CNPJ is reduced to its digits
            // and then converted to a long.
            Inscricao inscricao = new Inscricao
            {
                Tipo = (int)Inscricao.TipoInscricao.Cnpj, 
                Numero = Util.Extensions.StringExtension.filterNumbers(boletos[0].Filial.CNPJ).toLong()
            };

            Agencia agencia = new Agencia
            {
                Codigo = contaBancaria.Agencia.toInt(), Dv = contaBancaria.AgenciaDigito
            };

            Conta conta = new Conta
            {
                Numero = contaBancaria.Conta.toInt(), Dv = contaBancaria.ContaDigito
            };

            // This same ContaCorrente instance is shared by the header Empresa and by every P
            // segment.
            ContaCorrente contaCorrente = new ContaCorrente
            {
                Agencia = agencia, Conta = conta, Dv = string.Empty
            };

            Empresa empresa = new Empresa
            {
                Inscricao = inscricao, 
                Convenio = boletos[0].ContaCorrenteCarteira.Convenio, 
                DigitoConvenio = boletos[0].ContaCorrenteCarteira.ConvenioDigito.toInt(),
                ContaCorrente = contaCorrente, Nome = boletos[0].Filial.Nome, 
                Carteira = boletos[0].ContaCorrenteCarteira.Carteira.toInt(), 
                VariacaoCarteira = boletos[0].ContaCorrenteCarteira.CarteiraVariacao.toInt()
            };

            // generateRemessa is called once per file, and the value it returns is reused below as
            // the batch header's NumRemessaRetorno, so both headers carry the same sequence
            // number.
            Arquivo arquivo = new Arquivo
            {
                Codigo = 1, 
                DataHoraGeracao = System.DateTime.Now,
                Sequencia = CnabRemessaBLL.generateRemessa(boletos[0].ContaCorrenteCarteira), 
                Layout = LayoutArquivo, 
                Densidade = 1600
            };

            Cnab240Header header = new Cnab240Header
            {
                Controle = controle, 
                Cnab = string.Empty,
                Empresa = empresa, 
                NomeBanco = string.Empty, 
                Cnab2 = string.Empty, 
                Arquivo = arquivo, 
                ReservadoBanco = string.Empty, 
                ReservadoEmpresa = string.Empty, 
                Cnab3 = string.Empty
            };

            cnab.Header = header;

            Controle controleHeaderLote = new Controle
            {
                Banco = contaBancaria.Banco.Codigo, 
                Lote = 1,
                Registro = 1
            };

            ServicoHeader servicoHeaderLote = new ServicoHeader
            {
                Operacao = "R",
                TipoServico = 1,
                Cnab = string.Empty,
                LayoutLote = 40
            };

            // DataGravacao reads the clock again, separately from arquivo.DataHoraGeracao, so the
            // two timestamps can differ slightly.
            ControleCobranca controleCobranca = new ControleCobranca
            {
                NumRemessaRetorno = arquivo.Sequencia, 
                DataGravacao = System.DateTime.Now
            };

            Cnab240HeaderLote headerLote = new Cnab240HeaderLote
            {
                Controle = controleHeaderLote, 
                Servico = servicoHeaderLote, 
                Cnab = string.Empty, 
                Empresa = empresa, 
                Informacao1 = string.Empty, 
                Informacao2 = string.Empty, 
                ControleCobranca = controleCobranca, 
                DataCredito = Util.Tool.getDefaultDateTime(), 
                Cnab2 = string.Empty
            };

            cnab.HeaderLote = headerLote;

            // Each boleto adds one to qtdeRegistros, adds its Valor_Final to valorTitulos, and
            // produces four detail records chained from its P segment.
            foreach (Financeiro_Conta item in boletos)
            {
                qtdeRegistros++;
                valorTitulos += item.Valor_Final;

                // A new Controle is created for each boleto, and it is shared by that boleto's P,
                // Q, R and S segments.
                Controle controleSegmentos = new Controle
                {
                    Banco = contaBancaria.Banco.Codigo, 
                    Lote = 1, 
                    Registro = 3
                };

                // countRegistro += 1 is an assignment expression that yields the incremented
                // value, so the first boleto's P, Q, R and S get 1, 2, 3 and 4 and the next P gets
                // 5. The segments must therefore be built in this order.
                Servico servicoSegmentoP = new Servico
                {
                    NumRegistro = countRegistro += 1, 
                    Segmento = "P", 
                    Cnab = string.Empty, 
                    CodMovimento = 1
                };

                // CarteiraRemessa overrides the carteira when it is not empty; otherwise the
                // carteira's Carteira value is used.
                CaracteristicaCobranca caracteristicaCobranca = new CaracteristicaCobranca
                {
                    Carteira = item.ContaCorrenteCarteira.CarteiraRemessa.isNotEmpty() ? 
                        item.ContaCorrenteCarteira.CarteiraRemessa.toInt() : item.ContaCorrenteCarteira.Carteira.toInt(),
                    Cadastramento = 0,
                    Documento = string.Empty,
                    EmissaoBoleto = 2, 
                    DistribBoleto = 2
                };

                // The nosso número is sent as a number here, and again as the string NumDocumento
                // in the P segment.
                NossoNumero nossoNumero = new NossoNumero
                {
                    NumTitulo = item.Nosso_Numero.toLong(), 
                    NumTituloDv = 0,
                    Parcela = item.Parcela_Numero,
                    Modalidade = item.ContaCorrenteCarteira.CarteiraVariacao.toInt(),
                    TipoFormulario = 4, 
                    Espaco = string.Empty
                };

                // When Filial.Juros is greater than zero, the code is 2 and interest starts at the
                // due date plus the grace days. Otherwise the code is 0 with the default date. The
                // Juros value itself is copied in either case.
                JurosMulta juros = new JurosMulta
                {
                    CodJurosMora = Entity.Login.get.Filial.Juros.isGreaterThanZero() ? 2 : 0,
                    DataJurosMora = Entity.Login.get.Filial.Juros.isGreaterThanZero() ? item.Vencimento.Add(carencia) : Util.Tool.getDefaultDateTime(),
                    JurosMora = Entity.Login.get.Filial.Juros
                };

                // Discount follows the same rule as interest, except that its date is the due date
                // itself, with no grace period added.
                Desconto desconto = new Desconto
                {
                    CodDesconto = Entity.Login.get.Filial.Desconto.isGreaterThanZero() ? 2 : 0,
                    DataDesconto = Entity.Login.get.Filial.Desconto.isGreaterThanZero() ? item.Vencimento : Util.Tool.getDefaultDateTime(),
                    ValorDesconto = Entity.Login.get.Filial.Desconto
                };

                // Fixed fields such as EspecieTitulo, Aceite, CodProtesto and CodMoeda are the
                // same for every boleto. Only the nosso número, dates, value and the interest and
                // discount blocks vary per boleto.
                Cnab240SegmentoP p = new Cnab240SegmentoP
                {
                    Controle = controleSegmentos,
                    Servico = servicoSegmentoP,
                    ContaCorrente = contaCorrente,
                    NossoNumero = nossoNumero,
                    CaracteristicaCobranca = caracteristicaCobranca,
                    NumDocumento = item.Nosso_Numero, 
                    DataVencimento = item.Vencimento, 
                    ValorTitulo = item.Valor_Final, 
                    AgenciaCobradora = 0, 
                    Dv = string.Empty,
                    EspecieTitulo = 2, 
                    Aceite = "N", 
                    DataEmissao = item.Emissao, 
                    Juros = juros, 
                    Desconto = desconto, 
                    ValorIof = 0.00M,
                    ValorAbatimento = 0.00M,
                    UsoBeneficiario = string.Empty,
                    CodProtesto = 3, 
                    PrazoProtesto = 0,
                    CodBaixaDevolucao = 0, 
                    PrazoBaixaDevolucao = string.Empty, 
                    CodMoeda = 9, 
                    NumContrato = 0, 
                    Cnab = string.Empty,
                    Empresa = empresa
                };

                Servico servicoSegmentoQ = new Servico
                {
                    NumRegistro = countRegistro += 1,
                    Segmento = "Q",
                    Cnab = string.Empty,
                    CodMovimento = 1
                };

                // The payer is tagged CPF only when Cliente.FisicaJuridica equals the FISICA
                // description; anything else is tagged CNPJ. The number always comes from
                // Cliente.CNPJ. The CEP digits are split into the first five and the last three,
                // so "01310-100" gives Cep 1310 (the int drops the leading zero) and SufixoCep
                // 100.
                DadosPagador dadosPagador = new DadosPagador
                {
                    TipoInscricao = item.Cliente.FisicaJuridica.Equals(Entity.Cli_For.FISICA_JURIDICA.FISICA.toStringDescription()) ? 
                        (int)Inscricao.TipoInscricao.Cpf : (int)Inscricao.TipoInscricao.Cnpj,
                    NumInscricao = Util.Extensions.StringExtension.filterNumbers(item.Cliente.CNPJ).toLong(),
                    Nome = item.Cliente.Nome,
                    Endereco = item.Cliente.Endereco,
                    Bairro = item.Cliente.Bairro,
                    Cep = Util.Extensions.StringExtension.filterNumbers(item.Cliente.CEP).formatMaxLenght(5).toInt(),
                    SufixoCep = item.Cliente.CEP.filterNumbers().right(3).toInt(), 
                    Cidade = item.Cliente.Cidade,
                    Uf = item.Cliente.UF
                };

                // No guarantor is sent, so its type, number and name are zero or empty.
                SacadorAvalista sacadorAvalista = new SacadorAvalista
                {
                    TipoInscricao = 0,
                    NumInscricao = 0,
                    Nome = string.Empty,
                };

                Cnab240SegmentoQ q = new Cnab240SegmentoQ
                {
                    Controle = controleSegmentos,
                    Servico = servicoSegmentoQ,
                    DadosPagador = dadosPagador,
                    SacadorAvalista = sacadorAvalista,
                    CodigoCorrespondenteCompensacao = 0,
                    NossoNumeroBancoCorrespondente = string.Empty,
                    Cnab = string.Empty
                };

                // Only P is added to the layout list. Q, R and S are reachable solely through this
                // chain, P to Q to R to S, so the bank writers must follow it.
                p.Cnab240SegmentoQ = q;

                Servico servicoSegmentoR = new Servico
                {
                    NumRegistro = countRegistro += 1,
                    Segmento = "R",
                    Cnab = string.Empty,
                    CodMovimento = 1
                };

                // The second and third discount slots are always sent empty, with code 0, the
                // default date and a zero value.
                Desconto desconto2 = new Desconto
                {
                    CodDesconto = 0,
                    DataDesconto = Util.Tool.getDefaultDateTime(),
                    ValorDesconto = 0.00M
                };

                Desconto desconto3 = new Desconto
                {
                    CodDesconto = 0,
                    DataDesconto = Util.Tool.getDefaultDateTime(),
                    ValorDesconto = 0.00M
                };

                // The fine uses the same rule as interest, based on Filial.Multa: code 2 and the
                // due date plus grace days when Multa is positive, otherwise code 0 and the
                // default date.
                JurosMulta multa = new JurosMulta
                {
                    CodJurosMora = Entity.Login.get.Filial.Multa.isGreaterThanZero() ? 2 : 0, 
                    DataJurosMora = Entity.Login.get.Filial.Multa.isGreaterThanZero() ? item.Vencimento.Add(carencia) : Util.Tool.getDefaultDateTime(),
                    JurosMora = Entity.Login.get.Filial.Multa
                };

                Agencia agenciaDebito = new Agencia
                {
                    Codigo = 0,
                    Dv = string.Empty
                };

                Conta contaDebito = new Conta
                {
                    Numero = 0,
                    Dv = string.Empty
                };

                // The debit account block is sent zeroed and empty for every boleto.
                ContaCorrente contaBancariaDebito = new ContaCorrente
                {
                    Banco = 0,
                    Agencia = agenciaDebito,
                    Conta = contaDebito,
                    Dv = string.Empty
                };

                // DataLimitePagamento is always the due date plus 90 days.
                Cnab240SegmentoR r = new Cnab240SegmentoR
                {
                    Controle = controleSegmentos,
                    Servico = servicoSegmentoR, 
                    Desconto2 = desconto2, 
                    Desconto3 = desconto3, 
                    Multa = multa,  
                    InformacaoPagador = string.Empty, 
                    Informacao3 = string.Empty, 
                    Informacao4 = string.Empty, 
                    Cnab = string.Empty,
                    DataLimitePagamento = item.Vencimento.AddDays(90),
                    CodOcorrenciaSacado = 0,
                    ContaDebito = contaBancariaDebito,
                    IdentEmissaoAvisoDebito = 0,
                    Cnab2 = string.Empty
                };

                p.Cnab240SegmentoQ.Cnab240SegmentoR = r;

                Servico servicoSegmentoS = new Servico
                {
                    NumRegistro = countRegistro += 1,
                    Segmento = "S",
                    Cnab = string.Empty,
                    CodMovimento = 1
                };

                // The three boleto message lines come from each boleto's own carteira, not from
                // the first boleto's.
                Cnab240SegmentoS s = new Cnab240SegmentoS
                {
                    Controle = controleSegmentos,
                    Servico = servicoSegmentoS, 
                    TipoImpressao = Cnab240SegmentoS.IdentificadorImpressao.BeneficiarioComptador,
                    Informacao5 = item.ContaCorrenteCarteira.MensagemBoleto1, 
                    Informacao6 = item.ContaCorrenteCarteira.MensagemBoleto2,
                    Informacao7 = item.ContaCorrenteCarteira.MensagemBoleto3, 
                    Informacao8 = string.Empty, 
                    Informacao9 = string.Empty, 
                    Cnab = string.Empty
                };
                
                p.Cnab240SegmentoQ.Cnab240SegmentoR.Cnab240SegmentoS = s;

                cnab.Cnab240SegmentoP.Add(p);
            }

            Controle controleTraillerLote = new Controle
            {
                Banco = contaBancaria.Banco.Codigo, 
                Lote = 1,
                Registro = 5
            };

            // Only the simple-collection total is filled, using the boleto count and the summed
            // Valor_Final; the linked, secured and discounted totals are zero.
            Totalizacao cobrancaSimples = new Totalizacao
            {
                QtdeTitulos = qtdeRegistros, 
                ValorTitulos = valorTitulos
            };

            Totalizacao cobrancaVinculada = new Totalizacao
            {
                QtdeTitulos = 0, 
                ValorTitulos = 0.00M
            };

            Totalizacao cobrancaCaucionada = new Totalizacao
            {
                QtdeTitulos = 0, 
                ValorTitulos = 0.00M
            };

            Totalizacao cobrancaDescontada = new Totalizacao
            {
                QtdeTitulos = 0, 
                ValorTitulos = 0.00M
            };

            // The batch record count is the detail records plus the batch header and trailer; with
            // 3 boletos that is 12 + 2 = 14.
            Cnab240TraillerLote traillerLote = new Cnab240TraillerLote
            {
                Controle = controleTraillerLote,
                Cnab = string.Empty, 
                QtdeRegistros = countRegistro + 2, 
                TotalCobrancaSimples = cobrancaSimples, 
                TotalCobrancaVinculada = cobrancaVinculada,
                TotalCobrancaCaucionada = cobrancaCaucionada, 
                TotalCobrancaDescontada = cobrancaDescontada, 
                NumAviso = string.Empty,
                Cnab2 = string.Empty
            };

            cnab.TraillerLote = traillerLote;

            Controle controleTrailler = new Controle
            {
                Banco = contaBancaria.Banco.Codigo, 
                Lote = 9999, 
                Registro = 9
            };

            // The file count adds the file header and trailer to the batch count, so 3 boletos
            // give 12 + 4 = 16, all in a single batch.
            Totais totais = new Totais
            {
                QtdeLotes = 1, 
                QtdeRegistros = countRegistro + 4, 
                QtdeContasConciliacao = 0
            };

            Cnab240Trailler trailler = new Cnab240Trailler
            {
                Controle = controleTrailler, 
                Cnab = string.Empty, 
                Totais = totais, 
                Cnab2 = string.Empty
            };

            cnab.Trailler = trailler;

            // The path returned by the bank writer is passed through unchanged.
            retorno = processarArquivoCnab240(cnab, caminho);

            return retorno;
        }

        /// <summary>
        /// The writer is chosen by the bank code in the file header. Banco do Brasil, SICREDI and
        /// SICOOB each have their own writer; any other code returns an empty string and no writer
        /// is called.
        /// </summary>
        private static string processarArquivoCnab240(Cnab240LayoutRemessa cnab, string caminho)
        {
            if (cnab.Header.Controle.Banco.Equals((int)Entity.Cnab.CnabRemessa.CnabBancoCodigo.BancoBrasil))
                return BB.Cnab240RemessaBancoBrasilBLL.processarArquivoBancoBrasil(cnab, caminho);

            else if (cnab.Header.Controle.Banco.Equals((int)Entity.Cnab.CnabRemessa.CnabBancoCodigo.SICREDI))
                return Sicredi.Cnab240RemessaSicrediBLL.processarArquivoSicredi(cnab, caminho);

            else if (cnab.Header.Controle.Banco.Equals((int)Entity.Cnab.CnabRemessa.CnabBancoCodigo.SICOOB))
                return Sicoob.Cnab240RemessaSicoobBLL.processarArquivoSicoob(cnab, caminho);

            else
                return string.Empty;
        }
    }
}
