/*
 * Summary row of deliveries per courier: the Funcionario who delivered, total value and delivery
 * count. It also defines the messages for a missing start or end date or a start after the end,
 * and an enum choosing date alone or date with time.
 */
using System.ComponentModel;
using Util;
using Util.Extensions;

namespace Entity.Reports {
	public class Rel_Entregas_Resumido {
		public const string EXCEPTION_DATA_INICIAL_INVALIDA = "Data inicial é obrigatória";
		public const string EXCEPTION_DATA_FINAL_INVALIDA = "Data final é obrigatória";
		public const string EXCEPTION_DATA_INICIAL_MAIOR_QUE_FINAL = "A data inicial não pode ser maior que a data final";

		public Funcionario Entregador { get; set; }
		public decimal Valor { get; set; }
		public int QtdeEntrega { get; set; }

		public Rel_Entregas_Resumido() {
			Entregador = new Funcionario();
			Valor = 0;
			QtdeEntrega = 0;
		}

		public enum TIPO_DATA {
			[Description("Data")]
			DATA = 0,
			[Description("Data e Hora")]
			DATA_HORA = 1
		}
	}
}
