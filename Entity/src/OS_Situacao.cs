using System;
using System.Windows.Media;
using Util;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// Classe de Situação de Ordem de Serviço
    /// </summary>
    [Serializable]
    public class OS_Situacao
    {
        /// <summary>
        /// Exceção referente ao não preenchimento do identificador
        /// </summary>
        public const string EXCEPTION_OS_SITUACAO_IDE = "Não foi gerado identificador para a situação de OS.";

        /// <summary>
        /// Exceção referente a utilização da situação da ordem de serviço
        /// </summary>
        public const string EXCEPTION_OS_SITUACAO_UTILIZADA = "Não é possível apagar a situação de OS pois existe(m) OS(s) relacionada(as)";

        /// <summary>
        /// Exceção referente ao não preenchimento do nome
        /// </summary>
        public const string EXCEPTION_OS_SITUACAO_NOME = "Nome é obrigatório.";

        /// <summary>
        /// Exceção referente ao não preenchimento da cor
        /// </summary>
        public const string EXCEPTION_OS_SITUACAO_COR = "Cor é obrigatória.";

        /// <summary>
        /// Exceção referente a cor utilizada ter transparência
        /// </summary>
        public const string EXCEPTION_OS_SITUACAO_COR_TRANSPARENTE = "Cor não pode conter transparência.";

        /// <summary>
        /// Exceção referente a cor utilizada ser branca
        /// </summary>
        public const string EXCEPTION_OS_SITUACAO_COR_BRANCA = "Cor não pode ser branca.";

        /// <summary>
        /// Identificador
        /// </summary>
        public Guid Ide { get; set; }

        /// <summary>
        /// Identificador
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// Nome
        /// </summary>
        public String Nome { get; set; }

        /// <summary>
        /// Ordenação
        /// </summary>
        public Int32 Ordem { get; set; }

        /// <summary>
        /// Data da última alteração
        /// </summary>
        public DateTime Data_Alteracao { get; set; }

        /// <summary>
        /// Status do registro
        /// </summary>
        public Int32 Status { get; set; }

        /// <summary>
        /// Sigla
        /// </summary>
        public String Sigla { get; set; }

        /// <summary>
        ///     Cor
        /// </summary>
        public String Cor { get; set; }

        /// <summary>
        ///     Classe Zero
        /// </summary>
        public OS_Situacao()
        {
            Ide = Guid.Empty;
            Id = 0;
            Nome = string.Empty;
            // 1900-01-01 serves as the "never changed" placeholder date.
            Data_Alteracao = new DateTime(1900, 01, 01);
            Status = Util.Enumerators.Registro.Status.ATIVO.toInt();
            Sigla = string.Empty;
            Cor = string.Empty;
        }

        /// <summary>
        /// The brush is built from Cor each time this is read, so it is never cached and always
        /// matches the current colour.
        /// </summary>
        public Brush Brush
        {
            get
            {
                // When Cor is empty, the default Color is used: all channels zero, which is fully
                // transparent black. A non-empty Cor that BrushConverter cannot parse throws.
                return string.IsNullOrEmpty(Cor)
                    ? new SolidColorBrush(default(Color))
                    : (SolidColorBrush) new BrushConverter().ConvertFromString(Cor);
            }
            // This empty setter exists only so binding and serialisation see a writable property;
            // assigned values are discarded.
            private set
            {}
        }
    }
}
