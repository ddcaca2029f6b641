/*
 * Maps one row of dbo.Servidor_Email for LINQ to SQL. The row holds a Configuracao label, a server
 * name, a sender name and address, Cc and Bcc text, an Autenticacao flag with Usuario and Senha,
 * an SSL flag and a port number. Codigo is an identity value produced by the database and read
 * back after insert. Each setter raises PropertyChanging, assigns and raises PropertyChanged only
 * when the value differs, so an unchanged assignment creates no pending update.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.Servidor_Email")]
    public class Servidor_EmailORM : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// One args object shared by every instance and property, so changing notifications
        /// allocate nothing and name no column.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private int _Codigo;

        private string _Configuracao;

        private string _Servidor;

        private string _Nome;

        private string _Email;

        private string _Cc;

        private string _Bcc;

        private bool _Autenticacao;

        private string _Usuario;

        private string _Senha;

        private bool _SSL;

        private int _Porta;

        public Servidor_EmailORM()
        {
        }

        /// <summary>
        /// IDENTITY with IsDbGenerated means LINQ to SQL leaves Codigo out of the INSERT.
        /// AutoSync.OnInsert then copies the generated number into _Codigo afterwards. A value
        /// assigned before insert, such as 7, is not sent; after SubmitChanges the field holds
        /// whatever the database produced.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Codigo", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int Codigo
        {
            get
            {
                return this._Codigo;
            }
            set
            {
                if ((this._Codigo != value))
                {
                    this.SendPropertyChanging();
                    this._Codigo = value;
                    this.SendPropertyChanged("Codigo");
                }
            }
        }
        
        /// <summary>
        /// A 30-character label column, separate from the key. Nothing here makes it unique.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Configuracao", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
        public string Configuracao
        {
            get
            {
                return this._Configuracao;
            }
            set
            {
                if ((this._Configuracao != value))
                {
                    this.SendPropertyChanging();
                    this._Configuracao = value;
                    this.SendPropertyChanged("Configuracao");
                }
            }
        }

        /// <summary>
        /// Up to 200 characters, wider than the other text columns here. Like them it is
        /// non-nullable, so a new instance's null must be replaced before insert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Servidor", DbType = "VarChar(200) NOT NULL", CanBeNull = false)]
        public string Servidor
        {
            get
            {
                return this._Servidor;
            }
            set
            {
                if ((this._Servidor != value))
                {
                    this.SendPropertyChanging();
                    this._Servidor = value;
                    this.SendPropertyChanged("Servidor");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Nome", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Nome
        {
            get
            {
                return this._Nome;
            }
            set
            {
                if ((this._Nome != value))
                {
                    this.SendPropertyChanging();
                    this._Nome = value;
                    this.SendPropertyChanged("Nome");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Email", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Email
        {
            get
            {
                return this._Email;
            }
            set
            {
                if ((this._Email != value))
                {
                    this.SendPropertyChanging();
                    this._Email = value;
                    this.SendPropertyChanged("Email");
                }
            }
        }
        
        /// <summary>
        /// Cc and Bcc are single non-nullable 50-character strings, so even when unused they need a
        /// non-null value before insert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cc", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Cc
        {
            get
            {
                return this._Cc;
            }
            set
            {
                if ((this._Cc != value))
                {
                    this.SendPropertyChanging();
                    this._Cc = value;
                    this.SendPropertyChanged("Cc");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Bcc", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Bcc
        {
            get
            {
                return this._Bcc;
            }
            set
            {
                if ((this._Bcc != value))
                {
                    this.SendPropertyChanging();
                    this._Bcc = value;
                    this.SendPropertyChanged("Bcc");
                }
            }
        }

        /// <summary>
        /// A separate flag. The class does not tie it to Usuario or Senha, which stay required
        /// non-null columns even when it is false.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Autenticacao", DbType = "Bit NOT NULL")]
        public bool Autenticacao
        {
            get
            {
                return this._Autenticacao;
            }
            set
            {
                if ((this._Autenticacao != value))
                {
                    this.SendPropertyChanging();
                    this._Autenticacao = value;
                    this.SendPropertyChanged("Autenticacao");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Usuario", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Usuario
        {
            get
            {
                return this._Usuario;
            }
            set
            {
                if ((this._Usuario != value))
                {
                    this.SendPropertyChanging();
                    this._Usuario = value;
                    this.SendPropertyChanged("Usuario");
                }
            }
        }

        /// <summary>
        /// The setter's ordinal equality check means only a textual difference triggers events. The
        /// value is held exactly as given.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Senha", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Senha
        {
            get
            {
                return this._Senha;
            }
            set
            {
                if ((this._Senha != value))
                {
                    this.SendPropertyChanging();
                    this._Senha = value;
                    this.SendPropertyChanged("Senha");
                }
            }
        }

        /// <summary>
        /// Bit column independent of Porta; nothing here adjusts the port when this flag changes.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SSL", DbType = "Bit NOT NULL")]
        public bool SSL
        {
            get
            {
                return this._SSL;
            }
            set
            {
                if ((this._SSL != value))
                {
                    this.SendPropertyChanging();
                    this._SSL = value;
                    this.SendPropertyChanged("SSL");
                }
            }
        }

        /// <summary>
        /// Plain int with no range check; a new instance starts at 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Porta", DbType = "Int NOT NULL")]
        public int Porta
        {
            get
            {
                return this._Porta;
            }
            set
            {
                if ((this._Porta != value))
                {
                    this.SendPropertyChanging();
                    this._Porta = value;
                    this.SendPropertyChanged("Porta");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs before each field write so a tracker can record the current values, and passes the
        /// same shared args object every time.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Runs after the write and names the property, creating new args on each call. It is
        /// skipped when nothing is subscribed.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
