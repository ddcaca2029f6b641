/*
 * Progress texts written to a delivery-platform synchronization log. Lines opening with '> ' mark
 * a step and '>------ ' marks an indented outcome under it. VERIFICANDO_DATA_ULTIMA_ATUALIZACAO,
 * SEM_EVENTOS_PENDENTES and the store open and closed texts carry no prefix.
 */
namespace ConstantManager.Messages
{
    public class IfoodMessageConstant
    {
        public const string AUTENTICANDO = "> Autenticando com o servidor do IFood...";

        public const string BUSCANDO_EVENTOS = "> Buscando eventos pendentes...";
        public const string SEM_EVENTOS_PENDENTES = "Não foram encontrados eventos pendentes.";

        public const string VERIFICANDO_DATA_ULTIMA_ATUALIZACAO = "Verificando última data de atualização...";

        public const string SINCRONIA_TABELAS = "> Sincronia dos registros...";
        /// <summary>
        /// The trailing space lets a name follow directly.
        /// </summary>
        public const string INICIANDO_SINCRONIA = "> Iniciando sincronia ";
        public const string VALIDANDO_CREDENCIAIS = "> Validando as credencias...";
        public const string INICIO_DE_SINCRONIA_MENSAGEM = "> Iniciando sincronia de todos os registros do IFood...";
        public const string FINALIZACAO_DE_SINCRONIA = "> Finalizada sincronia dos registros do IFood.";
        /// <summary>
        /// Ends with a space so a status can be appended; for example, adding LojaAberta gives
        /// '...definido como Loja aberta'.
        /// </summary>
        public const string STATUS_RESTAURANTE_ALTERADO = "Restaurante IFood definido como ";
        public const string NENHUM_REGISTRO_ENCONTRADO = ">------ Não foram encontrados registros para serem sincronizados.";

        public const string SINCRONIZANDO_PEDIDOS = "> Iniciando a sincronia dos pedidos...";

        public const string LojaFechada = "Loja fechada";
        public const string LojaAberta = "Loja aberta";

        public const string ATUALIZANDO_SINCRONIZAR_IFOOD = "> Atualizando campos no banco de dados local...";

        public const string REGISTROS_ATUALIZADOS_COM_SUCESSO = ">------ Registros atualizados com sucesso!";
    }
}
