namespace Entity {
    using System;
    using System.ComponentModel;
    using Util;
    using Util.CustomClasses;
    using Util.Extensions;

    /// <summary>
    /// Service order record. Each reference to a situation, type or staff member is held as a
    /// nested object, and its Guid property reads and writes that object's Ide.
    /// </summary>
    [Serializable]
    public class Movimento_OS {
        /// <summary>
        /// Chave de Identificação Global da Movimento_OS
        /// </summary>
        public Guid Ide { get; set; }

        /// <summary>
        /// Id de Movimento_OS
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// Codigo_OS de Movimento_OS
        /// </summary>
        public Int32 Codigo_OS { get; set; }

        /// <summary>
        /// OS_Situacao__Ide de Movimento_OS
        /// </summary>
        public Guid OS_Situacao__Ide {
            // Reading the Ide creates an empty OS_Situacao when none is set, so the getter never
            // throws, but it does leave a placeholder object behind.
            get {
                if (this.OS_Situacao == null) this.OS_Situacao = new OS_Situacao();
                return this.OS_Situacao.Ide;
            }
            set {
                if (this.OS_Situacao == null) this.OS_Situacao = new OS_Situacao();
                this.OS_Situacao.Ide = value;
            }
        }

        /// <summary>
        /// OS_Tipo__Ide de Movimento_OS
        /// </summary>
        public Guid OS_Tipo__Ide {
            // Same lazy placeholder as the situation: reading or writing the Ide creates an
            // OS_Tipo when the reference is null.
            get {
                if (this.OS_Tipo == null) this.OS_Tipo = new OS_Tipo();
                return this.OS_Tipo.Ide;
            }
            set {
                if (this.OS_Tipo == null) this.OS_Tipo = new OS_Tipo();
                this.OS_Tipo.Ide = value;
            }
        }

        /// <summary>
        /// Prioridade de Movimento_OS
        /// </summary>
        public Int32 Prioridade { get; set; }

        /// <summary>
        /// Data_Prevista_Conclusao de Movimento_OS
        /// </summary>
        public DateTime Data_Prevista_Conclusao { get; set; }

        /// <summary>
        /// Data_Conclusao de Movimento_OS
        /// </summary>
        public DateTime Data_Conclusao { get; set; }

        /// <summary>
        /// Cadastro_Data de Movimento_OS
        /// </summary>
        public DateTime Cadastro_Data { get; set; }

        /// <summary>
        /// Cadastro_Funcionario__Ide de Movimento_OS
        /// </summary>
        public Guid Cadastro_Funcionario__Ide {
            // Setting this Ide after a full Funcionario is attached overwrites that object's Ide
            // in place instead of replacing the reference.
            get {
                if (this.Cadastro_Funcionario == null) this.Cadastro_Funcionario = new Funcionario();
                return this.Cadastro_Funcionario.Ide;
            }
            set {
                if (this.Cadastro_Funcionario == null) this.Cadastro_Funcionario = new Funcionario();
                this.Cadastro_Funcionario.Ide = value;
            }
        }

        /// <summary>
        /// Alteracao_Funcionario__Ide de Movimento_OS
        /// </summary>
        public Guid Alteracao_Funcionario__Ide {
            get {
                if (this.Alteracao_Funcionario == null) this.Alteracao_Funcionario = new Funcionario();
                return this.Alteracao_Funcionario.Ide;
            }
            set {
                if (this.Alteracao_Funcionario == null) this.Alteracao_Funcionario = new Funcionario();
                this.Alteracao_Funcionario.Ide = value;
            }
        }

        /// <summary>
        /// Problema_Relatado de Movimento_OS
        /// </summary>
        public String Problema_Relatado { get; set; }

        /// <summary>
        /// Problema_Encontrado de Movimento_OS
        /// </summary>
        public String Problema_Encontrado { get; set; }

        /// <summary>
        /// Campo2 de Movimento_OS
        /// </summary>
        public String Campo2 { get; set; }

        /// <summary>
        /// Descricao_Equip de Movimento_OS
        /// </summary>
        public String Descricao_Equip { get; set; }

        /// <summary>
        /// Campo1 de Movimento_OS
        /// </summary>
        public String Campo1 { get; set; }

        /// <summary>
        /// Save_Machine_Name de Movimento_OS
        /// </summary>
        public String Save_Machine_Name { get; set; }

        /// <summary>
        /// Save_Versao de Movimento_OS
        /// </summary>
        public String Save_Versao { get; set; }

        /// <summary>
        /// Save_Machine_Mac de Movimento_OS
        /// </summary>
        public String Save_Machine_Mac { get; set; }

        /// <summary>
        /// Responsável de Movimento_OS
        /// </summary>
        public string Responsavel { get; set; }

        /// <summary>
        /// Data_Alteracao de Movimento_OS
        /// </summary>
        public DateTime Data_Alteracao { get; set; }

        /// <summary>
        /// Status de Movimento_OS
        /// </summary>
        public Int32 Status { get; set; }

        /// <summary>
        /// Entidade de OS_Situacao de Movimento_OS
        /// </summary>
        public OS_Situacao OS_Situacao { get; set; }

