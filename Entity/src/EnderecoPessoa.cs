/*
 * Models one address belonging to a person, linked through Pessoa__Ide. The constructor sets every
 * text part to empty and creates the Cidades and Pais objects. Its methods build display strings
 * from the parts, compare two addresses by a normalised concatenation, and check whether enough
 * parts are filled for NF-e or NFS-e use. The address kind is found by comparing Descricao with
 * the Description text of a TIPO_ENDERECO value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Util;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class EnderecoPessoa
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public Guid Pessoa__Ide { get; set; }
        public string Descricao { get; set; }
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string PontoReferencia { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }
        public string Cep { get; set; }
        public Pais Pais { get; set; }
        public Guid Pais__Ide
        {
            // Forwards to the Pais object made in the constructor; setting Pais to null makes both
            // accessors throw.
            get
            {
                return Pais.Ide;
            }
            set
            {
                Pais.Ide = value;
            }
        }
        public bool Inativo { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public EnderecoPessoa()
        {
            Ide = Pessoa__Ide = Guid.Empty;
            Id = 0;
            Descricao = Logradouro = Numero = Complemento = Bairro = PontoReferencia =  Cidade = Uf = Cep = string.Empty;
            Inativo = false;
            DataAlteracao = Tool.getDefaultDateTime();
            Status = Util.Enumerators.Registro.Status.ATIVO.toInt();
            Cidades = new Cidades();
            Pais = new Pais();
        }

        public Cidades Cidades { get; set; }

        public bool isTipoCobranca()
        {
            // This is an exact, case-sensitive match against the description "Cobrança", so
            // "cobrança" or "Cobranca" is not treated as a billing address.
            return Descricao.Equals(EnderecoPessoa.TIPO_ENDERECO.COBRANCA.toStringDescription());
        }

        public bool isNotTipoCobranca()
        {
            return !isTipoCobranca();
        }

        public static List<string> tiposPadraoEndereco()
        {
            // The first entry is string.Empty rather than a TIPO_ENDERECO description, which gives
            // a blank choice alongside Cobrança and Entrega.
            return new List<string>()
            {
                string.Empty,
                EnderecoPessoa.TIPO_ENDERECO.COBRANCA.toStringDescription(),
                EnderecoPessoa.TIPO_ENDERECO.ENTREGA.toStringDescription()
            };
        }

        /// <summary>
        /// retorna o nome de uma cidade de acordo com o padrão SEFAZ
        /// </summary>
        public string getCidadeNfe()
        {
            // Only the exact upper-case "EX" counts as abroad; any other Uf returns Cidade
            // unchanged.
            return Uf.Equals("EX") ? "EXTERIOR" : Cidade;
        }

        /// <summary>
        /// retorna o endereco completo
        /// </summary>
        public string getLogradouroCompleto()
        {
            // A space is always appended, so "Rua A", "10" and "Apto 2" give "Rua A, 10  - Apto 2"
            // with two spaces. An empty Complemento leaves a trailing space; getEnderecoCompleto
            // builds the same text without that space.
            return getLogradouroAndNumero() + " " + (Complemento.isEmpty() ? string.Empty : " - " + Complemento);
        }

        public bool isLogradouroCompletoAndBairroIsEmpty()
        {
            // True only when all four parts are blank after trimming; Cidade, Uf and Cep are not
            // checked.
            return (Logradouro.Trim() + Numero.Trim() + Complemento.Trim() + Bairro.Trim()).isEmpty();
        }

        /// <summary>
        /// retorna o logradouro e o numero deste endereco caso este endereco tenha um numero
        /// </summary>
        public string getLogradouroAndNumero()
        {
            return Logradouro + (Numero.isEmpty() ? string.Empty : ", " + Numero);
        }

        /// <summary>
        /// retorna o logradouro, o numero, o complemento, o bairro, a cidade, o cep e a uf
        /// </summary>
        public string getEnderecoCompletoForValidate()
        {
            // The parts are joined with no separator, so field boundaries are lost: Logradouro
            // "Rua 1" with Numero "0" gives the same text as "Rua" with "10".
            return Logradouro.Trim() + Numero.Trim() + Complemento.Trim() + Bairro.Trim() + Cidade.Trim() + Cep.Trim() + Uf.Trim();
        }

        public bool isMesmoEndereco(EnderecoPessoa enderecoComparar)
        {
            // Both sides are upper-cased before removeCaracteresEspeciais, so letter case alone
            // never makes two addresses differ; a null argument throws.
            return getEnderecoCompletoForValidate().ToUpper().removeCaracteresEspeciais().Equals(enderecoComparar.getEnderecoCompletoForValidate().ToUpper().removeCaracteresEspeciais());
        }

        public bool isValidaEnderecoNFe()
        {
            // Complemento and Cep are not required. An address with Uf "EX" passes without a city
            // code; any other address needs a non-zero Cidades.Cod_Cidade.
            return
                (!Logradouro.isEmpty()) && (!Numero.isEmpty()) && (!Bairro.isEmpty()) && (!Cidade.isEmpty()) && (!Uf.isEmpty()) && // verifica se todos os campos estao preenchidos
                (!Cidades.Cod_Cidade.isZero() || Uf.Equals("EX")); // verifica se os campos Id_UF e cod_cidade estao preenchidos
        }

        public bool isValidaEnderecoNFSe()
        {
            // By De Morgan's law this is true when any of the six parts or Cep is filled, and
            // false only when all seven are empty.
            return
                (!((!Logradouro.isNotEmpty()) && (!Numero.isNotEmpty()) && (!Complemento.isNotEmpty()) && (!Bairro.isNotEmpty()) && (!Cidade.isNotEmpty()) && (!Uf.isNotEmpty()))
                || Cep.isNotEmpty())
            ;
        }

        public string getEnderecoCompleto
        {
            get
            {
                return Logradouro + (string.IsNullOrEmpty(Numero) ? string.Empty : ", " + Numero) + (string.IsNullOrEmpty(Complemento) ? string.Empty : " - " + Complemento);
            }
        }

        public enum TIPO_ENDERECO
        {
            [Description("")]
            NONE = 0,
            [Description("Cobrança")]
            COBRANCA = 1,
            [Description("Entrega")]
            ENTREGA = 2,
            // EnderecoPessoaBLL.listByCliFor: the main address, and every address.
            [Description("Principal")]
            PRINCIPAL = 3,
            /// <summary>
            /// Principal shares the value 3 and the same description with PRINCIPAL, so the two are
            /// interchangeable in comparisons and give identical text.
            /// </summary>
            [Description("Principal")]
            Principal = PRINCIPAL,
            [Description("Todos")]
            TODOS = -1,
            [Description("Outros")]
            OUTROS = 4,
        }
    }
}
