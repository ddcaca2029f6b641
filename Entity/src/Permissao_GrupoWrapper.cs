/*
 * Wraps a Permissao_Grupo. The list properties read and write the group's own Filiais, Operacoes
 * and Permissoes lists, so the wrapper holds no list of its own. Each getter creates an empty list
 * on first read. Permissao_Grupo must be assigned before any list property is used, or that access
 * throws NullReferenceException.
 */
using System;
using System.Collections.Generic;
using Util;

namespace Entity
{
    [Serializable]
    public class Permissao_GrupoWrapper
    {
        public System.Guid Ide { get; set; }
        public Int32 Codigo { get; set; }
        public Entity.Permissao_Grupo Permissao_Grupo { get; set; }
        public List<Permissao_Grupo_Filial> Permissao_Grupo_Filiais
        {
            get { if (Permissao_Grupo.Filiais == null) Permissao_Grupo.Filiais = new List<Permissao_Grupo_Filial>(); return Permissao_Grupo.Filiais; }
            // The assignment overwrites the list this null check creates, so setting null stores
            // null. The next read then replaces it with a new empty list.
            set { if (Permissao_Grupo.Filiais == null) Permissao_Grupo.Filiais = new List<Permissao_Grupo_Filial>(); Permissao_Grupo.Filiais = value; }
        }
        public List<Permissao_Grupo_Operacao> Permissao_Grupo_Operacao
        {
            get { if (Permissao_Grupo.Operacoes == null) Permissao_Grupo.Operacoes = new List<Permissao_Grupo_Operacao>(); return Permissao_Grupo.Operacoes; }
            set { if (Permissao_Grupo.Operacoes == null) Permissao_Grupo.Operacoes = new List<Permissao_Grupo_Operacao>(); Permissao_Grupo.Operacoes = value; }
        }
        public List<Permissao> Permissoes
        {
            get { if (Permissao_Grupo.Permissoes == null) Permissao_Grupo.Permissoes = new List<Permissao>(); return Permissao_Grupo.Permissoes; }
            set { if (Permissao_Grupo.Permissoes == null) Permissao_Grupo.Permissoes = new List<Permissao>(); Permissao_Grupo.Permissoes = value; }
        }  
        public int Total_Funcionarios { get; set; }
    }
}
