/*
 * Maps one row of the dbo.Financeiro_Caixa table for LINQ to SQL. Each private field holds one
 * column, and each public property wraps its field with change notification. When a setter gets a
 * different value, it raises PropertyChanging with a shared empty-name argument, stores the value,
 * then raises PropertyChanged with the property name. LINQ to SQL fills the fields directly
 * through the Storage names, so loading a row raises no events, while edits made through the
 * properties let a tracking DataContext notice them. ID is filled in by the database on insert,
 * and every column is NOT NULL.
 */
namespace Entity {
    using System;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;


    /// <summary>
    /// There is no base class, so the two interfaces and the event helpers at the end of the class
    /// supply all of the change notification.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.Financeiro_Caixa")]
    public class Financeiro_CaixaORM : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// One instance is reused for every PropertyChanging call on every object of this class.
        /// Its property name is empty, so handlers learn only that some property is about to
        /// change, not which one.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// Storage for ID, which LINQ to SQL writes directly when it loads a row or reads back the
        /// generated identity.
        /// </summary>
        private int _ID;

        private int _Filial;

        private string _Identificador;

        private int _Caixa;

        private int _Usuario_Caixa;

        private int _Movimento_Filial;

        private int _Movimento_Sequencia;

        private string _Tipo_Movimentacao;

        private System.DateTime _Data;

        private string _Descricao;

        private decimal _Dinheiro;

        private decimal _Cheque_Pre;

        private decimal _Cartao_Credito;

        private decimal _Parcelamento_Boleto;

        private decimal _Parcelamento_Carne;

        private decimal _Parcelamento_Carteira;

        private decimal _Outros;

        private decimal _Troco;

        private System.DateTime _Data_Alteracao;

        /// <summary>
        /// Leaves every field at its default: ints and decimals 0, strings null, dates
        /// DateTime.MinValue. The strings and dates need real values before an insert, because
        /// their columns are NOT NULL and MinValue lies before the earliest value a SQL DateTime
        /// column accepts.
        /// </summary>
        public Financeiro_CaixaORM()
        {
        }

        /// <summary>
        /// IDENTITY with IsDbGenerated means the database picks the number, so a value set before
        /// insertion is not sent. AutoSync.OnInsert copies the generated number back into _ID once
        /// SubmitChanges has inserted the row.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ID", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                // Comparing first means that assigning the current value raises no events at all;
                // every setter below follows this same compare, notify, store, notify order.
                if ((this._ID != value))
                {
                    // Changing fires before the field is overwritten so a listener can still read
                    // the old value; swapping these two lines would show it the new value instead.
                    this.SendPropertyChanging();
                    this._ID = value;
                    this.SendPropertyChanged("ID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Filial", DbType = "Int NOT NULL")]
        public int Filial
        {
            get
            {
                return this._Filial;
            }
            set
            {
                if ((this._Filial != value))
                {
                    this.SendPropertyChanging();
                    this._Filial = value;
                    this.SendPropertyChanged("Filial");
                }
            }
        }

