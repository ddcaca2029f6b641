/*
 * Holds one permission row: a Tela plus Acessar, Gravar, Apagar and Permitir flags, tied to a
 * Funcionario. FuncionarioID and Funcionario__Ide read and write the linked Funcionario's Codigo
 * and Ide, creating it when it is null, so a flat row can be filled without building the
 * Funcionario first.
 */
using System;
using System.Data.SqlClient;
using Util.Exceptions;

namespace Entity
{
    [Serializable]
    public class FuncionarioPermissao
    {
        public Guid Ide { get; set; }
        public int FuncionarioID
        {
            get
            {
                if (this.Funcionario == null)
                    this.Funcionario = new Funcionario();
                return this.Funcionario.Codigo;
            }
            set
            {
                if (this.Funcionario == null)
                    this.Funcionario = new Funcionario();
                this.Funcionario.Codigo = value;
            }
        }
        public int PermissaoID { get; set; }
        public Tela Tela { get; set; }
        public Boolean Acessar { get; set; }
        public Boolean Gravar { get; set; }
        public Boolean Apagar { get; set; }
        public Boolean Permitir { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public int Status { get; set; }
        public Funcionario Funcionario { get; set; }
        public Guid Funcionario__Ide
        {
            get
            {
                if (this.Funcionario == null)
                    this.Funcionario = new Funcionario();
                return this.Funcionario.Ide;
            }
            set
            {
                if (this.Funcionario == null)
                    this.Funcionario = new Funcionario();
                this.Funcionario.Ide = value;
            }
        }

        /// <summary>
        /// Setting FuncionarioID already creates a Funcionario through its setter; the last
        /// assignment replaces it with a fresh one whose Codigo is again 0. This does not recurse,
        /// because Funcionario's constructor only makes an empty FuncionarioPermissao list.
        /// </summary>
        public FuncionarioPermissao()
        {
            this.Ide = Guid.Empty;
            this.FuncionarioID = 0;
            this.PermissaoID = 0;
            this.Tela = new Tela();
            this.Acessar = false;
            this.Gravar = false;
            this.Apagar = false;
            this.Permitir = false;
            this.Data_Alteracao = new DateTime(1900, 1, 1);
            this.Status = 0;
            this.Funcionario = new Funcionario();
        }
    }
}
