/*
 * Stores the product-search settings for a branch; the searched field codes are kept as a list but
 * can also be read and written as one comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entity.Configs
{
    public class BuscaProdutosConfig
    {
            public int Filial__Codigo { get; set; }
            public List< int> FieldsForSearch { get; set; }
            public bool NaoBuscarRallenormente { get; set; }
            public string TELA = "BUSCA_PRODUTOS";

        public BuscaProdutosConfig()
        {
            Filial__Codigo = 0;
            FieldsForSearch = new List<int>();
            NaoBuscarRallenormente = false;
        }

        /// <summary>
        /// Setting "3,,5" yields [3, 5] because empty entries are dropped, and reading then gives
        /// "3,5"; a non-numeric entry makes int.Parse throw.
        /// </summary>
        public string FieldsForSearchString { get => string.Join(",", FieldsForSearch); set => FieldsForSearch = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList(); }

        

    }
}
