/*
 * Holds a branch code, default 1, and a list of integer field codes, which FieldsForSearchString
 * exposes as comma-separated text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Configs
{
    public class BuscaClienteConfig
    {
        public int Filial__Codigo { get; set; }
        
        public List<int> FieldsForSearch { get; set; }

        public string TELA = "BUSCA_CLIENTE";

        public BuscaClienteConfig()
        {
            Filial__Codigo = 1;

            FieldsForSearch = new List<int>();
        }

        public string FieldsForSearchString
        {
            get { return string.Join(",", FieldsForSearch); }

            // Empty items are dropped, so "3,,7" gives [3, 7]; a non-numeric item makes int.Parse
            // throw FormatException.
            set { FieldsForSearch = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList(); }
        }
    }
}
