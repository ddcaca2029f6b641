/*
 * Maps one row of the dbo.Movimento_NFe table to a LINQ to SQL entity: each mapped column sits
 * behind a public property backed by a private field. Every setter runs the same steps. It
 * compares the new value with the stored one and, only when they differ, calls the partial
 * Changing hook, raises PropertyChanging, stores the value, raises PropertyChanged with the
 * property name, and calls the partial Changed hook. A DataContext relies on PropertyChanging to
 * capture the object before an edit, so only writes made through the properties are tracked. ID is
 * generated by the database; every other column is NOT NULL, so callers must fill every string and
 * date before submitting.
 */
namespace Entity
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Movimento_NFe")]
	public partial class Movimento_NFeORM : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared, immutable instance serves every PropertyChanging notification, so no object
		/// is allocated per edit. Its empty property name tells listeners that the object as a
		/// whole is about to change, not which member. Listeners that need the name must wait for
		/// PropertyChanged.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Holds the identity key. It stays 0 on a new object until an insert is submitted and the
		/// database value is copied back into it.
		/// </summary>
		private int _ID;

		/// <summary>
		/// Every string field starts as null. Each mapped string column is NOT NULL, so an insert
		/// that still leaves one of these null is refused by the database.
		/// </summary>
		private string _Identificador;

		private string _Chave_Acesso;

		private int _Filial;

		private int _Sequencia;

		private int _Tipo_Documento;

		private int _Tipo_Emissao;

		private int _Modelo;

		private int _Serie;

		private int _Numero_Nota;

		private string _Lote;

		/// <summary>
		/// DateTime fields start at DateTime.MinValue. The columns use the SQL Server DateTime
		/// type, which accepts nothing earlier than 1753, so callers must assign a real date to
		/// each of these before an insert.
		/// </summary>
		private System.DateTime _Data_Emissao;

		private string _Numero_Recibo;

		private int _Tipo_Ambiente;

		private string _Protocolo_Autorizacao;

		private string _Protocolo_Denegado;

		private int _Codigo_Status;

		private string _Descricao_Status;

		/// <summary>
		/// Bool fields start as false, and that value is written as 0 to the Bit NOT NULL columns
		/// if the caller never sets them.
		/// </summary>
		private bool _Exportada;

		private bool _Email_Enviado;

		private string _XML_Documento;

		private string _XML_Autorizacao;

		private string _XML_Recibo;

		private System.DateTime _Data_Autorizacao;

		private System.DateTime _Data_Saida;

		private bool _Data_Saida_Branco;

		private string _Digest_Value;

		private bool _Cancelado;

		private System.DateTime _Data_Cancelamento;

		private string _Hora_Cancelamento;

		private string _Protocolo_Cancelamento;

		private string _XML_Canc;

		private string _XML_Retorno_Canc;

		private int _Finalidade;

		private bool _Inutilizada;

		private System.DateTime _Data_Inutilizada;

		private string _Protocolo_Inutilizada;

		private string _XML_Inutilizada;

		private string _XML_Retorno_Inutilizada;

		/// <summary>
		/// Each pair of partial methods gives another part of this partial class a hook before and
		/// after a property's value changes. When no part implements a hook, the compiler removes
		/// the call, so the setters cost nothing extra.
		/// </summary>
		partial void OnIDChanging(int value);
		partial void OnIDChanged();
		partial void OnIdentificadorChanging(string value);
		partial void OnIdentificadorChanged();
		partial void OnChave_AcessoChanging(string value);
		partial void OnChave_AcessoChanged();
		partial void OnFilialChanging(int value);
		partial void OnFilialChanged();
		partial void OnSequenciaChanging(int value);
		partial void OnSequenciaChanged();
		partial void OnTipo_DocumentoChanging(int value);
		partial void OnTipo_DocumentoChanged();
		partial void OnTipo_EmissaoChanging(int value);
		partial void OnTipo_EmissaoChanged();
		partial void OnModeloChanging(int value);
		partial void OnModeloChanged();
		partial void OnSerieChanging(int value);
		partial void OnSerieChanged();
		partial void OnNumero_NotaChanging(int value);
		partial void OnNumero_NotaChanged();
		partial void OnLoteChanging(string value);
		partial void OnLoteChanged();
		partial void OnData_EmissaoChanging(System.DateTime value);
		partial void OnData_EmissaoChanged();
		partial void OnNumero_ReciboChanging(string value);
		partial void OnNumero_ReciboChanged();
		partial void OnTipo_AmbienteChanging(int value);
		partial void OnTipo_AmbienteChanged();
		partial void OnProtocolo_AutorizacaoChanging(string value);
		partial void OnProtocolo_AutorizacaoChanged();
		partial void OnProtocolo_DenegadoChanging(string value);
		partial void OnProtocolo_DenegadoChanged();
		partial void OnCodigo_StatusChanging(int value);
		partial void OnCodigo_StatusChanged();
		partial void OnDescricao_StatusChanging(string value);
		partial void OnDescricao_StatusChanged();
		partial void OnExportadaChanging(bool value);
		partial void OnExportadaChanged();
		partial void OnEmail_EnviadoChanging(bool value);
		partial void OnEmail_EnviadoChanged();
		partial void OnXML_DocumentoChanging(string value);
		partial void OnXML_DocumentoChanged();
		partial void OnXML_AutorizacaoChanging(string value);
		partial void OnXML_AutorizacaoChanged();
		partial void OnXML_ReciboChanging(string value);
		partial void OnXML_ReciboChanged();
		partial void OnData_AutorizacaoChanging(System.DateTime value);
		partial void OnData_AutorizacaoChanged();
		partial void OnData_SaidaChanging(System.DateTime value);
		partial void OnData_SaidaChanged();
		partial void OnData_Saida_BrancoChanging(bool value);
		partial void OnData_Saida_BrancoChanged();
		partial void OnDigest_ValueChanging(string value);
		partial void OnDigest_ValueChanged();
		partial void OnCanceladoChanging(bool value);
		partial void OnCanceladoChanged();
		partial void OnData_CancelamentoChanging(System.DateTime value);
		partial void OnData_CancelamentoChanged();
		partial void OnHora_CancelamentoChanging(string value);
		partial void OnHora_CancelamentoChanged();
		partial void OnProtocolo_CancelamentoChanging(string value);
		partial void OnProtocolo_CancelamentoChanged();
		partial void OnXML_CancChanging(string value);
		partial void OnXML_CancChanged();
		partial void OnXML_Retorno_CancChanging(string value);
		partial void OnXML_Retorno_CancChanged();
		partial void OnFinalidadeChanging(int value);
		partial void OnFinalidadeChanged();
		partial void OnInutilizadaChanging(bool value);
		partial void OnInutilizadaChanged();
		partial void OnData_InutilizadaChanging(System.DateTime value);
		partial void OnData_InutilizadaChanged();
		partial void OnProtocolo_InutilizadaChanging(string value);
		partial void OnProtocolo_InutilizadaChanged();
		partial void OnXML_InutilizadaChanging(string value);
		partial void OnXML_InutilizadaChanged();
		partial void OnXML_Retorno_InutilizadaChanging(string value);
		partial void OnXML_Retorno_InutilizadaChanged();

		/// <summary>
		/// Storage names the backing field. LINQ to SQL writes that field directly when it loads a
		/// row, so loading raises no events and calls no hooks. IsDbGenerated keeps this value out
		/// of INSERT statements, and AutoSync.OnInsert reads the generated identity back after
		/// SubmitChanges. A value set here by hand before inserting is therefore not stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				// The guard makes a write of the same value a no-op: no hooks run, no events fire,
				// and the change tracker never sees the object as modified for that column.
				if ((this._ID != value))
				{
					// Order matters: the Changing hook and PropertyChanging run while the field
					// still holds the old value, so a tracker can copy the original.
					// PropertyChanged and the Changed hook run only after the field has been
					// assigned.
					this.OnIDChanging(value);
					this.SendPropertyChanging();
					this._ID = value;
					this.SendPropertyChanged("ID");
					this.OnIDChanged();
				}
			}
		}

		/// <summary>
		/// VarChar(50) limits the length, but nothing in the setter checks it. A longer string is
		/// accepted in memory and only rejected by the database when the change is submitted.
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
				// For strings, != compares by value, ordinally and case-sensitively. Assigning an
				// equal string in a different instance therefore changes nothing, but a change
				// only in letter case counts as a change. Null and the empty string are treated as
				// different.
				if ((this._Identificador != value))
				{
					this.OnIdentificadorChanging(value);
					this.SendPropertyChanging();
					this._Identificador = value;
					this.SendPropertyChanged("Identificador");
					this.OnIdentificadorChanged();
				}
			}
		}

		/// <summary>
		/// VarChar(60) NOT NULL: the value must be set before insert and stay within 60 characters.
		/// The setter does no trimming, formatting or length validation.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Chave_Acesso", DbType="VarChar(60) NOT NULL", CanBeNull=false)]
		public string Chave_Acesso
		{
			get
			{
				return this._Chave_Acesso;
			}
			set
			{
				if ((this._Chave_Acesso != value))
				{
					this.OnChave_AcessoChanging(value);
					this.SendPropertyChanging();
					this._Chave_Acesso = value;
					this.SendPropertyChanged("Chave_Acesso");
					this.OnChave_AcessoChanged();
				}
			}
		}

		/// <summary>
		/// Int NOT NULL columns map to plain int, so an unset value is stored as 0 rather than
		/// NULL. Code that reads this entity cannot tell "never set" apart from 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Filial", DbType="Int NOT NULL")]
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
					this.OnFilialChanging(value);
					this.SendPropertyChanging();
					this._Filial = value;
					this.SendPropertyChanged("Filial");
					this.OnFilialChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sequencia", DbType="Int NOT NULL")]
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
					this.OnSequenciaChanging(value);
					this.SendPropertyChanging();
					this._Sequencia = value;
					this.SendPropertyChanged("Sequencia");
					this.OnSequenciaChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tipo_Documento", DbType="Int NOT NULL")]
		public int Tipo_Documento
		{
			get
			{
				return this._Tipo_Documento;
			}
			set
			{
				if ((this._Tipo_Documento != value))
				{
					this.OnTipo_DocumentoChanging(value);
					this.SendPropertyChanging();
					this._Tipo_Documento = value;
					this.SendPropertyChanged("Tipo_Documento");
					this.OnTipo_DocumentoChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tipo_Emissao", DbType="Int NOT NULL")]
		public int Tipo_Emissao
		{
			get
			{
				return this._Tipo_Emissao;
			}
			set
			{
				if ((this._Tipo_Emissao != value))
				{
					this.OnTipo_EmissaoChanging(value);
					this.SendPropertyChanging();
					this._Tipo_Emissao = value;
					this.SendPropertyChanged("Tipo_Emissao");
					this.OnTipo_EmissaoChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Modelo", DbType="Int NOT NULL")]
		public int Modelo
		{
			get
			{
				return this._Modelo;
			}
			set
			{
				if ((this._Modelo != value))
				{
					this.OnModeloChanging(value);
					this.SendPropertyChanging();
					this._Modelo = value;
					this.SendPropertyChanged("Modelo");
					this.OnModeloChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Serie", DbType="Int NOT NULL")]
		public int Serie
		{
			get
			{
				return this._Serie;
			}
			set
			{
				if ((this._Serie != value))
				{
					this.OnSerieChanging(value);
					this.SendPropertyChanging();
					this._Serie = value;
					this.SendPropertyChanged("Serie");
					this.OnSerieChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Numero_Nota", DbType="Int NOT NULL")]
		public int Numero_Nota
		{
			get
			{
				return this._Numero_Nota;
			}
			set
			{
				if ((this._Numero_Nota != value))
				{
					this.OnNumero_NotaChanging(value);
					this.SendPropertyChanging();
					this._Numero_Nota = value;
					this.SendPropertyChanged("Numero_Nota");
					this.OnNumero_NotaChanged();
				}
			}
		}

		/// <summary>
		/// VarChar(20) NOT NULL: same rules as the other short string columns, enforced only by the
		/// database at submit time.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Lote", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string Lote
		{
			get
			{
				return this._Lote;
			}
			set
			{
				if ((this._Lote != value))
				{
					this.OnLoteChanging(value);
					this.SendPropertyChanging();
					this._Lote = value;
					this.SendPropertyChanged("Lote");
					this.OnLoteChanged();
				}
			}
		}

		/// <summary>
		/// DateTime comparison in the guard uses ticks only and ignores DateTimeKind. The same
		/// instant assigned once as local time and once as UTC with equal ticks is seen as
		/// unchanged.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data_Emissao", DbType="DateTime NOT NULL")]
		public System.DateTime Data_Emissao
		{
			get
			{
				return this._Data_Emissao;
			}
			set
			{
				if ((this._Data_Emissao != value))
				{
					this.OnData_EmissaoChanging(value);
					this.SendPropertyChanging();
					this._Data_Emissao = value;
					this.SendPropertyChanged("Data_Emissao");
					this.OnData_EmissaoChanged();
				}
			}
		}

		/// <summary>
		/// VarChar(15) is the narrowest string column here; a value of 16 characters or more passes
		/// the setter and fails only on submit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Numero_Recibo", DbType="VarChar(15) NOT NULL", CanBeNull=false)]
		public string Numero_Recibo
		{
			get
			{
				return this._Numero_Recibo;
			}
			set
			{
				if ((this._Numero_Recibo != value))
				{
					this.OnNumero_ReciboChanging(value);
					this.SendPropertyChanging();
					this._Numero_Recibo = value;
					this.SendPropertyChanged("Numero_Recibo");
					this.OnNumero_ReciboChanged();
				}
			}
		}

		/// <summary>
		/// Stored as a bare int with no range check; any integer the caller assigns is written
		/// unchanged.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tipo_Ambiente", DbType="Int NOT NULL")]
		public int Tipo_Ambiente
		{
			get
			{
				return this._Tipo_Ambiente;
			}
			set
			{
				if ((this._Tipo_Ambiente != value))
				{
					this.OnTipo_AmbienteChanging(value);
					this.SendPropertyChanging();
					this._Tipo_Ambiente = value;
					this.SendPropertyChanged("Tipo_Ambiente");
					this.OnTipo_AmbienteChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Protocolo_Autorizacao", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string Protocolo_Autorizacao
		{
			get
			{
				return this._Protocolo_Autorizacao;
			}
			set
			{
				if ((this._Protocolo_Autorizacao != value))
				{
					this.OnProtocolo_AutorizacaoChanging(value);
					this.SendPropertyChanging();
					this._Protocolo_Autorizacao = value;
					this.SendPropertyChanged("Protocolo_Autorizacao");
					this.OnProtocolo_AutorizacaoChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Protocolo_Denegado", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string Protocolo_Denegado
		{
			get
			{
				return this._Protocolo_Denegado;
			}
			set
			{
				if ((this._Protocolo_Denegado != value))
				{
					this.OnProtocolo_DenegadoChanging(value);
					this.SendPropertyChanging();
					this._Protocolo_Denegado = value;
					this.SendPropertyChanged("Protocolo_Denegado");
					this.OnProtocolo_DenegadoChanged();
				}
			}
		}

		/// <summary>
		/// Codigo_Status and Descricao_Status are separate columns. Nothing in this class keeps
		/// them consistent, so callers that update one are responsible for the other.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Codigo_Status", DbType="Int NOT NULL")]
		public int Codigo_Status
		{
			get
			{
				return this._Codigo_Status;
			}
			set
			{
				if ((this._Codigo_Status != value))
				{
					this.OnCodigo_StatusChanging(value);
					this.SendPropertyChanging();
					this._Codigo_Status = value;
					this.SendPropertyChanged("Codigo_Status");
					this.OnCodigo_StatusChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Descricao_Status", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string Descricao_Status
		{
			get
			{
				return this._Descricao_Status;
			}
			set
			{
				if ((this._Descricao_Status != value))
				{
					this.OnDescricao_StatusChanging(value);
					this.SendPropertyChanging();
					this._Descricao_Status = value;
					this.SendPropertyChanged("Descricao_Status");
					this.OnDescricao_StatusChanged();
				}
			}
		}

		/// <summary>
		/// Bit NOT NULL maps to a non-nullable bool; false is written as 0 and true as 1.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Exportada", DbType="Bit NOT NULL")]
		public bool Exportada
		{
			get
			{
				return this._Exportada;
			}
			set
			{
				if ((this._Exportada != value))
				{
					this.OnExportadaChanging(value);
					this.SendPropertyChanging();
					this._Exportada = value;
					this.SendPropertyChanged("Exportada");
					this.OnExportadaChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email_Enviado", DbType="Bit NOT NULL")]
		public bool Email_Enviado
		{
			get
			{
				return this._Email_Enviado;
			}
			set
			{
				if ((this._Email_Enviado != value))
				{
					this.OnEmail_EnviadoChanging(value);
					this.SendPropertyChanging();
					this._Email_Enviado = value;
					this.SendPropertyChanged("Email_Enviado");
					this.OnEmail_EnviadoChanged();
				}
			}
		}

		/// <summary>
		/// VarChar(MAX) has no length cap, but it is a single-byte varchar column. Characters the
		/// column's collation code page cannot represent may not survive a round trip through the
		/// database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_XML_Documento", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string XML_Documento
		{
			get
			{
				return this._XML_Documento;
			}
			set
			{
				if ((this._XML_Documento != value))
				{
					this.OnXML_DocumentoChanging(value);
					this.SendPropertyChanging();
					this._XML_Documento = value;
					this.SendPropertyChanged("XML_Documento");
					this.OnXML_DocumentoChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_XML_Autorizacao", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string XML_Autorizacao
		{
			get
			{
				return this._XML_Autorizacao;
			}
			set
			{
				if ((this._XML_Autorizacao != value))
				{
					this.OnXML_AutorizacaoChanging(value);
					this.SendPropertyChanging();
					this._XML_Autorizacao = value;
					this.SendPropertyChanged("XML_Autorizacao");
					this.OnXML_AutorizacaoChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_XML_Recibo", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string XML_Recibo
		{
			get
			{
				return this._XML_Recibo;
			}
			set
			{
				if ((this._XML_Recibo != value))
				{
					this.OnXML_ReciboChanging(value);
					this.SendPropertyChanging();
					this._XML_Recibo = value;
					this.SendPropertyChanged("XML_Recibo");
					this.OnXML_ReciboChanged();
				}
			}
		}

		/// <summary>
		/// Another NOT NULL DateTime. A row that has no meaningful value here still needs a date
		/// within the SQL Server DateTime range.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data_Autorizacao", DbType="DateTime NOT NULL")]
		public System.DateTime Data_Autorizacao
		{
			get
			{
				return this._Data_Autorizacao;
			}
			set
			{
				if ((this._Data_Autorizacao != value))
				{
					this.OnData_AutorizacaoChanging(value);
					this.SendPropertyChanging();
					this._Data_Autorizacao = value;
					this.SendPropertyChanged("Data_Autorizacao");
					this.OnData_AutorizacaoChanged();
				}
			}
		}

		/// <summary>
		/// Data_Saida is always stored as a date because the column is NOT NULL. Data_Saida_Branco
		/// is a separate Bit column, and this class does not derive either one from the other.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data_Saida", DbType="DateTime NOT NULL")]
		public System.DateTime Data_Saida
		{
			get
			{
				return this._Data_Saida;
			}
			set
			{
				if ((this._Data_Saida != value))
				{
					this.OnData_SaidaChanging(value);
					this.SendPropertyChanging();
					this._Data_Saida = value;
					this.SendPropertyChanged("Data_Saida");
					this.OnData_SaidaChanged();
				}
			}
		}

		/// <summary>
		/// The setter does not touch Data_Saida; code that changes one of these two is responsible
		/// for keeping them in step.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data_Saida_Branco", DbType="Bit NOT NULL")]
		public bool Data_Saida_Branco
		{
			get
			{
				return this._Data_Saida_Branco;
			}
			set
			{
				if ((this._Data_Saida_Branco != value))
				{
					this.OnData_Saida_BrancoChanging(value);
					this.SendPropertyChanging();
					this._Data_Saida_Branco = value;
					this.SendPropertyChanged("Data_Saida_Branco");
					this.OnData_Saida_BrancoChanged();
				}
			}
		}

		/// <summary>
		/// VarChar(35) NOT NULL; the string is stored exactly as given, and any encoding it needs
		/// must be done by the caller.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Digest_Value", DbType="VarChar(35) NOT NULL", CanBeNull=false)]
		public string Digest_Value
		{
			get
			{
				return this._Digest_Value;
			}
			set
			{
				if ((this._Digest_Value != value))
				{
					this.OnDigest_ValueChanging(value);
					this.SendPropertyChanging();
					this._Digest_Value = value;
					this.SendPropertyChanged("Digest_Value");
					this.OnDigest_ValueChanged();
				}
			}
		}

		/// <summary>
		/// Cancelado and the cancellation columns below are independent fields. Setting this flag
		/// does not fill Data_Cancelamento, Hora_Cancelamento or Protocolo_Cancelamento.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cancelado", DbType="Bit NOT NULL")]
		public bool Cancelado
		{
			get
			{
				return this._Cancelado;
			}
			set
			{
				if ((this._Cancelado != value))
				{
					this.OnCanceladoChanging(value);
					this.SendPropertyChanging();
					this._Cancelado = value;
					this.SendPropertyChanged("Cancelado");
					this.OnCanceladoChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data_Cancelamento", DbType="DateTime NOT NULL")]
		public System.DateTime Data_Cancelamento
		{
			get
			{
				return this._Data_Cancelamento;
			}
			set
			{
				if ((this._Data_Cancelamento != value))
				{
					this.OnData_CancelamentoChanging(value);
					this.SendPropertyChanging();
					this._Data_Cancelamento = value;
					this.SendPropertyChanged("Data_Cancelamento");
					this.OnData_CancelamentoChanged();
				}
			}
		}

		/// <summary>
		/// Hora_Cancelamento is a VarChar(20) column apart from the Data_Cancelamento DateTime, so
		/// any time of day kept in the date column is not linked to this string.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Hora_Cancelamento", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string Hora_Cancelamento
		{
			get
			{
				return this._Hora_Cancelamento;
			}
			set
			{
				if ((this._Hora_Cancelamento != value))
				{
					this.OnHora_CancelamentoChanging(value);
					this.SendPropertyChanging();
					this._Hora_Cancelamento = value;
					this.SendPropertyChanged("Hora_Cancelamento");
					this.OnHora_CancelamentoChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Protocolo_Cancelamento", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string Protocolo_Cancelamento
		{
			get
			{
				return this._Protocolo_Cancelamento;
			}
			set
			{
				if ((this._Protocolo_Cancelamento != value))
				{
					this.OnProtocolo_CancelamentoChanging(value);
					this.SendPropertyChanging();
					this._Protocolo_Cancelamento = value;
					this.SendPropertyChanged("Protocolo_Cancelamento");
					this.OnProtocolo_CancelamentoChanged();
				}
			}
		}

		/// <summary>
		/// XML_Canc and XML_Retorno_Canc are separate VarChar(MAX) NOT NULL columns. A row with no
		/// cancellation must still hold a non-null string in both.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_XML_Canc", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string XML_Canc
		{
			get
			{
				return this._XML_Canc;
			}
			set
			{
				if ((this._XML_Canc != value))
				{
					this.OnXML_CancChanging(value);
					this.SendPropertyChanging();
					this._XML_Canc = value;
					this.SendPropertyChanged("XML_Canc");
					this.OnXML_CancChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_XML_Retorno_Canc", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string XML_Retorno_Canc
		{
			get
			{
				return this._XML_Retorno_Canc;
			}
			set
			{
				if ((this._XML_Retorno_Canc != value))
				{
					this.OnXML_Retorno_CancChanging(value);
					this.SendPropertyChanging();
					this._XML_Retorno_Canc = value;
					this.SendPropertyChanged("XML_Retorno_Canc");
					this.OnXML_Retorno_CancChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Finalidade", DbType="Int NOT NULL")]
		public int Finalidade
		{
			get
			{
				return this._Finalidade;
			}
			set
			{
				if ((this._Finalidade != value))
				{
					this.OnFinalidadeChanging(value);
					this.SendPropertyChanging();
					this._Finalidade = value;
					this.SendPropertyChanged("Finalidade");
					this.OnFinalidadeChanged();
				}
			}
		}

		/// <summary>
		/// Inutilizada and the Data_, Protocolo_ and XML_ columns that follow form another group of
		/// independent NOT NULL columns. Setting the flag does not populate the others.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Inutilizada", DbType="Bit NOT NULL")]
		public bool Inutilizada
		{
			get
			{
				return this._Inutilizada;
			}
			set
			{
				if ((this._Inutilizada != value))
				{
					this.OnInutilizadaChanging(value);
					this.SendPropertyChanging();
					this._Inutilizada = value;
					this.SendPropertyChanged("Inutilizada");
					this.OnInutilizadaChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data_Inutilizada", DbType="DateTime NOT NULL")]
		public System.DateTime Data_Inutilizada
		{
			get
			{
				return this._Data_Inutilizada;
			}
			set
			{
				if ((this._Data_Inutilizada != value))
				{
					this.OnData_InutilizadaChanging(value);
					this.SendPropertyChanging();
					this._Data_Inutilizada = value;
					this.SendPropertyChanged("Data_Inutilizada");
					this.OnData_InutilizadaChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Protocolo_Inutilizada", DbType="VarChar(20) NOT NULL", CanBeNull=false)]
		public string Protocolo_Inutilizada
		{
			get
			{
				return this._Protocolo_Inutilizada;
			}
			set
			{
				if ((this._Protocolo_Inutilizada != value))
				{
					this.OnProtocolo_InutilizadaChanging(value);
					this.SendPropertyChanging();
					this._Protocolo_Inutilizada = value;
					this.SendPropertyChanged("Protocolo_Inutilizada");
					this.OnProtocolo_InutilizadaChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_XML_Inutilizada", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string XML_Inutilizada
		{
			get
			{
				return this._XML_Inutilizada;
			}
			set
			{
				if ((this._XML_Inutilizada != value))
				{
					this.OnXML_InutilizadaChanging(value);
					this.SendPropertyChanging();
					this._XML_Inutilizada = value;
					this.SendPropertyChanged("XML_Inutilizada");
					this.OnXML_InutilizadaChanged();
				}
			}
		}

		/// <summary>
		/// Last mapped column; like every other string here it must be non-null before insert, and
		/// a null value is rejected only by the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_XML_Retorno_Inutilizada", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string XML_Retorno_Inutilizada
		{
			get
			{
				return this._XML_Retorno_Inutilizada;
			}
			set
			{
				if ((this._XML_Retorno_Inutilizada != value))
				{
					this.OnXML_Retorno_InutilizadaChanging(value);
					this.SendPropertyChanging();
					this._XML_Retorno_Inutilizada = value;
					this.SendPropertyChanged("XML_Retorno_Inutilizada");
					this.OnXML_Retorno_InutilizadaChanged();
				}
			}
		}
		
		/// <summary>
		/// Raised by SendPropertyChanging before any field changes. A DataContext that tracks this
		/// object subscribes here to copy the original values before they are overwritten.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after a field has been assigned, with the property name, so data-bound views can
		/// refresh only the affected member.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual so a derived class can change how, or whether, the pre-change notification is
		/// raised. Overriding it without raising the event would hide edits from a tracking
		/// DataContext.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// Reading the field and invoking it are two steps, so a handler removed on another
			// thread between them could still be called. Listeners are invoked in subscription
			// order on the calling thread.
			if ((this.PropertyChanging != null))
			{
				// Passes the shared empty-name arguments, so the event names no property. With the
				// calls at 185 and the like, the event still fires once per changed property.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Virtual like SendPropertyChanging. It is called only after the backing field already
		/// holds the new value, so a handler that reads the property sees the updated state.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Unlike the changing event, this allocates fresh arguments each time so the
				// specific property name reaches listeners.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
