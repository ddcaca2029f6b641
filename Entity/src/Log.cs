/*
 * Describes one log entry: filial, employee, type, screen, description, machine, version and when
 * it was written. The parameterless constructor takes filial, employee, machine name and version
 * from the session held by Login.get. The six-argument one takes them from its arguments and asks
 * the environment for the machine name. Both stamp the date and time, and both start with status
 * ATIVO, empty ids and the default change date.
 */
using System;
using Generator;
using Util.Exceptions;
using Util.CustomClasses;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Log
    {
        public int Id { get; set; }
        public Guid Ide { get; set; }
        public int Filial { get; set; }
        public DateTime Data { get; set; }
        public string Hora { get; set; }
        public string Tipo { get; set; }
        public string Tela { get; set; }
        public string Descricao { get; set; }
        public string Computador { get; set; }
        public Guid Identificador { get; set; }
        public string Versao { get; set; }

        public Funcionario FuncionarioObj { get; set; }

        /// <summary>
        /// FuncionarioObj is replaced by a new Funcionario when null, before Funcionario or
        /// Funcionario__Ide is read or written.
        /// </summary>
        public int Funcionario
        {
            get
            {
                if (FuncionarioObj == null) FuncionarioObj = new Funcionario();
                return FuncionarioObj.Codigo;
            }
            set
            {
                if (FuncionarioObj == null) FuncionarioObj = new Funcionario();
                FuncionarioObj.Codigo = value;
            }
         }

        public Guid Funcionario__Ide
        {
            get
            {
                if (FuncionarioObj == null) FuncionarioObj = new Funcionario();
                return FuncionarioObj.Ide;
            }
            set
            {
                if (FuncionarioObj == null) FuncionarioObj = new Funcionario();
                FuncionarioObj.Ide = value;
            }
         }
        public int Status { get; set; }
        public DateTime DataAlteracao { get; set; }

        public Log()
        {
            Ide = Guid.Empty;
            this.Id = default(int);
            // Login.get.Filial must already be set, because its Codigo is read here.
            this.Filial = Login.get.Filial.Codigo;
            // The employee comes from Login.get.copyUser, which reads the session User.
            FuncionarioObj = Login.get.copyUser;
            this.Data = DateTime.Now.Date;
            // Hora is kept as separate 24-hour text, such as 14:05:09, because Data holds only the
            // date.
            this.Hora = DateTime.Now.ToString("HH:mm:ss");
            this.Tipo = String.Empty;
            this.Tela = String.Empty;
            this.Descricao = String.Empty;
            this.Computador = Login.get.Machine_Name;
            this.Versao = Login.get.AppVersion;
            this.Identificador = Guid.Empty;
            // The entry is marked active through Registro.Status.ATIVO, stored as an int.
            Status = Registro.Status.ATIVO.toInt();
            DataAlteracao = Tool.getDefaultDateTime();
        }

        public Log(Filial filial, Funcionario funcionario, string tipo, string tela, string descricao, string versao)
        {
            Ide = Guid.Empty;
            this.Id = default(int);
            // filial must not be null, and only its Codigo is kept. funcionario is stored as the
            // reference given, which may be null until Funcionario or Funcionario__Ide replaces
            // it.
            this.Filial = filial.Codigo;
            FuncionarioObj = funcionario;
            this.Data = DateTime.Now.Date;
            this.Hora = DateTime.Now.ToString("HH:mm:ss");
            this.Tipo = tipo;
            this.Tela = tela;
            this.Descricao = descricao;
            // The machine name is the trimmed environment name here, whereas the other constructor
            // uses the session's Machine_Name.
            this.Computador = System.Environment.MachineName.ToString().Trim();
            this.Versao = versao;
            this.Identificador = Guid.Empty;
            Status = Registro.Status.ATIVO.toInt();
            DataAlteracao = Tool.getDefaultDateTime();
        }

        public int Tela_Codigo { get; set; }

        /// <summary>
        /// Writes a progress line of a background job (the TEF flow) to the console, tagged with the thread that wrote it.
        /// </summary>
        public static void PrintThread(string mensagem) => Console.WriteLine($"[{DateTime.Now:HH:mm:ss}] [thread {System.Threading.Thread.CurrentThread.ManagedThreadId}] {mensagem}");
    }
}
