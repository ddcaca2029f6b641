/*
 * Maps one row of dbo.Funcionarios for LINQ to SQL: an int key plus a set of text columns, bool
 * flags and three Decimal(18,2) amounts. Each value lives in the private field named by its
 * column's Storage, and LINQ to SQL fills those fields directly when materializing rows, so
 * loading raises no events. A setter does nothing when the new value equals the field. Otherwise
 * it calls SendPropertyChanging, assigns, then calls SendPropertyChanged with the property name,
 * in that order so a tracker can copy the old state first. Nothing in this class validates values;
 * widths and nullability exist only in the column mapping.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.Funcionarios")]
    public class FuncionarioORM : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// Shared by every instance and every property, so the changing event cannot say which
        /// column is about to change; only PropertyChanged names it.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Fields start at their CLR defaults: 0 for ints and decimals, false for bools and null
        /// for every string. Every string column is mapped non-nullable, so all of them must be
        /// assigned before insert.
        /// </summary>
        private int _Codigo;

        private string _Nome;
                                        
        private string _Apelido;

        private string _Senha;

        private string _Endereco;

        private string _Num;

        private string _Comp;

        private string _Bairro;

        private string _Cidade;

        private string _UF;

        private string _CEP;

        private string _CPF;

        private string _RG;

        private string _Telefone;

        private string _Cargo;

        private bool _Liberado;

        private bool _Vendedor;

        private bool _Tecnico;

        private bool _Inativo;

        private bool _Superusuario;

        private decimal _ComissaoVenda;

        private decimal _ComissaoServico;

        private decimal _DescontoMaximo;

        private bool _AutorizaDesconto;

        public FuncionarioORM()
        {
        }

        /// <summary>
        /// Primary key supplied by the caller, since no IsDbGenerated flag is set. LINQ to SQL
        /// tracks the object by it, so assign it before inserting or attaching.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Codigo", DbType = "Int NOT NULL", IsPrimaryKey = true)]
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
        /// This and the other text setters compare with ordinal string equality. Equal text raises
        /// no events, while a change from null to any string, or a difference only in letter case,
        /// raises both.
        /// </summary>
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

        /// <summary>
        /// Limited to 10 characters; a longer value exceeds the declared column width when changes
        /// are submitted.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Apelido", DbType = "VarChar(10) NOT NULL", CanBeNull = false)]
        public string Apelido
        {
            get
            {
                return this._Apelido;
            }
            set
            {
                if ((this._Apelido != value))
                {
                    this.SendPropertyChanging();
                    this._Apelido = value;
                    this.SendPropertyChanged("Apelido");
                }
            }
        }

        /// <summary>
        /// The setter's equality check is ordinal, so a value that differs only in case is treated
        /// as a change and raises both events.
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Endereco", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Endereco
        {
            get
            {
                return this._Endereco;
            }
            set
            {
                if ((this._Endereco != value))
                {
                    this.SendPropertyChanging();
                    this._Endereco = value;
                    this.SendPropertyChanged("Endereco");
                }
            }
        }

        /// <summary>
        /// Num is a string of at most 5 characters, not a number, so values such as "12A" or ones
        /// with leading zeros are kept exactly as assigned.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Num", DbType = "VarChar(5) NOT NULL", CanBeNull = false)]
        public string Num
        {
            get
            {
                return this._Num;
            }
            set
            {
                if ((this._Num != value))
                {
                    this.SendPropertyChanging();
                    this._Num = value;
                    this.SendPropertyChanged("Num");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Comp", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
        public string Comp
        {
            get
            {
                return this._Comp;
            }
            set
            {
                if ((this._Comp != value))
                {
                    this.SendPropertyChanging();
                    this._Comp = value;
                    this.SendPropertyChanged("Comp");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Bairro", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
        public string Bairro
        {
            get
            {
                return this._Bairro;
            }
            set
            {
                if ((this._Bairro != value))
                {
                    this.SendPropertyChanging();
                    this._Bairro = value;
                    this.SendPropertyChanged("Bairro");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cidade", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
        public string Cidade
        {
            get
            {
                return this._Cidade;
            }
            set
            {
                if ((this._Cidade != value))
                {
                    this.SendPropertyChanging();
                    this._Cidade = value;
                    this.SendPropertyChanged("Cidade");
                }
            }
        }

        /// <summary>
        /// At most 2 characters. As with the other text columns, the mapping does not allow null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_UF", DbType = "VarChar(2) NOT NULL", CanBeNull = false)]
        public string UF
        {
            get
            {
                return this._UF;
            }
            set
            {
                if ((this._UF != value))
                {
                    this.SendPropertyChanging();
                    this._UF = value;
                    this.SendPropertyChanged("UF");
                }
            }
        }

        /// <summary>
        /// CEP and CPF are held as text, so punctuation and leading zeros are preserved as
        /// assigned, within 10 and 20 characters respectively.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CEP", DbType = "VarChar(10) NOT NULL", CanBeNull = false)]
        public string CEP
        {
            get
            {
                return this._CEP;
            }
            set
            {
                if ((this._CEP != value))
                {
                    this.SendPropertyChanging();
                    this._CEP = value;
                    this.SendPropertyChanged("CEP");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CPF", DbType = "VarChar(20) NOT NULL", CanBeNull = false)]
        public string CPF
        {
            get
            {
                return this._CPF;
            }
            set
            {
                if ((this._CPF != value))
                {
                    this.SendPropertyChanging();
                    this._CPF = value;
                    this.SendPropertyChanged("CPF");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_RG", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
        public string RG
        {
            get
            {
                return this._RG;
            }
            set
            {
                if ((this._RG != value))
                {
                    this.SendPropertyChanging();
                    this._RG = value;
                    this.SendPropertyChanged("RG");
                }
            }
        }

        /// <summary>
        /// Telefone is free text of up to 30 characters, and no format is checked here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Telefone", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
        public string Telefone
        {
            get
            {
                return this._Telefone;
            }
            set
            {
                if ((this._Telefone != value))
                {
                    this.SendPropertyChanging();
                    this._Telefone = value;
                    this.SendPropertyChanged("Telefone");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cargo", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
        public string Cargo
        {
            get
            {
                return this._Cargo;
            }
            set
            {
                if ((this._Cargo != value))
                {
                    this.SendPropertyChanging();
                    this._Cargo = value;
                    this.SendPropertyChanged("Cargo");
                }
            }
        }

        /// <summary>
        /// Liberado, Vendedor, Tecnico, Inativo, Superusuario and AutorizaDesconto are independent
        /// Bit columns. The class enforces no relation between them, so any combination can be
        /// saved.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Liberado", DbType = "Bit NOT NULL")]
        public bool Liberado
        {
            get
            {
                return this._Liberado;
            }
            set
            {
                if ((this._Liberado != value))
                {
                    this.SendPropertyChanging();
                    this._Liberado = value;
                    this.SendPropertyChanged("Liberado");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Vendedor", DbType = "Bit NOT NULL")]
        public bool Vendedor
        {
            get
            {
                return this._Vendedor;
            }
            set
            {
                if ((this._Vendedor != value))
                {
                    this.SendPropertyChanging();
                    this._Vendedor = value;
                    this.SendPropertyChanged("Vendedor");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Tecnico", DbType = "Bit NOT NULL")]
        public bool Tecnico
        {
            get
            {
                return this._Tecnico;
            }
            set
            {
                if ((this._Tecnico != value))
                {
                    this.SendPropertyChanging();
                    this._Tecnico = value;
                    this.SendPropertyChanged("Tecnico");
                }
            }
        }

        /// <summary>
        /// Only a flag: setting it true changes no other property and does not remove the row.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Inativo", DbType = "Bit NOT NULL")]
        public bool Inativo
        {
            get
            {
                return this._Inativo;
            }
            set
            {
                if ((this._Inativo != value))
                {
                    this.SendPropertyChanging();
                    this._Inativo = value;
                    this.SendPropertyChanged("Inativo");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Superusuario", DbType = "Bit NOT NULL")]
        public bool Superusuario
        {
            get
            {
                return this._Superusuario;
            }
            set
            {
                if ((this._Superusuario != value))
                {
                    this.SendPropertyChanging();
                    this._Superusuario = value;
                    this.SendPropertyChanged("Superusuario");
                }
            }
        }

        /// <summary>
        /// Decimal(18,2) keeps two decimal places, so a value like 2.345 does not come back
        /// unchanged after a save and reload. The setter compares numerically: replacing 5.0 with
        /// 5.00 counts as equal, raises nothing and keeps the old scale.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ComissaoVenda", DbType = "Decimal(18,2) NOT NULL")]
        public decimal ComissaoVenda
        {
            get
            {
                return this._ComissaoVenda;
            }
            set
            {
                if ((this._ComissaoVenda != value))
                {
                    this.SendPropertyChanging();
                    this._ComissaoVenda = value;
                    this.SendPropertyChanged("ComissaoVenda");
                }
            }
        }

        /// <summary>
        /// Same mapping and comparison as ComissaoVenda. The two amounts are stored separately and
        /// nothing here derives one from the other.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ComissaoServico", DbType = "Decimal(18,2) NOT NULL")]
        public decimal ComissaoServico
        {
            get
            {
                return this._ComissaoServico;
            }
            set
            {
                if ((this._ComissaoServico != value))
                {
                    this.SendPropertyChanging();
                    this._ComissaoServico = value;
                    this.SendPropertyChanged("ComissaoServico");
                }
            }
        }

        /// <summary>
        /// Same Decimal(18,2) mapping. The class sets no range, so negative values or values above
        /// 100 pass through unchecked.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DescontoMaximo", DbType = "Decimal(18,2) NOT NULL")]
        public decimal DescontoMaximo
        {
            get
            {
                return this._DescontoMaximo;
            }
            set
            {
                if ((this._DescontoMaximo != value))
                {
                    this.SendPropertyChanging();
                    this._DescontoMaximo = value;
                    this.SendPropertyChanged("DescontoMaximo");
                }
            }
        }

        /// <summary>
        /// Stored independently of DescontoMaximo; nothing here links the flag to the amount.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AutorizaDesconto", DbType = "Bit NOT NULL")]
        public bool AutorizaDesconto
        {
            get
            {
                return this._AutorizaDesconto;
            }
            set
            {
                if ((this._AutorizaDesconto != value))
                {
                    this.SendPropertyChanging();
                    this._AutorizaDesconto = value;
                    this.SendPropertyChanged("AutorizaDesconto");
                }
            }
        }

        /// <summary>
        /// LINQ to SQL subscribes to this on tracked objects to learn when to record original
        /// values before a write.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invoked by every setter before its field is written, so handlers still see the old
        /// value. It is virtual so a subclass can extend that hook.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Called after the write with the property's own name. It allocates fresh args each time
        /// and does nothing when no handler is attached.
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
