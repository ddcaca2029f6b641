/*
 * Maps rows of the dbo.Cli_For table to objects for LINQ to SQL, with each Column attribute tying
 * a public property to a private backing field and a SQL type. Every setter follows one sequence:
 * compare the new value with the stored one and return quietly if they are equal; otherwise raise
 * PropertyChanging, write the field, and raise PropertyChanged with the property's name. Because
 * the class implements INotifyPropertyChanging, a DataContext learns of an edit just before it
 * happens and can keep the original values it needs to build an UPDATE. Both events are raised
 * only through the two protected Send methods at the end.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace Entity
{
    /// <summary>
    /// The Table attribute binds the class to dbo.Cli_For. No Column below sets a Name, so each
    /// column name is taken from its property name, and renaming a property renames the column it
    /// maps to.
    /// </summary>
    [Table(Name = "dbo.Cli_For")]
    public class Cli_ForORM : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// These backing fields hold the column values. The Storage setting in each Column points
        /// LINQ to SQL at them, so rows loaded from the database are written straight into the
        /// fields without running the setters or raising any event.
        /// </summary>
        private long _Codigo;
        private string _Nome;
        private string _Tipo;
        private string _Fantasia;
        private string _Endereco;
        private string _Numero;
        private string _Complemento;
        private string _Bairro;
        private string _Cidade;
        private string _UF;
        private string _CEP;
        private string _FisicaJuridica;
        private string _CNPJ;
        private string _Inscricao;
        private string _Obs;
        private string _Fone1;
        private string _Fone2;
        private string _Fax;
        private string _Email;
        private string _EmailNFe;
        private string _Contato;
        /// <summary>
        /// A new instance starts with DateTime.MinValue in this field and in the other DateTime
        /// fields. That value lies below the lower bound of the SQL Server datetime type, so each
        /// of these needs a real date before the row is inserted.
        /// </summary>
        private DateTime _Nascimento;
        /// <summary>
        /// On a new instance Inativo and Bloqueado start as false, and that is the value sent for
        /// their Bit columns unless they are set.
        /// </summary>
        private bool _Inativo;
        private bool _Bloqueado;
        private DateTime _DataCadastro;
        /// <summary>
        /// CadastradoPor and AlteradoPor start at 0 on a new instance; nothing in this class fills
        /// them.
        /// </summary>
        private int _CadastradoPor;
        private DateTime _DataAlteracao;
        private int _AlteradoPor;
        private DateTime _DataLembrete;

        /// <summary>
        /// Codigo is the primary key but is not marked IsDbGenerated, so the value in this property
        /// is the one inserted. The caller must assign a unique Codigo before inserting; it is a
        /// BigInt, matching the long type.
        /// </summary>
        [Column(Storage = "_Codigo", DbType = "BigInt NOT NULL", IsPrimaryKey = true)]
        public long Codigo
        {
            get
            {
                return this._Codigo;
            }
            set
            {
                // An equal value ends the setter with no events, so reassigning the current key
                // does not mark the entity as changed. LINQ to SQL does not let the identity
                // member of an attached entity change, so a different value on a tracked instance
                // is rejected when changes are submitted.
                if (this._Codigo == value)
                    return;
                // PropertyChanging fires before the field is written, so a listener that copies
                // the object's state at that moment still sees the old key.
                this.SendPropertyChanging();
                this._Codigo = value;
                // PropertyChanged fires after the write and carries the name as a literal string.
                // If the property is renamed and this string is not, listeners keep receiving the
                // old name.
                this.SendPropertyChanged("Codigo");
            }
        }

        /// <summary>
        /// NOT NULL together with CanBeNull = false describes the column only. The setter itself
        /// checks neither for null nor for the 60-character limit, so such values pass through
        /// until they reach the database.
        /// </summary>
        [Column(Storage = "_Nome", DbType = "VarChar(60) NOT NULL", CanBeNull = false)]
        public string Nome
        {
            get
            {
                return this._Nome;
            }
            set
            {
                // For strings this test compares contents ordinally, so it returns only when the
                // text is equal. Null and an empty string count as different. Example: changing
                // "ABC" to a separate string "ABC" returns here with no events, while changing
                // "ABC" to "abc" raises both events.
                if (!(this._Nome != value))
                    return;
                this.SendPropertyChanging();
                this._Nome = value;
                this.SendPropertyChanged("Nome");
            }
        }

        /// <summary>
        /// Tipo is one character wide in the database (VarChar(1)); the setter accepts a string of
        /// any length.
        /// </summary>
        [Column(Storage = "_Tipo", DbType = "VarChar(1) NOT NULL", CanBeNull = false)]
        public string Tipo
        {
            get
            {
                return this._Tipo;
            }
            set
            {
                if (!(this._Tipo != value))
                    return;
                this.SendPropertyChanging();
                this._Tipo = value;
                this.SendPropertyChanged("Tipo");
            }
        }

        [Column(Storage = "_Fantasia", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Fantasia
        {
            get
            {
                return this._Fantasia;
            }
            set
            {
                if (!(this._Fantasia != value))
                    return;
                this.SendPropertyChanging();
                this._Fantasia = value;
                this.SendPropertyChanged("Fantasia");
            }
        }

        [Column(Storage = "_Endereco", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Endereco
        {
            get
            {
                return this._Endereco;
            }
            set
            {
                if (!(this._Endereco != value))
                    return;
                this.SendPropertyChanging();
                this._Endereco = value;
                this.SendPropertyChanged("Endereco");
            }
        }

        /// <summary>
        /// Numero is a text column, so the value is stored exactly as typed, leading zeros and
        /// letters included, up to 10 characters.
        /// </summary>
        [Column(Storage = "_Numero", DbType = "VarChar(10) NOT NULL", CanBeNull = false)]
        public string Numero
        {
            get
            {
                return this._Numero;
            }
            set
            {
                if (!(this._Numero != value))
                    return;
                this.SendPropertyChanging();
                this._Numero = value;
                this.SendPropertyChanged("Numero");
            }
        }

        [Column(Storage = "_Complemento", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
        public string Complemento
        {
            get
            {
                return this._Complemento;
            }
            set
            {
                if (!(this._Complemento != value))
                    return;
                this.SendPropertyChanging();
                this._Complemento = value;
                this.SendPropertyChanged("Complemento");
            }
        }

        [Column(Storage = "_Bairro", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Bairro
        {
            get
            {
                return this._Bairro;
            }
            set
            {
                if (!(this._Bairro != value))
                    return;
                this.SendPropertyChanging();
                this._Bairro = value;
                this.SendPropertyChanged("Bairro");
            }
        }

        [Column(Storage = "_Cidade", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Cidade
        {
            get
            {
                return this._Cidade;
            }
            set
            {
                if (!(this._Cidade != value))
                    return;
                this.SendPropertyChanging();
                this._Cidade = value;
                this.SendPropertyChanged("Cidade");
            }
        }

        [Column(Storage = "_UF", DbType = "VarChar(2) NOT NULL", CanBeNull = false)]
        public string UF
        {
            get
            {
                return this._UF;
            }
            set
            {
                if (!(this._UF != value))
                    return;
                this.SendPropertyChanging();
                this._UF = value;
                this.SendPropertyChanged("UF");
            }
        }

        [Column(Storage = "_CEP", DbType = "VarChar(10) NOT NULL", CanBeNull = false)]
        public string CEP
        {
            get
            {
                return this._CEP;
            }
            set
            {
                if (!(this._CEP != value))
                    return;
                this.SendPropertyChanging();
                this._CEP = value;
                this.SendPropertyChanged("CEP");
            }
        }

        /// <summary>
        /// FisicaJuridica is a single-character column like Tipo, and the setter does not check its
        /// width either.
        /// </summary>
        [Column(Storage = "_FisicaJuridica", DbType = "VarChar(1) NOT NULL", CanBeNull = false)]
        public string FisicaJuridica
        {
            get
            {
                return this._FisicaJuridica;
            }
            set
            {
                if (!(this._FisicaJuridica != value))
                    return;
                this.SendPropertyChanging();
                this._FisicaJuridica = value;
                this.SendPropertyChanged("FisicaJuridica");
            }
        }

        [Column(Storage = "_CNPJ", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
        public string CNPJ
        {
            get
            {
                return this._CNPJ;
            }
            set
            {
                if (!(this._CNPJ != value))
                    return;
                this.SendPropertyChanging();
                this._CNPJ = value;
                this.SendPropertyChanged("CNPJ");
            }
        }

        [Column(Storage = "_Inscricao", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
        public string Inscricao
        {
            get
            {
                return this._Inscricao;
            }
            set
            {
                if (!(this._Inscricao != value))
                    return;
                this.SendPropertyChanging();
                this._Inscricao = value;
                this.SendPropertyChanged("Inscricao");
            }
        }

        /// <summary>
        /// VarChar(MAX) gives Obs no practical length limit, unlike the fixed widths of the other
        /// text columns.
        /// </summary>
        [Column(Storage = "_Obs", DbType = "VarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Obs
        {
            get
            {
                return this._Obs;
            }
            set
            {
                if (!(this._Obs != value))
                    return;
                this.SendPropertyChanging();
                this._Obs = value;
                this.SendPropertyChanged("Obs");
            }
        }

        [Column(Storage = "_Fone1", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
        public string Fone1
        {
            get
            {
                return this._Fone1;
            }
            set
            {
                if (!(this._Fone1 != value))
                    return;
                this.SendPropertyChanging();
                this._Fone1 = value;
                this.SendPropertyChanged("Fone1");
            }
        }

        [Column(Storage = "_Fone2", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
        public string Fone2
        {
            get
            {
                return this._Fone2;
            }
            set
            {
                if (!(this._Fone2 != value))
                    return;
                this.SendPropertyChanging();
                this._Fone2 = value;
                this.SendPropertyChanged("Fone2");
            }
        }

        [Column(Storage = "_Fax", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
        public string Fax
        {
            get
            {
                return this._Fax;
            }
            set
            {
                if (!(this._Fax != value))
                    return;
                this.SendPropertyChanging();
                this._Fax = value;
                this.SendPropertyChanged("Fax");
            }
        }

        [Column(Storage = "_Email", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Email
        {
            get
            {
                return this._Email;
            }
            set
            {
                if (!(this._Email != value))
                    return;
                this.SendPropertyChanging();
                this._Email = value;
                this.SendPropertyChanged("Email");
            }
        }

        [Column(Storage = "_EmailNFe", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string EmailNFe
        {
            get
            {
                return this._EmailNFe;
            }
            set
            {
                if (!(this._EmailNFe != value))
                    return;
                this.SendPropertyChanging();
                this._EmailNFe = value;
                this.SendPropertyChanged("EmailNFe");
            }
        }

        [Column(Storage = "_Contato", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Contato
        {
            get
            {
                return this._Contato;
            }
            set
            {
                if (!(this._Contato != value))
                    return;
                this.SendPropertyChanging();
                this._Contato = value;
                this.SendPropertyChanged("Contato");
            }
        }

        [Column(Storage = "_Nascimento", DbType = "DateTime NOT NULL")]
        public DateTime Nascimento
        {
            get
            {
                return this._Nascimento;
            }
            set
            {
                // DateTime equality compares ticks only. Two values for the same clock time but
                // with a different Kind count as equal, so such a change returns here with no
                // events and is not saved.
                if (!(this._Nascimento != value))
                    return;
                this.SendPropertyChanging();
                this._Nascimento = value;
                this.SendPropertyChanged("Nascimento");
            }
        }

        [Column(Storage = "_Inativo", DbType = "Bit NOT NULL")]
        public bool Inativo
        {
            get
            {
                return this._Inativo;
            }
            set
            {
                // Bool columns compare by value. Example: setting Inativo from false to true
                // raises PropertyChanging once, stores true, then raises
                // PropertyChanged("Inativo") once.
                if (this._Inativo == value)
                    return;
                this.SendPropertyChanging();
                this._Inativo = value;
                this.SendPropertyChanged("Inativo");
            }
        }

        [Column(Storage = "_Bloqueado", DbType = "Bit NOT NULL")]
        public bool Bloqueado
        {
            get
            {
                return this._Bloqueado;
            }
            set
            {
                if (this._Bloqueado == value)
                    return;
                this.SendPropertyChanging();
                this._Bloqueado = value;
                this.SendPropertyChanged("Bloqueado");
            }
        }

        /// <summary>
        /// DataCadastro and DataAlteracao are plain stored values. Nothing in this class stamps
        /// them when the entity is created or edited, so the caller sets them along with
        /// CadastradoPor and AlteradoPor.
        /// </summary>
        [Column(Storage = "_DataCadastro", DbType = "DateTime NOT NULL")]
        public DateTime DataCadastro
        {
            get
            {
                return this._DataCadastro;
            }
            set
            {
                if (!(this._DataCadastro != value))
                    return;
                this.SendPropertyChanging();
                this._DataCadastro = value;
                this.SendPropertyChanged("DataCadastro");
            }
        }

        [Column(Storage = "_CadastradoPor", DbType = "Int NOT NULL")]
        public int CadastradoPor
        {
            get
            {
                return this._CadastradoPor;
            }
            set
            {
                if (this._CadastradoPor == value)
                    return;
                this.SendPropertyChanging();
                this._CadastradoPor = value;
                this.SendPropertyChanged("CadastradoPor");
            }
        }

        [Column(Storage = "_DataAlteracao", DbType = "DateTime NOT NULL")]
        public DateTime DataAlteracao
        {
            get
            {
                return this._DataAlteracao;
            }
            set
            {
                if (!(this._DataAlteracao != value))
                    return;
                this.SendPropertyChanging();
                this._DataAlteracao = value;
                this.SendPropertyChanged("DataAlteracao");
            }
        }

        [Column(Storage = "_AlteradoPor", DbType = "Int NOT NULL")]
        public int AlteradoPor
        {
            get
            {
                return this._AlteradoPor;
            }
            set
            {
                if (this._AlteradoPor == value)
                    return;
                this.SendPropertyChanging();
                this._AlteradoPor = value;
                this.SendPropertyChanged("AlteradoPor");
            }
        }

        /// <summary>
        /// DataLembrete is NOT NULL like the other dates, so a row with no reminder still has to
        /// carry some date value here.
        /// </summary>
        [Column(Storage = "_DataLembrete", DbType = "DateTime NOT NULL")]
        public DateTime DataLembrete
        {
            get
            {
                return this._DataLembrete;
            }
            set
            {
                if (!(this._DataLembrete != value))
                    return;
                this.SendPropertyChanging();
                this._DataLembrete = value;
                this.SendPropertyChanged("DataLembrete");
            }
        }

        /// <summary>
        /// This event is raised before any property value changes, always with an empty property
        /// name. LINQ to SQL can subscribe to it while tracking the entity.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// This event is raised after a value has changed and names the property that changed;
        /// data-binding code listens to this event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method is virtual, so a subclass can add work before each change. An override that
        /// does not call the base method stops PropertyChanging from being raised.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot turn the call into a null invocation.
            PropertyChangingEventHandler propertyChanging = this.PropertyChanging;
            // With no subscribers the method does nothing, and the setter still writes the field.
            if (propertyChanging == null)
                return;
            // The shared empty-name arguments are passed, so listeners learn that this object is
            // about to change but not which property.
            propertyChanging(this, Cli_ForORM.emptyChangingEventArgs);
        }

        /// <summary>
        /// Each setter calls this method after writing its field; propertyName is forwarded to the
        /// listeners unchanged.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged == null)
                return;
            // A new arguments object is built on every call because each one carries a different
            // property name.
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// One shared instance serves every PropertyChanging raise on every Cli_ForORM object,
        /// because it carries no per-call data. SendPropertyChanging reads this static field, so it
        /// is initialized by then, even though it is declared after the methods.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
    }
}
