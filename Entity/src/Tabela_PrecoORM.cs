/*
 * Maps rows of dbo.Tabela_Precos to objects for LINQ to SQL, with a Guid primary key Ide, a
 * VarChar(30) Nome, a Custo bit and a change date. Setters raise PropertyChanging before storing a
 * new value and PropertyChanged after. They skip both events when the value equals the stored one,
 * so a tracking DataContext sees only real changes.
 */
namespace Entity
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System.ComponentModel;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Tabela_Precos")]
	public class Tabela_PrecoORM : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private System.Guid _Ide;
		
		private string _Nome;
		
		private bool _Custo;
		
		private System.DateTime _Data_Alteracao;
		
		public Tabela_PrecoORM()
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
		/// The column holds at most 30 characters and is declared non-nullable, but the constructor
		/// leaves the field null, so Nome needs a value before the row is inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nome", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Custo", DbType="Bit NOT NULL")]
		public bool Custo
		{
			get
			{
				return this._Custo;
			}
			set
			{
				if ((this._Custo != value))
				{
                    this.SendPropertyChanging();
					this._Custo = value;
					this.SendPropertyChanged("Custo");
				}
			}
		}
		
		/// <summary>
		/// The field starts at the default DateTime in year 1, which the SQL Server DateTime type
		/// cannot hold, so it must be set before insert.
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

        /// <summary>
        /// This raise passes the one static args object with an empty name, so it allocates nothing
        /// but gives handlers no property name.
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
