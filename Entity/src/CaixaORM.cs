/*
 * Holds one row of dbo.Caixas for LINQ to SQL: an int key, a name of up to 50 characters and a
 * change timestamp, each kept in the private field named by its column's Storage. Setters skip
 * unchanged values. Otherwise they raise PropertyChanging, assign, and then raise PropertyChanged
 * with the property's name, which lets a tracker snapshot originals first.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.Caixas")]
    public class CaixaORM : INotifyPropertyChanging, INotifyPropertyChanged
    {

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private int _Codigo;

        private string _Nome;

        private System.DateTime _Data_Alteracao;

        public CaixaORM()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Codigo", DbType = "Int NOT NULL", IsPrimaryKey = true)]
        public int Codigo
        {
            get
            {
                return this._Codigo;
            }
            set
            {
                if ((this._Codigo != value))
                {
                    this.SendPropertyChanging();
                    this._Codigo = value;
                    this.SendPropertyChanged("Codigo");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Nome", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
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

        /// <summary>
        /// DateTime equality compares ticks only, so assigning the same instant with a different
        /// Kind raises no events and keeps the old Kind. A fresh instance holds DateTime.MinValue,
        /// which is below the range of the SQL DateTime type, so this needs a real value before
        /// insert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Data_Alteracao", DbType = "DateTime NOT NULL")]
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

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                // Handlers run only when something is subscribed; otherwise the notification is
                // skipped.
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Builds a new args object on each call so it can carry the property name, unlike the
        /// shared changing args.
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
