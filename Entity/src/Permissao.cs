/*
 * Permission of a group (Grupo__Ide) over one screen (Tela). Permissao_Tipo packs the granted
 * rights as Permissions bit flags, and each check property decodes one bit.
 */
using System;
using Util.Extensions;
using Util;

namespace Entity
{
    [Serializable]
    public class Permissao
    {
        /// <summary>
        /// The values are powers of two so rights combine with bitwise OR: Access 1, Write 2,
        /// Delete 4, Allow 8. Nenhuma is another name for None.
        /// </summary>
        public enum Permissions
        {
            None = 0,
            Access = 1 << 0,
            Write = 1 << 1,
            Delete = 1 << 2,
            Allow = 1 << 3,
            Nenhuma = None
        }

        public Guid Ide { get; set; }
        public Int32 Id { get; set; }
        public Guid Grupo__Ide { get; set; }
        public Int32 Permissao_Id { get; set; }
        public Int32 Permissao_Tipo { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public Int32 Status { get; set; }
        public Entity.Tela Tela { get; set; }
        /// <summary>
        /// These booleans are separate from Permissao_Tipo, and nothing in this class keeps them in
        /// step with the bits.
        /// </summary>
        public Boolean Acessar { get; set; }
        public Boolean Gravar { get; set; }
        public Boolean Apagar { get; set; }
        public Boolean Permitir { get; set; }

        public Permissao()
        {
            Ide = Guid.Empty;
            Id = 0;
            Grupo__Ide = Guid.Empty;
            Permissao_Id = 0;
            Permissao_Tipo = 0;
            Data_Alteracao = new DateTime(1900, 01, 01);
            Status = (Int32)Util.Enumerators.Registro.Status.Ativo.toInt();

            Tela = new Tela();
        }

        /// <summary>
        /// Each check masks one bit. For example, Permissao_Tipo 5 (Access|Delete) makes
        /// checkAccess and checkDelete true and leaves checkWrite and checkAllow false.
        /// </summary>
        public bool checkAccess
        {
            get { return (Permissions.Access & (Permissions)Permissao_Tipo) != 0; }
        }
        public bool checkWrite
        {
            get { return (Permissions.Write & (Permissions)Permissao_Tipo) != 0; }
        }
        public bool checkDelete
        {
            get { return (Permissions.Delete & (Permissions)Permissao_Tipo) != 0; }
        }
        public bool checkAllow
        {
            get { return (Permissions.Allow & (Permissions)Permissao_Tipo) != 0; }
        }

        public string getCodigoNome
        {
            // Tela.Codigo 7 with Nome Clientes gives "007 - Clientes". A zero code drops the
            // number and dash but keeps a leading space.
            get { return (Tela.Codigo.isZero() ? string.Empty : Tela.Codigo.ToString("D3") + " -") + " " + Tela.Nome; }
        }

    }
}
