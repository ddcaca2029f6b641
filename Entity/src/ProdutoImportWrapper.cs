/*
 * Pairs a Filial and a TabelaPreco and builds a label in Item and a code in Valor from whichever
 * of them has a nonzero key.
 */
using Util.Extensions;

namespace Entity
{
    public class ProdutoImportWrapper
    {
        public Filial Filial { get; set; }
        public TabelaPreco TabelaPreco { get; set; }

        string item { get; set; }

        public string Item
        {
            get
            {
                // The checks run in order, so when both keys are set the table label overwrites
                // the branch label; the stored text is returned unchanged only when both keys are
                // zero.
                if (this.Filial.Codigo.isNotZero())
                    item = string.Format("Estoque filial {0}", Filial.Codigo);

                if (this.TabelaPreco.Id.isNotZero())
                    item = "Tabela " + TabelaPreco.Nome;

                return item;
            }
            set
            {
                if (this.Filial.Codigo.isNotZero())
                {
                    item = string.Format("Estoque filial {0}", Filial.Codigo);
                    Valor = string.Format("F{0}", Filial.Codigo);
                }

                if (this.TabelaPreco.Id.isNotZero())
                {
                    item = "Tabela " + TabelaPreco.Nome;
                    Valor = string.Format("T{0}", TabelaPreco.Id);
                }

                // This assignment runs last, but the getter overwrites the text again whenever
                // either key is set. Valor becomes "F" plus Codigo or "T" plus Id, for example
                // "T7", and keeps its old value when both keys are zero.
                item = value;
            }
        }

        public string Valor { get; set; }

        public ProdutoImportWrapper()
        {
            item = string.Empty;
            Valor = string.Empty;

            Filial = new Filial();
            TabelaPreco = new TabelaPreco();
        }
    }
}
