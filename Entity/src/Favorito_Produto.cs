/*
 * Favourite product entry that places a product at a position (Ordem) within a sector's list.
 */
using System;

namespace Entity
{
    [Serializable]
    public class Favorito_Produto
    {
        public Guid Ide { get; set; }
        /// <summary>
        /// The setter creates a missing Setor, but the getter, Produto__Codigo's getter and
        /// Produto__Ide reach through with no null check. The constructor supplies both objects.
        /// </summary>
        public Guid Setor__Ide { get { return Setor.Ide; } set { if (Setor == null) Setor = new Setor(); Setor.Ide = value; } }
        public Setor Setor { get; set; }
        public int Ordem { get; set; }
        public Produto Produto { get; set; }
        public string Produto__Codigo { get { return Produto.Codigo; } set { if (Produto == null) Produto = new Produto(); Produto.Codigo = value; } }
        public Guid Produto__Ide { get => Produto.Ide; set => Produto.Ide = value; }
        public Favorito_Produto()
        {
            Ide = Guid.Empty;
            Setor__Ide = Guid.Empty;
            Setor = new Setor();
            Ordem = 0;
            Produto = new Produto();
        }
    }
}
