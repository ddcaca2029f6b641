/*
 * Holds exception message texts; the first is prefixed to the error detail returned by the
 * service.
 */
namespace Patrol.Util
{
    public static class PatrolConstant
    {
        public const string EXCEPTION_ARQUIVO_ATUALIZACAO = "Ocorreu um erro ao verificar as informações dos arquivos de atualização: ";
        public const string EXCEPTION_ARQUIVO_MIBEVIO_NAO_ENCONTRADO = "Não foi possível encontrar o arquivo MibeVio.exe";
    }
}
