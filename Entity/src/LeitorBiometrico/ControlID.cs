/*
 * Maps integer result codes from fingerprint-reader operations to named values, each with a
 * Portuguese user message in its Description attribute. Zero is SUCCESS, 1 to 3 are the WARNING_
 * members and -1 to -21 are the ERROR_ members. A caller can therefore test the sign of a code
 * before looking at the specific member.
 */
using System.ComponentModel;

namespace Entity.LeitorBiometrico
{
    /// <summary>
    /// Only holds the nested enum, so callers refer to it as ControlID.CODIGO_RETORNO.
    /// </summary>
    public class ControlID
    {
        /// <summary>
        /// Every member has an explicit value, so a raw int can be cast straight to this enum. A
        /// cast value outside 3 down to -21, such as -22, still compiles and runs, but it matches
        /// no named member and carries no Description.
        /// </summary>
        public enum CODIGO_RETORNO
        {
            [Description("Operação realizada com sucesso!")]
            SUCCESS = 0, 
            [Description("Biblioteca já inicializada.")]
            WARNING_ALREADY_INIT = 1, 
            [Description("Nenhuma Digital cadastrada.")]
            WARNING_NO_IDS_ON_DEVICE = 2, 
            [Description("Digital foi sobrescrita.")]
            WARNING_OVERWRITING_TEMPLATE = 3,
            [Description("Erro desconhecido.")]
            ERROR_UNKNOWN = -1, 
            [Description("Dispositivo não encontrado.")]
            ERROR_NO_DEVICE = -2, 
            [Description("Argumento nulo.")]
            ERROR_NULL_ARGUMENT = -3, 
            [Description("Argumento inválido.")]
            ERROR_INVALID_ARGUMENT = -4, 
            [Description("Erro durante a captura.")]
            ERROR_CAPTURE = -5, 
            [Description("Tempo de captura expirado.")]
            ERROR_CAPTURE_TIMEOUT = -6, 
            [Description("Erro de comunicação USB.")]
            ERROR_COMM_USB = -7, 
            [Description("Erro de comunicação do leitor de digitais.")]
            ERROR_IO_ON_HOST = -8, 
            /// <summary>
            /// This code is negative like the other ERROR_ members, so an enrollment that hits an
            /// existing template falls on the error side, unlike the overwrite warning 3.
            /// </summary>
            [Description("Digital já cadastrada.")]
            ERROR_TEMPLATE_ALREADY_ENROLLED = -9, 
            [Description("Falha no Merge.")]
            ERROR_MERGING = -10, 
            [Description("Falha no Match.")]
            ERROR_MATCHING = -11, 
            [Description("Arquivo de Firmware inválido.")]
            ERROR_INVALID_FW_FILE = -12, 
            [Description("Espaço no dispositivo esgotado.")]
            ERROR_NO_SPACE_LEFT_ON_DEVICE = -13, 
            [Description("Digital não cadastrada.")]
            ERROR_NO_TEMPLATE_WITH_ID = -14, 
            [Description("Código de erro inválido.")]
            ERROR_INVALID_ERRNO = -15, 
            [Description("Funcionalidade não disponível.")]
            ERROR_UNAVAILABLE_FEATURE = -16, 
            [Description("Versão do firmware é anterior à atual.")]
            ERROR_PREVIOUS_FW_VERSION = -17, 
            [Description("Digital não identificada.")]
            ERROR_NOT_IDENTIFIED = -18, 
            [Description("Dispositivo esta ocupado.")]
            ERROR_BUSY = -19, 
            [Description("Captura foi cancelada.")]
            ERROR_CAPTURE_CANCELED = -20, 
            [Description("Digital não foi detectada.")]
            ERROR_NO_FINGER_DETECTED = -21
        }
    }
}
