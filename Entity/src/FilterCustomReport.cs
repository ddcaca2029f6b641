/*
 * Describes one parameter of a custom report filter: whether it is required, its name, label, type
 * and the value entered for it. The type enum stores a code in each member's Description and has
 * alias names that share the numeric values of earlier members, so a parameter typed with an alias
 * compares equal to the main member. The type lists, the is...Component checks and getTipoPessoa
 * all read Tipo to sort a parameter into person, price-table or single-kind groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Util;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class FilterCustomReport
    {
        public static char OptionalParam { get => '$'; }
        /// <summary>
        /// Builds a new list on each call with the three price-table types and the six person
        /// types, so a caller can change the returned list without affecting later calls.
        /// </summary>
        public static List<TipoParametro> tiposParametroIde() => new List<TipoParametro>() {TipoParametro.TabelaVenda, TipoParametro.TabelaCusto,  TipoParametro.TabelaPreco, TipoParametro.PessoaTodos, 
            TipoParametro.PessoaCliente, TipoParametro.PessoaFornecedor,  TipoParametro.PessoaTransportadora,  TipoParametro.PessoaComissionado,  TipoParametro.PessoaSocio};

        /// <summary>
        /// Only the six person types, a subset of the list above; isPessoaComponent tests Tipo
        /// against it.
        /// </summary>
        static List<TipoParametro> tiposParametroPessoaComponente() => new List<TipoParametro>() {TipoParametro.PessoaTodos,
            TipoParametro.PessoaCliente, TipoParametro.PessoaFornecedor, TipoParametro.PessoaTransportadora,
            TipoParametro.PessoaComissionado, TipoParametro.PessoaSocio};

        /// <summary>
        /// Members from String onward are aliases, so TipoParametro.FLOAT == TipoParametro.Decimal.
        /// Each alias repeats the Description of the member it aliases, so a lookup that resolves a
        /// value to either name gets the same code.
        /// </summary>
        public enum TipoParametro
        {
            /// <summary>
            /// Texto has no Description attribute, and neither do its aliases String and STRING.
            /// </summary>
            Texto,
            [Description("DATA")]
            Data,
            [Description("DATAHORA")]
            DataHora,
            [Description("INT")]
            Int,
            [Description("DECIMAL")]
            Decimal,
            [Description("BOOL")]
            Bool,
            [Description("OPERACAOE")]
            OperacaoEntrada,
            [Description("OPERACAOS")]
            OperacaoSaida,
            [Description("TABELAV")]
            TabelaVenda,
            [Description("TABELAC")]
            TabelaCusto,
            [Description("TABELAP")]
            TabelaPreco,
            [Description("PESSOA")]
            PessoaTodos,
            [Description("CLIENTE")]
            PessoaCliente,
            [Description("FORNECEDOR")]
            PessoaFornecedor,
            [Description("TRANSPORTADORA")]
            PessoaTransportadora,
            [Description("COMISSIONADO")]
            PessoaComissionado,
            [Description("SOCIO")]
            PessoaSocio,
            [Description("FILIAL")]
            Filial,
            [Description("CAIXA")]
            Caixa,
            [Description("CLASSE")]
            Classe,
            [Description("SUBCLASSE")]
            Subclasse,
            [Description("GRUPO")]
            Grupo,
            [Description("FAMILIA")]
            Familia,
            [Description("MARCA")]
            Marca,
            [Description("COMBOBOX")]
            ComboBox,
            [Description("SEARCHCONTROL")]
            SearchControl,
            String = Texto,
            [Description("DATA")]
            Date = Data,
            [Description("DATAHORA")]
            DateTime = DataHora,
            // The custom report filter screen's spellings.
            STRING = Texto,
            [Description("DATA")]
            DATE = Data,
            [Description("DATAHORA")]
            DATETIME = DataHora,
            [Description("INT")]
            INTEGER = Int,
            [Description("DECIMAL")]
            FLOAT = Decimal,
            [Description("BOOL")]
            BOOL = Bool,
            [Description("OPERACAOE")]
            OPERACAO_ENTRADA = OperacaoEntrada,
            [Description("OPERACAOS")]
            OPERACAO_SAIDA = OperacaoSaida,
            [Description("TABELAV")]
            TABELA_PRECO_VENDA = TabelaVenda,
            [Description("TABELAC")]
            TABELA_PRECO_COMPRA = TabelaCusto,
            [Description("TABELAP")]
            TABELA_PRECO = TabelaPreco
        }
        public bool Obrigatorio { get; set; }
        public string Nome { get; set; }
        public string Label { get; set; }

        public TipoParametro Tipo { get; set; }
        public object Value { get; set; }

        public Cli_For.TIPO getTipoPessoa()
        {
            if (Tipo.Equals(TipoParametro.PessoaCliente))
                return Cli_For.TIPO.CLIENTE;
            else if (Tipo.Equals(TipoParametro.PessoaFornecedor))
                return Cli_For.TIPO.FORNECEDOR;
            else if (Tipo.Equals(TipoParametro.PessoaTransportadora))
                return Cli_For.TIPO.TRANSPORTADORA;
            else if (Tipo.Equals(TipoParametro.PessoaComissionado))
                return Cli_For.TIPO.COMISSIONADO;
            else if (Tipo.Equals(TipoParametro.PessoaSocio))
                return Cli_For.TIPO.SOCIO;
            else
                return Cli_For.TIPO.TODOS;
        }
        /// <summary>
        /// Because aliases share values, this holds for a Tipo set through any name equal to a
        /// person member; the Tabela types are not in the list.
        /// </summary>
        public bool isPessoaComponent() => tiposParametroPessoaComponente().Contains(Tipo);
        public bool isFilialComponent() => Tipo.Equals(TipoParametro.Filial);
        public bool isCaixaComponent() => Tipo.Equals(TipoParametro.Caixa);
        public bool isClasseComponent() => Tipo.Equals(TipoParametro.Classe);
        public bool isSubclasseComponent() => Tipo.Equals(TipoParametro.Subclasse);
        public bool isGrupoComponent() => Tipo.Equals(TipoParametro.Grupo);
        public bool isFamiliaComponent() => Tipo.Equals(TipoParametro.Familia);
        public bool isMarcaComponent() => Tipo.Equals(TipoParametro.Marca);
    }
}