        /// <summary>
        /// Entidade de OS_Tipo de Movimento_OS
        /// </summary>
        public OS_Tipo OS_Tipo { get; set; }

        /// <summary>
        /// Entidade de Cadastro_Funcionario de Movimento_OS
        /// </summary>
        public Funcionario Cadastro_Funcionario { get; set; }

        /// <summary>
        /// Entidade de Alteracao_Funcionario de Movimento_OS
        /// </summary>
        public Funcionario Alteracao_Funcionario { get; set; }

        /// <summary>
        /// Indica se a Movimento_OS está fechada
        /// </summary>
        public Boolean Fechada { get; set; }

        /// <summary>
        /// Data de Retirada da OS
        /// </summary>
        public DateTime Data_Retirada { get; set; }

        /// <summary>
        /// Nome de quem retirou a OS do Cliente
        /// </summary>
        public String Retirado_Por { get; set; }

        /// <summary>
        /// Propriedade TokenBridge Padrão
        /// </summary>
        public Guid TokenBridge { get; set; }

        /// <summary>
        /// Campo3 de Movimento_OS
        /// </summary>
        public String Campo3 { get; set; }

        /// <summary>
        /// Campo4 de Movimento_OS
        /// </summary>
        public String Campo4 { get; set; }

        /// <summary>
        /// Campo5 de Movimento_OS
        /// </summary>
        public String Campo5 { get; set; }

        /// <summary>
        /// Campo6 de Movimento_OS
        /// </summary>
        public String Campo6 { get; set; }

        /// <summary>
        /// Campo7 de Movimento_OS
        /// </summary>
        public String Campo7 { get; set; }

        /// <summary>
        /// Campo8 de Movimento_OS
        /// </summary>
        public String Campo8 { get; set; }

        /// <summary>
        /// Campo9 de Movimento_OS
        /// </summary>
        public String Campo9 { get; set; }

        /// <summary>
        /// Campo10 de Movimento_OS
        /// </summary>
        public String Campo10 { get; set; }

        /// <summary>
        /// Construtor Default da Entidade Movimento_OS
        /// </summary>
        public Movimento_OS() {
            this.Ide = Guid.Empty;
            this.Id = 0;
            // Assigning these Ides goes through the setters, so after construction OS_Situacao,
            // OS_Tipo and both Funcionario references are always non-null placeholders.
            this.OS_Situacao__Ide = Guid.Empty;
            this.OS_Tipo__Ide = Guid.Empty;
            this.Prioridade = 0;
            // Dates start at Tool's default value, which the getStr_Data* properties treat as "no
            // date" and display as empty.
            this.Data_Prevista_Conclusao = Tool.getDefaultDateTime();
            this.Data_Conclusao = Tool.getDefaultDateTime();
            this.Cadastro_Data = Tool.getDefaultDateTime();
            this.Cadastro_Funcionario__Ide = Guid.Empty;
            this.Alteracao_Funcionario__Ide = Guid.Empty;
            this.Problema_Relatado = string.Empty;
            this.Problema_Encontrado = string.Empty;
            this.Campo2 = string.Empty;
            this.Descricao_Equip = string.Empty;
            this.Campo1 = string.Empty;
            this.Save_Machine_Name = string.Empty;
            this.Save_Versao = string.Empty;
            this.Save_Machine_Mac = string.Empty;
            this.Responsavel = string.Empty;
            this.Data_Alteracao = Tool.getDefaultDateTime();
            this.Status = 0;
            this.Fechada = false;
            this.Data_Retirada = Tool.getDefaultDateTime();
            this.Retirado_Por = string.Empty;
            this.Campo3 = string.Empty;
            this.Campo4 = string.Empty;
            this.Campo5 = string.Empty;
            this.Campo6 = string.Empty;
            this.Campo7 = string.Empty;
            this.Campo8 = string.Empty;
            this.Campo9 = string.Empty;
            this.Campo10 = string.Empty;
            this.TokenBridge = Guid.Empty;
        }

        /// <summary>
        /// Preenche as propriedades de gravação (máquina, token, data de alteração e versão), exceto na sincronização.
        /// </summary>
        public void setSaveProperties() {
            // While sync is running the stamps are left as received, so incoming records keep the
            // machine, token, version and change date from their origin.
            if (!Login.get.IsSyncBridge) {
                // Machine name, MAC and token are written only when empty, so they keep the first
                // saving machine; the change date and version are refreshed on every save.
                if (this.Save_Machine_Name.isEmpty()) this.Save_Machine_Name = Login.get.Machine_Name;
                if (this.Save_Machine_Mac.isEmpty()) this.Save_Machine_Mac = Login.get.Machine_Mac;
                if (this.TokenBridge.isEmpty()) this.TokenBridge = Login.get.TokenBridge;
                this.Data_Alteracao = DateTime.Now;
                this.Save_Versao = Login.get.AppVersion;
            }
        }

        /// <summary>
        /// Prioridade da Ordem de Serviço
        /// </summary>
        public enum PRIORIDADE {
            /// <summary>
            /// Baixa
            /// </summary>
            [System.ComponentModel.Description("Baixa")]
            BAIXA = 1,