        /// <summary>
        /// The column holds at most 50 characters, and CanBeNull = false marks null as not allowed
        /// for it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Identificador", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Identificador
        {
            get
            {
                return this._Identificador;
            }
            set
            {
                // For strings, != compares the text, not the references, so assigning an equal
                // string held in a different object raises nothing.
                if ((this._Identificador != value))
                {
                    this.SendPropertyChanging();
                    this._Identificador = value;
                    this.SendPropertyChanged("Identificador");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Caixa", DbType = "Int NOT NULL")]
        public int Caixa
        {
            get
            {
                return this._Caixa;
            }
            set
            {
                if ((this._Caixa != value))
                {
                    this.SendPropertyChanging();
                    this._Caixa = value;
                    this.SendPropertyChanged("Caixa");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Usuario_Caixa", DbType = "Int NOT NULL")]
        public int Usuario_Caixa
        {
            get
            {
                return this._Usuario_Caixa;
            }
            set
            {
                if ((this._Usuario_Caixa != value))
                {
                    this.SendPropertyChanging();
                    this._Usuario_Caixa = value;
                    this.SendPropertyChanged("Usuario_Caixa");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Movimento_Filial", DbType = "Int NOT NULL")]
        public int Movimento_Filial
        {
            get
            {
                return this._Movimento_Filial;
            }
            set
            {
                if ((this._Movimento_Filial != value))
                {
                    this.SendPropertyChanging();
                    this._Movimento_Filial = value;
                    this.SendPropertyChanged("Movimento_Filial");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Movimento_Sequencia", DbType = "Int NOT NULL")]
        public int Movimento_Sequencia
        {
            get
            {
                return this._Movimento_Sequencia;
            }
            set
            {
                if ((this._Movimento_Sequencia != value))
                {
                    this.SendPropertyChanging();
                    this._Movimento_Sequencia = value;
                    this.SendPropertyChanged("Movimento_Sequencia");
                }
            }
        }

        /// <summary>
        /// The column holds at most three characters, so longer codes cannot be stored.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Tipo_Movimentacao", DbType = "VarChar(3) NOT NULL", CanBeNull = false)]
        public string Tipo_Movimentacao
        {
            get
            {
                return this._Tipo_Movimentacao;
            }
            set
            {
                if ((this._Tipo_Movimentacao != value))
                {
                    this.SendPropertyChanging();
                    this._Tipo_Movimentacao = value;
                    this.SendPropertyChanged("Tipo_Movimentacao");
                }
            }
        }

        /// <summary>
        /// Not database-generated; a new object keeps DateTime.MinValue here until the caller
        /// assigns a date.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Data", DbType = "DateTime NOT NULL")]
        public System.DateTime Data
        {
            get
            {
                return this._Data;
            }
            set
            {
                if ((this._Data != value))
                {
                    this.SendPropertyChanging();
                    this._Data = value;
                    this.SendPropertyChanged("Data");
                }
            }
        }

        /// <summary>
        /// The column allows up to 100 characters, twice the limit of Identificador.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Descricao", DbType = "VarChar(100) NOT NULL", CanBeNull = false)]
        public string Descricao
        {
            get
            {
                return this._Descricao;
            }
            set
            {
                if ((this._Descricao != value))
                {
                    this.SendPropertyChanging();
                    this._Descricao = value;
                    this.SendPropertyChanged("Descricao");
                }
            }
        }

        /// <summary>
        /// Decimal(18,2) keeps two digits after the point; all the money columns from here through
        /// Troco use the same type.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Dinheiro", DbType = "Decimal(18,2) NOT NULL")]
        public decimal Dinheiro
        {
            get
            {
                return this._Dinheiro;
            }
            set
            {
                if ((this._Dinheiro != value))
                {
                    this.SendPropertyChanging();
                    this._Dinheiro = value;
                    this.SendPropertyChanged("Dinheiro");
                }
            }
        }

        /// <summary>
        /// The property is named Cheque while its field is _Cheque_Pre. With no Name given, the
        /// column name is taken from the property, so the column read and written is Cheque, and
        /// the events report "Cheque".
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cheque_Pre", DbType = "Decimal(18,2) NOT NULL")]
        public decimal Cheque
        {
            get
            {
                return this._Cheque_Pre;
            }
            set
            {
                if ((this._Cheque_Pre != value))
                {
                    this.SendPropertyChanging();
                    this._Cheque_Pre = value;
                    this.SendPropertyChanged("Cheque");
                }
            }
        }

        /// <summary>
        /// As with Cheque, the column and event name come from the property, Cartao, and not from
        /// the field name _Cartao_Credito.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cartao_Credito", DbType = "Decimal(18,2) NOT NULL")]
        public decimal Cartao
        {
            get
            {
                return this._Cartao_Credito;
            }
            set
            {
                if ((this._Cartao_Credito != value))
                {
                    this.SendPropertyChanging();
                    this._Cartao_Credito = value;
                    this.SendPropertyChanged("Cartao");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Parcelamento_Boleto", DbType = "Decimal(18,2) NOT NULL")]
        public decimal Parcelamento_Boleto
        {
            get
            {
                return this._Parcelamento_Boleto;
            }
            set
            {
                if ((this._Parcelamento_Boleto != value))
                {
                    this.SendPropertyChanging();
                    this._Parcelamento_Boleto = value;
                    this.SendPropertyChanged("Parcelamento_Boleto");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Parcelamento_Carne", DbType = "Decimal(18,2) NOT NULL")]
        public decimal Parcelamento_Carne
        {
            get
            {
                return this._Parcelamento_Carne;
            }
            set
            {
                if ((this._Parcelamento_Carne != value))
                {
                    this.SendPropertyChanging();
                    this._Parcelamento_Carne = value;
                    this.SendPropertyChanged("Parcelamento_Carne");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Parcelamento_Carteira", DbType = "Decimal(18,2) NOT NULL")]
        public decimal Parcelamento_Carteira
        {
            get
            {
                return this._Parcelamento_Carteira;
            }
            set
            {
                if ((this._Parcelamento_Carteira != value))
                {
                    this.SendPropertyChanging();
                    this._Parcelamento_Carteira = value;
                    this.SendPropertyChanged("Parcelamento_Carteira");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Outros", DbType = "Decimal(18,2) NOT NULL")]
        public decimal Outros
        {
            get
            {
                return this._Outros;
            }
            set
            {
                if ((this._Outros != value))
                {
                    this.SendPropertyChanging();
                    this._Outros = value;
                    this.SendPropertyChanged("Outros");
                }
            }
        }

        /// <summary>
        /// Troco is stored as its own column, next to the payment amounts; nothing in this class
        /// adds it to or subtracts it from them.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Troco", DbType = "Decimal(18,2) NOT NULL")]
        public decimal Troco
        {
            get
            {
                return this._Troco;
            }
            set
            {
                if ((this._Troco != value))
                {
                    this.SendPropertyChanging();
                    this._Troco = value;
                    this.SendPropertyChanged("Troco");
                }
            }
        }

        /// <summary>
        /// Data_Alteracao is an ordinary mapped column. The shown code never sets it rallenorlly,
        /// so callers must set it on each edit.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Data_Alteracao", DbType = "DateTime NOT NULL")]
        public System.DateTime Data_Alteracao
        {
            get
            {
                return this._Data_Alteracao;
            }
            set
            {
                if ((this._Data_Alteracao != value))
                {
                    this.SendPropertyChanging();
                    this._Data_Alteracao = value;
                    this.SendPropertyChanged("Data_Alteracao");
                }
            }
        }

        /// <summary>
        /// Raised before each real change, always with the shared empty-name arguments, so
        /// subscribers cannot tell from it which property is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a subclass can add behaviour. When no handler is subscribed, the null check
        /// makes the call do nothing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Builds new arguments on each call. They carry the property's name rather than the field
        /// or column name, for example "Cartao" for a change to _Cartao_Credito.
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
