/*
 * Texts for sending categories, products and customers to an online store. '> ' lines open steps
 * and '>------ ' lines report results. Each send error comes in two forms: a Log version with the
 * '>------ ' prefix and a plain version for the error text itself.
 */
namespace ConstantManager.Messages
{
    public class NuvemShopMessageConstant
    {
        public const string InicioDeSincronia = "> Iniciando processo de sincronia NuvemShop";
        public const string InicioDeUpload = "> Iniciando processo de envio de informações para NuvemShop.";

        public const string IniciandoEnvioCategorias = "> Efetuando envio das categorias de produtos.";
        public const string IniciandoEnvioProdutos = "> Efetuando envio dos produtos.";
        public const string IniciandoEnvioClientes = "> Efetuando envio dos clientes.";
        public const string IniciandoEnvioMovimentos = "> Efetuando envio dos clientes.";

        public const string CategoriasEnviadas = ">------ Categorias de produtos enviadas para NuvemShop com sucesso!";
        public const string ProdutosEnviados = ">------ Produtos enviados para NuvemShop com sucesso!";
        public const string ClientesEnviados = ">------ Clientes enviados para NuvemShop com sucesso!";

        /// <summary>
        /// The error texts end in ': ', so the failing code or identifier is appended directly;
        /// appending 105 gives '...Falha no produto (código): 105'.
        /// </summary>
        public const string LogErroEnvioProduto = ">------ Erro: Falha no produto (código): ";
        public const string ErroEnvioProduto = "Erro: Falha no produto (código): ";

        public const string LogErroEnvioCategoria = ">------ Erro: Falha na classificação mercadológica (ide): ";
        public const string ErroEnvioCategoria = "Erro: Falha na classificação mercadológica (ide): ";

        public const string LogErroEnvioCliente = ">------ Erro: Falha no cliente (ide): ";
        public const string ErroEnvioCliente = "Erro: Falha no cliente(ide): ";

        public const string LimpandoCategoria = "> Limpando categorias não utilizadas.";
        /// <summary>
        /// Log-only; unlike the send errors, it has no plain counterpart.
        /// </summary>
        public const string ErroLimparCategoria = ">------ Erro: Falha ao limpar a categoria (ide): ";
    }
}
