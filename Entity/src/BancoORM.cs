/*
 * Maps one row of the dbo.Bancos table for LINQ to SQL: an int key, a name and a change timestamp.
 * Each setter compares the new value with its backing field. Only when they differ does it raise
 * PropertyChanging, write the field and then raise PropertyChanged with the property's name. This
 * order lets a change tracker record the old value before it is overwritten.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Entity
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.Bancos")]
    public class BancoORM : INotifyPropertyChanging, INotifyPropertyChanged
    {
        
        /// <summary>
        /// Created once for the class and passed with every changing notification, so setters
        /// allocate nothing before a write.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        private int _Codigo;

        private string _Nome;

        private System.DateTime _Data_Alteracao;

        public BancoORM()
        {
        }

        /// <summary>
        /// Storage points LINQ to SQL at the backing field, so rows loaded from the database fill
        /// _Codigo directly and raise no events. As the key, it is what a DataContext uses to
        /// identify the object.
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
                if ((this._Codigo != value))
                {
                    this.SendPropertyChanging();
                    this._Codigo = value;
                    this.SendPropertyChanged("Codigo");
                }
            }
        }
        
        /// <summary>
        /// Uses C# string equality, so assigning equal text raises nothing. The column holds at
        /// most 25 characters and is mapped non-nullable, while a new instance starts with null
        /// here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Nome", DbType = "VarChar(25) NOT NULL", CanBeNull = false)]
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
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
