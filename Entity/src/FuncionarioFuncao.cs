/*
 * Serializable job-function record; a new one has an empty Guid (new Guid() equals Guid.Empty),
 * zero ids, empty strings, ATIVO status as an int, and the current local time.
 */
using System;
using Util.Enumerators;
using Util.Extensions;
using static Util.Enumerators.Registro;

namespace Entity
{
	[Serializable]
	public class FuncionarioFuncao{
		public Guid Ide { get; set; }
		public int Id { get; set; }
		public int Codigo { get; set; }
		public String Nome{ get; set; } 
		public String CnpjSindicato{ get; set; }
		public DateTime DataAlteracao{ get; set; } 
		public int Status{ get; set; } 
		public String CodigoCbo { get; set; }

		public FuncionarioFuncao() {
			Ide = new Guid ();
			Id = 0;
			Codigo = 0;
			Nome = string.Empty;
			CnpjSindicato = string.Empty;
			DataAlteracao = DateTime.Now;
			Status = Registro.Status.ATIVO.toInt();
			CodigoCbo = string.Empty;
		}
	}
}
