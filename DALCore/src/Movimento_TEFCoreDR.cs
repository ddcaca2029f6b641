/*
 * Maps rows of the Movimento_TEF table to Entity.Movimento_TEF objects and back, through overrides
 * of DataRecord<Entity.Movimento_TEF> that return the column lists, value lists, update list,
 * primary-key fragment and SqlParameter array for the table. Thirty-six int fields, one per
 * column, have two roles: every SQL helper receives them as lambdas, and buildIndex stores the
 * reader's column ordinals in them for fill to use. A reader must therefore go through buildIndex
 * or buildIndexJoin before fill or fillJoin reads from it. The parameter array, the insert column
 * list, the insert value list and the update list cover the same 35 columns in the same order. Id
 * appears only in the select list, the index build and fill.
 */
using System.Data.SqlClient;
using Util.Extensions;
using SqlRecords = DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords{
    /// <summary>
    /// Holds no row data of its own, since fill builds a new entity for each row. Its only mutable
    /// state is the ordinal fields below, which buildIndex rewrites. One instance therefore carries
    /// the column layout of the last reader it indexed, and a reader with a different column order
    /// needs its own buildIndex call before fill.
    /// </summary>
    public class Movimento_TEFCoreDR: 
        DALCore.Databases.DataRecord<Entity.Movimento_TEF>{
        /// <summary>
        /// Bare table name with no alias, in contrast to TABLE_ALIAS below; both are get-only
        /// overrides fixed by their initializers.
        /// </summary>
        public override string TABLE_NAME   { get; } = "Movimento_TEF";
        /// <summary>
        /// Aliases the table with the class name Movimento_TEFCoreDR. In a statement that uses this
        /// form, any column qualified by a table prefix has to use that same alias text to resolve
        /// against this table.
        /// </summary>
        public override string TABLE_ALIAS  { get; } = "Movimento_TEF AS Movimento_TEFCoreDR";

        /// <summary>
        /// Each int field stands for the column of the same name and is passed by lambda to every
        /// SQL helper below. After buildIndex, it holds that column's ordinal in the current
        /// SqlDataReader. Until buildIndex runs, each field is 0, the default for an int field.
        /// </summary>
        public int            Ide;
        /// <summary>
        /// Id is the one column that is read but never written. It is in allFields, buildIndex and
        /// fill, but absent from getParameters, allInsert, allInsertValues and allUpdateValues, so
        /// the statements built from those lists do not set it.
        /// </summary>
        public int            Id;
        /// <summary>
        /// Like Ide and TokenBridge, this column is sent as UniqueIdentifier and read with toGuid.
        /// Those three are the only Guid columns, so a change to the parameter type and a change to
        /// the reader conversion have to be made together.
        /// </summary>
        public int            Movimento_Financeiro__Ide;
        public int            Status_TEF;
        public int            Rede_Adquirente;
        public int            Tipo_Transacao;
        public int            NSU;
        public int            Codigo_Autorizacao;
        public int            Tipo_Parcelamento;
        public int            Qtd_Parcelas;
        /// <summary>
        /// The four Data_ columns (Data_Comprovante, Data_Pre_Datado, Data_Rede_Original and
        /// Data_Alteracao) are the DateTime ones: SqlDbType.DateTime in getParameters and
        /// toDateTime in fill.
        /// </summary>
        public int            Data_Comprovante;
        public int            Data_Pre_Datado;
        public int            NSU_Original;
        public int            Data_Rede_Original;
        public int            Codigo_Controle;
        public int            Versao_Interface;
        public int            Versao_MibeVio;
        /// <summary>
        /// The ten Arq_ columns, five for Venda and five for Cancelamento, are all VarChar
        /// parameters read back with toString. They appear in the same relative order in every list
        /// below.
        /// </summary>
        public int            Arq_Solicitacao_Venda;
        public int            Arq_Status_Venda;
        public int            Arq_Resposta_Venda;
        public int            Arq_Confirmacao_Venda;
        public int            Arq_Status_Confirmacao_Venda;
        public int            Arq_Solicitacao_Cancelamento;
        public int            Arq_Status_Cancelamento;
        public int            Arq_Resposta_Cancelamento;
        public int            Arq_Confirmacao_Cancelamento;
        public int            Arq_Status_Confirmacao_Cancelamento;
        /// <summary>
        /// Save_Machine_Name and Save_Machine_Mac sit beside the two Alteracao machine columns and
        /// Data_Alteracao. All five are ordinary written columns: each is in both the insert and
        /// the update lists, with no special handling in this class.
        /// </summary>
        public int            Save_Machine_Name;
        public int            Save_Machine_Mac;
        public int            Machine_Name_Alteracao;
        public int            Machine_Mac_Alteracao;
        public int            Data_Alteracao;
        /// <summary>
        /// Status is an Int column, separate from the VarChar Status_TEF. They are distinct
        /// parameters, at index 31 and index 2 of getParameters.
        /// </summary>
        public int            Status;
        public int            TokenBridge;
        public int            ModeloTEF;
        /// <summary>
        /// Last of the columns. A new column needs a field here and matching entries in
        /// getParameters, allInsert, allInsertValues, allUpdateValues, fill, buildIndex and
        /// allFields. Position matters at least between allInsert and allInsertValues, whose
        /// entries pair up one to one.
        /// </summary>
        public int            CodigoReferenciaLocal;

        /// <summary>
        /// Built with the same equalOnlyField helper that produces each entry of allUpdateValues,
        /// so the key fragment has the same form as the Ide entry there. Ide is the key column, not
        /// Id.
        /// </summary>
        public override string PK => SqlRecords.SqlFilter.equalOnlyField(() => Ide);
        /**
         * Retorna todos os parametros do objeto
         *
         * @param obj
         * @returns SqlParameter[]
         */
        public override SqlParameter[] getParameters(Entity.Movimento_TEF obj) {
            // Builds one SqlParameter per written column, 35 in all. Each is named by
            // SqlFilter.get on the field, the same call allInsertValues uses for its entries. The
            // trailing index comments count array positions: index 9 is Data_Comprovante, which is
            // also the tenth name in allInsert. Each SqlDbType mirrors the converter fill uses for
            // that column, for example UniqueIdentifier with toGuid, Int with toInt and VarChar
            // with toString. A new array is built on each call from the given entity's property
            // values.
            SqlParameter[] p = {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Ide                       ), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),    // 0
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Movimento_Financeiro__Ide ), System.Data.SqlDbType.UniqueIdentifier, obj.Movimento_Financeiro__Ide),    // 1
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Status_TEF                ), System.Data.SqlDbType.VarChar, obj.Status_TEF),    // 2
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Rede_Adquirente           ), System.Data.SqlDbType.VarChar, obj.Rede_Adquirente),    // 3
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Tipo_Transacao            ), System.Data.SqlDbType.Int, obj.Tipo_Transacao),    // 4
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => NSU                       ), System.Data.SqlDbType.VarChar, obj.NSU),    // 5
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Codigo_Autorizacao        ), System.Data.SqlDbType.VarChar, obj.Codigo_Autorizacao),    // 6
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Tipo_Parcelamento         ), System.Data.SqlDbType.Int, obj.Tipo_Parcelamento),    // 7
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Qtd_Parcelas              ), System.Data.SqlDbType.Int, obj.Qtd_Parcelas),    // 8
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Data_Comprovante          ), System.Data.SqlDbType.DateTime, obj.Data_Comprovante),    // 9
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Data_Pre_Datado           ), System.Data.SqlDbType.DateTime, obj.Data_Pre_Datado),    // 10
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => NSU_Original              ), System.Data.SqlDbType.VarChar, obj.NSU_Original),    // 11
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Data_Rede_Original        ), System.Data.SqlDbType.DateTime, obj.Data_Rede_Original),    // 12
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Codigo_Controle           ), System.Data.SqlDbType.VarChar, obj.Codigo_Controle),    // 13
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Versao_Interface          ), System.Data.SqlDbType.Int, obj.Versao_Interface),    // 14
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Versao_MibeVio             ), System.Data.SqlDbType.VarChar, obj.Versao_MibeVio),    // 15
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Arq_Solicitacao_Venda     ), System.Data.SqlDbType.VarChar, obj.Arq_Solicitacao_Venda),    // 16
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Arq_Status_Venda          ), System.Data.SqlDbType.VarChar, obj.Arq_Status_Venda),    // 17
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Arq_Resposta_Venda        ), System.Data.SqlDbType.VarChar, obj.Arq_Resposta_Venda),    // 18
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Arq_Confirmacao_Venda     ), System.Data.SqlDbType.VarChar, obj.Arq_Confirmacao_Venda),    // 19
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Arq_Status_Confirmacao_Venda), System.Data.SqlDbType.VarChar, obj.Arq_Status_Confirmacao_Venda),    // 20
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Arq_Solicitacao_Cancelamento), System.Data.SqlDbType.VarChar, obj.Arq_Solicitacao_Cancelamento),    // 21
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Arq_Status_Cancelamento   ), System.Data.SqlDbType.VarChar, obj.Arq_Status_Cancelamento),    // 22
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Arq_Resposta_Cancelamento ), System.Data.SqlDbType.VarChar, obj.Arq_Resposta_Cancelamento),    // 23
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Arq_Confirmacao_Cancelamento), System.Data.SqlDbType.VarChar, obj.Arq_Confirmacao_Cancelamento),    // 24
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Arq_Status_Confirmacao_Cancelamento                            ), System.Data.SqlDbType.VarChar, obj.Arq_Status_Confirmacao_Cancelamento),    // 25
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Save_Machine_Name                        ), System.Data.SqlDbType.VarChar, obj.Save_Machine_Name),    // 26
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Save_Machine_Mac                         ), System.Data.SqlDbType.VarChar, obj.Save_Machine_Mac),    // 27
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Machine_Name_Alteracao                   ), System.Data.SqlDbType.VarChar, obj.Machine_Name_Alteracao),    // 28
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Machine_Mac_Alteracao                    ), System.Data.SqlDbType.VarChar, obj.Machine_Mac_Alteracao),    // 29
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Data_Alteracao                           ), System.Data.SqlDbType.DateTime, obj.Data_Alteracao),    // 30
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => Status                                   ), System.Data.SqlDbType.Int, obj.Status),    // 31
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => TokenBridge                              ), System.Data.SqlDbType.UniqueIdentifier, obj.TokenBridge),    // 32
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => ModeloTEF                                ), System.Data.SqlDbType.Int, obj.ModeloTEF),    // 33
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => CodigoReferenciaLocal                    ), System.Data.SqlDbType.VarChar, obj.CodigoReferenciaLocal)    // 34

            };
            // Returned as built, with 35 entries against 36 fields; the missing one is Id.
            return (p);
        }

        /**
         * Todos os campos para inserção
         * @returns String
         */
        public override string allInsert() {
            // Returns the comma-separated column list for an insert, 35 names from
            // SqlField.onlyField, called without the alias argument that allFields passes. Its
            // order must match allInsertValues entry for entry, because an INSERT pairs columns
            // with values by position. If Status_TEF and Rede_Adquirente were swapped here only,
            // each one's value would be stored in the other's column. The verbatim interpolated
            // string keeps its leading newline and indentation, which SQL treats as whitespace.
            return $@"
                    {SqlRecords.SqlField.onlyField(() => Ide)},
                    {SqlRecords.SqlField.onlyField(() => Movimento_Financeiro__Ide)},
                    {SqlRecords.SqlField.onlyField(() => Status_TEF)},
                    {SqlRecords.SqlField.onlyField(() => Rede_Adquirente)},
                    {SqlRecords.SqlField.onlyField(() => Tipo_Transacao)},
                    {SqlRecords.SqlField.onlyField(() => NSU)},
                    {SqlRecords.SqlField.onlyField(() => Codigo_Autorizacao)},
                    {SqlRecords.SqlField.onlyField(() => Tipo_Parcelamento)},
                    {SqlRecords.SqlField.onlyField(() => Qtd_Parcelas)},
                    {SqlRecords.SqlField.onlyField(() => Data_Comprovante)},
                    {SqlRecords.SqlField.onlyField(() => Data_Pre_Datado)},
                    {SqlRecords.SqlField.onlyField(() => NSU_Original)},
                    {SqlRecords.SqlField.onlyField(() => Data_Rede_Original)},
                    {SqlRecords.SqlField.onlyField(() => Codigo_Controle)},
                    {SqlRecords.SqlField.onlyField(() => Versao_Interface)},
                    {SqlRecords.SqlField.onlyField(() => Versao_MibeVio)},
                    {SqlRecords.SqlField.onlyField(() => Arq_Solicitacao_Venda)},
                    {SqlRecords.SqlField.onlyField(() => Arq_Status_Venda)},
                    {SqlRecords.SqlField.onlyField(() => Arq_Resposta_Venda)},
                    {SqlRecords.SqlField.onlyField(() => Arq_Confirmacao_Venda)},
                    {SqlRecords.SqlField.onlyField(() => Arq_Status_Confirmacao_Venda)},
                    {SqlRecords.SqlField.onlyField(() => Arq_Solicitacao_Cancelamento)},
                    {SqlRecords.SqlField.onlyField(() => Arq_Status_Cancelamento)},
                    {SqlRecords.SqlField.onlyField(() => Arq_Resposta_Cancelamento)},
                    {SqlRecords.SqlField.onlyField(() => Arq_Confirmacao_Cancelamento)},
                    {SqlRecords.SqlField.onlyField(() => Arq_Status_Confirmacao_Cancelamento)},
                    {SqlRecords.SqlField.onlyField(() => Save_Machine_Name)},
                    {SqlRecords.SqlField.onlyField(() => Save_Machine_Mac)},
                    {SqlRecords.SqlField.onlyField(() => Machine_Name_Alteracao)},
                    {SqlRecords.SqlField.onlyField(() => Machine_Mac_Alteracao)},
                    {SqlRecords.SqlField.onlyField(() => Data_Alteracao)},
                    {SqlRecords.SqlField.onlyField(() => Status)},
                    {SqlRecords.SqlField.onlyField(() => TokenBridge)},
                    {SqlRecords.SqlField.onlyField(() => ModeloTEF)},
                    {SqlRecords.SqlField.onlyField(() => CodigoReferenciaLocal)}
                    ";
        }

        /**
         * Todos os valores para inserção
         * @returns String
         */
        public override string allInsertValues() {
            // Returns the matching value list, one SqlFilter.get entry per written column. That is
            // the same call that names the corresponding SqlParameter in getParameters, so each
            // entry here lines up with one parameter there. The first entry pairs with Ide in
            // allInsert and the 35th with CodigoReferenciaLocal. Only the last entry has no
            // trailing comma, so a column appended at the end needs a comma added to the previous
            // line.
            return $@"
                    {SqlRecords.SqlFilter.get(() => Ide)},
                    {SqlRecords.SqlFilter.get(() => Movimento_Financeiro__Ide)},
                    {SqlRecords.SqlFilter.get(() => Status_TEF)},
                    {SqlRecords.SqlFilter.get(() => Rede_Adquirente)},
                    {SqlRecords.SqlFilter.get(() => Tipo_Transacao)},
                    {SqlRecords.SqlFilter.get(() => NSU)},
                    {SqlRecords.SqlFilter.get(() => Codigo_Autorizacao)},
                    {SqlRecords.SqlFilter.get(() => Tipo_Parcelamento)},
                    {SqlRecords.SqlFilter.get(() => Qtd_Parcelas)},
                    {SqlRecords.SqlFilter.get(() => Data_Comprovante)},
                    {SqlRecords.SqlFilter.get(() => Data_Pre_Datado)},
                    {SqlRecords.SqlFilter.get(() => NSU_Original)},
                    {SqlRecords.SqlFilter.get(() => Data_Rede_Original)},
                    {SqlRecords.SqlFilter.get(() => Codigo_Controle)},
                    {SqlRecords.SqlFilter.get(() => Versao_Interface)},
                    {SqlRecords.SqlFilter.get(() => Versao_MibeVio)},
                    {SqlRecords.SqlFilter.get(() => Arq_Solicitacao_Venda)},
                    {SqlRecords.SqlFilter.get(() => Arq_Status_Venda)},
                    {SqlRecords.SqlFilter.get(() => Arq_Resposta_Venda)},
                    {SqlRecords.SqlFilter.get(() => Arq_Confirmacao_Venda)},
                    {SqlRecords.SqlFilter.get(() => Arq_Status_Confirmacao_Venda)},
                    {SqlRecords.SqlFilter.get(() => Arq_Solicitacao_Cancelamento)},
                    {SqlRecords.SqlFilter.get(() => Arq_Status_Cancelamento)},
                    {SqlRecords.SqlFilter.get(() => Arq_Resposta_Cancelamento)},
                    {SqlRecords.SqlFilter.get(() => Arq_Confirmacao_Cancelamento)},
                    {SqlRecords.SqlFilter.get(() => Arq_Status_Confirmacao_Cancelamento)},
                    {SqlRecords.SqlFilter.get(() => Save_Machine_Name)},
                    {SqlRecords.SqlFilter.get(() => Save_Machine_Mac)},
                    {SqlRecords.SqlFilter.get(() => Machine_Name_Alteracao)},
                    {SqlRecords.SqlFilter.get(() => Machine_Mac_Alteracao)},
                    {SqlRecords.SqlFilter.get(() => Data_Alteracao)},
                    {SqlRecords.SqlFilter.get(() => Status)},
                    {SqlRecords.SqlFilter.get(() => TokenBridge)},
                    {SqlRecords.SqlFilter.get(() => ModeloTEF)},
                    {SqlRecords.SqlFilter.get(() => CodigoReferenciaLocal)}
                    ";
        }
        /**
         * Todos os valores para atualização
         * @returns String
         */
        public override string allUpdateValues() {
            // Returns one equalOnlyField entry per written column, in the same order as the insert
            // lists. Ide, the column used by PK, is itself one of the 35 entries, while Id is not
            // among them. A new written column added to the insert pair and getParameters but not
            // here would be inserted but never updated through this list.
            return $@"
                    {SqlRecords.SqlFilter.equalOnlyField(() => Ide)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Movimento_Financeiro__Ide)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Status_TEF)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Rede_Adquirente)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Tipo_Transacao)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => NSU)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Codigo_Autorizacao)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Tipo_Parcelamento)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Qtd_Parcelas)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Data_Comprovante)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Data_Pre_Datado)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => NSU_Original)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Data_Rede_Original)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Codigo_Controle)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Versao_Interface)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Versao_MibeVio)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Arq_Solicitacao_Venda)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Arq_Status_Venda)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Arq_Resposta_Venda)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Arq_Confirmacao_Venda)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Arq_Status_Confirmacao_Venda)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Arq_Solicitacao_Cancelamento)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Arq_Status_Cancelamento)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Arq_Resposta_Cancelamento)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Arq_Confirmacao_Cancelamento)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Arq_Status_Confirmacao_Cancelamento)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Save_Machine_Name)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Save_Machine_Mac)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Machine_Name_Alteracao)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Machine_Mac_Alteracao)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Data_Alteracao)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => Status)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => TokenBridge)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => ModeloTEF)},
                    {SqlRecords.SqlFilter.equalOnlyField(() => CodigoReferenciaLocal)}
                    ";
        }

        /**
         * Preenche o objeto
         * @param dr
         * @returns Entity.Movimento_TEF
         */
        public override Entity.Movimento_TEF fill(SqlDataReader dr) {
            // Creates a new entity on each call and copies all 36 columns into it. Each column is
            // read by the ordinal that buildIndex stored in the matching field. If fill were
            // called before buildIndex, every lookup would pass ordinal 0. The converter chosen
            // for each column mirrors its SqlDbType in getParameters.
            Entity.Movimento_TEF Object                  = new Entity.Movimento_TEF();
            // Ide holds an ordinal here, not a Guid. For example, if buildIndex found Ide at
            // position 0 and Id at position 1, these two lines call dr.toGuid(0) and dr.toInt(1).
            Object.Ide                                       = dr.toGuid(Ide);
            // Id is filled even though no write list includes it. After fill followed by an insert
            // or update, the entity's Id value is not sent.
            Object.Id                                        = dr.toInt(Id);
            Object.Movimento_Financeiro__Ide                 = dr.toGuid(Movimento_Financeiro__Ide);
            // VarChar columns are read with toString, so Status_TEF is text here, while Status
            // further down is read with toInt.
            Object.Status_TEF                                = dr.toString(Status_TEF);
            Object.Rede_Adquirente                           = dr.toString(Rede_Adquirente);
            Object.Tipo_Transacao                            = dr.toInt(Tipo_Transacao);
            Object.NSU                                       = dr.toString(NSU);
            Object.Codigo_Autorizacao                        = dr.toString(Codigo_Autorizacao);
            Object.Tipo_Parcelamento                         = dr.toInt(Tipo_Parcelamento);
            Object.Qtd_Parcelas                              = dr.toInt(Qtd_Parcelas);
            // Both dates go through toDateTime, matching the DateTime parameters at indexes 9 and
            // 10.
            Object.Data_Comprovante                          = dr.toDateTime(Data_Comprovante);
            Object.Data_Pre_Datado                           = dr.toDateTime(Data_Pre_Datado);
            Object.NSU_Original                              = dr.toString(NSU_Original);
            Object.Data_Rede_Original                        = dr.toDateTime(Data_Rede_Original);
            Object.Codigo_Controle                           = dr.toString(Codigo_Controle);
            Object.Versao_Interface                          = dr.toInt(Versao_Interface);
            // Read as a string, matching the VarChar parameter at index 15, while Versao_Interface
            // just above is read as an int.
            Object.Versao_MibeVio                             = dr.toString(Versao_MibeVio);
            Object.Arq_Solicitacao_Venda                     = dr.toString(Arq_Solicitacao_Venda);
            Object.Arq_Status_Venda                          = dr.toString(Arq_Status_Venda);
            Object.Arq_Resposta_Venda                        = dr.toString(Arq_Resposta_Venda);
            Object.Arq_Confirmacao_Venda                     = dr.toString(Arq_Confirmacao_Venda);
            Object.Arq_Status_Confirmacao_Venda              = dr.toString(Arq_Status_Confirmacao_Venda);
            Object.Arq_Solicitacao_Cancelamento              = dr.toString(Arq_Solicitacao_Cancelamento);
            Object.Arq_Status_Cancelamento                   = dr.toString(Arq_Status_Cancelamento);
            Object.Arq_Resposta_Cancelamento                 = dr.toString(Arq_Resposta_Cancelamento);
            Object.Arq_Confirmacao_Cancelamento              = dr.toString(Arq_Confirmacao_Cancelamento);
            Object.Arq_Status_Confirmacao_Cancelamento       = dr.toString(Arq_Status_Confirmacao_Cancelamento);
            Object.Save_Machine_Name                         = dr.toString(Save_Machine_Name);
            Object.Save_Machine_Mac                          = dr.toString(Save_Machine_Mac);
            Object.Machine_Name_Alteracao                    = dr.toString(Machine_Name_Alteracao);
            Object.Machine_Mac_Alteracao                     = dr.toString(Machine_Mac_Alteracao);
            Object.Data_Alteracao                            = dr.toDateTime(Data_Alteracao);
            Object.Status                                    = dr.toInt(Status);
            // Third and last toGuid read, matching the UniqueIdentifier parameter at index 32.
            Object.TokenBridge                               = dr.toGuid(TokenBridge);
            Object.ModeloTEF                                 = dr.toInt(ModeloTEF);
            Object.CodigoReferenciaLocal                     = dr.toString(CodigoReferenciaLocal);
            // Returns the new entity; nothing from the row is kept on this instance, so each row
            // gets its own object.
            return Object;
        }

        /**
         * Preenche o objeto com join
         * @param dr
         * @returns Entity.Movimento_TEF
         */
        public override Entity.Movimento_TEF fillJoin(SqlDataReader dr) {
            // The join variant adds nothing to fill. It reads the same 36 columns through the same
            // ordinals, so no other table's columns are read here.
            Entity.Movimento_TEF Object                  = fill(dr);
            return Object;
        }
        /**
         * Constrói os index dos campos com alias para facilitar a utilização do indice
         * @param dr
         * @param alias Alias para procurar
         */
        public override void buildIndex(SqlDataReader dr, string alias = null) {
            // Resolves each column's ordinal in dr through SqlFunction.getIndex, passing the field
            // by lambda along with the optional alias. The result is stored back into that same
            // field, replacing any earlier reader's layout. For example, if getIndex reports
            // Status_TEF at position 3, Status_TEF becomes 3 and fill then reads it with
            // dr.toString(3). The alias defaults to null, so callers can omit it.
            Ide                                    = SqlRecords.SqlFunction.getIndex(() => Ide, dr, alias);
            // Id is indexed here even though it is never written, because fill reads it.
            Id                                     = SqlRecords.SqlFunction.getIndex(() => Id, dr, alias);
            Movimento_Financeiro__Ide              = SqlRecords.SqlFunction.getIndex(() => Movimento_Financeiro__Ide, dr, alias);
            Status_TEF                             = SqlRecords.SqlFunction.getIndex(() => Status_TEF, dr, alias);
            Rede_Adquirente                        = SqlRecords.SqlFunction.getIndex(() => Rede_Adquirente, dr, alias);
            Tipo_Transacao                         = SqlRecords.SqlFunction.getIndex(() => Tipo_Transacao, dr, alias);
            NSU                                    = SqlRecords.SqlFunction.getIndex(() => NSU, dr, alias);
            Codigo_Autorizacao                     = SqlRecords.SqlFunction.getIndex(() => Codigo_Autorizacao, dr, alias);
            Tipo_Parcelamento                      = SqlRecords.SqlFunction.getIndex(() => Tipo_Parcelamento, dr, alias);
            Qtd_Parcelas                           = SqlRecords.SqlFunction.getIndex(() => Qtd_Parcelas, dr, alias);
            Data_Comprovante                       = SqlRecords.SqlFunction.getIndex(() => Data_Comprovante, dr, alias);
            Data_Pre_Datado                        = SqlRecords.SqlFunction.getIndex(() => Data_Pre_Datado, dr, alias);
            NSU_Original                           = SqlRecords.SqlFunction.getIndex(() => NSU_Original, dr, alias);
            Data_Rede_Original                     = SqlRecords.SqlFunction.getIndex(() => Data_Rede_Original, dr, alias);
            Codigo_Controle                        = SqlRecords.SqlFunction.getIndex(() => Codigo_Controle, dr, alias);
            Versao_Interface                       = SqlRecords.SqlFunction.getIndex(() => Versao_Interface, dr, alias);
            Versao_MibeVio                          = SqlRecords.SqlFunction.getIndex(() => Versao_MibeVio, dr, alias);
            Arq_Solicitacao_Venda                  = SqlRecords.SqlFunction.getIndex(() => Arq_Solicitacao_Venda, dr, alias);
            Arq_Status_Venda                       = SqlRecords.SqlFunction.getIndex(() => Arq_Status_Venda, dr, alias);
            Arq_Resposta_Venda                     = SqlRecords.SqlFunction.getIndex(() => Arq_Resposta_Venda, dr, alias);
            Arq_Confirmacao_Venda                  = SqlRecords.SqlFunction.getIndex(() => Arq_Confirmacao_Venda, dr, alias);
            Arq_Status_Confirmacao_Venda           = SqlRecords.SqlFunction.getIndex(() => Arq_Status_Confirmacao_Venda, dr, alias);
            Arq_Solicitacao_Cancelamento           = SqlRecords.SqlFunction.getIndex(() => Arq_Solicitacao_Cancelamento, dr, alias);
            Arq_Status_Cancelamento                = SqlRecords.SqlFunction.getIndex(() => Arq_Status_Cancelamento, dr, alias);
            Arq_Resposta_Cancelamento              = SqlRecords.SqlFunction.getIndex(() => Arq_Resposta_Cancelamento, dr, alias);
            Arq_Confirmacao_Cancelamento           = SqlRecords.SqlFunction.getIndex(() => Arq_Confirmacao_Cancelamento, dr, alias);
            Arq_Status_Confirmacao_Cancelamento    = SqlRecords.SqlFunction.getIndex(() => Arq_Status_Confirmacao_Cancelamento, dr, alias);
            Save_Machine_Name                      = SqlRecords.SqlFunction.getIndex(() => Save_Machine_Name, dr, alias);
            Save_Machine_Mac                       = SqlRecords.SqlFunction.getIndex(() => Save_Machine_Mac, dr, alias);
            Machine_Name_Alteracao                 = SqlRecords.SqlFunction.getIndex(() => Machine_Name_Alteracao, dr, alias);
            Machine_Mac_Alteracao                  = SqlRecords.SqlFunction.getIndex(() => Machine_Mac_Alteracao, dr, alias);
            Data_Alteracao                         = SqlRecords.SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Status                                 = SqlRecords.SqlFunction.getIndex(() => Status, dr, alias);
            TokenBridge                            = SqlRecords.SqlFunction.getIndex(() => TokenBridge, dr, alias);
            ModeloTEF                              = SqlRecords.SqlFunction.getIndex(() => ModeloTEF, dr, alias);
            // Last lookup. The set indexed here is the same 36 columns fill reads, so a column
            // added to fill without a line here would be read at ordinal 0.
            CodigoReferenciaLocal                  = SqlRecords.SqlFunction.getIndex(() => CodigoReferenciaLocal, dr, alias);
        }
        /**
         * Constrói os index dos campos com alias para facilitar a utilização do indice
         * @param dr
         * @param alias Alias para procurar
         */
        public override void buildIndexJoin(SqlDataReader dr, string alias = null) {
            // Delegates with the same reader and alias, so it indexes the same 36 columns as
            // buildIndex and nothing from other tables. This keeps its ordinals consistent with
            // what fillJoin reads through fill.
            buildIndex(dr,alias);

        }

        /**
         * Todos os campos
         * @param alias Alias para identificação
         */
        public override string allFields(string alias = null) {
            // Returns the select list for all 36 columns, each from SqlField.get with the optional
            // alias, in the same order as the fields. Because Id is included here but not in the
            // write lists, positions differ: Movimento_Financeiro__Ide is the third entry here but
            // index 1 in getParameters.
            return $@"
                {SqlRecords.SqlField.get(() => Ide, alias)},
                {SqlRecords.SqlField.get(() => Id, alias)},
                {SqlRecords.SqlField.get(() => Movimento_Financeiro__Ide, alias)},
                {SqlRecords.SqlField.get(() => Status_TEF, alias)},
                {SqlRecords.SqlField.get(() => Rede_Adquirente, alias)},
                {SqlRecords.SqlField.get(() => Tipo_Transacao, alias)},
                {SqlRecords.SqlField.get(() => NSU, alias)},
                {SqlRecords.SqlField.get(() => Codigo_Autorizacao, alias)},
                {SqlRecords.SqlField.get(() => Tipo_Parcelamento, alias)},
                {SqlRecords.SqlField.get(() => Qtd_Parcelas, alias)},
                {SqlRecords.SqlField.get(() => Data_Comprovante, alias)},
                {SqlRecords.SqlField.get(() => Data_Pre_Datado, alias)},
                {SqlRecords.SqlField.get(() => NSU_Original, alias)},
                {SqlRecords.SqlField.get(() => Data_Rede_Original, alias)},
                {SqlRecords.SqlField.get(() => Codigo_Controle, alias)},
                {SqlRecords.SqlField.get(() => Versao_Interface, alias)},
                {SqlRecords.SqlField.get(() => Versao_MibeVio, alias)},
                {SqlRecords.SqlField.get(() => Arq_Solicitacao_Venda, alias)},
                {SqlRecords.SqlField.get(() => Arq_Status_Venda, alias)},
                {SqlRecords.SqlField.get(() => Arq_Resposta_Venda, alias)},
                {SqlRecords.SqlField.get(() => Arq_Confirmacao_Venda, alias)},
                {SqlRecords.SqlField.get(() => Arq_Status_Confirmacao_Venda, alias)},
                {SqlRecords.SqlField.get(() => Arq_Solicitacao_Cancelamento, alias)},
                {SqlRecords.SqlField.get(() => Arq_Status_Cancelamento, alias)},
                {SqlRecords.SqlField.get(() => Arq_Resposta_Cancelamento, alias)},
                {SqlRecords.SqlField.get(() => Arq_Confirmacao_Cancelamento, alias)},
                {SqlRecords.SqlField.get(() => Arq_Status_Confirmacao_Cancelamento, alias)},
                {SqlRecords.SqlField.get(() => Save_Machine_Name, alias)},
                {SqlRecords.SqlField.get(() => Save_Machine_Mac, alias)},
                {SqlRecords.SqlField.get(() => Machine_Name_Alteracao, alias)},
                {SqlRecords.SqlField.get(() => Machine_Mac_Alteracao, alias)},
                {SqlRecords.SqlField.get(() => Data_Alteracao, alias)},
                {SqlRecords.SqlField.get(() => Status, alias)},
                {SqlRecords.SqlField.get(() => TokenBridge, alias)},
                {SqlRecords.SqlField.get(() => ModeloTEF, alias)},
                {SqlRecords.SqlField.get(() => CodigoReferenciaLocal, alias)}
                ";
        }
    }
}
