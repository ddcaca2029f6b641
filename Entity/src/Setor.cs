/*
 * Holds a sector with its list of Favorito_Produto entries, which are added at the end or removed
 * by index.
 */
using System;
using System.Collections.Generic;

namespace Entity {
    [Serializable]
    public class Setor {
        public Guid Ide { get; set; }
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public string Ordem { get; set; }
        public int Status { get; set; }
        public enum TIPO_ORDEM_SETOR {
            CODIGO = 'C',
            NOME = 'N',
            MANUAL = 'M'
        }

        public Setor() {
            Ide = Guid.Empty;
            Codigo = 0;
            Nome = string.Empty;
            // The date starts at 1 January 1900.
            Data_Alteracao = new DateTime(
                year: 1900,
                month: 1,
                day: 1
            );
            Ordem = string.Empty;
            Lst_F_Produto = new List<Favorito_Produto>();
            // Status starts at 0 here and is not set from Registro.Status.
            Status = default(int);
        }

        public List<Favorito_Produto> Lst_F_Produto { get; set; }

        /// <summary>
        /// This adds the entry with no check, so duplicates are kept.
        /// </summary>
        public void addLst_F_Produto(Favorito_Produto obj) {
            Lst_F_Produto.Add(obj);
        }

        /// <summary>
        /// An index of -1 empties the list and an index in range removes one entry. Any other value
        /// does nothing and raises no error.
        /// </summary>
        public void removeLst_F_Produto(int index) {
            if (index == -1)
                Lst_F_Produto.Clear();
            else if (index > -1 && index <= Lst_F_Produto.Count - 1)
                Lst_F_Produto.RemoveAt(index);
        }
    }
}