            /// <summary>
            /// Normal
            /// </summary>
            [System.ComponentModel.Description("Normal")]
            NORMAL = 2,

            /// <summary>
            /// Alta
            /// </summary>
            [System.ComponentModel.Description("Alta")]
            ALTA = 3
        }

        public string getSigla_Prioridade {
            get {
                // Gives the first letter of the description (B, N or A). Values outside the enum,
                // including the default 0, give an empty string instead of the number.
                return Enum.IsDefined(typeof(PRIORIDADE), this.Prioridade) ? ((PRIORIDADE)this.Prioridade).toStringDescription().Substring(0, 1) : string.Empty;
            }
        }

        public object getStr_Prioridade {
            get {
                // This getter has no IsDefined check, so a Prioridade outside 1 to 3, such as the
                // default 0, goes straight to toStringDescription.
                return ((PRIORIDADE)Prioridade).toStringDescription();
            }
        }

        /// <summary>
        /// Dates are shown as day/month/year, and the default date is shown as empty; the empty
        /// private setter discards any assigned value.
        /// </summary>
        public string getStr_DataCadastro {
            get {
                return this.Cadastro_Data.isNotDefaultDate() ? this.Cadastro_Data.ToString("dd/MM/yyyy") : string.Empty;
            }
            private set { ; }
        }

        public string getStr_DataPrevisao {
            get {
                return this.Data_Prevista_Conclusao.isNotDefaultDate() ? this.Data_Prevista_Conclusao.ToString("dd/MM/yyyy") : string.Empty;
            }
            private set { ; }
        }

        public string getStr_DataConclusao {
            get {
                return this.Data_Conclusao.isNotDefaultDate() ? this.Data_Conclusao.ToString("dd/MM/yyyy") : string.Empty;
            }
            private set { ; }
        }

        public string getStr_DataRetirada {
            get {
                return this.Data_Retirada.isNotDefaultDate() ? this.Data_Retirada.ToString("dd/MM/yyyy") : string.Empty;
            }
            private set { ; }
        }

        public string getStrFechada {
            get {
                return this.Fechada ? "Fechada" : "Aberta";
            }
            private set { ; }
        }

        /// <summary>
        /// Método para realizar a cópia dos valores
        /// </summary>
        /// <returns>um objeto parcial ja convertido</returns>
        public object Clone() {
            // Converter.Clone builds the copy, so edits made to it do not go through this
            // instance's property setters.
            var item = (Movimento_OS)Converter.Clone(this);
            return item;
        }

        /// <summary>
        /// Método que preenche os campos no momento de salvar
        /// </summary>
        public void fillCamposOrdemServicoParaSalvar(
            int prioridade, OS_Tipo osTipo, OS_Situacao osSituacao, string responsavel, DateTime dataPrevistaConclusao, DateTime dataConclusao, string problemaRelatado,
            string problemaEncontrado, string descricaoEquipamento, DateTime dataRetirada, string retiradoPor, string campo1, string campo2, string campo3, string campo4, string campo5,
            string campo6, string campo7, string campo8, string campo9, string campo10
            ) {

            this.Prioridade = prioridade;
            this.Campo1 = campo1;
            this.Campo2 = campo2;
            // The full objects are assigned here, not just their Ides, so the situation and type
            // Ides now come from these instances.
            this.OS_Tipo = osTipo;
            this.OS_Situacao = osSituacao;
            this.Responsavel = responsavel;
            this.Data_Prevista_Conclusao = dataPrevistaConclusao;
            this.Data_Conclusao = dataConclusao;
            this.Problema_Relatado = problemaRelatado;
            this.Problema_Encontrado = problemaEncontrado;
            this.Descricao_Equip = descricaoEquipamento;
            this.Data_Retirada = dataRetirada;
            this.Retirado_Por = retiradoPor;
            this.Campo3 = campo3;
            this.Campo4 = campo4;
            this.Campo5 = campo5;
            this.Campo6 = campo6;
            this.Campo7 = campo7;
            this.Campo8 = campo8;
            this.Campo9 = campo9;
            this.Campo10 = campo10;

            // The creating employee is recorded only while the order has no Ide, meaning on its
            // first save; later saves keep the original creator.
            if (this.Ide.isEmpty())
                this.Cadastro_Funcionario__Ide = Login.get.User.Ide;
        }

        /// <summary>
        /// The numbers start at 1, so 0 is not a valid date kind.
        /// </summary>
        public enum TIPO_DATA_OS {
            [Description("Cadastro")]
            CADASTRO = 1,

            [Description("Conclusão")]
            CONCLUSAO = 2,

            [Description("Previsão")]
            PREVISAO = 3,
            [Description("Cadastro")]
            Data = CADASTRO,
            [Description("Conclusão")]
            DataConclusao = CONCLUSAO,
            [Description("Previsão")]
            DataPrevista = PREVISAO,
            [Description("Previsão")]
            DataPrevistaConclusao = PREVISAO,
            [Description("Cadastro")] ABERTURA = CADASTRO,
            [Description("Previsão")] PREVISTA = PREVISAO
        }
    }
}
