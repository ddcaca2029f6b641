/*
 * Builds one entry movement with a single product item and runs gerarSpedBelvevikEntradas into a
 * new temporary folder. It then writes the entry product file for the same list and reads its only
 * line. The assertion checks the fixed-width layout: the two 60-character account fields starting
 * at column 1138 hold 61102 and 42812, each padded with spaces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BLL.SpedBelvevik;
using Entity;
using Xunit;

namespace BLL.Tests
{
    public class SpedBelvevikTests
    {
        [Fact]
        public void EntryItemWritesItsAccountsAsTheProductRegisterDoes()
        {
            var m = new MovimentoWrapper();
            m.Mov.Data = new DateTime(2024, 3, 10);
            m.Mov.Cli_For = new Cli_For { CNPJ = "12.345.678/0001-95", Inscricao = "123456789", UF = "PR" };
            m.Mov.Nota_Entrada_Chave_Acesso = string.Empty;
            m.Mov_ProdWrapper = new List<Movimento_ProdutoWrapper> { new Movimento_ProdutoWrapper { Movimento_Produto = new Movimento_Produto
            {
                CFOP_Original = 5102, ICMS_CST = "00", ICMS_Perc = 18, PIS_COFINS_ST = "50", Qtde = 1, Valor_Unit = 10, Valor_Final = 10,
                Produto = new Produto { Codigo = "1", Nome = "ARROZ", NCM = "10063021", Unidade = new Unidades { Unidade = "UN" } }
            } } };
            // The GUID-named folder keeps the files of each run apart.
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var lista = new List<MovimentoWrapper> { m };
            SpedBelvevikBLL.gerarSpedBelvevikEntradas(lista, dir);

            // Single fails unless exactly one line was written for the one item.
            var linha = File.ReadAllLines(SpedBelvevikBLL.gerarSpedBelvevikEntradaProduto(lista, dir)).Single();

            // The sales and purchase accounts, 60 wide each from column 1138.
            Assert.Equal("61102".PadRight(60) + "42812".PadRight(60), linha.Substring(1137, 120));
        }
    }
}
