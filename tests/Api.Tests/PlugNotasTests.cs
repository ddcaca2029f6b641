/*
 * Runs the ApiPlugNotas providers against the service that Replacement.Use() sets up. The tests
 * cover registering and patching a company, issuing, querying, downloading and cancelling an
 * NFS-e, the BLL status lookup by movement, and the mapping of error responses to
 * ApiRequestException. Each test registers a company under its own CNPJ, so no test relies on a
 * company another one made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiPlugNotas;
using ApiPlugNotas.Entities;
using ApiPlugNotas.Providers;
using ApiPlugNotas.Requests;
using Xunit;

namespace Api.Tests
{
    public class PlugNotasTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so Replacement.Use() runs before each one.
        /// </summary>
        public PlugNotasTests() { Replacement.Use(); }

        /// <summary>
        /// Builds a company with the fields the registration requires. The test at 380 shows that
        /// leaving out razaoSocial is refused, and the city code matches the one the city lookup at
        /// 336 resolves.
        /// </summary>
        private static EmpresaRequest empresa(string cnpj) => new EmpresaRequest
        {
            cpfCnpj = cnpj, razaoSocial = "Loja Teste", email = "loja@example.com",
            endereco = new Endereco { codigoCidade = "4205407", descricaoCidade = "Florianópolis", estado = "SC" }
        };

        /// <summary>
        /// Builds a single-service note from the given provider CNPJ. The idIntegracao is the key
        /// the later status, XML and cancel calls look the note up by.
        /// </summary>
        private static NfseRequest nota(string cnpj, string id) => new NfseRequest
        {
            idIntegracao = id,
            prestador = new Prestador { cpfCnpj = cnpj },
            tomador = new Tomador { cpfCnpj = "11222333000181", razaoSocial = "Cliente" },
            servico = new List<Servico> { new Servico { codigo = "1.07", discriminacao = "Suporte", valor = new Valor { servico = 150m } } }
        };

        [Fact]
        public void RegistersCompanyAndFindsItByCnpj()
        {
            var provider = new EmpresaProvider();
            Assert.True(provider.postEmpresa(empresa("01001001000101")).success);
            // Patches only nomeFantasia; the lookup after it still has to find the company by its
            // CNPJ.
            provider.pacthEmpresa(new EmpresaRequest { cpfCnpj = "01001001000101", nomeFantasia = "Fantasia" });

            var found = provider.getEmpresa(new EmpresaRequest { cpfCnpj = "01001001000101" });
            Assert.True(found.success);
            Assert.Equal("01001001000101", found.cpfCnpj);
            // The IBGE code 4205407 is the same one the company address uses, and the lookup
            // resolves it to the city name.
            Assert.Equal("Florianópolis", new CidadeProvider().validCidadeHomologada(new CidadeRequest { codigoIbge = "4205407" }).nome);
        }

        [Fact]
        public void IssuesNfseThenReadsStatusXmlAndCancels()
        {
            new EmpresaProvider().postEmpresa(empresa("02002002000102"));
            var provider = new NfseProvider();
            // Posts a list holding one note; the response carries a protocol and the documents
            // created.
            var issued = provider.postNfse(new List<NfseRequest> { nota("02002002000102", "MOV-1") });
            Assert.True(issued.success);
            Assert.NotEqual(Guid.Empty, issued.protocol);

            var status = provider.getStatusNfseById(new NfseRequest { idIntegracao = "MOV-1" });
            Assert.True(status.numeroNfse.Length > 0);
            // The summary holds a single entry for this idIntegracao, and its service value is the
            // 150 set in nota().
            var resumo = provider.getStatusResumidoNfseById(new NfseRequest { idIntegracao = "MOV-1" }).Single();
            Assert.Equal(150m, resumo.valorServico);
            // The XML must carry the same number the status reported, which ties both reads to one
            // note.
            Assert.Contains("<Numero>" + status.numeroNfse + "</Numero>", provider.getXmlNfseById(new NfseRequest { idIntegracao = "MOV-1" }).arquivoTexto);

            // Cancelling needs a justification; a non-empty protocol shows the request was
            // accepted.
            var cancel = provider.postCancelarNfseById(new NfseRequest { idIntegracao = "MOV-1", justificativa = "Erro de digitação" });
            Assert.NotEqual(Guid.Empty, cancel.data.protocol);
        }

        [Fact]
        public void StatusWithoutStoredNfseIdFindsTheNoteByItsMovement()
        {
            new EmpresaProvider().postEmpresa(empresa("04004004000104"));
            var movimento = Guid.NewGuid();
            // The note's idIntegracao is the movement's Guid as text, which is what lets the BLL
            // find it with no stored NfseId.
            var issued = new NfseProvider().postNfse(new List<NfseRequest> { nota("04004004000104", movimento.ToString()) });

            // An empty NfseId sends getNfseStatus down the path that looks the note up by
            // Movimento__Ide.
            var nfse = new Entity.Movimento_NFe { Movimento__Ide = movimento, NfseId = "" };
            BLL.PlugNotas.NfsePlugNotasBLL.getNfseStatus(nfse);

            // The BLL fills NfseId from the id of the document postNfse returned, then sets the
            // status code this test expects to be 100.
            Assert.Equal(issued.documents.Single().id, nfse.NfseId);
            Assert.Equal(100, nfse.Codigo_Status);
        }

        [Fact]
        public void ErrorBodiesBecomeApiRequestExceptions()
        {
            // An unknown CNPJ produces a 404, and the error body names the field that failed.
            var missing = Assert.Throws<ApiRequestException>(() => new EmpresaProvider().getEmpresa(new EmpresaRequest { cpfCnpj = "99999999000199" }));
            Assert.Equal(404, missing.HTTPStatusCode);
            Assert.Equal("cpfCnpj", missing.Error.error.data.campo);

            var invalid = Assert.Throws<ApiRequestException>(() => new EmpresaProvider().postEmpresa(new EmpresaRequest { cpfCnpj = "03003003000103" }));
            // The message carries each failing field as "field:message".
            Assert.Contains("razaoSocial:Campo obrigatório", invalid.Message);

            // Replacement.PlugNotas holds the key it accepts; once that differs from
            // APPLICATION_TOKEN_PRODUCAO, requests are refused with 401. The finally puts it back
            // so later tests, which share this static state, are not refused too.
            var key = ApiPlugNotas.Api.APPLICATION_TOKEN_PRODUCAO;
            Replacement.PlugNotas.ApiKey = "other";
            try { Assert.Equal(401, Assert.Throws<ApiRequestException>(() => new CertificadoProvider().getCertificado()).HTTPStatusCode); }
            finally { Replacement.PlugNotas.ApiKey = key; }
        }
    }
}
