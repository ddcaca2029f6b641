/*
 * Maps rows of dbo.Plano_Contas2 for LINQ to SQL with a key, Plano_Pai and a name. Columns are
 * read and written through the private Storage fields, and each property setter raises
 * PropertyChanging before and PropertyChanged after storing a value that differs from the current
 * one. Codigo is the primary key and is supplied by the caller, not by the database.
 */
namespace Entity {
    using System;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;


    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.Plano_Contas2")]
    public class Plano_Conta2ORM : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// A single shared argument with an empty property name is reused for every
        /// PropertyChanging call.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _Codigo;

        private int _Plano_Pai;

        private string _Nome;

        public Plano_Conta2ORM()
        {
        }

        /// <summary>
        /// Not database-generated, so the key must be assigned before an insert, and a new object
        /// starts at 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Codigo", DbType = "Int NOT NULL", IsPrimaryKey = true)]
        public int Codigo
        {
            get
            {
                return this._Codigo;
            }
            set
            {
                // Setting the same number again raises no events.
                if ((this._Codigo != value))
                {
                    // Fires before the assignment so a listener can still read the old key.
                    this.SendPropertyChanging();
                    this._Codigo = value;
                    this.SendPropertyChanged("Codigo");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Plano_Pai", DbType = "Int NOT NULL")]
        public int Plano_Pai
        {
            get
            {
                return this._Plano_Pai;
            }
            set
            {
                if ((this._Plano_Pai != value))
                {
                    this.SendPropertyChanging();
                    this._Plano_Pai = value;
                    this.SendPropertyChanged("Plano_Pai");
                }
            }
        }

        /// <summary>
        /// The column holds at most 50 characters and does not accept null.
        /// </summary>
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

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Sends the property's name, for example "Nome", with new arguments on each call.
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
