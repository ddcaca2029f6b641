/*
 * Holds the product register's defaults: code and EAN rules, plus a default unit, tax class and
 * CEST. Each of the three is kept as an object whose Ide the matching __Ide property reads and
 * writes. The constructor creates all three objects, sets TipoEan to EAN13, and sets
 * BloquearCodProduto and BloquearDuplicadoCodigoAdicional to true.
 */
using Util.Extensions;
using System;

namespace Entity.Configs
{
    public class ProdutoConfig
    {
        public string TELA = "PRODUTO_CONFIG";
        public bool BloquearCodProduto { get; set; }
        public string Produto__IndicadorEscala { get; set; }
        public Unidades Unidade { get; set; }
        /// <summary>
        /// These three __Ide properties have no null check, so their object must be non-null before
        /// they are read or written, or the access throws NullReferenceException.
        /// </summary>
        public Guid Unidade__Ide { get => Unidade.Ide; set => Unidade.Ide = value; }
        public ClasseImposto ClasseImposto { get; set; }
        public Guid ClasseImposto__Ide { get => ClasseImposto.Ide; set => ClasseImposto.Ide = value; }
        public CEST CEST { get; set; }
        public Guid CEST__Ide { get => CEST.Ide; set => CEST.Ide = value; }
        public bool ValidarEan { get; set; }
        public int TipoEan { get; set; }
        public bool BloquearEan { get; set; }
        public bool BloquearDuplicadoCodigoAdicional { get; set; }
        public bool BloquearGeracaoCodigoAutomatico { get; set; }

        public ProdutoConfig()
        {
            BloquearCodProduto = true;
            Produto__IndicadorEscala = string.Empty;
            Unidade = new Unidades();
            ClasseImposto = new ClasseImposto();
            CEST = new CEST();
            ValidarEan = false;
            TipoEan = Produto.TIPO_CODIGO_EAN.EAN13.toInt();

            BloquearEan = false;
            BloquearDuplicadoCodigoAdicional = true;

            BloquearGeracaoCodigoAutomatico = false;
        }
    }
}
