/*
 * Canal_Abastecimento holds a code, a list of Canal_Abastecimento_Bico, a Filial and a Status_Tile
 * string with one status piece per side. getLadoStatus picks one side's piece, and the four
 * description and four color getters map that piece to a Portuguese label or a hex color string
 * for sides 1 to 4. The getters share one letter mapping: L, C, A, B, P and E, with anything else
 * falling to "Falha" and a default color. Display helpers return fixed layout values, and the
 * background brush depends on Clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Entity
{
	[Serializable]
	public class Canal_Abastecimento
	{
		public Guid Ide { get; set; }
		public int Id { get; set; }
		public int Codigo{ get; set; } 
		public List<Canal_Abastecimento_Bico> Bicos { get; set;}
		public String Status_Tile{ get; set; }
		public Filial Filial { get; set; } 
		/// <summary>
		/// Creates a Filial on demand when it is null, so reading or writing the code never throws
		/// on a missing Filial.
		/// </summary>
		public  int Filial__Codigo { 
			get { 
				if ( this.Filial == null ) this.Filial = new Filial();
				return this.Filial.Codigo; 
			} 
			set { 
				if ( this.Filial == null ) this.Filial = new Filial();
				this.Filial.Codigo = value; 
			} 
		} 
		public DateTime Data_Alteracao{ get; set; }
		public int Status{ get; set; }
		public Boolean Clicked{ get; set; }

		public Canal_Abastecimento()
		{
			Ide = Guid.Empty;
			Id = 0;
			Codigo = 0;
			Bicos = new List<Canal_Abastecimento_Bico>();
			this.Filial = new Filial();
			Filial__Codigo = 0;
			Data_Alteracao = new DateTime(1900, 01, 01);
			Status = 0;
		}

		/// <summary>
		/// Pads codes below 10 with one leading zero: 7 becomes "07", while 12 stays "12".
		/// </summary>
		public string getCodigoDoisDigitos 
		{ 
			get 
			{ 
				string retorno = string.Empty;

				if ( Codigo < 10 )
				{
					retorno = String.Format( "0{0}", Codigo );
				}
				else
					retorno = Codigo.ToString();

				return retorno;
			} 
		}

		/// <summary>
		/// Side 1's label. Any unlisted piece, including the whole "FFFF" returned when Status_Tile
		/// is null, gives "Falha".
		/// </summary>
		public string getDescricaoStatusUm 
		{
			get 
			{
				switch( getLadoStatus( 1 ) )
				{
					case "L":
						return "Livre";
					case "C":
						return "Concluiu";
					case "A":
						return "Abastecendo";
					case "B":
						return "Bloqueado";
					case "P":
						return "Pronta";
					case "E":
						return "Em espera";
					default :
						return "Falha";
				}
			}
		}

		/// <summary>
		/// Same mapping as getDescricaoStatusUm, applied to side 2.
		/// </summary>
		public string getDescricaoStatusDois 
		{
			get 
			{
				switch( getLadoStatus( 2 ) )
				{
					case "L":
						return "Livre";
					case "C":
						return "Concluiu";
					case "A":
						return "Abastecendo";
					case "B":
						return "Bloqueado";
					case "P":
						return "Pronta";
					case "E":
						return "Em espera";
					default :
						return "Falha";
				}
			}
		}

		/// <summary>
		/// Same mapping as getDescricaoStatusUm, applied to side 3.
		/// </summary>
		public string getDescricaoStatusTres 
		{
			get 
			{
				switch( getLadoStatus( 3 ) )
				{
					case "L":
						return "Livre";
					case "C":
						return "Concluiu";
					case "A":
						return "Abastecendo";
					case "B":
						return "Bloqueado";
					case "P":
						return "Pronta";
					case "E":
						return "Em espera";
					default :
						return "Falha";
				}
			}
		}

		/// <summary>
		/// Same mapping as getDescricaoStatusUm, applied to side 4.
		/// </summary>
		public string getDescricaoStatusQuatro 
		{
			get 
			{
				switch( getLadoStatus( 4 ) )
				{
					case "L":
						return "Livre";
					case "C":
						return "Concluiu";
					case "A":
						return "Abastecendo";
					case "B":
						return "Bloqueado";
					case "P":
						return "Pronta";
					case "E":
						return "Em espera";
					default :
						return "Falha";
				}
			}
		}

		/// <summary>
		/// Splits Status_Tile with splitString using 1 and returns the piece at indice - 1, so
		/// indice is 1-based. An indice beyond the number of pieces makes the indexing throw. A
		/// null Status_Tile returns "FFFF" without splitting.
		/// </summary>
		public String getLadoStatus( int indice )
		{
			if ( Status_Tile != null )
			{
				var status = Util.Extensions.StringExtension.splitString( Status_Tile, 1 );
				return status[ indice - 1 ];
			}
			else
				return "FFFF";
		}

		/// <summary>
		/// Side 1's color, using the same letters as the descriptions. "A" uses an eight-digit ARGB
		/// string while the others use six digits, and unknown pieces get the default color.
		/// </summary>
		public string getColorStatusUm 
		{
			get 
			{
				switch( getLadoStatus(1) )
				{
					case "L":
						return "#34c84a";
					case "C":
						return "#A4291A";
					case "A":
						return "#FFF3E33E";
					case "B":
						return "#E80112";
					case "P":
						return "#2089F0";
					case "E":
						return "#FF7911";
					default :
						return "#686868";
					}
			}
		}

		/// <summary>
		/// Same color mapping as getColorStatusUm, applied to side 2.
		/// </summary>
		public string getColorStatusDois 
		{
			get 
			{
				switch( getLadoStatus(2) )
				{
					case "L":
						return "#34c84a";
					case "C":
						return "#A4291A";
					case "A":
						return "#FFF3E33E";
					case "B":
						return "#E80112";
					case "P":
						return "#2089F0";
					case "E":
						return "#FF7911";
					default :
						return "#686868";
				}
			}
		}

		/// <summary>
		/// Same color mapping as getColorStatusUm, applied to side 3.
		/// </summary>
		public string getColorStatusTres 
		{
			get 
			{
				switch( getLadoStatus(3) )
				{
					case "L":
						return "#34c84a";
					case "C":
						return "#A4291A";
					case "A":
						return "#FFF3E33E";
					case "B":
						return "#E80112";
					case "P":
						return "#2089F0";
					case "E":
						return "#FF7911";
					default :
						return "#686868";
				}
			}
		}

		/// <summary>
		/// Same color mapping as getColorStatusUm, applied to side 4.
		/// </summary>
		public string getColorStatusQuatro 
		{
			get 
			{
				switch( getLadoStatus(4) )
				{
					case "L":
						return "#34c84a";
					case "C":
						return "#A4291A";
					case "A":
						return "#FFF3E33E";
					case "B":
						return "#E80112";
					case "P":
						return "#2089F0";
					case "E":
						return "#FF7911";
					default :
						return "#686868";
				}
			}
		}

		/// <summary>
		/// Always "auto", whatever the state of the record.
		/// </summary>
		public string getHeightCanaisAbastecimento
		{
			get 
			{
                return "auto";
			}
		}

		public string getHeightImgCanaisAbastecimento 
		{
			get 
			{
                return "auto";
			}
		}

		/// <summary>
		/// Always "Visible", whatever the state of the record.
		/// </summary>
		public string getVisibilityCanaisAbastecimentoImg 
		{
			get 
			{
				return "Visible";
			}
		}

		/// <summary>
		/// Builds a new brush on every read by parsing a hex string with BrushConverter. The brush
		/// created first is replaced in both branches.
		/// </summary>
		public Brush getBackgroundColor 
		{
			get 
			{
				SolidColorBrush retorno = new SolidColorBrush();

				if ( this.Clicked ) 
					retorno = (SolidColorBrush)new BrushConverter().ConvertFromString("#008542");
				else
					retorno = (SolidColorBrush)new BrushConverter().ConvertFromString("#D0D0D0");

				return retorno;
			}
		}

		/// <summary>
		/// A new brush of one fixed color on every read, whatever the state.
		/// </summary>
		public Brush getForegroundColor 
		{
			get 
			{
				return (SolidColorBrush)new BrushConverter().ConvertFromString("#3B3A3A");
			}
		}
	}
}
