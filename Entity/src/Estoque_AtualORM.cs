/*
 * Maps each row of the dbo.Estoque_Atual table to one object for LINQ to SQL, with one private
 * field per column and a public property that the mapping attributes tie to that field through
 * Storage. Because Storage names the field, rows loaded from the database fill the fields directly
 * and raise no events. Every setter compares the new value with the stored one and, only when they
 * differ, calls SendPropertyChanging, writes the field, then calls SendPropertyChanged with the
 * property's name. Rows are keyed by Filial and Produto together, while ID is filled by the
 * database.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Estoque_Atual")]
	public class Estoque_AtualORM : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args object with an empty property name serves every changing notification,
		/// so handlers learn that the object is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _Filial;
		
		private string _Produto;
		
		private decimal _Qtde;
		
		private decimal _Estoque_Minimo;
		
		private decimal _Estoque_Ideal;
		
		private System.DateTime _Data_Alteracao;
		
		private bool _Iniciado;
		
		private string _Produto__Codigo_Grade;

		private int _Tamanho;

		private int _Cor;

		/// <summary>
		/// Every field starts at its default: 0, false, null strings and DateTime.MinValue.
		/// Data_Alteracao therefore needs a real date before insert, since DateTime.MinValue lies
		/// before the earliest value a SQL Server DateTime column can hold.
		/// </summary>
		public Estoque_AtualORM()
		{
		}
		
		/// <summary>
		/// ID is not part of the key. IsDbGenerated leaves its value to the IDENTITY column, so a
		/// value set here before insert is not the one stored. AutoSync.Always reads the generated
		/// value back into _ID after inserts and updates.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.Always, DbType="Int NOT NULL IDENTITY", IsDbGenerated=true)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				// When the value is unchanged, neither notification is raised and the field is not
				// written; setting ID to 5 when it is already 5 raises nothing.
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// Filial and Produto together form the primary key, so two rows may share a Filial only if
		/// their Produto differs, e.g. (1, "A") and (1, "B").
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Filial", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Produto", DbType="VarChar(30) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string Produto
		{
			get
			{
				return this._Produto;
			}
			set
			{
				// String != compares contents, so assigning an equal string held by a different
				// instance raises no events.
				if ((this._Produto != value))
				{
					this.SendPropertyChanging();
					this._Produto = value;
					this.SendPropertyChanged("Produto");
				}
			}
		}
		
		/// <summary>
		/// Qtde, Estoque_Minimo and Estoque_Ideal keep two decimal places in the database. A value
		/// such as 1.2345 is held in memory but cannot be stored exactly.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Qtde", DbType="Decimal(18,2) NOT NULL")]
		public decimal Qtde
		{
			get
			{
				return this._Qtde;
			}
			set
			{
				if ((this._Qtde != value))
				{
					this.SendPropertyChanging();
					this._Qtde = value;
					this.SendPropertyChanged("Qtde");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Estoque_Minimo", DbType="Decimal(18,2) NOT NULL")]
		public decimal Estoque_Minimo
		{
			get
			{
				return this._Estoque_Minimo;
			}
			set
			{
				if ((this._Estoque_Minimo != value))
				{
					this.SendPropertyChanging();
					this._Estoque_Minimo = value;
					this.SendPropertyChanged("Estoque_Minimo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Estoque_Ideal", DbType="Decimal(18,2) NOT NULL")]
		public decimal Estoque_Ideal
		{
			get
			{
				return this._Estoque_Ideal;
			}
			set
			{
				if ((this._Estoque_Ideal != value))
				{
					this.SendPropertyChanging();
					this._Estoque_Ideal = value;
					this.SendPropertyChanged("Estoque_Ideal");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Iniciado", DbType="Bit NOT NULL")]
		public bool Iniciado
		{
			get
			{
				return this._Iniciado;
			}
			set
			{
				if ((this._Iniciado != value))
				{
					this.SendPropertyChanging();
					this._Iniciado = value;
					this.SendPropertyChanged("Iniciado");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Produto__Codigo_Grade", DbType="VarChar(40) NOT NULL", CanBeNull=false)]
		public string Produto__Codigo_Grade
		{
			get
			{
				return this._Produto__Codigo_Grade;
			}
			set
			{
				if ((this._Produto__Codigo_Grade != value))
				{
					this.SendPropertyChanging();
					this._Produto__Codigo_Grade = value;
					this.SendPropertyChanged("Produto__Codigo_Grade");
				}
			}
		}

		/// <summary>
		/// Tamanho and Cor are NOT NULL integer columns outside the key and stay 0 on a new
		/// instance until set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Tamanho", DbType = "Int NOT NULL")]
		public int Tamanho
		{
			get
			{
				return this._Tamanho;
			}
			set
			{
				if ((this._Tamanho != value))
				{
					this.SendPropertyChanging();
					this._Tamanho = value;
					this.SendPropertyChanged("Tamanho");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Cor", DbType = "Int NOT NULL")]
		public int Cor
		{
			get
			{
				return this._Cor;
			}
			set
			{
				if ((this._Cor != value))
				{
					this.SendPropertyChanging();
					this._Cor = value;
					this.SendPropertyChanged("Cor");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raised before the field is written, so a listener can still read the old value from the
		/// object.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Raised after the write with the property's own name; a new args object is built per
		/// call, and nothing is raised when no handler is attached.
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
