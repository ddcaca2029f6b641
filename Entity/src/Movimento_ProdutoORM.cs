/*
 * Maps each row of the dbo.Movimento_Produto table to one object for LINQ to SQL, pairing one
 * private field with one property per column through the Storage setting of each ColumnAttribute.
 * Loading a row fills those fields directly, so materialization raises no notifications. Every
 * setter writes only when the value differs, announcing the change first through
 * SendPropertyChanging and afterwards through SendPropertyChanged with the property's name. The
 * key is the three columns Filial, Sequencia and Linha, and ID is an identity column filled by the
 * database. The class holds values only: no property derives or checks any other, so totals, bases
 * and tax values are stored exactly as assigned.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Entity
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Movimento_Produto")]
	public class Movimento_ProdutoORM : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every changing notification of every instance; its empty property name tells a
		/// handler only that something on the object is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ID;
		
		private int _Filial;
		
		private int _Sequencia;
		
		private int _Linha;
		
		private string _Tipo;
		
		private string _Produto;
		
		/// <summary>
		/// _Qtde is the only decimal field whose column keeps four decimal places; every other
		/// decimal column here keeps two.
		/// </summary>
		private decimal _Qtde;
		
		private decimal _Valor_Unit;
		
		private decimal _Valor_Total;
		
		private decimal _Desconto;
		
		private decimal _Valor_Final;
		
		private decimal _Base_ICMS;
		
		private decimal _Valor_ICMS;
		
		private decimal _Base_ICMS_ST;
		
		private decimal _Valor_ICMS_ST;
		
		private decimal _Valor_PIS;
		
		private decimal _Valor_COFINS;
		
		private decimal _Valor_Aprox_Trib;
		
		private string _ICMS_ST;
		
		private string _PIS_COFINS_ST;
		
		private int _CFOP;
		
		private decimal _Total_Custo;
		
		private decimal _ICMS_Perc;
		
		private decimal _Perc_Cred_ICMS;
		
		private decimal _Valor_Cred_ICMS;
		
		private decimal _ICMS_MVA;
		
		private decimal _ICMS_Perc_ST;
		
		private decimal _Valor_Frete;
		
		private decimal _Valor_Seguro;
		
		private decimal _Valor_Outro;
		
		private decimal _Base_IPI;
		
		private decimal _Valor_IPI;
		
		private decimal _Base_PIS;
		
		private decimal _Base_COFINS;
		
		private string _Produto__Tipo;
		
		private string _Produto__Codigo_Grade;
		
		private int _Produto__Tamanho;
		
		private int _Produto__Cor;
		
		private decimal _Comissao;
		
		/// <summary>
		/// Every field starts at its default, so the six NOT NULL string columns must be given
		/// values before the object can be stored: Tipo, Produto, ICMS_ST, PIS_COFINS_ST,
		/// Produto__Tipo and Produto__Codigo_Grade. Numeric columns simply store 0 if left unset.
		/// </summary>
		public Movimento_ProdutoORM()
		{
		}
		
		/// <summary>
		/// ID is excluded from the key. Because IsDbGenerated is set, the IDENTITY column supplies
		/// its value on insert, so a value assigned beforehand is not what gets stored.
		/// AutoSync.Always copies the generated value back into _ID after inserts and updates.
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
				// The inequality check keeps repeated assignments of the same value from raising
				// notifications; setting ID to 7 twice raises the pair of events only the first
				// time.
				if ((this._ID != value))
				{
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// Filial, Sequencia and Linha together form the primary key, so (1, 10, 1) and (1, 10, 2)
		/// are distinct rows, while a second (1, 10, 1) would collide.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sequencia", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int Sequencia
		{
			get
			{
				return this._Sequencia;
			}
			set
			{
				if ((this._Sequencia != value))
				{
					this.SendPropertyChanging();
					this._Sequencia = value;
					this.SendPropertyChanged("Sequencia");
				}
			}
		}
		
		/// <summary>
		/// Linha is the last key part; rows that share Filial and Sequencia are told apart only by
		/// it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Linha", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int Linha
		{
			get
			{
				return this._Linha;
			}
			set
			{
				if ((this._Linha != value))
				{
					this.SendPropertyChanging();
					this._Linha = value;
					this.SendPropertyChanged("Linha");
				}
			}
		}
		
		/// <summary>
		/// Tipo's column holds at most one character. The setter does not check length, so a longer
		/// string is only caught when the row reaches the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tipo", DbType="VarChar(1) NOT NULL", CanBeNull=false)]
		public string Tipo
		{
			get
			{
				return this._Tipo;
			}
			set
			{
				if ((this._Tipo != value))
				{
					this.SendPropertyChanging();
					this._Tipo = value;
					this.SendPropertyChanged("Tipo");
				}
			}
		}
		
		/// <summary>
		/// Unlike the stock table, Produto is not a key column here, so the same Produto can appear
		/// on many rows; it holds up to 30 characters and may not be null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Produto", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Produto
		{
			get
			{
				return this._Produto;
			}
			set
			{
				// String != compares contents, so an equal string from another instance counts as
				// no change.
				if ((this._Produto != value))
				{
					this.SendPropertyChanging();
					this._Produto = value;
					this.SendPropertyChanged("Produto");
				}
			}
		}
		
		/// <summary>
		/// Decimal(18,4) stores 1.2345 exactly, while 1.23456 has one decimal place too many for
		/// the column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Qtde", DbType="Decimal(18,4) NOT NULL")]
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
		
		/// <summary>
		/// Valor_Unit, Valor_Total, Desconto and Valor_Final are independent columns; no setter
		/// computes one from the others, so any arithmetic between them must be done before
		/// assignment.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_Unit", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_Unit
		{
			get
			{
				return this._Valor_Unit;
			}
			set
			{
				if ((this._Valor_Unit != value))
				{
					this.SendPropertyChanging();
					this._Valor_Unit = value;
					this.SendPropertyChanged("Valor_Unit");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_Total", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_Total
		{
			get
			{
				return this._Valor_Total;
			}
			set
			{
				if ((this._Valor_Total != value))
				{
					this.SendPropertyChanging();
					this._Valor_Total = value;
					this.SendPropertyChanged("Valor_Total");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Desconto", DbType="Decimal(18,2) NOT NULL")]
		public decimal Desconto
		{
			get
			{
				return this._Desconto;
			}
			set
			{
				if ((this._Desconto != value))
				{
					this.SendPropertyChanging();
					this._Desconto = value;
					this.SendPropertyChanged("Desconto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_Final", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_Final
		{
			get
			{
				return this._Valor_Final;
			}
			set
			{
				if ((this._Valor_Final != value))
				{
					this.SendPropertyChanging();
					this._Valor_Final = value;
					this.SendPropertyChanged("Valor_Final");
				}
			}
		}
		
		/// <summary>
		/// Each base and value pair, here Base_ICMS and Valor_ICMS, is stored as given at two
		/// decimal places; neither is derived from the other or from a percentage.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Base_ICMS", DbType="Decimal(18,2) NOT NULL")]
		public decimal Base_ICMS
		{
			get
			{
				return this._Base_ICMS;
			}
			set
			{
				if ((this._Base_ICMS != value))
				{
					this.SendPropertyChanging();
					this._Base_ICMS = value;
					this.SendPropertyChanged("Base_ICMS");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_ICMS", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_ICMS
		{
			get
			{
				return this._Valor_ICMS;
			}
			set
			{
				if ((this._Valor_ICMS != value))
				{
					this.SendPropertyChanging();
					this._Valor_ICMS = value;
					this.SendPropertyChanged("Valor_ICMS");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Base_ICMS_ST", DbType="Decimal(18,2) NOT NULL")]
		public decimal Base_ICMS_ST
		{
			get
			{
				return this._Base_ICMS_ST;
			}
			set
			{
				if ((this._Base_ICMS_ST != value))
				{
					this.SendPropertyChanging();
					this._Base_ICMS_ST = value;
					this.SendPropertyChanged("Base_ICMS_ST");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_ICMS_ST", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_ICMS_ST
		{
			get
			{
				return this._Valor_ICMS_ST;
			}
			set
			{
				if ((this._Valor_ICMS_ST != value))
				{
					this.SendPropertyChanging();
					this._Valor_ICMS_ST = value;
					this.SendPropertyChanged("Valor_ICMS_ST");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_PIS", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_PIS
		{
			get
			{
				return this._Valor_PIS;
			}
			set
			{
				if ((this._Valor_PIS != value))
				{
					this.SendPropertyChanging();
					this._Valor_PIS = value;
					this.SendPropertyChanged("Valor_PIS");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_COFINS", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_COFINS
		{
			get
			{
				return this._Valor_COFINS;
			}
			set
			{
				if ((this._Valor_COFINS != value))
				{
					this.SendPropertyChanging();
					this._Valor_COFINS = value;
					this.SendPropertyChanged("Valor_COFINS");
				}
			}
		}
		
		/// <summary>
		/// Valor_Aprox_Trib is stored as assigned, like the other amounts, with two decimal places.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_Aprox_Trib", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_Aprox_Trib
		{
			get
			{
				return this._Valor_Aprox_Trib;
			}
			set
			{
				if ((this._Valor_Aprox_Trib != value))
				{
					this.SendPropertyChanging();
					this._Valor_Aprox_Trib = value;
					this.SendPropertyChanged("Valor_Aprox_Trib");
				}
			}
		}
		
		/// <summary>
		/// ICMS_ST and PIS_COFINS_ST are short codes of up to five characters in NOT NULL columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ICMS_ST", DbType="VarChar(5) NOT NULL", CanBeNull=false)]
		public string ICMS_ST
		{
			get
			{
				return this._ICMS_ST;
			}
			set
			{
				if ((this._ICMS_ST != value))
				{
					this.SendPropertyChanging();
					this._ICMS_ST = value;
					this.SendPropertyChanged("ICMS_ST");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PIS_COFINS_ST", DbType="VarChar(5) NOT NULL", CanBeNull=false)]
		public string PIS_COFINS_ST
		{
			get
			{
				return this._PIS_COFINS_ST;
			}
			set
			{
				if ((this._PIS_COFINS_ST != value))
				{
					this.SendPropertyChanging();
					this._PIS_COFINS_ST = value;
					this.SendPropertyChanged("PIS_COFINS_ST");
				}
			}
		}
		
		/// <summary>
		/// CFOP is kept as an integer, so any leading zeros in a textual form would not survive a
		/// round trip.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CFOP", DbType="Int NOT NULL")]
		public int CFOP
		{
			get
			{
				return this._CFOP;
			}
			set
			{
				if ((this._CFOP != value))
				{
					this.SendPropertyChanging();
					this._CFOP = value;
					this.SendPropertyChanged("CFOP");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Total_Custo", DbType="Decimal(18,2) NOT NULL")]
		public decimal Total_Custo
		{
			get
			{
				return this._Total_Custo;
			}
			set
			{
				if ((this._Total_Custo != value))
				{
					this.SendPropertyChanging();
					this._Total_Custo = value;
					this.SendPropertyChanged("Total_Custo");
				}
			}
		}
		
		/// <summary>
		/// ICMS_Perc and the other rate columns keep two decimal places, so 12.34 is stored
		/// exactly, while 12.345 is not.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ICMS_Perc", DbType="Decimal(18,2) NOT NULL")]
		public decimal ICMS_Perc
		{
			get
			{
				return this._ICMS_Perc;
			}
			set
			{
				if ((this._ICMS_Perc != value))
				{
					this.SendPropertyChanging();
					this._ICMS_Perc = value;
					this.SendPropertyChanged("ICMS_Perc");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Perc_Cred_ICMS", DbType="Decimal(18,2) NOT NULL")]
		public decimal Perc_Cred_ICMS
		{
			get
			{
				return this._Perc_Cred_ICMS;
			}
			set
			{
				if ((this._Perc_Cred_ICMS != value))
				{
					this.SendPropertyChanging();
					this._Perc_Cred_ICMS = value;
					this.SendPropertyChanged("Perc_Cred_ICMS");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_Cred_ICMS", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_Cred_ICMS
		{
			get
			{
				return this._Valor_Cred_ICMS;
			}
			set
			{
				if ((this._Valor_Cred_ICMS != value))
				{
					this.SendPropertyChanging();
					this._Valor_Cred_ICMS = value;
					this.SendPropertyChanged("Valor_Cred_ICMS");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ICMS_MVA", DbType="Decimal(18,2) NOT NULL")]
		public decimal ICMS_MVA
		{
			get
			{
				return this._ICMS_MVA;
			}
			set
			{
				if ((this._ICMS_MVA != value))
				{
					this.SendPropertyChanging();
					this._ICMS_MVA = value;
					this.SendPropertyChanged("ICMS_MVA");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ICMS_Perc_ST", DbType="Decimal(18,2) NOT NULL")]
		public decimal ICMS_Perc_ST
		{
			get
			{
				return this._ICMS_Perc_ST;
			}
			set
			{
				if ((this._ICMS_Perc_ST != value))
				{
					this.SendPropertyChanging();
					this._ICMS_Perc_ST = value;
					this.SendPropertyChanged("ICMS_Perc_ST");
				}
			}
		}
		
		/// <summary>
		/// Valor_Frete, Valor_Seguro and Valor_Outro are separate two-decimal amounts, with no link
		/// in code to Valor_Total or Valor_Final.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_Frete", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_Frete
		{
			get
			{
				return this._Valor_Frete;
			}
			set
			{
				if ((this._Valor_Frete != value))
				{
					this.SendPropertyChanging();
					this._Valor_Frete = value;
					this.SendPropertyChanged("Valor_Frete");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_Seguro", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_Seguro
		{
			get
			{
				return this._Valor_Seguro;
			}
			set
			{
				if ((this._Valor_Seguro != value))
				{
					this.SendPropertyChanging();
					this._Valor_Seguro = value;
					this.SendPropertyChanged("Valor_Seguro");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_Outro", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_Outro
		{
			get
			{
				return this._Valor_Outro;
			}
			set
			{
				if ((this._Valor_Outro != value))
				{
					this.SendPropertyChanging();
					this._Valor_Outro = value;
					this.SendPropertyChanged("Valor_Outro");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Base_IPI", DbType="Decimal(18,2) NOT NULL")]
		public decimal Base_IPI
		{
			get
			{
				return this._Base_IPI;
			}
			set
			{
				if ((this._Base_IPI != value))
				{
					this.SendPropertyChanging();
					this._Base_IPI = value;
					this.SendPropertyChanged("Base_IPI");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_IPI", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_IPI
		{
			get
			{
				return this._Valor_IPI;
			}
			set
			{
				if ((this._Valor_IPI != value))
				{
					this.SendPropertyChanging();
					this._Valor_IPI = value;
					this.SendPropertyChanged("Valor_IPI");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Base_PIS", DbType="Decimal(18,2) NOT NULL")]
		public decimal Base_PIS
		{
			get
			{
				return this._Base_PIS;
			}
			set
			{
				if ((this._Base_PIS != value))
				{
					this.SendPropertyChanging();
					this._Base_PIS = value;
					this.SendPropertyChanged("Base_PIS");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Base_COFINS", DbType="Decimal(18,2) NOT NULL")]
		public decimal Base_COFINS
		{
			get
			{
				return this._Base_COFINS;
			}
			set
			{
				if ((this._Base_COFINS != value))
				{
					this.SendPropertyChanging();
					this._Base_COFINS = value;
					this.SendPropertyChanged("Base_COFINS");
				}
			}
		}
		
		/// <summary>
		/// Produto__Tipo holds at most one character and may not be null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Produto__Tipo", DbType="VarChar(1) NOT NULL", CanBeNull=false)]
		public string Produto__Tipo
		{
			get
			{
				return this._Produto__Tipo;
			}
			set
			{
				if ((this._Produto__Tipo != value))
				{
					this.SendPropertyChanging();
					this._Produto__Tipo = value;
					this.SendPropertyChanged("Produto__Tipo");
				}
			}
		}
		
		/// <summary>
		/// Produto__Codigo_Grade allows up to 40 characters, compared with 30 for Produto.
		/// </summary>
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
		/// Produto__Tamanho and Produto__Cor are NOT NULL integers that stay 0 until set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Produto__Tamanho", DbType="Int NOT NULL")]
		public int Produto__Tamanho
		{
			get
			{
				return this._Produto__Tamanho;
			}
			set
			{
				if ((this._Produto__Tamanho != value))
				{
					this.SendPropertyChanging();
					this._Produto__Tamanho = value;
					this.SendPropertyChanged("Produto__Tamanho");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Produto__Cor", DbType="Int NOT NULL")]
		public int Produto__Cor
		{
			get
			{
				return this._Produto__Cor;
			}
			set
			{
				if ((this._Produto__Cor != value))
				{
					this.SendPropertyChanging();
					this._Produto__Cor = value;
					this.SendPropertyChanged("Produto__Cor");
				}
			}
		}
		
		/// <summary>
		/// Comissao is the last mapped column, stored at two decimal places like the other amounts.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Comissao", DbType="Decimal(18,2) NOT NULL")]
		public decimal Comissao
		{
			get
			{
				return this._Comissao;
			}
			set
			{
				if ((this._Comissao != value))
				{
					this.SendPropertyChanging();
					this._Comissao = value;
					this.SendPropertyChanged("Comissao");
				}
			}
		}
		
		/// <summary>
		/// A change-tracking DataContext subscribes to this event to capture the object's state
		/// before its first edit, so it must fire before any field is written.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Passes the shared empty-name args and does nothing when no handler is attached.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds a fresh args object carrying the property name each time a handler is attached,
		/// after the field already holds the new value.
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
