/*
 * Maps dbo.Operacoes rows to LINQ to SQL objects. Most columns are Bit flags, and the rest are an
 * Int key and a few text columns. Every setter runs the same sequence: return if the value is
 * equal; otherwise raise PropertyChanging with shared empty-name arguments, write the backing
 * field, and raise PropertyChanged with the property's name. The flags are independent stored
 * values, since no property here reads or sets another. The change events let a DataContext keep
 * original values before an edit and let bound controls refresh afterwards.
 */
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace Entity
{
    /// <summary>
    /// The class name differs from the table name, so this attribute alone decides which table
    /// queries and updates touch.
    /// </summary>
    [Table(Name = "dbo.Operacoes")]
    public class OperacaoORM : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// On a new instance every bool flag starts as false and every string as null. The string
        /// columns are all NOT NULL, so each one needs a value before the row is inserted.
        /// </summary>
        private int _Codigo;
        /// <summary>
        /// Entrada_Saida is one character wide in the database; the setter accepts any string
        /// without checking its length.
        /// </summary>
        private string _Entrada_Saida;
        private string _Nome;
        private bool _Estoque;
        private bool _Financeiro;
        private bool _Comissao;
        private bool _Nota;
        private bool _CupomFiscal;
        private string _Tipo;
        private string _DestinoOperacao;
        private bool _PercAproveitamento;
        private bool _DetalheNFe;
        private bool _DetalheTicket;
        private bool _CalculaICMS;
        private bool _SomarICMSTotal;
        private bool _CalculaIPI;
        private bool _CalculaPIS;
        private bool _CalculaCOFINS;
        private string _ObsFiscais;

        /// <summary>
        /// Codigo is the primary key and is not database-generated, so the value assigned here is
        /// the one inserted and must be unique.
        /// </summary>
        [Column(Storage = "_Codigo", DbType = "Int NOT NULL", IsPrimaryKey = true)]
        public int Codigo
        {
            get
            {
                return this._Codigo;
            }
            set
            {
                // An equal key returns with no events. On a tracked instance LINQ to SQL rejects a
                // different key when changes are submitted, because the identity member may not
                // change.
                if (this._Codigo == value)
                    return;
                // The Changing event comes before the write so that listeners still see the old
                // value; the Changed event follows once the field holds the new one.
                this.SendPropertyChanging();
                this._Codigo = value;
                this.SendPropertyChanged("Codigo");
            }
        }

        [Column(Storage = "_Entrada_Saida", DbType = "VarChar(1) NOT NULL", CanBeNull = false)]
        public string Entrada_Saida
        {
            get
            {
                return this._Entrada_Saida;
            }
            set
            {
                // String inequality compares text ordinally. Example: "E" to "E" returns here with
                // no events, "E" to "S" raises both, and null to "" also raises both.
                if (!(this._Entrada_Saida != value))
                    return;
                this.SendPropertyChanging();
                this._Entrada_Saida = value;
                this.SendPropertyChanged("Entrada_Saida");
            }
        }

        [Column(Storage = "_Nome", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string Nome
        {
            get
            {
                return this._Nome;
            }
            set
            {
                if (!(this._Nome != value))
                    return;
                this.SendPropertyChanging();
                this._Nome = value;
                this.SendPropertyChanged("Nome");
            }
        }

        /// <summary>
        /// Each Bit flag from here on uses the same value-compared setter. Setting a flag to the
        /// value it already has raises no events and leaves the entity unchanged for LINQ to SQL.
        /// </summary>
        [Column(Storage = "_Estoque", DbType = "Bit NOT NULL")]
        public bool Estoque
        {
            get
            {
                return this._Estoque;
            }
            set
            {
                if (this._Estoque == value)
                    return;
                this.SendPropertyChanging();
                this._Estoque = value;
                this.SendPropertyChanged("Estoque");
            }
        }

        [Column(Storage = "_Financeiro", DbType = "Bit NOT NULL")]
        public bool Financeiro
        {
            get
            {
                return this._Financeiro;
            }
            set
            {
                if (this._Financeiro == value)
                    return;
                this.SendPropertyChanging();
                this._Financeiro = value;
                this.SendPropertyChanged("Financeiro");
            }
        }

        [Column(Storage = "_Comissao", DbType = "Bit NOT NULL")]
        public bool Comissao
        {
            get
            {
                return this._Comissao;
            }
            set
            {
                if (this._Comissao == value)
                    return;
                this.SendPropertyChanging();
                this._Comissao = value;
                this.SendPropertyChanged("Comissao");
            }
        }

        [Column(Storage = "_Nota", DbType = "Bit NOT NULL")]
        public bool Nota
        {
            get
            {
                return this._Nota;
            }
            set
            {
                if (this._Nota == value)
                    return;
                this.SendPropertyChanging();
                this._Nota = value;
                this.SendPropertyChanged("Nota");
            }
        }

        [Column(Storage = "_CupomFiscal", DbType = "Bit NOT NULL")]
        public bool CupomFiscal
        {
            get
            {
                return this._CupomFiscal;
            }
            set
            {
                if (this._CupomFiscal == value)
                    return;
                this.SendPropertyChanging();
                this._CupomFiscal = value;
                this.SendPropertyChanged("CupomFiscal");
            }
        }

        /// <summary>
        /// Tipo allows up to five characters in this table (VarChar(5)).
        /// </summary>
        [Column(Storage = "_Tipo", DbType = "VarChar(5) NOT NULL", CanBeNull = false)]
        public string Tipo
        {
            get
            {
                return this._Tipo;
            }
            set
            {
                if (!(this._Tipo != value))
                    return;
                this.SendPropertyChanging();
                this._Tipo = value;
                this.SendPropertyChanged("Tipo");
            }
        }

        /// <summary>
        /// DestinoOperacao is free text of up to 50 characters; the setter does not check what it
        /// holds.
        /// </summary>
        [Column(Storage = "_DestinoOperacao", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string DestinoOperacao
        {
            get
            {
                return this._DestinoOperacao;
            }
            set
            {
                if (!(this._DestinoOperacao != value))
                    return;
                this.SendPropertyChanging();
                this._DestinoOperacao = value;
                this.SendPropertyChanged("DestinoOperacao");
            }
        }

        [Column(Storage = "_PercAproveitamento", DbType = "Bit NOT NULL")]
        public bool PercAproveitamento
        {
            get
            {
                return this._PercAproveitamento;
            }
            set
            {
                if (this._PercAproveitamento == value)
                    return;
                this.SendPropertyChanging();
                this._PercAproveitamento = value;
                this.SendPropertyChanged("PercAproveitamento");
            }
        }

        [Column(Storage = "_DetalheNFe", DbType = "Bit NOT NULL")]
        public bool DetalheNFe
        {
            get
            {
                return this._DetalheNFe;
            }
            set
            {
                if (this._DetalheNFe == value)
                    return;
                this.SendPropertyChanging();
                this._DetalheNFe = value;
                this.SendPropertyChanged("DetalheNFe");
            }
        }

        [Column(Storage = "_DetalheTicket", DbType = "Bit NOT NULL")]
        public bool DetalheTicket
        {
            get
            {
                return this._DetalheTicket;
            }
            set
            {
                if (this._DetalheTicket == value)
                    return;
                this.SendPropertyChanging();
                this._DetalheTicket = value;
                this.SendPropertyChanged("DetalheTicket");
            }
        }

        [Column(Storage = "_CalculaICMS", DbType = "Bit NOT NULL")]
        public bool CalculaICMS
        {
            get
            {
                return this._CalculaICMS;
            }
            set
            {
                if (this._CalculaICMS == value)
                    return;
                this.SendPropertyChanging();
                this._CalculaICMS = value;
                this.SendPropertyChanged("CalculaICMS");
            }
        }

        /// <summary>
        /// SomarICMSTotal is stored on its own. Nothing here ties it to CalculaICMS, so any mix of
        /// the two flags can be saved.
        /// </summary>
        [Column(Storage = "_SomarICMSTotal", DbType = "Bit NOT NULL")]
        public bool SomarICMSTotal
        {
            get
            {
                return this._SomarICMSTotal;
            }
            set
            {
                if (this._SomarICMSTotal == value)
                    return;
                this.SendPropertyChanging();
                this._SomarICMSTotal = value;
                this.SendPropertyChanged("SomarICMSTotal");
            }
        }

        [Column(Storage = "_CalculaIPI", DbType = "Bit NOT NULL")]
        public bool CalculaIPI
        {
            get
            {
                return this._CalculaIPI;
            }
            set
            {
                if (this._CalculaIPI == value)
                    return;
                this.SendPropertyChanging();
                this._CalculaIPI = value;
                this.SendPropertyChanged("CalculaIPI");
            }
        }

        [Column(Storage = "_CalculaPIS", DbType = "Bit NOT NULL")]
        public bool CalculaPIS
        {
            get
            {
                return this._CalculaPIS;
            }
            set
            {
                if (this._CalculaPIS == value)
                    return;
                this.SendPropertyChanging();
                this._CalculaPIS = value;
                this.SendPropertyChanged("CalculaPIS");
            }
        }

        [Column(Storage = "_CalculaCOFINS", DbType = "Bit NOT NULL")]
        public bool CalculaCOFINS
        {
            get
            {
                return this._CalculaCOFINS;
            }
            set
            {
                if (this._CalculaCOFINS == value)
                    return;
                this.SendPropertyChanging();
                this._CalculaCOFINS = value;
                this.SendPropertyChanged("CalculaCOFINS");
            }
        }

        /// <summary>
        /// VarChar(MAX) leaves ObsFiscais with no practical length limit.
        /// </summary>
        [Column(Storage = "_ObsFiscais", DbType = "VarChar(MAX) NOT NULL", CanBeNull = false)]
        public string ObsFiscais
        {
            get
            {
                return this._ObsFiscais;
            }
            set
            {
                if (!(this._ObsFiscais != value))
                    return;
                this.SendPropertyChanging();
                this._ObsFiscais = value;
                this.SendPropertyChanged("ObsFiscais");
            }
        }

        /// <summary>
        /// This event is raised with an empty property name before any change; LINQ to SQL can
        /// subscribe to it while tracking the entity.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// This event is raised after a change with the changed property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method is virtual, so a subclass can hook each change. An override that skips the
        /// base call stops the event.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot lead to a null invocation.
            PropertyChangingEventHandler propertyChanging = this.PropertyChanging;
            if (propertyChanging == null)
                return;
            // Listeners receive the shared empty-name arguments, so they learn only that this
            // object is about to change.
            propertyChanging(this, OperacaoORM.emptyChangingEventArgs);
        }

        /// <summary>
        /// Each setter calls this method after writing its field, passing its own name as a literal
        /// string.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged == null)
                return;
            // A fresh arguments object is created on each call because the property name varies.
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A single static instance is shared by all OperacaoORM objects for every PropertyChanging
        /// raise; it is initialized before SendPropertyChanging first reads it.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
    }
}
