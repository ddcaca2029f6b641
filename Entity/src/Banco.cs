/*
 * Serializable bank record; a new one starts with an empty name and the current local time.
 */
using System;

namespace Entity
{
	[Serializable]
	public class Banco
	{
		public int Codigo{ get; set; } 
		public String Nome{ get; set; } 
		public DateTime Data_Alteracao{ get; set; }

		public Banco ()
		{
			Data_Alteracao = DateTime.Now;
			Nome = string.Empty;
		}
	}
}
