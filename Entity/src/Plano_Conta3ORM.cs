/*
 * Maps rows of dbo.Plano_Contas3 for LINQ to SQL with a key, a name and a one-character type. LINQ
 * to SQL fills the private Storage fields directly, and each property setter that gets a different
 * value raises PropertyChanging, stores it, then raises PropertyChanged with the property name.
 * Codigo is the primary key, and the caller must supply it.
 */
namespace Entity {
    using System;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;


    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.Plano_Contas3")]
    public class Plano_Conta3ORM : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every PropertyChanging call; its empty name tells handlers nothing about which
        /// property is changing.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _Codigo;

        private string _Nome;

        private string _Tipo;

        public Plano_Conta3ORM()
        {
        }

        /// <summary>
        /// There is no IsDbGenerated, so the value assigned here is what gets inserted as the key.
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
                // Equal values leave the field alone and raise nothing.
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
        /// VarChar(1) holds exactly one character at most, so a longer string cannot be stored in
        /// this column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Tipo", DbType = "VarChar(1) NOT NULL", CanBeNull = false)]
        public string Tipo
        {
            get
            {
                return this._Tipo;
            }
            set
            {
                // String comparison is by text, so assigning an equal one-character string raises
                // no events.
                if ((this._Tipo != value))
                {
                    this.SendPropertyChanging();
                    this._Tipo = value;
                    this.SendPropertyChanged("Tipo");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Without subscribers, the null check skips the call.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Creates new arguments holding the property's name, such as "Tipo".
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
