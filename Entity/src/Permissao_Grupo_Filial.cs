/*
 * Links a permission group (Grupo__Ide) to a branch, optionally for reports only
 * (Apenas_Relatorio). The constructor produces an active link with a fresh Filial.
 */
using System;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Permissao_Grupo_Filial
    {
        public Guid Ide { get; set; }
        public Int32 Id { get; set; }

        public Guid Grupo__Ide { get; set; }
        public Entity.Filial Filial { get; set; }
        /// <summary>
        /// Exposes the nested Filial's code as a flat value. Filial is created on demand, so reads
        /// and writes still work after Filial was set to null.
        /// </summary>
        public Int32 Filial__Codigo
        {
            get { if (Filial == null) Filial = new Filial(); return Filial.Codigo; }
            set { if (Filial == null) Filial = new Filial(); Filial.Codigo = value; }
        }         
        public DateTime Data_Alteracao { get; set; }
        public Int32 Status { get; set; }
        public Boolean Apenas_Relatorio { get; set; }

        public Permissao_Grupo_Filial()
        {
            Ide = Guid.Empty;    
            Id = 0;
            
            Grupo__Ide = Guid.Empty;
            Filial = new Filial();
            Data_Alteracao = new DateTime(1900, 01, 01);
            Status = (Int32)Util.Enumerators.Registro.Status.Ativo.toInt();
            Apenas_Relatorio = false;
        }
    }
}
