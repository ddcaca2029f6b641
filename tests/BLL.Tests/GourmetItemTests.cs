using System;
using System.IO;
using Entity;
using Util.Exceptions;
using Util.Extensions;
using Xunit;

namespace BLL.Tests
{
    public class GourmetItemTests
    {
        static GourmetItemTests()
        {
            // Movimento_ProdutoBLL opens its repository when first used, which reads the connection
            // file beside the program (see ProdutoEanTests). Nothing connects.
            File.WriteAllLines(Path.GetDirectoryName(typeof(ArqID).Assembly.Location) + "\\" + ArqID.getArqIdFileName(),
                new[] { "localhost", "sa", "x", "5" });
        }

        static Movimento_Produto linha(decimal qtde, Movimento_Produto pai = null, Movimento_Produto.TIPO tipo = Movimento_Produto.TIPO.SAIDA) => new Movimento_Produto
        {
            Ide = Guid.NewGuid(), Qtde = qtde, Tipo = tipo.toStringDescription(),
            Relacionado__Ide = pai == null ? Guid.Empty : pai.Ide
        };

        [Fact]
        public void OnlyALiveMainLineIsRepeated()
        {
            var principal = linha(2);
            Movimento_ProdutoBLL.isValidForRepetirItem(principal);

            Assert.Throws<ExceptionFP>(() => Movimento_ProdutoBLL.isValidForRepetirItem(linha(1, principal, Movimento_Produto.TIPO.COMBINADO)));
            Assert.Throws<ExceptionFP>(() => Movimento_ProdutoBLL.isValidForRepetirItem(linha(1, null, Movimento_Produto.TIPO.CANCELADO)));
            Assert.Throws<ExceptionFP>(() => Movimento_ProdutoBLL.isValidForRepetirItem(new Movimento_Produto()));
        }

        [Fact]
        public void ALineIsSplitOnlyWhenItHasMoreThanOneUnitAndNothingHangsFromIt()
        {
            var movimento = new Movimento();
            var comAdicional = linha(3);
            var unidade = linha(1);
            movimento.Produtos.Add(comAdicional);
            movimento.Produtos.Add(linha(1, comAdicional, Movimento_Produto.TIPO.ADICIONAL));
            movimento.Produtos.Add(unidade);

            var relacionado = Assert.Throws<ExceptionFP>(() => Movimento_ProdutoBLL.desmembraItem(movimento, comAdicional));
            Assert.Equal(ConstantManager.Exceptions.MovimentoExceptionConstant.DESMEMBRAMENTO_ITENS_RELACIONADOS, relacionado.Message);
            var umaUnidade = Assert.Throws<ExceptionFP>(() => Movimento_ProdutoBLL.desmembraItem(movimento, unidade));
            Assert.Equal(ConstantManager.Exceptions.MovimentoProdutoExceptionConstant.QTDE_DESMEBRAMENTO_INCORRETA, umaUnidade.Message);
            Assert.Equal(3, movimento.Produtos.Count);
        }
    }
}
