/*
 * Holds a size with a code and a name, created with code 0, an empty name, the default date and an
 * active Status.
 */
using System;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity {
    [Serializable]
    public class Tamanho {

        public int Codigo { get; set; }
        public string Nome { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public Tamanho() {
            this.Codigo = 0;
            this.DataAlteracao = Tool.getDefaultDateTime();
            this.Nome = string.Empty;
            this.Status = (int)Registro.Status.ATIVO;
        }

    }
}
