/*
 * Maps a row of dbo.Classes_Imposto_Operacoes for LINQ to SQL, keyed by the string Identificador
 * and holding two int columns, Classe_Imposto and Operacao. No association is mapped in this
 * class, so those ints are plain values with no related objects loaded. Each setter raises
 * PropertyChanging, writes the field and raises PropertyChanged, but only when the value actually
 * differs.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.Classes_Imposto_Operacoes")]
    public class Classes_Imposto_OperacoesORM : INotifyPropertyChanging, INotifyPropertyChanged
    {

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private string _Identificador;
        
        private int _Classe_Imposto;

        private int _Operacao;

        public Classes_Imposto_OperacoesORM()
        {
        }

        /// <summary>
        /// The primary key is text, and the setter compares it ordinally, so changing "ab" to "AB"
        /// counts as a change and raises both events. A new instance starts with null, which this
        /// non-nullable 50-character column cannot store.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Identificador", DbType = "VarChar(50) NOT NULL", CanBeNull = false, IsPrimaryKey = true)]
        public string Identificador
        {
            get
            {
                return this._Identificador;
            }
            set
            {
                if ((this._Identificador != value))
                {
                    this.SendPropertyChanging();
                    this._Identificador = value;
                    this.SendPropertyChanged("Identificador");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Classe_Imposto", DbType = "Int NOT NULL")]
        public int Classe_Imposto
        {
            get
            {
                return this._Classe_Imposto;
            }
            set
            {
                if ((this._Classe_Imposto != value))
                {
                    this.SendPropertyChanging();
                    this._Classe_Imposto = value;
                    this.SendPropertyChanged("Classe_Imposto");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Operacao", DbType = "Int NOT NULL")]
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

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called by every setter before its write. It is virtual so a derived class can hook that
        /// moment, and the shared args object it passes names no specific property.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Called after the field holds the new value, so handlers read the updated property.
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
