/*
 * Links an employee Guid to a favorite report, given either by RelatorioId or by
 * CustomReport__Ide; all ids start at zero or Guid.Empty, with Tool's default date and ATIVO
 * status.
 */
using System;
using Util;
using Util.Enumerators;
using Util.Extensions;
using static Util.Enumerators.Registro;

namespace Entity
{
	public class FuncionarioRelatorioFavorito{

		public Guid Ide {get;set;}
		public int Id {get;set;} 
		public Guid Funcionario__Ide{get;set;} 
		public int RelatorioId {get;set;} 
		public Guid CustomReport__Ide {get;set;}
		public DateTime DataAlteracao {get;set;}
		public int Status {get;set;}

		public FuncionarioRelatorioFavorito(){
			Funcionario__Ide = CustomReport__Ide = 
				Ide = Guid.Empty; 
			Id = RelatorioId = 0;
			DataAlteracao = Tool.getDefaultDateTime();
			Status = Registro.Status.ATIVO.toInt();
		}
	}
}
