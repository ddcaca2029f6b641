/*
 * Holds one CST or CSOSN tax code record: its code, description and tax kind, kept as an int taken
 * from TIPO_CST, plus a nested ClasseImposto whose Ide can also be read and written through
 * ClasseImposto__Ide. The constructor gives every property an empty or default value, so a new
 * instance has no null strings and already owns a ClasseImposto.
 */
using System;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// Cadastro
    /// - Ide é o objeto Unidade
    /// </summary>
    public class Cst
    {
        public const string EXCEPTION_IDE_NAO_INFORMADO = "Informe uma Ide";
        public const string EXCEPTION_CODIGO_NAO_INFORMADO = "Informe o código da CST ou CSOSN";
        public const string EXCEPTION_TIPO_CST_NAO_INFORMADO = "Informe um tipo de CST válido";

        public Guid Ide { get; set; }
        public string Codigo { get; set; } // Cod_Cst
        public string Descricao { get; set; }
        public int Tipo { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public ClasseImposto ClasseImposto { get; set; }
        /// <summary>
        /// Esta propriedade é apenas para facilitar o entendimento do ide da classe de imposto
        /// </summary>
        public Guid ClasseImposto__Ide
        {
            // Both accessors forward to the ClasseImposto object made in the constructor; if
            // ClasseImposto is later set to null, reading or writing this property throws a
            // NullReferenceException.
            get
            {
                return ClasseImposto.Ide;
            }
            set
            {
                ClasseImposto.Ide = value;
            }
        }
        /// <summary>
        /// só usado no ic_cst_tributacao
        /// </summary>
        public string CstMov { get; set; }

        public Cst()
        {
            Ide = Guid.Empty;
            Codigo = string.Empty;
            Descricao = string.Empty;
            Tipo = TIPO_CST.NENHUM.toInt();
            ClasseImposto = new ClasseImposto();
            DataAlteracao = Tool.getDefaultDateTime();
            Status = Registro.Status.ATIVO.toInt();
            CstMov = string.Empty;
        }
        /// <summary>
        /// Tipo stores one of these as its int value: NENHUM is 0 and the rest follow in
        /// declaration order, so COFINS is 1 and PIS is 6.
        /// </summary>
        public enum TIPO_CST
        {
            NENHUM = 0,
            COFINS,
            CSOSN,
            ICMS,
            IPI,
            ISS,
            PIS,
        }
    }
}
