/*
 * Maps rows of dbo.Produtos_Insumo to objects for LINQ to SQL, each with a Guid key Ide, a Guid
 * Produtos_ComposicaoIde and a decimal Quantidade. Each setter returns early on an equal value.
 * Otherwise it raises PropertyChanging, stores the value and raises PropertyChanged with the
 * property's name.
 */
namespace Entity
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System.ComponentModel;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Produtos_Insumo")]
	public class Produtos_InsumoORM : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private System.Guid _Ide;
		
		private System.Guid _Produtos_ComposicaoIde;
		
		private decimal _Quantidade;
		
		public Produtos_InsumoORM()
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
		/// This is a plain Guid column with no association mapping, so no related object is loaded
		/// or checked here, and the value is only what the row holds.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Produtos_ComposicaoIde", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid Produtos_ComposicaoIde
		{
			get
			{
				return this._Produtos_ComposicaoIde;
			}
			set
			{
				if ((this._Produtos_ComposicaoIde != value))
				{
                    this.SendPropertyChanging();
					this._Produtos_ComposicaoIde = value;
					this.SendPropertyChanged("Produtos_ComposicaoIde");
				}
			}
		}
		
		/// <summary>
		/// Decimal(18,2) keeps two digits after the point, so a quantity of 0.125 cannot be saved
		/// in full.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Quantidade", DbType="Decimal(18,2) NOT NULL")]
		public decimal Quantidade
		{
			get
			{
				return this._Quantidade;
			}
			set
			{
				if ((this._Quantidade != value))
				{
                    this.SendPropertyChanging();
					this._Quantidade = value;
					this.SendPropertyChanged("Quantidade");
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
        /// Each setter passes its own property name as a literal, so the name must match the
        /// property for binding handlers to update the right member.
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
