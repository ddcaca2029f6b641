/*
 * Maps one row of the SQL Server table dbo.Financeiro_Conta onto a LINQ to SQL entity, with one
 * public property per column. Each property wraps a private field that its Column attribute names
 * as Storage, so LINQ to SQL reads and writes that field directly when it loads or saves a row,
 * bypassing the setter. Code that assigns through a setter gets change notification instead. The
 * setter first compares the new value with the stored one, and only when they differ does it raise
 * PropertyChanging, write the field, then raise PropertyChanged with the property's name. A
 * DataContext tracking the entity listens to these events to learn that it has been modified.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Entity
{
	/// <summary>
	/// The Table attribute binds the class to dbo.Financeiro_Conta. No Column attribute here sets a
	/// Name, so each column name is taken from its property name, and renaming a property changes
	/// the column LINQ to SQL looks for.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Financeiro_Conta")]
	public class Financeiro_ContaORM : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance is passed with every PropertyChanging event, so a set allocates
		/// nothing for this notification. It carries no specific property name, so a listener
		/// learns only that something on this entity is about to change, not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Holds the identity key. It stays 0 on a new object until SubmitChanges inserts the row
		/// and copies the database-generated value back into this field.
		/// </summary>
		private int _ID;
		
		/// <summary>
		/// Backing fields start at their CLR defaults: strings null, ints and decimals 0, dates
		/// DateTime.MinValue. The empty constructor leaves them that way, so whatever a caller does
		/// not assign is what gets sent on insert.
		/// </summary>
		private string _Identificador;
		
		private int _Filial;
		
		private string _Pagar_Receber;
		
		private string _Tipo;
		
		private string _Tipo_Conta;
		
		private string _Tipo_Recebimento;
		
		private string _Situacao;
		
		private string _Tela_Origem;
		
		private string _Tela_Destino;
		
		private string _Ide_Origem;
		
		private string _Ide_Destino;
		
		private int _Caixa;
		
		private int _Cliente;
		
		private int _Plano_Conta;
		
		private int _Vendedor;
		
		private int _Sequencia;
		
		private int _NFCe;
		
		private int _NFe;
		
		private string _Fatura;
		
		private string _Descricao;
		
		/// <summary>
		/// Date fields default to DateTime.MinValue, year 1, which lies before the earliest day SQL
		/// Server's datetime type can store (1 January 1753). Every date property must therefore be
		/// assigned before the row is inserted, or the database rejects the value.
		/// </summary>
		private System.DateTime _Emissao;
		
		private System.DateTime _Vencimento;
		
		private System.DateTime _Vencimento_Original;
		
		private System.DateTime _Quitacao;
		
		private System.DateTime _Quitacao_Original;
		
		private System.DateTime _Data_Efetivado;
		
		private decimal _Valor;
		
		private decimal _Desconto;
		
		private decimal _Juros;
		
		private decimal _Multa;
		
		private decimal _Valor_Final;
		
		private decimal _Valor_Quitado;
		
		private int _Cartao_Administradora;
		
		private string _Cartao_Numero;
		
		private string _Boleto_Nosso_Numero;
		
		private string _Boleto_DV;
		
		private int _Cheque_Banco;
		
		private string _Cheque_Agencia;
		
		private string _Cheque_Conta;
		
		private string _Cheque_Numero;
		
		private string _Cheque_Terceiro;
		
		private System.DateTime _Data_Alteracao;
		
		private int _Funcionario_Alteracao;
		
		private int _Parcela_Numero;
		
		private string _Parcela_Descricao;
		
		private System.DateTime _Data_Criacao;
		
		/// <summary>
		/// Does no initialisation, so a new instance holds only defaults. Every NOT NULL string
		/// column still holds null here and every date holds DateTime.MinValue until the caller
		/// fills them.
		/// </summary>
		public Financeiro_ContaORM()
		{
		}

		#region Properties
		/// <summary>
		/// Because IsDbGenerated is set on an IDENTITY column, LINQ to SQL leaves this column out
		/// of the INSERT, and AutoSync.OnInsert makes it copy the new key into _ID afterwards.
		/// IsPrimaryKey makes this the value the DataContext uses to tell entities apart and to
		/// locate the row for UPDATE and DELETE.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				// An assignment equal to the current value raises no events at all, so listeners
				// see nothing when the same ID is written again.
				if ((_ID != value))
				{
					// PropertyChanging must fire before the field is overwritten. A tracking
					// DataContext reacts to it by keeping a copy of the entity's current values,
					// so raising it after the write would make the new value look like the
					// original.
					this.SendPropertyChanging();
					this._ID = value;
					// The string passed must match the property name exactly, because
					// PropertyChanged listeners such as data bindings use it to find the property
					// to re-read.
					this.SendPropertyChanged("ID");
				}
			}
		}

		/// <summary>
		/// The column is VarChar(50) NOT NULL, yet the field starts as null, so it must be assigned
		/// before insert or the database refuses the row. Length is not checked here; a value over
		/// 50 characters is left for the database to deal with.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Identificador", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Identificador
		{
			get
			{
				return _Identificador;
			}
			set
			{
				// String != compares contents ordinally and case-sensitively. Changing "abc" to
				// "ABC" counts as a change and raises both events, while assigning a different
				// string instance with the same characters raises nothing.
				if ((_Identificador != value))
				{
					this.SendPropertyChanging();
					this._Identificador = value;
					this.SendPropertyChanged("Identificador");
				}
			}
		}
		
		/// <summary>
		/// A non-nullable int mapped to Int NOT NULL. 0 is both the default and a value that will
		/// really be written, so nothing here tells "never set" apart from 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Filial", DbType="Int NOT NULL")]
		public int Filial
		{
			get
			{
				return _Filial;
			}
			set
			{
				if ((_Filial != value))
				{
					this.SendPropertyChanging();
					this._Filial = value;
					this.SendPropertyChanged("Filial");
				}
			}
		}
		
		/// <summary>
		/// VarChar(1) holds a single character. The setter accepts a string of any length, so only
		/// the database enforces the one-character limit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Pagar_Receber", DbType="VarChar(1) NOT NULL", CanBeNull=false)]
		public string Pagar_Receber
		{
			get
			{
				return _Pagar_Receber;
			}
			set
			{
				if ((_Pagar_Receber != value))
				{
					this.SendPropertyChanging();
					this._Pagar_Receber = value;
					this.SendPropertyChanged("Pagar_Receber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tipo", DbType="VarChar(1) NOT NULL", CanBeNull=false)]
		public string Tipo
		{
			get
			{
				return _Tipo;
			}
			set
			{
				if ((_Tipo != value))
				{
					this.SendPropertyChanging();
					this._Tipo = value;
					this.SendPropertyChanged("Tipo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tipo_Conta", DbType="VarChar(1) NOT NULL", CanBeNull=false)]
		public string Tipo_Conta
		{
			get
			{
				return _Tipo_Conta;
			}
			set
			{
				if ((_Tipo_Conta != value))
				{
					this.SendPropertyChanging();
					this._Tipo_Conta = value;
					this.SendPropertyChanged("Tipo_Conta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tipo_Recebimento", DbType="VarChar(1) NOT NULL", CanBeNull=false)]
		public string Tipo_Recebimento
		{
			get
			{
				return _Tipo_Recebimento;
			}
			set
			{
				if ((_Tipo_Recebimento != value))
				{
					this.SendPropertyChanging();
					this._Tipo_Recebimento = value;
					this.SendPropertyChanged("Tipo_Recebimento");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Situacao", DbType="VarChar(1) NOT NULL", CanBeNull=false)]
		public string Situacao
		{
			get
			{
				return _Situacao;
			}
			set
			{
				if ((_Situacao != value))
				{
					this.SendPropertyChanging();
					this._Situacao = value;
					this.SendPropertyChanged("Situacao");
				}
			}
		}
		
		/// <summary>
		/// Same NOT NULL rule as the other string columns: a null left in this field on insert is
		/// refused by the database, and the 50-character size is not checked in code.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tela_Origem", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Tela_Origem
		{
			get
			{
				return _Tela_Origem;
			}
			set
			{
				if ((_Tela_Origem != value))
				{
					this.SendPropertyChanging();
					this._Tela_Origem = value;
					this.SendPropertyChanged("Tela_Origem");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tela_Destino", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Tela_Destino
		{
			get
			{
				return _Tela_Destino;
			}
			set
			{
				if ((_Tela_Destino != value))
				{
					this.SendPropertyChanging();
					this._Tela_Destino = value;
					this.SendPropertyChanged("Tela_Destino");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ide_Origem", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Ide_Origem
		{
			get
			{
				return _Ide_Origem;
			}
			set
			{
				if ((_Ide_Origem != value))
				{
					this.SendPropertyChanging();
					this._Ide_Origem = value;
					this.SendPropertyChanged("Ide_Origem");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ide_Destino", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Ide_Destino
		{
			get
			{
				return _Ide_Destino;
			}
			set
			{
				if ((_Ide_Destino != value))
				{
					this.SendPropertyChanging();
					this._Ide_Destino = value;
					this.SendPropertyChanged("Ide_Destino");
				}
			}
		}
		
		/// <summary>
		/// Like every int column here, 0 is written as-is; no value is treated as "none" by this
		/// class.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Caixa", DbType="Int NOT NULL")]
		public int Caixa
		{
			get
			{
				return _Caixa;
			}
			set
			{
				if ((_Caixa != value))
				{
					this.SendPropertyChanging();
					this._Caixa = value;
					this.SendPropertyChanged("Caixa");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cliente", DbType="Int NOT NULL")]
		public int Cliente
		{
			get
			{
				return _Cliente;
			}
			set
			{
				if ((_Cliente != value))
				{
					this.SendPropertyChanging();
					this._Cliente = value;
					this.SendPropertyChanged("Cliente");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Plano_Conta", DbType="Int NOT NULL")]
		public int Plano_Conta
		{
			get
			{
				return _Plano_Conta;
			}
			set
			{
				if ((_Plano_Conta != value))
				{
					this.SendPropertyChanging();
					this._Plano_Conta = value;
					this.SendPropertyChanged("Plano_Conta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Vendedor", DbType="Int NOT NULL")]
		public int Vendedor
		{
			get
			{
				return _Vendedor;
			}
			set
			{
				if ((_Vendedor != value))
				{
					this.SendPropertyChanging();
					this._Vendedor = value;
					this.SendPropertyChanged("Vendedor");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sequencia", DbType="Int NOT NULL")]
		public int Sequencia
		{
			get
			{
				return _Sequencia;
			}
			set
			{
				if ((_Sequencia != value))
				{
					this.SendPropertyChanging();
					this._Sequencia = value;
					this.SendPropertyChanged("Sequencia");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NFCe", DbType="Int NOT NULL")]
		public int NFCe
		{
			get
			{
				return _NFCe;
			}
			set
			{
				if ((_NFCe != value))
				{
					this.SendPropertyChanging();
					this._NFCe = value;
					this.SendPropertyChanged("NFCe");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NFe", DbType="Int NOT NULL")]
		public int NFe
		{
			get
			{
				return _NFe;
			}
			set
			{
				if ((_NFe != value))
				{
					this.SendPropertyChanging();
					this._NFe = value;
					this.SendPropertyChanged("NFe");
				}
			}
		}
		
		/// <summary>
		/// VarChar(30) NOT NULL. An empty string satisfies the NOT NULL rule, while null does not.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Fatura", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Fatura
		{
			get
			{
				return _Fatura;
			}
			set
			{
				if ((_Fatura != value))
				{
					this.SendPropertyChanging();
					this._Fatura = value;
					this.SendPropertyChanged("Fatura");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descricao", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Descricao
		{
			get
			{
				return _Descricao;
			}
			set
			{
				if ((_Descricao != value))
				{
					this.SendPropertyChanging();
					this._Descricao = value;
					this.SendPropertyChanged("Descricao");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Emissao", DbType="DateTime NOT NULL")]
		public System.DateTime Emissao
		{
			get
			{
				return _Emissao;
			}
			set
			{
				// DateTime != compares ticks only and ignores Kind. Replacing a Local value with a
				// Utc value of the same clock reading therefore raises no events and keeps the
				// stored Kind.
				if ((_Emissao != value))
				{
					this.SendPropertyChanging();
					this._Emissao = value;
					this.SendPropertyChanged("Emissao");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Vencimento", DbType="DateTime NOT NULL")]
		public System.DateTime Vencimento
		{
			get
			{
				return _Vencimento;
			}
			set
			{
				if ((_Vencimento != value))
				{
					this.SendPropertyChanging();
					this._Vencimento = value;
					this.SendPropertyChanged("Vencimento");
				}
			}
		}
		
		/// <summary>
		/// Stored separately from Vencimento. Setting one never changes the other, so each must be
		/// assigned on its own.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Vencimento_Original", DbType="DateTime NOT NULL")]
		public System.DateTime Vencimento_Original
		{
			get
			{
				return _Vencimento_Original;
			}
			set
			{
				if ((_Vencimento_Original != value))
				{
					this.SendPropertyChanging();
					this._Vencimento_Original = value;
					this.SendPropertyChanged("Vencimento_Original");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Quitacao", DbType="DateTime NOT NULL")]
		public System.DateTime Quitacao
		{
			get
			{
				return _Quitacao;
			}
			set
			{
				if ((_Quitacao != value))
				{
					this.SendPropertyChanging();
					this._Quitacao = value;
					this.SendPropertyChanged("Quitacao");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Quitacao_Original", DbType="DateTime NOT NULL")]
		public System.DateTime Quitacao_Original
		{
			get
			{
				return _Quitacao_Original;
			}
			set
			{
				if ((_Quitacao_Original != value))
				{
					this.SendPropertyChanging();
					this._Quitacao_Original = value;
					this.SendPropertyChanged("Quitacao_Original");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data_Efetivado", DbType="DateTime NOT NULL")]
		public System.DateTime Data_Efetivado
		{
			get
			{
				return _Data_Efetivado;
			}
			set
			{
				if ((_Data_Efetivado != value))
				{
					this.SendPropertyChanging();
					this._Data_Efetivado = value;
					this.SendPropertyChanged("Data_Efetivado");
				}
			}
		}
		
		/// <summary>
		/// The column keeps two fractional digits. The setter does no rounding, so the in-memory
		/// value keeps whatever scale the caller assigned until the entity is reloaded.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor
		{
			get
			{
				return _Valor;
			}
			set
			{
				// Decimal equality ignores trailing zeros. With 10.5 stored, assigning 10.50
				// counts as equal, raises nothing, and leaves the stored 10.5 with its original
				// scale.
				if ((_Valor != value))
				{
					this.SendPropertyChanging();
					this._Valor = value;
					this.SendPropertyChanged("Valor");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Desconto", DbType="Decimal(18,2) NOT NULL")]
		public decimal Desconto
		{
			get
			{
				return _Desconto;
			}
			set
			{
				if ((_Desconto != value))
				{
					this.SendPropertyChanging();
					this._Desconto = value;
					this.SendPropertyChanged("Desconto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Juros", DbType="Decimal(18,2) NOT NULL")]
		public decimal Juros
		{
			get
			{
				return _Juros;
			}
			set
			{
				if ((_Juros != value))
				{
					this.SendPropertyChanging();
					this._Juros = value;
					this.SendPropertyChanged("Juros");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Multa", DbType="Decimal(18,2) NOT NULL")]
		public decimal Multa
		{
			get
			{
				return _Multa;
			}
			set
			{
				if ((_Multa != value))
				{
					this.SendPropertyChanging();
					this._Multa = value;
					this.SendPropertyChanged("Multa");
				}
			}
		}
		
		/// <summary>
		/// No property here computes this from Valor, Desconto, Juros or Multa. It holds exactly
		/// what the caller assigns, and setting those other properties does not change it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_Final", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_Final
		{
			get
			{
				return _Valor_Final;
			}
			set
			{
				if ((_Valor_Final != value))
				{
					this.SendPropertyChanging();
					this._Valor_Final = value;
					this.SendPropertyChanged("Valor_Final");
				}
			}
		}
		
		/// <summary>
		/// Also independent of every other amount here: the class never derives or checks it, it
		/// only stores it and raises the change events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Valor_Quitado", DbType="Decimal(18,2) NOT NULL")]
		public decimal Valor_Quitado
		{
			get
			{
				return _Valor_Quitado;
			}
			set
			{
				if ((_Valor_Quitado != value))
				{
					this.SendPropertyChanging();
					this._Valor_Quitado = value;
					this.SendPropertyChanged("Valor_Quitado");
				}
			}
		}
		
		/// <summary>
		/// An int column like the others. Whether 0 means anything is decided outside this class,
		/// which treats it as an ordinary value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cartao_Administradora", DbType="Int NOT NULL")]
		public int Cartao_Administradora
		{
			get
			{
				return _Cartao_Administradora;
			}
			set
			{
				if ((_Cartao_Administradora != value))
				{
					this.SendPropertyChanging();
					this._Cartao_Administradora = value;
					this.SendPropertyChanged("Cartao_Administradora");
				}
			}
		}
		
		/// <summary>
		/// VarChar(30) NOT NULL, stored as given. The setter neither trims nor validates the
		/// characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cartao_Numero", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Cartao_Numero
		{
			get
			{
				return _Cartao_Numero;
			}
			set
			{
				if ((_Cartao_Numero != value))
				{
					this.SendPropertyChanging();
					this._Cartao_Numero = value;
					this.SendPropertyChanged("Cartao_Numero");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Boleto_Nosso_Numero", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Boleto_Nosso_Numero
		{
			get
			{
				return _Boleto_Nosso_Numero;
			}
			set
			{
				if ((_Boleto_Nosso_Numero != value))
				{
					this.SendPropertyChanging();
					this._Boleto_Nosso_Numero = value;
					this.SendPropertyChanged("Boleto_Nosso_Numero");
				}
			}
		}
		
		/// <summary>
		/// VarChar(3) NOT NULL. As with the one-character columns, only the database enforces the
		/// size.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Boleto_DV", DbType="VarChar(3) NOT NULL", CanBeNull=false)]
		public string Boleto_DV
		{
			get
			{
				return _Boleto_DV;
			}
			set
			{
				if ((_Boleto_DV != value))
				{
					this.SendPropertyChanging();
					this._Boleto_DV = value;
					this.SendPropertyChanged("Boleto_DV");
				}
			}
		}
		
		/// <summary>
		/// Int NOT NULL with the usual default of 0, sent to the database unchanged when the caller
		/// leaves it unset.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cheque_Banco", DbType="Int NOT NULL")]
		public int Cheque_Banco
		{
			get
			{
				return _Cheque_Banco;
			}
			set
			{
				if ((_Cheque_Banco != value))
				{
					this.SendPropertyChanging();
					this._Cheque_Banco = value;
					this.SendPropertyChanged("Cheque_Banco");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cheque_Agencia", DbType="VarChar(10) NOT NULL", CanBeNull=false)]
		public string Cheque_Agencia
		{
			get
			{
				return _Cheque_Agencia;
			}
			set
			{
				if ((_Cheque_Agencia != value))
				{
					this.SendPropertyChanging();
					this._Cheque_Agencia = value;
					this.SendPropertyChanged("Cheque_Agencia");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cheque_Conta", DbType="VarChar(10) NOT NULL", CanBeNull=false)]
		public string Cheque_Conta
		{
			get
			{
				return _Cheque_Conta;
			}
			set
			{
				if ((_Cheque_Conta != value))
				{
					this.SendPropertyChanging();
					this._Cheque_Conta = value;
					this.SendPropertyChanged("Cheque_Conta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cheque_Numero", DbType="VarChar(10) NOT NULL", CanBeNull=false)]
		public string Cheque_Numero
		{
			get
			{
				return _Cheque_Numero;
			}
			set
			{
				if ((_Cheque_Numero != value))
				{
					this.SendPropertyChanging();
					this._Cheque_Numero = value;
					this.SendPropertyChanged("Cheque_Numero");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cheque_Terceiro", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Cheque_Terceiro
		{
			get
			{
				return _Cheque_Terceiro;
			}
			set
			{
				if ((_Cheque_Terceiro != value))
				{
					this.SendPropertyChanging();
					this._Cheque_Terceiro = value;
					this.SendPropertyChanged("Cheque_Terceiro");
				}
			}
		}
		
		/// <summary>
		/// Nothing in this class updates this date when other properties change. A caller that
		/// wants it current must assign it, which itself raises the change events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data_Alteracao", DbType="DateTime NOT NULL")]
		public System.DateTime Data_Alteracao
		{
			get
			{
				return _Data_Alteracao;
			}
			set
			{
				if ((_Data_Alteracao != value))
				{
					this.SendPropertyChanging();
					this._Data_Alteracao = value;
					this.SendPropertyChanged("Data_Alteracao");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Funcionario_Alteracao", DbType="Int NOT NULL")]
		public int Funcionario_Alteracao
		{
			get
			{
				return _Funcionario_Alteracao;
			}
			set
			{
				if ((_Funcionario_Alteracao != value))
				{
					this.SendPropertyChanging();
					this._Funcionario_Alteracao = value;
					this.SendPropertyChanged("Funcionario_Alteracao");
				}
			}
		}
		
		/// <summary>
		/// Stored as given. No relation to Parcela_Descricao or to any other column is enforced
		/// here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Parcela_Numero", DbType="Int NOT NULL")]
		public int Parcela_Numero
		{
			get
			{
				return _Parcela_Numero;
			}
			set
			{
				if ((_Parcela_Numero != value))
				{
					this.SendPropertyChanging();
					this._Parcela_Numero = value;
					this.SendPropertyChanged("Parcela_Numero");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Parcela_Descricao", DbType="VarChar(30) NOT NULL", CanBeNull=false)]
		public string Parcela_Descricao
		{
			get
			{
				return _Parcela_Descricao;
			}
			set
			{
				if ((_Parcela_Descricao != value))
				{
					this.SendPropertyChanging();
					this._Parcela_Descricao = value;
					this.SendPropertyChanged("Parcela_Descricao");
				}
			}
		}
		
		/// <summary>
		/// Not filled in automatically on insert. Like the other dates, it is DateTime.MinValue
		/// until assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data_Criacao", DbType="DateTime NOT NULL")]
		public System.DateTime Data_Criacao
		{
			get
			{
				return _Data_Criacao;
			}
			set
			{
				if ((_Data_Criacao != value))
				{
					this.SendPropertyChanging();
					this._Data_Criacao = value;
					this.SendPropertyChanged("Data_Criacao");
				}
			}
		}
		#endregion

		/// <summary>
		/// Handlers always receive the shared empty-name args from emptyChangingEventArgs,
		/// whichever property is about to change.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Handlers receive the exact name of the property that just changed, once the field
		/// already holds the new value.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual, so a subclass can change how the changing notification is raised. The null
		/// check turns the call into a no-op when nobody has subscribed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds a new PropertyChangedEventArgs on every call, unlike the changing path, because
		/// each event must carry the name of the property that changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Runs after the field assignment, so a handler that reads the property back sees
				// the updated value.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

}
#pragma warning restore 1591
