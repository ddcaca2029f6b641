/*
 * Maps rows of dbo.Plano_Contas1 for LINQ to SQL. Columns live in private fields named by Storage,
 * and each property setter that receives a new value raises PropertyChanging, stores the value,
 * then raises PropertyChanged. Codigo is the primary key and is not generated by the database, so
 * the caller must supply it before an insert.
 */
namespace Entity {
    using System;
    using System.ComponentModel;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    
    
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Plano_Contas1")]
    public class Plano_Conta1ORM : INotifyPropertyChanging, INotifyPropertyChanged {
        
        /// <summary>
        /// One shared instance with an empty property name serves every PropertyChanging call, so
        /// handlers are told that a change is coming but not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _Codigo;

        private int _Plano_Pai;

        private string _Nome;

        /// <summary>
        /// Bit NOT NULL maps to bool; a newly built object starts with false.
        /// </summary>
        private bool _Inativo;
        
        public Plano_Conta1ORM()
        {
        }
        
        /// <summary>
        /// There is no IsDbGenerated, so the value set here is inserted as it is, and two rows with
        /// the same Codigo cannot both be stored.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Codigo", DbType="Int NOT NULL", IsPrimaryKey=true)]
        public int Codigo
        {
            get
            {
                return this._Codigo;
            }
            set
            {
                // Equal values return without any event, so repeating an assignment does not
                // signal a change.
                if ((this._Codigo != value))
                {
                    // The changing event fires while the old value is still in the field.
                    this.SendPropertyChanging();
                    this._Codigo = value;
                    this.SendPropertyChanged("Codigo");
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Plano_Pai", DbType="Int NOT NULL")]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nome", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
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
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Inativo", DbType="Bit NOT NULL")]
        public bool Inativo
        {
            get
            {
                return this._Inativo;
            }
            set
            {
                if ((this._Inativo != value))
                {
                    this.SendPropertyChanging();
                    this._Inativo = value;
                    this.SendPropertyChanged("Inativo");
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected virtual void SendPropertyChanging() 
		{
            if ((this.PropertyChanging != null)) 
			{
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        
        /// <summary>
        /// Passes the property's own name, such as "Inativo", to the handlers.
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
