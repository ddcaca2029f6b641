/*
 * Messages shared across modules: missing selections, required fields, date and time checks, code
 * ranges, printer and report failures, file import problems and version checks. Several other
 * classes declare constants with the same names and nearly the same text, such as NOME_OBRIGATORIO
 * or CODIGO_OBRIGATORIO, so a change here does not reach those copies. All are const strings,
 * which makes them usable in switch cases and attribute arguments and means dependent assemblies
 * keep their own copy until rebuilt.
 */
namespace ConstantManager.Exceptions
{
    public class CommonExceptionConstant
    {
        public const string SEM_IMPRESSORA_TICKET_CONFIG = "Sem impressora de Ticket configurada!";
        public const string MODELO_REL_NAO_ENCONTRADO = "Modelo do relatório não encontrado.";
        public const string ARGS_LOGIN_NAO_IDENTIFICADOS = "Não foram encontradas as informações de login.";
        public const string NENHUM_ITEM_ENCONTRADO = "Nenhum item encontrado.";
        public const string NENHUM_ITEM_ENCONTRADO_PARA_REMOVER = "Nenhum item encontrado para remover.";
        public const string ORDEM_RELATORIO_NAO_ENCONTRADA = "Ordem do relatório não encontrada.";
        public const string IMPRESSORA_NAO_ENCONTRADA = "Impressora não encontrada.";
        public const string LISTA_VAZIA = "Não foram encontrados registros para o relatório.";
        public const string IDE_OBRIGATORIO = "Ide é obrigatório.";
        /// <summary>
        /// Lacks the final period that the cost-centre, colour and currency versions carry, so a
        /// text comparison across classes will not match.
        /// </summary>
        public const string NOME_OBRIGATORIO = "Nome é obrigatório";
        public const string NOME_EM_USO = "Nome já existe, escolha um nome diferente";
        /// <summary>
        /// Ends with a period, unlike the delivery-area and customer texts with the same meaning,
        /// which have none.
        /// </summary>
        public const string NENHUM_REGISTRO_SELECIONADO = "Selecione um registro.";
        public const string SELECIONE_AO_MENOS_UM_REGISTRO = "Selecione ao menos um registro.";
        public const string VERSAO_DROID_DESATUALIZADA = "Verificado que sua versão de aplicativo está desatualizada. Efetue download da última versão.";
        public const string VERSAO_MIBEVIO_NAO_ENCONTRADA = "Não foi possível definir a versão do MibeVio.";
        public const string VERSAO_DROID_NAO_ENCONTRADA = "Não foi possível definir a versão do Gourmet Droid.";
        public const string VALOR_MAIOR_QUE_ZERO = "Valor deve ser maior que 0 (zero)";
        public const string InsiraUmaDataValida = "Insira uma data válida.";
        public const string DATA_INICIAL_OBRIGATORIA = "Data inicial é obrigatória.";
        public const string DATA_FINAL_OBRIGATORIA = "Data final é obrigatória.";
        /// <summary>
        /// Covers a filled range whose start falls after its end. The two messages above cover an
        /// empty start or an empty end.
        /// </summary>
        public const string DATA_INICIAL_MAIOR_QUE_FINAL = "A data inicial não pode ser maior que a data final.";
        public const string DATA_MENOR_QUE_ATUAL = "A data não pode ser menor que a data atual.";
        public const string CODIGO_OBRIGATORIO = "Código é obrigatório.";
        public const string EXCEPTION_CAMPO_VAZIO = "Informe o campo";
        public const string EXCEPTION_VALOR_ZERO = "Valor não pode ser zero";
        public const string NaoPermiteValorNegativo = "Este valor não pode ser negativo";
        public const string SENHA_INCORRETA = "Senha incorreta.";
        public const string QTDE_INVALIDO = "Qtde inválido";
        public const string LINHA_OBRIGATORIO = "Linha é obrigatório.";
        public const string ATUALIZADOR_AUTOMATICO_NAO_ENCONTRADO = "Não foi possível localizar o Atualizador Automático. Entre em contato com o suporte";
        public const string APENAS_UM_REGISTRO = "Selecione apenas um registro.";
        public const string SISTEMA_SERA_ENCERRADO = "O sistema será encerrado!";
        /// <summary>
        /// Ends with a colon and no space, so any appended error detail needs its own leading
        /// space.
        /// </summary>
        public const string ERRO_AO_IMPRIMIR = "Erro ao imprimir:";
        /// <summary>
        /// Inclusive wording: codes 1 and 9999 pass, while 0 and 10000 fail. The cost-centre class
        /// states a narrower range of 2 to 9997.
        /// </summary>
        public const string CODIGO_INVALIDO = "Código deve ser entre 1 e 9999.";
        public const string TIPO_OBRIGATORIO = "Tipo é obrigatório.";
        public const string FILIAL_OBRIGATORIA = "Filial é obrigatório.";
        public const string SELECIONE_IMPRESSORA = "Selecione uma impressora!";
        public const string CODIGO_DUPLICADO = "Código duplicado.";
        public const string ITENS_NAO_LOCALIZADOS = "Não foi localizado itens para exportar";
        public const string TIPO_NAO_INFORMADO = "Tipo não informado";
        /// <summary>
        /// Together with the next two, covers a line number that is not valid, one above the number
        /// of lines, and one below the minimum.
        /// </summary>
        public const string LINHA_VALIDO = "Digite um número de linha válido.";
        public const string SUPERIOR_QTDE_LINHAS = "Número superior a quantidade de linhas";
        public const string MINIMO_LINHAS = "Número inferior ao mínimo";
        public const string SELECIONE_TIPO_DATA_VALIDO = "Selecione um tipo de data válido";
        public const string ARQUIVO_NAO_ENCONTRADO = "Não foi possível carregar o arquivo.";
        public const string ENUM_NAO_ENCONTRADO = "Valor de enumerador não encontrado";
        public const string DIGITE_SENHA = "Digite a senha";
        /// <summary>
        /// States the 1 MB ceiling only in words; no size limit exists here as a number.
        /// </summary>
        public const string TAMANHO_IMG_NAO_PERMITIDO = "Imagem muito grande. O tamanho máximo permitido é 1mb.";
        public const string EXCEPTION_OBJETO_INVALIDO = "Objeto inválido.";
        /// <summary>
        /// From here on the names switch to PascalCase. The import messages cover a missing path, a
        /// missing file, no fields chosen, and a blank or already registered CNPJ/CPF.
        /// </summary>
        public const string LocalizeArquivoImport = "Localize o arquivo a ser importado.";
        public const string ArquivoNaoExiste = "Arquivo não existe.";
        public const string SelecioneCamposParaImportar = "Selecione os campos que deseja importar.";
        public const string CnpjCpfEmBranco = "CNPJ/CPF não pode ser em branco.";
        public const string CnpjCpfExiste = "CNPJ/CPF já cadastrado.";
        public const string RegistroInvalido = "Registro inválido";
        public const string SemItemCopiado = "Sem item copiado.";
        public const string GraveUmRegistroAntes = "Grave um registro antes.";
        public const string DiaSemanaNaoInformado = "Dia da semana não informado";
        public const string InformeASequencia = "Informe a sequência.";
        public const string InformeUmProduto = "Informe um produto";
        public const string EssaOpcaoNaoEstaDisponivelParaPdv = "Essa opção não está disponível a partir deste módulo.";
        public const string DataInvalida = "Data inválida.";
        public const string HoraInvalida = "Hora inválida.";
    }
}
