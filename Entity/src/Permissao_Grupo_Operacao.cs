/*
 * Links a permission group to an operation. Operacao__Codigo reads and writes the nested
 * Operacao's code and creates that object when it is null, so a flat code maps onto the nested
 * entity.
 */
using System;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Permissao_Grupo_Operacao
    {
        public Guid Ide { get; set; }
        public Int32 Id { get; set; }
         
        public Guid Grupo__Ide { get; set; }
        public Entity.Operacao Operacao { get; set; } 
        public Int32 Operacao__Codigo
        {
            get { if (Operacao == null) Operacao = new Operacao(); return Operacao.Codigo; }
            set { if (Operacao == null) Operacao = new Operacao(); Operacao.Codigo = value; }
        }           
        public DateTime Data_Alteracao { get; set; }
        public Int32 Status { get; set; }

        /// <summary>
        /// Grupo__Ide is not set here and keeps its default, Guid.Empty.
        /// </summary>
        public Permissao_Grupo_Operacao()
        {
            Ide = Guid.Empty;
            Id = 0;            
            Operacao = new Operacao();
            Data_Alteracao = new DateTime(1900, 01, 01);
            Status = (Int32)Util.Enumerators.Registro.Status.Ativo.toInt();
        }
    }
}
