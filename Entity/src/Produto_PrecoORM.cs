/*
 * Maps rows of dbo.Produtos_Preco to objects for LINQ to SQL, keyed by the Guid Ide, with a
 * VarChar Produto, a Guid Tabela, two decimal columns and a change date. Each setter compares the
 * new value with the stored one. Only when they differ does it raise PropertyChanging, write the
 * backing field and raise PropertyChanged with the property's name.
 */
namespace Entity
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System.ComponentModel;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Produtos_Preco")]
	public class Produto_PrecoORM : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private System.Guid _Ide;
		
		private string _Produto;
		
		private System.Guid _Tabela;
		
		private decimal _Preco;
		
		private decimal _Margem;
		
		private System.DateTime _Data_Alteracao;
		
		public Produto_PrecoORM()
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Produto", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Produto
		{
			get
			{
				return this._Produto;
			}
			set
			{
				if ((this._Produto != value))
				{
                    this.SendPropertyChanging();
					this._Produto = value;
					this.SendPropertyChanged("Produto");
				}
			}
		}
		
		/// <summary>
		/// Tabela is a plain Guid column with no association attribute, so LINQ to SQL loads no
		/// related object for it, and any link to another row exists only through matching values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tabela", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid Tabela
		{
			get
			{
				return this._Tabela;
			}
			set
			{
				if ((this._Tabela != value))
				{
                    this.SendPropertyChanging();
					this._Tabela = value;
					this.SendPropertyChanged("Tabela");
				}
			}
		}
		
		/// <summary>
		/// Decimal(18,5) keeps five digits after the point and thirteen before it. So 12.345678
		/// cannot be kept in full once saved, while the decimal field here holds it exactly until
		/// then.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Preco", DbType="Decimal(18,5) NOT NULL")]
		public decimal Preco
		{
			get
			{
				return this._Preco;
			}
			set
			{
				if ((this._Preco != value))
				{
                    this.SendPropertyChanging();
					this._Preco = value;
					this.SendPropertyChanged("Preco");
				}
			}
		}
		
		/// <summary>
		/// The column keeps only two decimal places, so 15.257, for example, cannot be saved with
		/// its third digit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Margem", DbType="Decimal(18,2) NOT NULL")]
		public decimal Margem
		{
			get
			{
				return this._Margem;
			}
			set
			{
				if ((this._Margem != value))
				{
                    this.SendPropertyChanging();
					this._Margem = value;
					this.SendPropertyChanged("Margem");
				}
			}
		}
		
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

        /// <summary>
        /// Unlike the shared changing args above, a new PropertyChangedEventArgs carrying the
        /// property name is built on every raise, so handlers can tell which column changed.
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
