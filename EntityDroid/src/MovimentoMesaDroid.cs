/*
 * Serializable link between a movement and a table, holding the table, the headcount, the tabs
 * associated with it and the id of an associated table.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EntityDroid
{
    [Serializable]
    public class MovimentoMesaDroid
    {
        public Guid Ide { get; set; }
        public MesaDroid Mesa { get; set; }
        public int Qtde_Pessoas { get; set; }
        public List<MovimentoDroid> ListaComandasAssocidas { get; set; }
        public Guid Mesa_Associada__Ide { get; set; }

        public MovimentoMesaDroid()
        {
            Mesa = new MesaDroid();
            ListaComandasAssocidas = new List<MovimentoDroid>();
            Mesa_Associada__Ide = Guid.Empty;
        }

        public bool HasComandasAssociadas
        {
            // Calls Any() on the list the constructor creates, so it is true once at least one tab
            // is added.
            get => ListaComandasAssocidas.Any();
        }
    }
}
