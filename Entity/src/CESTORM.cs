/*
 * Maps rows of the dbo.CEST table to objects for LINQ to SQL, one property per column, with Ide as
 * the primary key. Each setter ignores a value equal to the current one. Otherwise it raises
 * PropertyChanging, stores the value in its backing field and raises PropertyChanged with the
 * property's name. A tracking DataContext can use PropertyChanging to copy the original values
 * before the first change, so these three steps must stay in this order.
 */
namespace Entity
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System.ComponentModel;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CEST")]
	public class CESTORM : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Storage on the Ide column names this backing field, and LINQ to SQL reads and writes
		/// such fields directly when it loads rows, so loading a row raises no change events.
		/// </summary>
		private System.Guid _Ide;
		
		private string _Codigo;
		
		private string _NCM;
		
		private string _Nome;
		
		private bool _Inativo;
		
		private System.DateTime _Data_Alteracao;
		
		public CESTORM()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ide", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid Ide
		{
			get
			{
				return this._Ide;
			}
			set
			{
				if ((this._Ide != value))
				{
                    this.SendPropertyChanging();
					this._Ide = value;
					this.SendPropertyChanged("Ide");
				}
			}
		}

		/// <summary>
		/// CanBeNull=false tells the mapping this column is not nullable, but the constructor
		/// leaves the field null, so Codigo needs a value before the object is inserted; the column
		/// cannot hold more than 50 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Codigo", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Codigo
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NCM", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string NCM
		{
			get
			{
				return this._NCM;
			}
			set
			{
				if ((this._NCM != value))
				{
                    this.SendPropertyChanging();
					this._NCM = value;
					this.SendPropertyChanged("NCM");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nome", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Inativo", DbType="Bit NOT NULL")]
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
		/// A new object starts with the default DateTime in year 1, which is below the range of the
		/// SQL Server DateTime type, so this value has to be set before insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data_Alteracao", DbType="DateTime NOT NULL")]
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

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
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
