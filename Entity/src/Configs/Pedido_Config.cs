/*
 * Holds the order screen's default Guid, starting at Guid.Empty, and its chosen fields, and lists
 * field names by group according to their prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entity.Configs
{
    public class Pedido_Config
    {
        /// <summary>
        /// FILIAL and Produto equal PEDIDO (0), and Precos equals PRECO (1), so each selects the
        /// same group as its base.
        /// </summary>
        public enum TIPO_FIELD
        {
            PEDIDO,
            PRECO,
            FILIAL = PEDIDO,
            Produto = PEDIDO, Precos = PRECO
        }

        public string TELA = "PEDIDO";
        public Guid IdeDefault { get; set; }

        public List<LayoutImpressaoField> Fields { get; set; }

        public Pedido_Config()
        {
            this.IdeDefault = Guid.Empty;
            this.Fields = new List<LayoutImpressaoField>();
        }


        public void addFieldItem(LayoutImpressaoField obj)
        {
            obj.isValidItem();
            this.Fields.Add(obj);
        }

        /// <summary>
        /// Keeps the fields whose Nome starts with "Pedido." or "Precos.", sorts them by Linha and
        /// then Posicao, and returns just the names. Example: Pedido.Data at Linha 1, Posicao 5
        /// comes before Pedido.Numero at Linha 2, Posicao 1. Any value other than 0 or 1 returns a
        /// new empty list.
        /// </summary>
        public List<string> getFieldsPedido(TIPO_FIELD tipo)
        {
            switch (tipo)
            {
                case TIPO_FIELD.PEDIDO: return this.Fields.Where(i => i.Nome.StartsWith("Pedido.")).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).Select(i => i.Nome).ToList();
                case TIPO_FIELD.PRECO: return this.Fields.Where(i => i.Nome.StartsWith("Precos.")).OrderBy(i => i.Linha).ThenBy(i => i.Posicao).Select(i => i.Nome).ToList();
            }

            return new List<string>();
        }

    }
}
