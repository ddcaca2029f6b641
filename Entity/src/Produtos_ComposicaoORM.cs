/*
 * Maps rows of dbo.Produtos_Composicao to objects for LINQ to SQL: a Guid key Ide, a VarChar(30)
 * ProdutoCodigo and a BaixarEstoque bit. Setters fire PropertyChanging before writing the field
 * and PropertyChanged after it, and do nothing when the value is unchanged.
 */
namespace Entity
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System.ComponentModel;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Produtos_Composicao")]
	public class Produtos_ComposicaoORM : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private System.Guid _Ide;
		
		private string _ProdutoCodigo;
		
		private bool _BaixarEstoque;
		
		public Produtos_ComposicaoORM()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProdutoCodigo", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string ProdutoCodigo
		{
			get
			{
				return this._ProdutoCodigo;
			}
			set
			{
				// String != compares text, not references, so assigning the same characters from
				// another string instance raises no events and marks nothing as changed.
				if ((this._ProdutoCodigo != value))
				{
                    this.SendPropertyChanging();
					this._ProdutoCodigo = value;
					this.SendPropertyChanged("ProdutoCodigo");
				}
			}
		}
		
		/// <summary>
		/// Bit NOT NULL maps straight to bool, and a new object holds false until this is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BaixarEstoque", DbType="Bit NOT NULL")]
		public bool BaixarEstoque
		{
			get
			{
				return this._BaixarEstoque;
			}
			set
			{
				if ((this._BaixarEstoque != value))
				{
                    this.SendPropertyChanging();
					this._BaixarEstoque = value;
					this.SendPropertyChanged("BaixarEstoque");
				}
			}
		}

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check skips the raise when nothing has subscribed, as with an object that no
        /// tracking DataContext is watching.
        /// </summary>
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
