/*
 * Maps dbo.Filial rows to LINQ to SQL objects that have an Int key and a name of up to 80
 * characters. Each setter returns early when the value is equal. Otherwise it raises
 * PropertyChanging with shared empty-name arguments, writes the field, then raises PropertyChanged
 * with the property's name, so a DataContext can keep the original values before an edit.
 */
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace Entity
{
    [Table(Name = "dbo.Filial")]
    public class FilialORM : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private int _Codigo;
        private string _Nome;

        /// <summary>
        /// The key is not database-generated, so the caller supplies Codigo before inserting.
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
                if (this._Codigo == value)
                    return;
                this.SendPropertyChanging();
                this._Codigo = value;
                this.SendPropertyChanged("Codigo");
            }
        }

        [Column(Storage = "_Nome", DbType = "VarChar(80) NOT NULL", CanBeNull = false)]
        public string Nome
        {
            get
            {
                return this._Nome;
            }
            set
            {
                // Strings compare by content here, and null differs from an empty string.
                if (!(this._Nome != value))
                    return;
                this.SendPropertyChanging();
                this._Nome = value;
                this.SendPropertyChanged("Nome");
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            // The local copy guards against an unsubscribe on another thread between the check and
            // the call.
            PropertyChangingEventHandler propertyChanging = this.PropertyChanging;
            if (propertyChanging == null)
                return;
            propertyChanging(this, FilialORM.emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged == null)
                return;
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
    }
}
