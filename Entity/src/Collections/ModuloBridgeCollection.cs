/*
 * Wraps ModuloBridge enum members as a numeric value plus description text, so they can be bound
 * to a selection list.
 */
using Entity.Enumerators;
using Util.CustomClasses;
using Util.Extensions;

namespace Entity.Collections
{
    public class ModuloBridgeCollection
    {
        public int TipoModulo { get; set; }
        public string Descricao { get; set; }
        public ModuloBridgeCollection()
        {
            TipoModulo = 0;
            Descricao = string.Empty;
        }

        public ModuloBridgeCollection(ModuloBridge modulos)
        {
            TipoModulo = modulos.toInt();
            Descricao = modulos.toStringDescription();
        }

        /// <summary>
        /// Each read builds a new collection holding only these two members, in this order; a
        /// ModuloBridge member not listed here never appears in it.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<ModuloBridgeCollection> TipoModulos =>
        new System.Collections.ObjectModel.ObservableCollection<ModuloBridgeCollection>
        {
            new ModuloBridgeCollection(ModuloBridge.CcmPedido),
            new ModuloBridgeCollection(ModuloBridge.IFood)

        };
        

    }
}
