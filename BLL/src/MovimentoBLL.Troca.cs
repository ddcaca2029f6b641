using System.Collections.Generic;
using System.Linq;
using Entity;
using Util.Extensions;

namespace BLL
{
    public partial class MovimentoBLL
    {
        /// <summary>
        /// Checks before the simplified exchange is saved: the original movement must allow an exchange
        /// (isValidTrocaBasic). The chosen price table is only stored by name and may be none.
        /// </summary>
        public static void validSaveTroca(Movimento original, TabelaPreco tabela)
        {
            isValidTrocaBasic(original);
        }

        /// <summary>
        /// References the source movement's authorised note (its NF-e key, else its NFC-e or CF-e key) in the
        /// exchange, as the return note's referenced document; nothing when the source has no key or it is
        /// already referenced.
        /// </summary>
        public static void addChaveDfeReferenciaTroca(Movimento troca, Movimento origem)
        {
            string chave = chaveDfe(origem);
            if (string.IsNullOrEmpty(chave) || troca.DocumentosReferenciadosOnlyAtivos.Any(d => d.ChaveAcesso == chave))
                return;
            addDocumentoReferenciado(troca, MovimentoDocumentoReferenciadoBLL.createDocumentoReferenciado(chave));
        }

        /// <summary>
        /// References, in the movement, the notes of the chosen movements (their NF-e, NFC-e or CF-e key); a chosen
        /// movement without a key is an error, one already referenced is skipped.
        /// </summary>
        public static void importReferenciaNota(List<System.Guid> idesMovimentos, Movimento movimento)
        {
            foreach (System.Guid ide in idesMovimentos)
            {
                Movimento origem = get(ide);
                string chave = chaveDfe(origem);
                if (string.IsNullOrEmpty(chave))
                    throw new Util.Exceptions.ExceptionFP("O movimento " + origem.Sequencia + " não possui nota com chave de acesso.");
                if (!movimento.DocumentosReferenciadosOnlyAtivos.Any(d => d.ChaveAcesso == chave))
                    addDocumentoReferenciado(movimento, MovimentoDocumentoReferenciadoBLL.createDocumentoReferenciado(chave));
            }
        }

        /// <summary>The access key of the movement's note: its NF-e's, else its NFC-e's, else its CF-e's; null when none.</summary>
        private static string chaveDfe(Movimento movimento) =>
            new[] { movimento.NFe?.Chave_Acesso, movimento.NFCe?.Chave_Acesso, movimento.CFe?.Chave_Acesso }.FirstOrDefault(c => !string.IsNullOrEmpty(c));
    }

    public partial class Movimento_ProdutoBLL
    {
        /// <summary>
        /// The items whose product code or name contains the text (any case); every item when the text is empty.
        /// </summary>
        public static List<Movimento_Produto> searchItensMovimentoProdutoByCodigoNome(List<Movimento_Produto> itens, string texto)
        {
            if (string.IsNullOrWhiteSpace(texto)) return itens.ToList();
            string t = texto.Trim().ToUpper();
            return itens.Where(i => (i.Produto__Codigo ?? string.Empty).ToUpper().Contains(t) || (i.Produto?.Nome ?? string.Empty).ToUpper().Contains(t)).ToList();
        }
    }
}
