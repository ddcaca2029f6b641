/*
 * Maps one row of dbo.Produtos for LINQ to SQL, with Codigo as primary key and one property for
 * each column. Each setter compares the new value with its backing field and acts only on a
 * change: it raises PropertyChanging, stores the value, then raises PropertyChanged with the
 * property's name. A DataContext that loads this type hears these events, takes a snapshot of the
 * original values and marks the object as modified. When rows are read, values go straight into
 * the backing fields named in each Storage setting, so loading raises no events.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Entity {
	[Table(Name = "dbo.Produtos")]
	public class ProdutoORM : INotifyPropertyChanging, INotifyPropertyChanged {

		/// <summary>
		/// One shared instance with an empty name is sent for every PropertyChanging, so listeners
		/// learn that the object is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Every backing field below is named in a Column Storage setting, and LINQ to SQL reads
		/// and writes it directly. Renaming a field without updating its Storage string breaks the
		/// mapping.
		/// </summary>
		private string _Codigo;

		private string _Codigo_Ordenacao;

		private string _Nome;

		private string _Tipo;

		private int _Classe;

		private int _Subclasse;

		private int _Grupo;

		private int _Familia;

		private int _Classe_Imposto;

		private string _Unidade_Venda;

		private string _NCM;

		private bool _Controlar_Estoque;

		private bool _Fracionado;

		private bool _Inativo;

		private bool _Complemento;

		private string _Obs;

		private string _Codigo_Fabricante1;

		private string _Codigo_Fabricante2;

		private decimal _Custo1;

		private decimal _Preco1;

		private decimal _Preco2;

		private decimal _Preco3;

		private decimal _Preco4;

		private decimal _Preco5;

		private decimal _Preco6;

		private System.DateTime _Data_Cadastro;

		private System.DateTime _Ultima_Alteracao;

		private bool _Comissao_Sobrepoe;

		private decimal _Comissao_Perc;

		private decimal _Comissao_Valor;

		private bool _Exportar_Balanca;

		private int _Departamento;

		private decimal _Margem;

		private string _Localizacao;

		private System.Guid _CEST;

		private bool _Insumo;

		private bool _Fabricado;

		/// <summary>
		/// LINQ to SQL needs a parameterless constructor to build objects from rows. Until
		/// assigned, every field keeps its type's default value.
		/// </summary>
		public ProdutoORM() {
		}

		/// <summary>
		/// As IsPrimaryKey, this is the identity the DataContext uses to track the row. VarChar(30)
		/// is not checked here, so a longer string is rejected only by the database.
		/// </summary>
		[Column(Storage = "_Codigo", DbType = "VarChar(30) NOT NULL", CanBeNull = false, IsPrimaryKey = true)]
		public string Codigo {
			get {
				return this._Codigo;
			}
			set {
				// For strings, != compares text by value, so assigning the same text again raises
				// no events and leaves the object unmodified.
				if ((this._Codigo != value)) {
					// Changing is raised before the field is overwritten so a change tracker can
					// still capture the old value. If the steps were swapped, the new value would
					// be recorded as the original.
					this.SendPropertyChanging();
					this._Codigo = value;
					// The name passed here must match the property name, or bound listeners will
					// not refresh.
					this.SendPropertyChanged("Codigo");
				}
			}
		}

		[Column(Storage = "_Codigo_Ordenacao", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
		public string Codigo_Ordenacao {
			get {
				return this._Codigo_Ordenacao;
			}
			set {
				if ((this._Codigo_Ordenacao != value)) {
					this.SendPropertyChanging();
					this._Codigo_Ordenacao = value;
					this.SendPropertyChanged("Codigo_Ordenacao");
				}
			}
		}

		[Column(Storage = "_Nome", DbType = "VarChar(100) NOT NULL", CanBeNull = false)]
		public string Nome {
			get {
				return this._Nome;
			}
			set {
				if ((this._Nome != value)) {
					this.SendPropertyChanging();
					this._Nome = value;
					this.SendPropertyChanged("Nome");
				}
			}
		}

		/// <summary>
		/// Tipo holds a single character in a string, so any longer text fails only when stored.
		/// </summary>
		[Column(Storage = "_Tipo", DbType = "VarChar(1) NOT NULL", CanBeNull = false)]
		public string Tipo {
			get {
				return this._Tipo;
			}
			set {
				if ((this._Tipo != value)) {
					this.SendPropertyChanging();
					this._Tipo = value;
					this.SendPropertyChanged("Tipo");
				}
			}
		}

		/// <summary>
		/// Int, Bit, Decimal, DateTime and UniqueIdentifier columns map to value types, so
		/// CanBeNull is left unset and a C# null never reaches these columns.
		/// </summary>
		[Column(Storage = "_Classe", DbType = "Int NOT NULL")]
		public int Classe {
			get {
				return this._Classe;
			}
			set {
				if ((this._Classe != value)) {
					this.SendPropertyChanging();
					this._Classe = value;
					this.SendPropertyChanged("Classe");
				}
			}
		}

		[Column(Storage = "_Subclasse", DbType = "Int NOT NULL")]
		public int Subclasse {
			get {
				return this._Subclasse;
			}
			set {
				if ((this._Subclasse != value)) {
					this.SendPropertyChanging();
					this._Subclasse = value;
					this.SendPropertyChanged("Subclasse");
				}
			}
		}

		[Column(Storage = "_Grupo", DbType = "Int NOT NULL")]
		public int Grupo {
			get {
				return this._Grupo;
			}
			set {
				if ((this._Grupo != value)) {
					this.SendPropertyChanging();
					this._Grupo = value;
					this.SendPropertyChanged("Grupo");
				}
			}
		}

		[Column(Storage = "_Familia", DbType = "Int NOT NULL")]
		public int Familia {
			get {
				return this._Familia;
			}
			set {
				if ((this._Familia != value)) {
					this.SendPropertyChanging();
					this._Familia = value;
					this.SendPropertyChanged("Familia");
				}
			}
		}

		[Column(Storage = "_Classe_Imposto", DbType = "Int NOT NULL")]
		public int Classe_Imposto {
			get {
				return this._Classe_Imposto;
			}
			set {
				if ((this._Classe_Imposto != value)) {
					this.SendPropertyChanging();
					this._Classe_Imposto = value;
					this.SendPropertyChanged("Classe_Imposto");
				}
			}
		}

		/// <summary>
		/// Unidade_Venda and NCM share a limit of 10 characters that is not enforced on the client.
		/// </summary>
		[Column(Storage = "_Unidade_Venda", DbType = "VarChar(10) NOT NULL", CanBeNull = false)]
		public string Unidade_Venda {
			get {
				return this._Unidade_Venda;
			}
			set {
				if ((this._Unidade_Venda != value)) {
					this.SendPropertyChanging();
					this._Unidade_Venda = value;
					this.SendPropertyChanged("Unidade_Venda");
				}
			}
		}

		[Column(Storage = "_NCM", DbType = "VarChar(10) NOT NULL", CanBeNull = false)]
		public string NCM {
			get {
				return this._NCM;
			}
			set {
				if ((this._NCM != value)) {
					this.SendPropertyChanging();
					this._NCM = value;
					this.SendPropertyChanged("NCM");
				}
			}
		}

		[Column(Storage = "_Controlar_Estoque", DbType = "Bit NOT NULL")]
		public bool Controlar_Estoque {
			get {
				return this._Controlar_Estoque;
			}
			set {
				if ((this._Controlar_Estoque != value)) {
					this.SendPropertyChanging();
					this._Controlar_Estoque = value;
					this.SendPropertyChanged("Controlar_Estoque");
				}
			}
		}

		[Column(Storage = "_Fracionado", DbType = "Bit NOT NULL")]
		public bool Fracionado {
			get {
				return this._Fracionado;
			}
			set {
				if ((this._Fracionado != value)) {
					this.SendPropertyChanging();
					this._Fracionado = value;
					this.SendPropertyChanged("Fracionado");
				}
			}
		}

		[Column(Storage = "_Inativo", DbType = "Bit NOT NULL")]
		public bool Inativo {
			get {
				return this._Inativo;
			}
			set {
				if ((this._Inativo != value)) {
					this.SendPropertyChanging();
					this._Inativo = value;
					this.SendPropertyChanged("Inativo");
				}
			}
		}

		[Column(Storage = "_Complemento", DbType = "Bit NOT NULL")]
		public bool Complemento {
			get {
				return this._Complemento;
			}
			set {
				if ((this._Complemento != value)) {
					this.SendPropertyChanging();
					this._Complemento = value;
					this.SendPropertyChanged("Complemento");
				}
			}
		}

		/// <summary>
		/// VarChar(MAX) puts no practical length limit on Obs, unlike the other text columns.
		/// </summary>
		[Column(Storage = "_Obs", DbType = "VarChar(MAX) NOT NULL", CanBeNull = false)]
		public string Obs {
			get {
				return this._Obs;
			}
			set {
				if ((this._Obs != value)) {
					this.SendPropertyChanging();
					this._Obs = value;
					this.SendPropertyChanged("Obs");
				}
			}
		}

		[Column(Storage = "_Codigo_Fabricante1", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
		public string Codigo_Fabricante1 {
			get {
				return this._Codigo_Fabricante1;
			}
			set {
				if ((this._Codigo_Fabricante1 != value)) {
					this.SendPropertyChanging();
					this._Codigo_Fabricante1 = value;
					this.SendPropertyChanged("Codigo_Fabricante1");
				}
			}
		}

		[Column(Storage = "_Codigo_Fabricante2", DbType = "VarChar(30) NOT NULL", CanBeNull = false)]
		public string Codigo_Fabricante2 {
			get {
				return this._Codigo_Fabricante2;
			}
			set {
				if ((this._Codigo_Fabricante2 != value)) {
					this.SendPropertyChanging();
					this._Codigo_Fabricante2 = value;
					this.SendPropertyChanged("Codigo_Fabricante2");
				}
			}
		}

		/// <summary>
		/// Decimal(18,2) keeps two places after the point, so extra fractional digits in the C#
		/// decimal are not stored. For example, 12.345 is not stored as 12.345.
		/// </summary>
		[Column(Storage = "_Custo1", DbType = "Decimal(18,2) NOT NULL")]
		public decimal Custo1 {
			get {
				return this._Custo1;
			}
			set {
				// decimal != compares numeric value, so 5.0 and 5.00 count as equal and raise no
				// events.
				if ((this._Custo1 != value)) {
					this.SendPropertyChanging();
					this._Custo1 = value;
					this.SendPropertyChanged("Custo1");
				}
			}
		}

		[Column(Storage = "_Preco1", DbType = "Decimal(18,2) NOT NULL")]
		public decimal Preco1 {
			get {
				return this._Preco1;
			}
			set {
				if ((this._Preco1 != value)) {
					this.SendPropertyChanging();
					this._Preco1 = value;
					this.SendPropertyChanged("Preco1");
				}
			}
		}

		[Column(Storage = "_Preco2", DbType = "Decimal(18,2) NOT NULL")]
		public decimal Preco2 {
			get {
				return this._Preco2;
			}
			set {
				if ((this._Preco2 != value)) {
					this.SendPropertyChanging();
					this._Preco2 = value;
					this.SendPropertyChanged("Preco2");
				}
			}
		}

		[Column(Storage = "_Preco3", DbType = "Decimal(18,2) NOT NULL")]
		public decimal Preco3 {
			get {
				return this._Preco3;
			}
			set {
				if ((this._Preco3 != value)) {
					this.SendPropertyChanging();
					this._Preco3 = value;
					this.SendPropertyChanged("Preco3");
				}
			}
		}

		[Column(Storage = "_Preco4", DbType = "Decimal(18,2) NOT NULL")]
		public decimal Preco4 {
			get {
				return this._Preco4;
			}
			set {
				if ((this._Preco4 != value)) {
					this.SendPropertyChanging();
					this._Preco4 = value;
					this.SendPropertyChanged("Preco4");
				}
			}
		}

		[Column(Storage = "_Preco5", DbType = "Decimal(18,2) NOT NULL")]
		public decimal Preco5 {
			get {
				return this._Preco5;
			}
			set {
				if ((this._Preco5 != value)) {
					this.SendPropertyChanging();
					this._Preco5 = value;
					this.SendPropertyChanged("Preco5");
				}
			}
		}

		[Column(Storage = "_Preco6", DbType = "Decimal(18,2) NOT NULL")]
		public decimal Preco6 {
			get {
				return this._Preco6;
			}
			set {
				if ((this._Preco6 != value)) {
					this.SendPropertyChanging();
					this._Preco6 = value;
					this.SendPropertyChanged("Preco6");
				}
			}
		}

		/// <summary>
		/// SQL Server DateTime cannot hold dates before 1753, so a value left at default(DateTime)
		/// cannot be stored and needs setting before an insert.
		/// </summary>
		[Column(Storage = "_Data_Cadastro", DbType = "DateTime NOT NULL")]
		public System.DateTime Data_Cadastro {
			get {
				return this._Data_Cadastro;
			}
			set {
				// DateTime != compares ticks only, so a value that differs only in Kind counts as
				// unchanged.
				if ((this._Data_Cadastro != value)) {
					this.SendPropertyChanging();
					this._Data_Cadastro = value;
					this.SendPropertyChanged("Data_Cadastro");
				}
			}
		}

		/// <summary>
		/// Nothing in this class sets Ultima_Alteracao automatically when other properties change.
		/// </summary>
		[Column(Storage = "_Ultima_Alteracao", DbType = "DateTime NOT NULL")]
		public System.DateTime Ultima_Alteracao {
			get {
				return this._Ultima_Alteracao;
			}
			set {
				if ((this._Ultima_Alteracao != value)) {
					this.SendPropertyChanging();
					this._Ultima_Alteracao = value;
					this.SendPropertyChanged("Ultima_Alteracao");
				}
			}
		}

		[Column(Storage = "_Comissao_Sobrepoe", DbType = "Bit NOT NULL")]
		public bool Comissao_Sobrepoe {
			get {
				return this._Comissao_Sobrepoe;
			}
			set {
				if ((this._Comissao_Sobrepoe != value)) {
					this.SendPropertyChanging();
					this._Comissao_Sobrepoe = value;
					this.SendPropertyChanged("Comissao_Sobrepoe");
				}
			}
		}

		/// <summary>
		/// Comissao_Perc and Comissao_Valor are two separate amounts; their setters do not touch
		/// each other or Comissao_Sobrepoe.
		/// </summary>
		[Column(Storage = "_Comissao_Perc", DbType = "Decimal(18,2) NOT NULL")]
		public decimal Comissao_Perc {
			get {
				return this._Comissao_Perc;
			}
			set {
				if ((this._Comissao_Perc != value)) {
					this.SendPropertyChanging();
					this._Comissao_Perc = value;
					this.SendPropertyChanged("Comissao_Perc");
				}
			}
		}

		[Column(Storage = "_Comissao_Valor", DbType = "Decimal(18,2) NOT NULL")]
		public decimal Comissao_Valor {
			get {
				return this._Comissao_Valor;
			}
			set {
				if ((this._Comissao_Valor != value)) {
					this.SendPropertyChanging();
					this._Comissao_Valor = value;
					this.SendPropertyChanged("Comissao_Valor");
				}
			}
		}

		[Column(Storage = "_Exportar_Balanca", DbType = "Bit NOT NULL")]
		public bool Exportar_Balanca {
			get {
				return this._Exportar_Balanca;
			}
			set {
				if ((this._Exportar_Balanca != value)) {
					this.SendPropertyChanging();
					this._Exportar_Balanca = value;
					this.SendPropertyChanged("Exportar_Balanca");
				}
			}
		}

		[Column(Storage = "_Departamento", DbType = "Int NOT NULL")]
		public int Departamento {
			get {
				return this._Departamento;
			}
			set {
				if ((this._Departamento != value)) {
					this.SendPropertyChanging();
					this._Departamento = value;
					this.SendPropertyChanged("Departamento");
				}
			}
		}

		/// <summary>
		/// Margem is stored on its own, and this class does not derive it from Custo1 or the
		/// prices.
		/// </summary>
		[Column(Storage = "_Margem", DbType = "Decimal(18,2) NOT NULL")]
		public decimal Margem {
			get {
				return this._Margem;
			}
			set {
				if ((this._Margem != value)) {
					this.SendPropertyChanging();
					this._Margem = value;
					this.SendPropertyChanged("Margem");
				}
			}
		}

		/// <summary>
		/// Localizacao allows 15 characters, and that limit applies only at the database.
		/// </summary>
		[Column(Storage = "_Localizacao", DbType = "VarChar(15) NOT NULL", CanBeNull = false)]
		public string Localizacao {
			get {
				return this._Localizacao;
			}
			set {
				if ((this._Localizacao != value)) {
					this.SendPropertyChanging();
					this._Localizacao = value;
					this.SendPropertyChanged("Localizacao");
				}
			}
		}

		/// <summary>
		/// Guid != compares the full value, so only a different identifier raises events.
		/// </summary>
		[Column(Storage = "_CEST", DbType = "UniqueIdentifier NOT NULL")]
		public System.Guid CEST {
			get {
				return this._CEST;
			}
			set {
				if ((this._CEST != value)) {
					this.SendPropertyChanging();
					this._CEST = value;
					this.SendPropertyChanged("CEST");
				}
			}
		}

		[Column(Storage = "_Insumo", DbType = "Bit NOT NULL")]
		public bool Insumo {
			get {
				return this._Insumo;
			}
			set {
				if ((this._Insumo != value)) {
					this.SendPropertyChanging();
					this._Insumo = value;
					this.SendPropertyChanged("Insumo");
				}
			}
		}

		[Column(Storage = "_Fabricado", DbType = "Bit NOT NULL")]
		public bool Fabricado {
			get {
				return this._Fabricado;
			}
			set {
				if ((this._Fabricado != value)) {
					this.SendPropertyChanging();
					this._Fabricado = value;
					this.SendPropertyChanged("Fabricado");
				}
			}
		}

		/// <summary>
		/// A DataContext subscribes to this event to snapshot original values before the first
		/// change.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Data binding and change tracking listen here for the name of each changed property.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Virtual so a subclass can add behavior. The null check skips the call when nothing is
		/// subscribed, and the shared empty-name args are passed.
		/// </summary>
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// A new args object is built for each call, carrying the property name that the setter
		/// passes as a string literal.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
