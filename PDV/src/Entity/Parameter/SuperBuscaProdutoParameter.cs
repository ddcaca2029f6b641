/*
 * Bundles the four nullable flags that TotemUI hands to the product search window; only the first
 * must be given, and the others default to null, so an unset flag stays distinct from false.
 */
using System;
using System.Windows.Media.Media3D;
using System.Xml.Serialization;
using Environment = System.Environment;

namespace Entity.Parameter {
    public class SuperBuscaProdutoParameter {
        public bool? SuperBuscaAtivo { get; set; }
        public bool? IsProduto { get; set; }
        public bool? IsPromocao { get; set; }
        public bool? IsListagem { get; set; }

        public SuperBuscaProdutoParameter(bool? SuperBuscaAtivo, bool? IsProduto = null, bool? IsPromocao = null, bool? IsListagem = null) {
            this.SuperBuscaAtivo = SuperBuscaAtivo;
            this.IsProduto = IsProduto;
            this.IsPromocao = IsPromocao;
            this.IsListagem = IsListagem;
        }
    }
}
