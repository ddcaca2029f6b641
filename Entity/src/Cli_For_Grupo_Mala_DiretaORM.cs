/*
 * Maps rows of dbo.Cli_For_Grupo_Mala_Direta to objects for LINQ to SQL: a Guid key Ide plus two
 * numeric columns, Cli_For and Grupo_Mala_Direta. Setters skip equal values. Otherwise they raise
 * PropertyChanging, assign the field and raise PropertyChanged, which lets a tracking DataContext
 * record the original values before they are overwritten.
 */
namespace Entity
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Linq.Expressions;
    using System.ComponentModel;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Cli_For_Grupo_Mala_Direta")]
	public class Cli_For_Grupo_Mala_DiretaORM : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private System.Guid _Ide;
		
		private long _Cli_For;
		
		private int _Grupo_Mala_Direta;
		
		public Cli_For_Grupo_Mala_DiretaORM()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ide", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid Ide
		{
			get
			{
				return this._Ide;
			}
			set
			{
				if ((this._Ide != value))
				{
                    this.SendPropertyChanging();
					this._Ide = value;
					this.SendPropertyChanged("Ide");
				}
			}
		}
		
		/// <summary>
		/// long matches the BigInt column and int matches the Int column below, so no value read
		/// from either column can overflow its field.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cli_For", DbType="BigInt NOT NULL")]
		public long Cli_For
		{
			get
			{
				return this._Cli_For;
			}
			set
			{
				if ((this._Cli_For != value))
				{
                    this.SendPropertyChanging();
					this._Cli_For = value;
					this.SendPropertyChanged("Cli_For");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Grupo_Mala_Direta", DbType="Int NOT NULL")]
		public int Grupo_Mala_Direta
		{
			get
			{
				return this._Grupo_Mala_Direta;
			}
			set
			{
				if ((this._Grupo_Mala_Direta != value))
				{
                    this.SendPropertyChanging();
					this._Grupo_Mala_Direta = value;
					this.SendPropertyChanged("Grupo_Mala_Direta");
				}
			}
		}

        /// <summary>
        /// Every instance and every setter shares this one args object, whose property name is
        /// empty, so PropertyChanging handlers learn that the object is about to change but not
        /// which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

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
