/*
 * Holds the BuscaPreco settings: branch code (default 1), server IP and network mask, five message
 * lines, a wait time (default 5), an opening mode and a price table.
 */
using System;

namespace Entity.Configs
{
    public class BuscaPreco_Config
    {
        public int Filial__Codigo { get; set; }

        public string IP_Servidor { get; set; }

        public string Mascara_Rede { get; set; }

        public string Mensagem1 { get; set; }

        public string Mensagem2 { get; set; }

        public string Mensagem3 { get; set; }

        public string Mensagem4 { get; set; }

        public string Mensagem5 { get; set; }

        public int Tempo_Espera { get; set; }

        public int Modo_Abertura { get; set; }

        public TabelaPreco Tabela_Preco { get; set; }

        /// <summary>
        /// Reads and writes through Tabela_Preco.Ide, so it relies on the TabelaPreco the
        /// constructor creates and throws NullReferenceException if Tabela_Preco is later set to
        /// null.
        /// </summary>
        public Guid Tabela_Preco__Ide { get => Tabela_Preco.Ide; set => Tabela_Preco.Ide = value; }

        public string TELA = "BUSCAPRECO_CONFIG";

        public BuscaPreco_Config()
        {
            Filial__Codigo = 1;
            IP_Servidor = string.Empty;
            Mascara_Rede = string.Empty;
            Mensagem1 = string.Empty;
            Mensagem2 = string.Empty;
            Mensagem3 = string.Empty;
            Mensagem4 = string.Empty;
            Mensagem5 = string.Empty;
            Tempo_Espera = 5;
            Modo_Abertura = 0;
            Tabela_Preco = new TabelaPreco();
        }
    }
}
