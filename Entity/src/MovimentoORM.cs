/*
 * Maps each row of the dbo.Movimento table to an object that LINQ to SQL can load, insert and
 * update. The row holds a movement header: totals, tax amounts, freight and carrier fields, the
 * Efetivado and Desefetivado state, and fiscal-printer references. Every column is a private field
 * behind a property. Each setter does nothing when the new value equals the old one; otherwise it
 * raises PropertyChanging, stores the value, then raises PropertyChanged with the property's name.
 * LINQ to SQL writes the fields directly through each column's Storage name when loading, so
 * loading raises no events, and only later assignments reach its change tracker.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace Entity {
	/// <summary>
	/// The Table attribute binds the class to dbo.Movimento. Only members with a Column attribute
	/// take part in queries and updates, so a property added without one is never loaded or saved.
	/// </summary>
	[Table(Name="dbo.Movimento")]
	public class MovimentoORM : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance is passed for every PropertyChanging notification, so no arguments
		/// are allocated per assignment. Because of this, a changing handler cannot tell which
		/// property is about to change; the name only arrives in the PropertyChanged event that
		/// follows.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Each backing field below is the Storage target of exactly one column. LINQ to SQL reads
		/// and writes these fields directly, bypassing the setters, so renaming a field without
		/// also updating its Storage string breaks the mapping.
		/// </summary>
		private int _ID;

		private int _Filial;

		private int _Sequencia;

		private string _Identificador;

		private string _Tipo;

		private int _Operacao;

		private string _Tipo_Operacao;

		private System.DateTime _Data;

		/// <summary>
		/// Declared as long to match the BigInt column, unlike the other numeric reference columns
		/// here, which are int.
		/// </summary>
		private long _Cli_For;

		private int _Operador;

		private int _Vendedor;

		private string _Nota_Entrada;

		private System.DateTime _Nota_Entrada_Emissao;

		private string _Observacao;

		private string _Ref_Interna;

		private string _Tabela_Preco;

		private System.DateTime _Data_Alteracao;

		private decimal _Total_Produtos;

		private decimal _Total_Desconto;

		private decimal _Total_Final;

		private decimal _Base_ICMS;

		private decimal _Valor_ICMS;

		private decimal _Base_ICMS_ST;

		private decimal _Valor_ICMS_ST;

		private decimal _Valor_PIS;

		private decimal _Valor_COFINS;

		private decimal _Valor_Aprox_Trib;

		private int _Frete_Tipo;

		private bool _Efetivado;

		private System.DateTime _Efetivado_Data;

		private int _Efetivado_Por;

		private bool _Desefetivado;

		private System.DateTime _Desefetivado_Data;

		private int _Desefetivado_Por;

		private string _NFe_Identificador;

		private string _NFCe_Identificador;

		private int _Caixa;

		private decimal _Valor_Frete;

		private int _Transportadora_ID;

		private string _Transp_Por;

		private string _Transp_Fisica_Juridica;

		private string _Transp_CNPJ;

		private string _Transp_Nome;

		private string _Transp_Tipo_IE;

		private string _Transp_IE;

		private string _Transp_Endereco;

		private string _Transp_Numero;

		private string _Transp_Complemento;

		private string _Transp_Bairro;

		private string _Transp_Cidade;

		private string _Transp_UF;

		private string _Transp_Placa;

		private string _Transp_Placa_UF;

		private string _Transp_RNTC;

		private string _Transp_Qtde;

		private string _Transp_Especie;

		private string _Transp_Marca;

		private string _Transp_Numeracao;

		private decimal _Peso_Liquido;

		private decimal _Peso_Bruto;

		private int _Pagamento_Frete;

		private decimal _Valor_ICMS_Desonerado;

		private bool _Cupom;

		private int _CCF;

		private int _COO;

		private string _CF_Imp_Modelo;

		private string _CF_Imp_Serial;

		private int _Troca_Sequencia;

		/// <summary>
		/// Leaves every field at its default: 0, false, null strings and the default DateTime. The
		/// string columns are NOT NULL, and the default DateTime lies below the range the SQL
		/// DateTime type accepts. A new instance therefore needs every string and date property
		/// assigned before it is inserted, or the row is refused when changes are submitted.
		/// </summary>
		public MovimentoORM()
		{
		}
		
		/// <summary>
		/// With IsDbGenerated set, LINQ to SQL leaves ID out of the INSERT and reads the identity
		/// value back afterwards. AutoSync.Always makes it read the value back after updates too,
		/// so anything code assigns before an insert is replaced. ID is not part of the primary
		/// key, so identity lookups use Filial and Sequencia instead.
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
				// This comparison is what suppresses redundant notifications: assigning the value
				// already held raises neither event, and the change tracker records nothing.
				if ((this._ID != value))
				{
                    // PropertyChanging must fire before the field is overwritten. LINQ to SQL uses
                    // it to take a copy of the entity's original values. If the assignment came
                    // first, the copy would already contain the new value and the update would
                    // look like no change.
                    this.SendPropertyChanging();
					this._ID = value;
                    // The string must match the property name exactly, because listeners such as
                    // data binding look the property up by this name. A renamed property with a
                    // stale string notifies the wrong member, or none.
                    this.SendPropertyChanged("ID");
				}
			}
		}
		
		/// <summary>
		/// Filial and Sequencia together form the primary key. LINQ to SQL uses them to match
		/// loaded rows to objects already in its identity cache, and in the WHERE clause of updates
		/// and deletes. It does not allow identity members to change on an object it is already
		/// tracking, so set them before inserting or attaching.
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
		
		/// <summary>
		/// This is the second half of the composite key, so two rows may share a Sequencia value as
		/// long as their Filial differs.
		/// </summary>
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
		/// CanBeNull=false records that the column holds no nulls, but the setter accepts null
		/// without complaint. The NOT NULL column is where such a value is finally refused.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Identificador", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Identificador
		{
			get
			{
				return this._Identificador;
			}
			set
			{
				// For strings, != compares contents rather than references, and it is ordinal and
				// case-sensitive. Assigning an equal string built elsewhere raises no events,
				// while changing only letter case, as in "a" to "A", counts as a change.
				if ((this._Identificador != value))
				{
                    this.SendPropertyChanging();
					this._Identificador = value;
                    this.SendPropertyChanged("Identificador");
				}
			}
		}
		
		/// <summary>
		/// The column holds one character. Nothing here checks the length of the assigned string,
		/// so an over-long value is only caught by the database.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Operacao", DbType="Int NOT NULL")]
		public int Operacao
		{
			get
			{
				return this._Operacao;
			}
			set
			{
				if ((this._Operacao != value))
				{
                    this.SendPropertyChanging();
					this._Operacao = value;
                    this.SendPropertyChanged("Operacao");
				}
			}
		}
		
		/// <summary>
		/// VarChar(5): as with the other text columns, the declared size is enforced only by the
		/// database, not by this setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tipo_Operacao", DbType="VarChar(5) NOT NULL", CanBeNull=false)]
		public string Tipo_Operacao
		{
			get
			{
				return this._Tipo_Operacao;
			}
			set
			{
				if ((this._Tipo_Operacao != value))
				{
                    this.SendPropertyChanging();
					this._Tipo_Operacao = value;
                    this.SendPropertyChanged("Tipo_Operacao");
				}
			}
		}
		
		/// <summary>
		/// Data is NOT NULL and typed DateTime, so it needs a value within the SQL DateTime range
		/// on every row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data", DbType="DateTime NOT NULL")]
		public System.DateTime Data
		{
			get
			{
				return this._Data;
			}
			set
			{
				// DateTime inequality compares ticks only. A value with the same ticks but a
				// different Kind counts as unchanged and raises no events; the Kind would not
				// survive the DateTime column in any case.
				if ((this._Data != value))
				{
                    this.SendPropertyChanging();
					this._Data = value;
                    this.SendPropertyChanged("Data");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cli_For", DbType="BigInt NOT NULL")]
		public long Cli_For
		{
			get
			{
				return this._Cli_For;
			}
			set
			{
				if ((this._Cli_For != value))
				{
                    this.SendPropertyChanging();
					this._Cli_For = value;
                    this.SendPropertyChanged("Cli_For");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Operador", DbType="Int NOT NULL")]
		public int Operador
		{
			get
			{
				return this._Operador;
			}
			set
			{
				if ((this._Operador != value))
				{
                    this.SendPropertyChanging();
					this._Operador = value;
                    this.SendPropertyChanged("Operador");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Vendedor", DbType="Int NOT NULL")]
		public int Vendedor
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nota_Entrada", DbType="VarChar(10) NOT NULL", CanBeNull=false)]
		public string Nota_Entrada
		{
			get
			{
				return this._Nota_Entrada;
			}
			set
			{
				if ((this._Nota_Entrada != value))
				{
                    this.SendPropertyChanging();
					this._Nota_Entrada = value;
                    this.SendPropertyChanged("Nota_Entrada");
				}
			}
		}
		
		/// <summary>
		/// Being NOT NULL, this column needs an in-range date on every row whatever Tipo holds;
		/// there is no null available to mark it as absent.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nota_Entrada_Emissao", DbType="DateTime NOT NULL")]
		public System.DateTime Nota_Entrada_Emissao
		{
			get
			{
				return this._Nota_Entrada_Emissao;
			}
			set
			{
				if ((this._Nota_Entrada_Emissao != value))
				{
                    this.SendPropertyChanging();
					this._Nota_Entrada_Emissao = value;
                    this.SendPropertyChanged("Nota_Entrada_Emissao");
				}
			}
		}
		
		/// <summary>
		/// Observacao is limited to 150 characters by the column, and the setter neither trims nor
		/// truncates.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Observacao", DbType="VarChar(150) NOT NULL", CanBeNull=false)]
		public string Observacao
		{
			get
			{
				return this._Observacao;
			}
			set
			{
				if ((this._Observacao != value))
				{
                    this.SendPropertyChanging();
					this._Observacao = value;
                    this.SendPropertyChanged("Observacao");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ref_Interna", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Ref_Interna
		{
			get
			{
				return this._Ref_Interna;
			}
			set
			{
				if ((this._Ref_Interna != value))
				{
                    this.SendPropertyChanging();
					this._Ref_Interna = value;
                    this.SendPropertyChanged("Ref_Interna");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tabela_Preco", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Tabela_Preco
		{
			get
			{
				return this._Tabela_Preco;
			}
			set
			{
				if ((this._Tabela_Preco != value))
				{
                    this.SendPropertyChanging();
					this._Tabela_Preco = value;
                    this.SendPropertyChanged("Tabela_Preco");
				}
			}
		}
		
		/// <summary>
		/// This class does not touch Data_Alteracao when other properties change. Callers must set
		/// it like any other column if they want it kept current.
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
		
		/// <summary>
		/// Money columns are Decimal(18,2), so the database keeps two decimal places for each of
		/// them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Total_Produtos", DbType="Decimal(18,2) NOT NULL")]
		public decimal Total_Produtos
		{
			get
			{
				return this._Total_Produtos;
			}
			set
			{
				// Decimal inequality ignores trailing zeros. Replacing 10.5m with 10.50m raises no
				// events and is not saved as a change, whereas 10.5m to 10.51m is.
				if ((this._Total_Produtos != value))
				{
                    this.SendPropertyChanging();
					this._Total_Produtos = value;
                    this.SendPropertyChanged("Total_Produtos");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Total_Desconto", DbType="Decimal(18,2) NOT NULL")]
		public decimal Total_Desconto
		{
			get
			{
				return this._Total_Desconto;
			}
			set
			{
				if ((this._Total_Desconto != value))
				{
                    this.SendPropertyChanging();
					this._Total_Desconto = value;
                    this.SendPropertyChanged("Total_Desconto");
				}
			}
		}
		
		/// <summary>
		/// Total_Final is stored, not computed. Nothing here derives it from Total_Produtos and
		/// Total_Desconto, so callers must keep the three consistent themselves.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Total_Final", DbType="Decimal(18,2) NOT NULL")]
		public decimal Total_Final
		{
			get
			{
				return this._Total_Final;
			}
			set
			{
				if ((this._Total_Final != value))
				{
                    this.SendPropertyChanging();
					this._Total_Final = value;
                    this.SendPropertyChanged("Total_Final");
				}
			}
		}
		
		/// <summary>
		/// The ICMS bases and amounts below are also plain stored values. No relation between a
		/// base and its amount is kept by this class.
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
		/// Any int is accepted here; no set of allowed values is checked on assignment.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Frete_Tipo", DbType="Int NOT NULL")]
		public int Frete_Tipo
		{
			get
			{
				return this._Frete_Tipo;
			}
			set
			{
				if ((this._Frete_Tipo != value))
				{
                    this.SendPropertyChanging();
					this._Frete_Tipo = value;
                    this.SendPropertyChanged("Frete_Tipo");
				}
			}
		}
		
		/// <summary>
		/// Setting Efetivado does not fill Efetivado_Data or Efetivado_Por. The three are
		/// independent columns that callers must set together.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Efetivado", DbType="Bit NOT NULL")]
		public bool Efetivado
		{
			get
			{
				return this._Efetivado;
			}
			set
			{
				if ((this._Efetivado != value))
				{
                    this.SendPropertyChanging();
					this._Efetivado = value;
                    this.SendPropertyChanged("Efetivado");
				}
			}
		}
		
		/// <summary>
		/// NOT NULL, so a row still needs an in-range date here even while Efetivado is false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Efetivado_Data", DbType="DateTime NOT NULL")]
		public System.DateTime Efetivado_Data
		{
			get
			{
				return this._Efetivado_Data;
			}
			set
			{
				if ((this._Efetivado_Data != value))
				{
                    this.SendPropertyChanging();
					this._Efetivado_Data = value;
                    this.SendPropertyChanged("Efetivado_Data");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Efetivado_Por", DbType="Int NOT NULL")]
		public int Efetivado_Por
		{
			get
			{
				return this._Efetivado_Por;
			}
			set
			{
				if ((this._Efetivado_Por != value))
				{
                    this.SendPropertyChanging();
					this._Efetivado_Por = value;
                    this.SendPropertyChanged("Efetivado_Por");
				}
			}
		}
		
		/// <summary>
		/// Desefetivado and its date and user are separate columns as well. This class does not tie
		/// them to Efetivado or to each other.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Desefetivado", DbType="Bit NOT NULL")]
		public bool Desefetivado
		{
			get
			{
				return this._Desefetivado;
			}
			set
			{
				if ((this._Desefetivado != value))
				{
                    this.SendPropertyChanging();
					this._Desefetivado = value;
                    this.SendPropertyChanged("Desefetivado");
				}
			}
		}
		
		/// <summary>
		/// Like every DateTime column here, it must hold an in-range date before insert, since the
		/// field's default falls outside what the SQL DateTime type stores.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Desefetivado_Data", DbType="DateTime NOT NULL")]
		public System.DateTime Desefetivado_Data
		{
			get
			{
				return this._Desefetivado_Data;
			}
			set
			{
				if ((this._Desefetivado_Data != value))
				{
                    this.SendPropertyChanging();
					this._Desefetivado_Data = value;
                    this.SendPropertyChanged("Desefetivado_Data");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Desefetivado_Por", DbType="Int NOT NULL")]
		public int Desefetivado_Por
		{
			get
			{
				return this._Desefetivado_Por;
			}
			set
			{
				if ((this._Desefetivado_Por != value))
				{
                    this.SendPropertyChanging();
					this._Desefetivado_Por = value;
                    this.SendPropertyChanged("Desefetivado_Por");
				}
			}
		}
		
		/// <summary>
		/// NFe_Identificador and NFCe_Identificador are NOT NULL strings, so a row that has neither
		/// identifier still needs a non-null value for each.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NFe_Identificador", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string NFe_Identificador
		{
			get
			{
				return this._NFe_Identificador;
			}
			set
			{
				if ((this._NFe_Identificador != value))
				{
                    this.SendPropertyChanging();
					this._NFe_Identificador = value;
                    this.SendPropertyChanged("NFe_Identificador");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NFCe_Identificador", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string NFCe_Identificador
		{
			get
			{
				return this._NFCe_Identificador;
			}
			set
			{
				if ((this._NFCe_Identificador != value))
				{
                    this.SendPropertyChanging();
					this._NFCe_Identificador = value;
                    this.SendPropertyChanged("NFCe_Identificador");
				}
			}
		}
		
		/// <summary>
		/// Stored as a plain int; no Association maps it to another table, so nothing is loaded
		/// through it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Caixa", DbType="Int NOT NULL")]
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
		
		/// <summary>
		/// Transportadora_ID is a plain int column with no Association. The Transp_ columns below
		/// hold carrier data directly on this row, and this class does not fill them from this ID.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transportadora_ID", DbType="Int NOT NULL")]
		public int Transportadora_ID
		{
			get
			{
				return this._Transportadora_ID;
			}
			set
			{
				if ((this._Transportadora_ID != value))
				{
                    this.SendPropertyChanging();
					this._Transportadora_ID = value;
                    this.SendPropertyChanged("Transportadora_ID");
				}
			}
		}
		
		/// <summary>
		/// This and the other one-character Transp_ codes accept any string in the setter; only the
		/// column size limits them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Por", DbType="VarChar(1) NOT NULL", CanBeNull=false)]
		public string Transp_Por
		{
			get
			{
				return this._Transp_Por;
			}
			set
			{
				if ((this._Transp_Por != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Por = value;
                    this.SendPropertyChanged("Transp_Por");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Fisica_Juridica", DbType="VarChar(1) NOT NULL", CanBeNull=false)]
		public string Transp_Fisica_Juridica
		{
			get
			{
				return this._Transp_Fisica_Juridica;
			}
			set
			{
				if ((this._Transp_Fisica_Juridica != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Fisica_Juridica = value;
                    this.SendPropertyChanged("Transp_Fisica_Juridica");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_CNPJ", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Transp_CNPJ
		{
			get
			{
				return this._Transp_CNPJ;
			}
			set
			{
				if ((this._Transp_CNPJ != value))
				{
                    this.SendPropertyChanging();
					this._Transp_CNPJ = value;
                    this.SendPropertyChanged("Transp_CNPJ");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Nome", DbType="VarChar(60) NOT NULL", CanBeNull=false)]
		public string Transp_Nome
		{
			get
			{
				return this._Transp_Nome;
			}
			set
			{
				if ((this._Transp_Nome != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Nome = value;
                    this.SendPropertyChanged("Transp_Nome");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Tipo_IE", DbType="VarChar(1) NOT NULL", CanBeNull=false)]
		public string Transp_Tipo_IE
		{
			get
			{
				return this._Transp_Tipo_IE;
			}
			set
			{
				if ((this._Transp_Tipo_IE != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Tipo_IE = value;
                    this.SendPropertyChanged("Transp_Tipo_IE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_IE", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Transp_IE
		{
			get
			{
				return this._Transp_IE;
			}
			set
			{
				if ((this._Transp_IE != value))
				{
                    this.SendPropertyChanging();
					this._Transp_IE = value;
                    this.SendPropertyChanged("Transp_IE");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Endereco", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Transp_Endereco
		{
			get
			{
				return this._Transp_Endereco;
			}
			set
			{
				if ((this._Transp_Endereco != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Endereco = value;
                    this.SendPropertyChanged("Transp_Endereco");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Numero", DbType="VarChar(10) NOT NULL", CanBeNull=false)]
		public string Transp_Numero
		{
			get
			{
				return this._Transp_Numero;
			}
			set
			{
				if ((this._Transp_Numero != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Numero = value;
                    this.SendPropertyChanged("Transp_Numero");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Complemento", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Transp_Complemento
		{
			get
			{
				return this._Transp_Complemento;
			}
			set
			{
				if ((this._Transp_Complemento != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Complemento = value;
                    this.SendPropertyChanged("Transp_Complemento");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Bairro", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Transp_Bairro
		{
			get
			{
				return this._Transp_Bairro;
			}
			set
			{
				if ((this._Transp_Bairro != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Bairro = value;
                    this.SendPropertyChanged("Transp_Bairro");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Cidade", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Transp_Cidade
		{
			get
			{
				return this._Transp_Cidade;
			}
			set
			{
				if ((this._Transp_Cidade != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Cidade = value;
                    this.SendPropertyChanged("Transp_Cidade");
				}
			}
		}
		
		/// <summary>
		/// Two-character column. A longer string passes the setter and is only refused by the
		/// database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_UF", DbType="VarChar(2) NOT NULL", CanBeNull=false)]
		public string Transp_UF
		{
			get
			{
				return this._Transp_UF;
			}
			set
			{
				if ((this._Transp_UF != value))
				{
                    this.SendPropertyChanging();
					this._Transp_UF = value;
                    this.SendPropertyChanged("Transp_UF");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Placa", DbType="VarChar(10) NOT NULL", CanBeNull=false)]
		public string Transp_Placa
		{
			get
			{
				return this._Transp_Placa;
			}
			set
			{
				if ((this._Transp_Placa != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Placa = value;
                    this.SendPropertyChanged("Transp_Placa");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Placa_UF", DbType="VarChar(2) NOT NULL", CanBeNull=false)]
		public string Transp_Placa_UF
		{
			get
			{
				return this._Transp_Placa_UF;
			}
			set
			{
				if ((this._Transp_Placa_UF != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Placa_UF = value;
                    this.SendPropertyChanged("Transp_Placa_UF");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_RNTC", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Transp_RNTC
		{
			get
			{
				return this._Transp_RNTC;
			}
			set
			{
				if ((this._Transp_RNTC != value))
				{
                    this.SendPropertyChanging();
					this._Transp_RNTC = value;
                    this.SendPropertyChanged("Transp_RNTC");
				}
			}
		}
		
		/// <summary>
		/// Transp_Qtde is a text column, so values are stored as given and no numeric check applies
		/// here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Qtde", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Transp_Qtde
		{
			get
			{
				return this._Transp_Qtde;
			}
			set
			{
				if ((this._Transp_Qtde != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Qtde = value;
                    this.SendPropertyChanged("Transp_Qtde");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Especie", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Transp_Especie
		{
			get
			{
				return this._Transp_Especie;
			}
			set
			{
				if ((this._Transp_Especie != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Especie = value;
                    this.SendPropertyChanged("Transp_Especie");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Marca", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Transp_Marca
		{
			get
			{
				return this._Transp_Marca;
			}
			set
			{
				if ((this._Transp_Marca != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Marca = value;
                    this.SendPropertyChanged("Transp_Marca");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transp_Numeracao", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Transp_Numeracao
		{
			get
			{
				return this._Transp_Numeracao;
			}
			set
			{
				if ((this._Transp_Numeracao != value))
				{
                    this.SendPropertyChanging();
					this._Transp_Numeracao = value;
                    this.SendPropertyChanged("Transp_Numeracao");
				}
			}
		}
		
		/// <summary>
		/// Weights use Decimal(18,4), four decimal places against two for money. A value such as
		/// 1.2345 therefore fits here but would not fit in a money column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Peso_Liquido", DbType="Decimal(18,4) NOT NULL")]
		public decimal Peso_Liquido
		{
			get
			{
				return this._Peso_Liquido;
			}
			set
			{
				if ((this._Peso_Liquido != value))
				{
                    this.SendPropertyChanging();
					this._Peso_Liquido = value;
                    this.SendPropertyChanged("Peso_Liquido");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Peso_Bruto", DbType="Decimal(18,4) NOT NULL")]
		public decimal Peso_Bruto
		{
			get
			{
				return this._Peso_Bruto;
			}
			set
			{
				if ((this._Peso_Bruto != value))
				{
                    this.SendPropertyChanging();
					this._Peso_Bruto = value;
                    this.SendPropertyChanged("Peso_Bruto");
				}
			}
		}
		
		/// <summary>
		/// Any int is accepted; no range or set of values is checked on assignment.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Pagamento_Frete", DbType="Int NOT NULL")]
		public int Pagamento_Frete
		{
			get
			{
				return this._Pagamento_Frete;
			}
			set
			{
				if ((this._Pagamento_Frete != value))
				{
                    this.SendPropertyChanging();
					this._Pagamento_Frete = value;
                    this.SendPropertyChanged("Pagamento_Frete");
				}
			}
		}
		
		/// <summary>
		/// Stored independently of Valor_ICMS; this class does not adjust one when the other
		/// changes.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_ICMS_Desonerado", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_ICMS_Desonerado
		{
			get
			{
				return this._Valor_ICMS_Desonerado;
			}
			set
			{
				if ((this._Valor_ICMS_Desonerado != value))
				{
                    this.SendPropertyChanging();
					this._Valor_ICMS_Desonerado = value;
                    this.SendPropertyChanged("Valor_ICMS_Desonerado");
				}
			}
		}
		
		/// <summary>
		/// Bit column mapped to bool, so it has only two states and no null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cupom", DbType="Bit NOT NULL")]
		public bool Cupom
		{
			get
			{
				return this._Cupom;
			}
			set
			{
				if ((this._Cupom != value))
				{
                    this.SendPropertyChanging();
					this._Cupom = value;
                    this.SendPropertyChanged("Cupom");
				}
			}
		}
		
		/// <summary>
		/// CCF and COO are plain ints with no uniqueness or range enforced by this class.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CCF", DbType="Int NOT NULL")]
		public int CCF
		{
			get
			{
				return this._CCF;
			}
			set
			{
				if ((this._CCF != value))
				{
                    this.SendPropertyChanging();
					this._CCF = value;
                    this.SendPropertyChanged("CCF");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_COO", DbType="Int NOT NULL")]
		public int COO
		{
			get
			{
				return this._COO;
			}
			set
			{
				if ((this._COO != value))
				{
                    this.SendPropertyChanging();
					this._COO = value;
                    this.SendPropertyChanged("COO");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CF_Imp_Modelo", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string CF_Imp_Modelo
		{
			get
			{
				return this._CF_Imp_Modelo;
			}
			set
			{
				if ((this._CF_Imp_Modelo != value))
				{
                    this.SendPropertyChanging();
					this._CF_Imp_Modelo = value;
                    this.SendPropertyChanged("CF_Imp_Modelo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CF_Imp_Serial", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string CF_Imp_Serial
		{
			get
			{
				return this._CF_Imp_Serial;
			}
			set
			{
				if ((this._CF_Imp_Serial != value))
				{
                    this.SendPropertyChanging();
					this._CF_Imp_Serial = value;
                    this.SendPropertyChanged("CF_Imp_Serial");
				}
			}
		}
		
		/// <summary>
		/// Plain int with no Association to another Movimento row, so no related row is loaded
		/// through it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Troca_Sequencia", DbType="Int NOT NULL")]
		public int Troca_Sequencia
		{
			get
			{
				return this._Troca_Sequencia;
			}
			set
			{
				if ((this._Troca_Sequencia != value))
				{
                    this.SendPropertyChanging();
					this._Troca_Sequencia = value;
                    this.SendPropertyChanged("Troca_Sequencia");
				}
			}
		}
		
		/// <summary>
		/// LINQ to SQL's DataContext subscribes here on the entities it tracks. Handlers run
		/// synchronously inside the setter, before the new value is stored.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Handlers run after the field is stored, so reading the property inside them returns the
		/// new value.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Virtual, so a derived class can replace how every setter announces a change. An override
		/// that stops raising the event would leave the change tracker unaware of later edits.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// With no subscriber the event is null. The check lets setters run on objects that
			// nothing is watching, such as a new instance before it is inserted.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing notification, this builds new arguments on each call so that
		/// handlers receive the name of the property that changed.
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
#pragma warning restore 1591
