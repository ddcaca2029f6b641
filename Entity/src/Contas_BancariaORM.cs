/*
 * Represents one row of dbo.Contas_Bancarias for LINQ to SQL. The row has an int key, a name, the
 * int columns Filial and Banco, the text columns Agencia and Conta_Corrente, an Inativo flag and a
 * change timestamp. Every column maps to a private field through Storage, and LINQ to SQL fills
 * those fields directly on load without raising events. Setters notify only on a real change:
 * PropertyChanging comes before the write and PropertyChanged, with the property name, comes after
 * it. This lets tracked objects record original values and bound views refresh.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.Contas_Bancarias")]
    public class Contas_BancariaORM : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// A single instance is shared by all objects of the class, and every property passes it. A
        /// PropertyChanging handler therefore learns that some column is about to change, but not
        /// which one.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private int _Codigo;

        private string _Nome;

        private int _Filial;

        private int _Banco;

        private string _Agencia;

        private string _Conta_Corrente;

        private bool _Inativo;

        private System.DateTime _Data_Alteracao;

        public Contas_BancariaORM()
        {
        }

        /// <summary>
        /// As the primary key, this value identifies the object to a DataContext. No IsDbGenerated
        /// flag is set, so the caller supplies it, and a new instance defaults to 0.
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
        /// Filial and Banco are bare ints. No association is mapped in this class, so nothing here
        /// checks that these numbers refer to existing rows.
        /// </summary>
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Banco", DbType = "Int NOT NULL")]
        public int Banco
        {
            get
            {
                return this._Banco;
            }
            set
            {
                if ((this._Banco != value))
                {
                    this.SendPropertyChanging();
                    this._Banco = value;
                    this.SendPropertyChanged("Banco");
                }
            }
        }
        
        /// <summary>
        /// Kept as text rather than a number, so leading zeros such as "0012" survive. Like
        /// Conta_Corrente, the value must fit in 15 characters and be non-null before insert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Agencia", DbType = "VarChar(15) NOT NULL", CanBeNull = false)]
        public string Agencia
        {
            get
            {
                return this._Agencia;
            }
            set
            {
                if ((this._Agencia != value))
                {
                    this.SendPropertyChanging();
                    this._Agencia = value;
                    this.SendPropertyChanged("Agencia");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Conta_Corrente", DbType = "VarChar(15) NOT NULL", CanBeNull = false)]
        public string Conta_Corrente
        {
            get
            {
                return this._Conta_Corrente;
            }
            set
            {
                if ((this._Conta_Corrente != value))
                {
                    this.SendPropertyChanging();
                    this._Conta_Corrente = value;
                    this.SendPropertyChanged("Conta_Corrente");
                }
            }
        }

        /// <summary>
        /// Bit column; a new instance starts false, and assigning the current value is a no-op with
        /// no events.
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

        /// <summary>
        /// A new instance holds DateTime.MinValue, outside the SQL DateTime range, so this needs a
        /// real value before submit. SQL DateTime also rounds to roughly 3 milliseconds, so a
        /// reloaded value may differ slightly from the one assigned.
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

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                // Skipped when nothing is subscribed, so detached instances change silently.
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
