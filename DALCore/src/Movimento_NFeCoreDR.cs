/*
 * Maps rows of the Movimento_NFe table to Movimento_NFe entities and back, through the DataRecord
 * base type. The SQL text builders name the columns, getParameters supplies the values for inserts
 * and updates, and buildIndex followed by fill turns a SqlDataReader row into an entity. Each int
 * field in the class has two roles. Handed to the base helpers inside a lambda, it identifies its
 * column; after buildIndex, it holds the number getIndex returned for that column in the current
 * reader, which fill passes to the reader extensions. A reader therefore has to go through
 * buildIndex, or the matching report variant, before any of its rows are filled. allInsert and
 * allInsertValues list the written columns in one shared order and must be edited together.
 */
namespace DALCore.DataRecords {
    using Databases;
    using Databases.SqlRecords;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using Entity;
    using Util.Extensions;
    using static Databases.SqlRecords.SqlFilter;
    using static Databases.SqlRecords.SqlField;
    using static Databases.SqlRecords.SqlDbParameter;
    using static Databases.SqlRecords.SqlFunction;

    /// <summary>
    /// Overrides the DataRecord&lt;Movimento_NFe&gt; members for this table. The fragments and
    /// parameters it returns are combined into statements by the base type and its callers, not
    /// here.
    /// </summary>
    public class Movimento_NFeCoreDR : DataRecord<Movimento_NFe> {
        /// <summary>
        /// Each int field below is 0 until buildIndex assigns it. It then keeps the number from the
        /// last reader it was built for, so an instance reused on a reader with a different column
        /// layout needs buildIndex again before its first fill.
        /// </summary>
        public int Ide;
        public int Chave_Acesso;
        public int Filial;
        public int Movimento__Ide;
        public int Sequencia;
        public int Tipo_Documento;
        public int Tipo_Emissao;
        public int Modelo;
        public int Serie;
        public int Numero_Nota;
        /// <summary>
        /// Lote is sent as VarChar and read with toString, unlike RpsLote, which is an Int column.
        /// </summary>
        public int Lote;
        public int Data_Emissao;
        public int Numero_Recibo;
        public int Tipo_Ambiente;
        public int Protocolo_Autorizacao;
        public int Protocolo_Denegado;
        public int Codigo_Status;
        public int Descricao_Status;
        public int Exportada;
        public int Email_Enviado;
        /// <summary>
        /// XML_Documento and the other XML columns are plain VarChar parameters and string
        /// properties; no size or format is applied to them in this record.
        /// </summary>
        public int XML_Documento;
        public int XML_Autorizacao;
        public int XML_Recibo;
        public int Data_Autorizacao;
        public int Data_Saida;
        public int Data_Saida_Branco;
        public int Digest_Value;
        public int Cancelado;
        public int Data_Cancelamento;
        /// <summary>
        /// Hora_Cancelamento is a VarChar column kept apart from the DateTime column
        /// Data_Cancelamento, and the two are written and read independently.
        /// </summary>
        public int Hora_Cancelamento;
        public int Protocolo_Cancelamento;
        public int XML_Canc;
        public int XML_Retorno_Canc;
        public int Finalidade;
        public int Inutilizada;
        public int Data_Inutilizada;
        public int Protocolo_Inutilizada;
        public int XML_Inutilizada;
        public int XML_Retorno_Inutilizada;
        /// <summary>
        /// Id is the only field that is selected, indexed and read in fill but has no parameter and
        /// no place in the insert, values or update lists, so statements built from this record
        /// never write it.
        /// </summary>
        public int Id;
        public int Data_Alteracao;
        public int Liberar_Movimento;
        public int Save_Machine_Name;
        public int Save_Machine_Mac;
        public int Machine_Name_Alteracao;
        public int Machine_Mac_Alteracao;
        public int UltimaSequenciaEvento;
        public int Encerrado;
        public int DataEncerramento;
        public int ProtocoloEncerramento;
        public int XMLEncerramento;
        public int XMLRetornoEncerramento;
        /// <summary>
        /// NumeroCupomCancelamento and the two NumeroSerieSat columns are Int, while
        /// ChaveAcessoCancelamento, DigestValueCFeCancelamento and both AssinaturaQRCode columns
        /// are VarChar.
        /// </summary>
        public int NumeroCupomCancelamento;
        public int NumeroSerieSatEmissao;
        public int NumeroSerieSatCancelamento;
        public int ChaveAcessoCancelamento;
        public int DigestValueCFeCancelamento;
        public int AssinaturaQRCodeCupom;
        public int AssinaturaQRCodeCupomCancelado;
        /// <summary>
        /// TokenBridge, NfseProtocolo, Ide and Movimento__Ide are the four columns typed
        /// UniqueIdentifier in getParameters and read with toGuid in fill.
        /// </summary>
        public int TokenBridge;
        public int PendenteMultiNf;
        /// <summary>
        /// cMsg is an Int column and xMsg a VarChar one; each is mapped on its own, and neither
        /// depends on the other being set.
        /// </summary>
        public int cMsg;
        public int xMsg;
        public int NfseProtocolo;
        public int NfseId;
        /// <summary>
        /// RpsTipo and RpsSerie are VarChar, and RpsLote and RpsNumero are Int, with the same
        /// pairing of parameter type and reader conversion in getParameters and fill.
        /// </summary>
        public int RpsTipo;
        public int RpsSerie;
        public int RpsLote;
        public int RpsNumero;
        public int Status;

        /// <summary>
        /// The key condition comes from equalOnlyField, the same helper that builds each entry of
        /// allUpdateValues, applied to Ide alone, so a row is identified by Ide and by no other
        /// column.
        /// </summary>
        public override string PK {
            get => equalOnlyField<int>(() => Ide);
        }

        /// <summary>
        /// Builds one SqlParameter for each written column and names it with get&lt;int&gt; on the
        /// field, the same call allInsertValues uses for its placeholders, which is what binds each
        /// placeholder to its value. Every field except Id has an entry. The SqlDbType for each
        /// column agrees with the conversion fill uses to read it back: UniqueIdentifier with
        /// toGuid, VarChar with toString, Int with toInt, Bit with toBool and DateTime with
        /// toDateTime. A type change here needs the matching change in fill.
        /// </summary>
        public override SqlParameter[] getParameters(Movimento_NFe obj) {
            // The array is built anew on each call from the values obj holds at that moment, so a
            // later change to obj is only seen after another call.
            var parameters = new SqlParameter[] {
                create( get<int>(() => Ide), SqlDbType.UniqueIdentifier, obj.Ide),
                create( get<int>(() => Chave_Acesso), SqlDbType.VarChar, obj.Chave_Acesso),
                create( get<int>(() => Filial), SqlDbType.Int, obj.Filial),
                create( get<int>(() => Movimento__Ide), SqlDbType.UniqueIdentifier, obj.Movimento__Ide),
                create( get<int>(() => Sequencia), SqlDbType.Int, obj.Sequencia),
                create( get<int>(() => Tipo_Documento), SqlDbType.Int, obj.Tipo_Documento),
                create( get<int>(() => Tipo_Emissao), SqlDbType.Int, obj.Tipo_Emissao),
                create( get<int>(() => Modelo), SqlDbType.Int, obj.Modelo),
                create( get<int>(() => Serie), SqlDbType.Int, obj.Serie),
                create( get<int>(() => Numero_Nota), SqlDbType.Int, obj.Numero_Nota),
                create( get<int>(() => Lote), SqlDbType.VarChar, obj.Lote),
                create( get<int>(() => Data_Emissao), SqlDbType.DateTime, obj.Data_Emissao),
                create( get<int>(() => Numero_Recibo), SqlDbType.VarChar, obj.Numero_Recibo),
                create( get<int>(() => Tipo_Ambiente), SqlDbType.Int, obj.Tipo_Ambiente),
                create( get<int>(() => Protocolo_Autorizacao), SqlDbType.VarChar, obj.Protocolo_Autorizacao),
                create( get<int>(() => Protocolo_Denegado), SqlDbType.VarChar, obj.Protocolo_Denegado),
                create( get<int>(() => Codigo_Status), SqlDbType.Int, obj.Codigo_Status),
                create( get<int>(() => Descricao_Status), SqlDbType.VarChar, obj.Descricao_Status),
                create( get<int>(() => Exportada), SqlDbType.Bit, obj.Exportada),
                create( get<int>(() => Email_Enviado), SqlDbType.Bit, obj.Email_Enviado),
                create( get<int>(() => XML_Documento), SqlDbType.VarChar, obj.XML_Documento),
                create( get<int>(() => XML_Autorizacao), SqlDbType.VarChar, obj.XML_Autorizacao),
                create( get<int>(() => XML_Recibo), SqlDbType.VarChar, obj.XML_Recibo),
                create( get<int>(() => Data_Autorizacao), SqlDbType.DateTime, obj.Data_Autorizacao),
                create( get<int>(() => Data_Saida), SqlDbType.DateTime, obj.Data_Saida),
                create( get<int>(() => Data_Saida_Branco), SqlDbType.Bit, obj.Data_Saida_Branco),
                create( get<int>(() => Digest_Value), SqlDbType.VarChar, obj.Digest_Value),
                create( get<int>(() => Cancelado), SqlDbType.Bit, obj.Cancelado),
                create( get<int>(() => Data_Cancelamento), SqlDbType.DateTime, obj.Data_Cancelamento),
                create( get<int>(() => Hora_Cancelamento), SqlDbType.VarChar, obj.Hora_Cancelamento),
                create( get<int>(() => Protocolo_Cancelamento), SqlDbType.VarChar, obj.Protocolo_Cancelamento),
                create( get<int>(() => XML_Canc), SqlDbType.VarChar, obj.XML_Canc),
                create( get<int>(() => XML_Retorno_Canc), SqlDbType.VarChar, obj.XML_Retorno_Canc),
                create( get<int>(() => Finalidade), SqlDbType.Int, obj.Finalidade),
                create( get<int>(() => Inutilizada), SqlDbType.Bit, obj.Inutilizada),
                create( get<int>(() => Data_Inutilizada), SqlDbType.DateTime, obj.Data_Inutilizada),
                create( get<int>(() => Protocolo_Inutilizada), SqlDbType.VarChar, obj.Protocolo_Inutilizada),
                create( get<int>(() => XML_Inutilizada), SqlDbType.VarChar, obj.XML_Inutilizada),
                create( get<int>(() => XML_Retorno_Inutilizada), SqlDbType.VarChar, obj.XML_Retorno_Inutilizada),
                create( get<int>(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                create( get<int>(() => Liberar_Movimento), SqlDbType.Int, obj.Liberar_Movimento),
                create( get<int>(() => Save_Machine_Name), SqlDbType.VarChar, obj.Save_Machine_Name),
                create( get<int>(() => Save_Machine_Mac), SqlDbType.VarChar, obj.Save_Machine_Mac),
                create( get<int>(() => Machine_Name_Alteracao), SqlDbType.VarChar, obj.Machine_Name_Alteracao),
                create( get<int>(() => Machine_Mac_Alteracao), SqlDbType.VarChar, obj.Machine_Mac_Alteracao),
                create( get<int>(() => UltimaSequenciaEvento), SqlDbType.Int, obj.UltimaSequenciaEvento),
                create( get<int>(() => Encerrado), SqlDbType.Bit, obj.Encerrado),
                create( get<int>(() => DataEncerramento), SqlDbType.DateTime, obj.DataEncerramento),
                create( get<int>(() => ProtocoloEncerramento), SqlDbType.VarChar, obj.ProtocoloEncerramento),
                create( get<int>(() => XMLEncerramento), SqlDbType.VarChar, obj.XMLEncerramento),
                create( get<int>(() => XMLRetornoEncerramento), SqlDbType.VarChar, obj.XMLRetornoEncerramento),
                create( get<int>(() => NumeroCupomCancelamento), SqlDbType.Int, obj.NumeroCupomCancelamento),
                create( get<int>(() => NumeroSerieSatEmissao), SqlDbType.Int, obj.NumeroSerieSatEmissao),
                create( get<int>(() => NumeroSerieSatCancelamento), SqlDbType.Int, obj.NumeroSerieSatCancelamento),
                create( get<int>(() => ChaveAcessoCancelamento), SqlDbType.VarChar, obj.ChaveAcessoCancelamento),
                create( get<int>(() => DigestValueCFeCancelamento), SqlDbType.VarChar, obj.DigestValueCFeCancelamento),
                create( get<int>(() => AssinaturaQRCodeCupom), SqlDbType.VarChar, obj.AssinaturaQRCodeCupom),
                create( get<int>(() => AssinaturaQRCodeCupomCancelado), SqlDbType.VarChar, obj.AssinaturaQRCodeCupomCancelado),
                create( get<int>(() => TokenBridge), SqlDbType.UniqueIdentifier, obj.TokenBridge),
                create( get<int>(() => PendenteMultiNf), SqlDbType.Bit, obj.PendenteMultiNf),
                create( get<int>(() => cMsg), SqlDbType.Int, obj.cMsg),
                create( get<int>(() => xMsg), SqlDbType.VarChar, obj.xMsg),
                create( get<int>(() => NfseProtocolo), SqlDbType.UniqueIdentifier, obj.NfseProtocolo),
                create( get<int>(() => NfseId), SqlDbType.VarChar, obj.NfseId),
                create( get<int>(() => RpsTipo), SqlDbType.VarChar, obj.RpsTipo),
                create( get<int>(() => RpsSerie), SqlDbType.VarChar, obj.RpsSerie),
                create( get<int>(() => RpsLote), SqlDbType.Int, obj.RpsLote),
                create( get<int>(() => RpsNumero), SqlDbType.Int, obj.RpsNumero),
                create( get<int>(() => Status), SqlDbType.Int, obj.Status),
            };
            // The caller gets the array as built; the record keeps no reference to it.
            return parameters;
        }

        #region Functions

        /// <summary>
        /// Produces the column list of an INSERT by applying onlyField to each written field. The
        /// order matches allInsertValues, so the nth column receives the nth placeholder. Id is
        /// absent from both lists. A column added here needs an entry at the same position in
        /// allInsertValues and a parameter in getParameters; otherwise the column and value counts
        /// differ or a placeholder has no parameter.
        /// </summary>
        public override string allInsert() {
            // The interpolated verbatim string keeps its line breaks and indentation, which SQL
            // treats as whitespace. The last entry has no trailing comma, so appending a column
            // means adding a comma after what is now the last one.
            return $@"
                    {onlyField<int>(() => Ide)},
                    {onlyField<int>(() => Chave_Acesso)},
                    {onlyField<int>(() => Filial)},
                    {onlyField<int>(() => Movimento__Ide)},
                    {onlyField<int>(() => Sequencia)},
                    {onlyField<int>(() => Tipo_Documento)},
                    {onlyField<int>(() => Tipo_Emissao)},
                    {onlyField<int>(() => Modelo)},
                    {onlyField<int>(() => Serie)},
                    {onlyField<int>(() => Numero_Nota)},
                    {onlyField<int>(() => Lote)},
                    {onlyField<int>(() => Data_Emissao)},
                    {onlyField<int>(() => Numero_Recibo)},
                    {onlyField<int>(() => Tipo_Ambiente)},
                    {onlyField<int>(() => Protocolo_Autorizacao)},
                    {onlyField<int>(() => Protocolo_Denegado)},
                    {onlyField<int>(() => Codigo_Status)},
                    {onlyField<int>(() => Descricao_Status)},
                    {onlyField<int>(() => Exportada)},
                    {onlyField<int>(() => Email_Enviado)},
                    {onlyField<int>(() => XML_Documento)},
                    {onlyField<int>(() => XML_Autorizacao)},
                    {onlyField<int>(() => XML_Recibo)},
                    {onlyField<int>(() => Data_Autorizacao)},
                    {onlyField<int>(() => Data_Saida)},
                    {onlyField<int>(() => Data_Saida_Branco)},
                    {onlyField<int>(() => Digest_Value)},
                    {onlyField<int>(() => Cancelado)},
                    {onlyField<int>(() => Data_Cancelamento)},
                    {onlyField<int>(() => Hora_Cancelamento)},
                    {onlyField<int>(() => Protocolo_Cancelamento)},
                    {onlyField<int>(() => XML_Canc)},
                    {onlyField<int>(() => XML_Retorno_Canc)},
                    {onlyField<int>(() => Finalidade)},
                    {onlyField<int>(() => Inutilizada)},
                    {onlyField<int>(() => Data_Inutilizada)},
                    {onlyField<int>(() => Protocolo_Inutilizada)},
                    {onlyField<int>(() => XML_Inutilizada)},
                    {onlyField<int>(() => XML_Retorno_Inutilizada)},
                    {onlyField<int>(() => Data_Alteracao)},
                    {onlyField<int>(() => Liberar_Movimento)},
                    {onlyField<int>(() => Save_Machine_Name)},
                    {onlyField<int>(() => Save_Machine_Mac)},
                    {onlyField<int>(() => Machine_Name_Alteracao)},
                    {onlyField<int>(() => Machine_Mac_Alteracao)},
                    {onlyField<int>(() => UltimaSequenciaEvento)},
                    {onlyField<int>(() => Encerrado)},
                    {onlyField<int>(() => DataEncerramento)},
                    {onlyField<int>(() => ProtocoloEncerramento)},
                    {onlyField<int>(() => XMLEncerramento)},
                    {onlyField<int>(() => XMLRetornoEncerramento)},
                    {onlyField<int>(() => NumeroCupomCancelamento)},
                    {onlyField<int>(() => NumeroSerieSatEmissao)},
                    {onlyField<int>(() => NumeroSerieSatCancelamento)},
                    {onlyField<int>(() => ChaveAcessoCancelamento)},
                    {onlyField<int>(() => DigestValueCFeCancelamento)},
                    {onlyField<int>(() => AssinaturaQRCodeCupom)},
                    {onlyField<int>(() => AssinaturaQRCodeCupomCancelado)},
                    {onlyField<int>(() => TokenBridge)},
                    {onlyField<int>(() => PendenteMultiNf)},
                    {onlyField<int>(() => cMsg)},
                    {onlyField<int>(() => xMsg)},
                    {onlyField<int>(() => NfseProtocolo)},
                    {onlyField<int>(() => NfseId)},
                    {onlyField<int>(() => RpsTipo)},
                    {onlyField<int>(() => RpsSerie)},
                    {onlyField<int>(() => RpsLote)},
                    {onlyField<int>(() => RpsNumero)},
                    {onlyField<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// Produces the VALUES list as the names returned by get&lt;int&gt; with no alias.
        /// getParameters names its parameters with the same call, so each placeholder text is
        /// identical to one parameter name. For example, the fourth entry, from Movimento__Ide,
        /// lines up with the fourth column of allInsert and with the parameter created from
        /// obj.Movimento__Ide.
        /// </summary>
        public override string allInsertValues() {
            return $@"
                    {get<int>(() => Ide)},
                    {get<int>(() => Chave_Acesso)},
                    {get<int>(() => Filial)},
                    {get<int>(() => Movimento__Ide)},
                    {get<int>(() => Sequencia)},
                    {get<int>(() => Tipo_Documento)},
                    {get<int>(() => Tipo_Emissao)},
                    {get<int>(() => Modelo)},
                    {get<int>(() => Serie)},
                    {get<int>(() => Numero_Nota)},
                    {get<int>(() => Lote)},
                    {get<int>(() => Data_Emissao)},
                    {get<int>(() => Numero_Recibo)},
                    {get<int>(() => Tipo_Ambiente)},
                    {get<int>(() => Protocolo_Autorizacao)},
                    {get<int>(() => Protocolo_Denegado)},
                    {get<int>(() => Codigo_Status)},
                    {get<int>(() => Descricao_Status)},
                    {get<int>(() => Exportada)},
                    {get<int>(() => Email_Enviado)},
                    {get<int>(() => XML_Documento)},
                    {get<int>(() => XML_Autorizacao)},
                    {get<int>(() => XML_Recibo)},
                    {get<int>(() => Data_Autorizacao)},
                    {get<int>(() => Data_Saida)},
                    {get<int>(() => Data_Saida_Branco)},
                    {get<int>(() => Digest_Value)},
                    {get<int>(() => Cancelado)},
                    {get<int>(() => Data_Cancelamento)},
                    {get<int>(() => Hora_Cancelamento)},
                    {get<int>(() => Protocolo_Cancelamento)},
                    {get<int>(() => XML_Canc)},
                    {get<int>(() => XML_Retorno_Canc)},
                    {get<int>(() => Finalidade)},
                    {get<int>(() => Inutilizada)},
                    {get<int>(() => Data_Inutilizada)},
                    {get<int>(() => Protocolo_Inutilizada)},
                    {get<int>(() => XML_Inutilizada)},
                    {get<int>(() => XML_Retorno_Inutilizada)},
                    {get<int>(() => Data_Alteracao)},
                    {get<int>(() => Liberar_Movimento)},
                    {get<int>(() => Save_Machine_Name)},
                    {get<int>(() => Save_Machine_Mac)},
                    {get<int>(() => Machine_Name_Alteracao)},
                    {get<int>(() => Machine_Mac_Alteracao)},
                    {get<int>(() => UltimaSequenciaEvento)},
                    {get<int>(() => Encerrado)},
                    {get<int>(() => DataEncerramento)},
                    {get<int>(() => ProtocoloEncerramento)},
                    {get<int>(() => XMLEncerramento)},
                    {get<int>(() => XMLRetornoEncerramento)},
                    {get<int>(() => NumeroCupomCancelamento)},
                    {get<int>(() => NumeroSerieSatEmissao)},
                    {get<int>(() => NumeroSerieSatCancelamento)},
                    {get<int>(() => ChaveAcessoCancelamento)},
                    {get<int>(() => DigestValueCFeCancelamento)},
                    {get<int>(() => AssinaturaQRCodeCupom)},
                    {get<int>(() => AssinaturaQRCodeCupomCancelado)},
                    {get<int>(() => TokenBridge)},
                    {get<int>(() => PendenteMultiNf)},
                    {get<int>(() => cMsg)},
                    {get<int>(() => xMsg)},
                    {get<int>(() => NfseProtocolo)},
                    {get<int>(() => NfseId)},
                    {get<int>(() => RpsTipo)},
                    {get<int>(() => RpsSerie)},
                    {get<int>(() => RpsLote)},
                    {get<int>(() => RpsNumero)},
                    {get<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// Produces the SET list of an UPDATE by applying equalOnlyField to each written field, the
        /// same helper PK uses. Ide appears both in this list and in the key condition, and both
        /// come from the same call on the same field. Id is absent here as well.
        /// </summary>
        public override string allUpdateValues() {
            // Entries are separated by commas, with none after Status. SQL does not depend on the
            // order of SET items, but keeping the order of allInsert makes the lists easy to
            // compare.
            return $@"
                    {equalOnlyField<int>(() => Ide)},
                    {equalOnlyField<int>(() => Chave_Acesso)},
                    {equalOnlyField<int>(() => Filial)},
                    {equalOnlyField<int>(() => Movimento__Ide)},
                    {equalOnlyField<int>(() => Sequencia)},
                    {equalOnlyField<int>(() => Tipo_Documento)},
                    {equalOnlyField<int>(() => Tipo_Emissao)},
                    {equalOnlyField<int>(() => Modelo)},
                    {equalOnlyField<int>(() => Serie)},
                    {equalOnlyField<int>(() => Numero_Nota)},
                    {equalOnlyField<int>(() => Lote)},
                    {equalOnlyField<int>(() => Data_Emissao)},
                    {equalOnlyField<int>(() => Numero_Recibo)},
                    {equalOnlyField<int>(() => Tipo_Ambiente)},
                    {equalOnlyField<int>(() => Protocolo_Autorizacao)},
                    {equalOnlyField<int>(() => Protocolo_Denegado)},
                    {equalOnlyField<int>(() => Codigo_Status)},
                    {equalOnlyField<int>(() => Descricao_Status)},
                    {equalOnlyField<int>(() => Exportada)},
                    {equalOnlyField<int>(() => Email_Enviado)},
                    {equalOnlyField<int>(() => XML_Documento)},
                    {equalOnlyField<int>(() => XML_Autorizacao)},
                    {equalOnlyField<int>(() => XML_Recibo)},
                    {equalOnlyField<int>(() => Data_Autorizacao)},
                    {equalOnlyField<int>(() => Data_Saida)},
                    {equalOnlyField<int>(() => Data_Saida_Branco)},
                    {equalOnlyField<int>(() => Digest_Value)},
                    {equalOnlyField<int>(() => Cancelado)},
                    {equalOnlyField<int>(() => Data_Cancelamento)},
                    {equalOnlyField<int>(() => Hora_Cancelamento)},
                    {equalOnlyField<int>(() => Protocolo_Cancelamento)},
                    {equalOnlyField<int>(() => XML_Canc)},
                    {equalOnlyField<int>(() => XML_Retorno_Canc)},
                    {equalOnlyField<int>(() => Finalidade)},
                    {equalOnlyField<int>(() => Inutilizada)},
                    {equalOnlyField<int>(() => Data_Inutilizada)},
                    {equalOnlyField<int>(() => Protocolo_Inutilizada)},
                    {equalOnlyField<int>(() => XML_Inutilizada)},
                    {equalOnlyField<int>(() => XML_Retorno_Inutilizada)},
                    {equalOnlyField<int>(() => Data_Alteracao)},
                    {equalOnlyField<int>(() => Liberar_Movimento)},
                    {equalOnlyField<int>(() => Save_Machine_Name)},
                    {equalOnlyField<int>(() => Save_Machine_Mac)},
                    {equalOnlyField<int>(() => Machine_Name_Alteracao)},
                    {equalOnlyField<int>(() => Machine_Mac_Alteracao)},
                    {equalOnlyField<int>(() => UltimaSequenciaEvento)},
                    {equalOnlyField<int>(() => Encerrado)},
                    {equalOnlyField<int>(() => DataEncerramento)},
                    {equalOnlyField<int>(() => ProtocoloEncerramento)},
                    {equalOnlyField<int>(() => XMLEncerramento)},
                    {equalOnlyField<int>(() => XMLRetornoEncerramento)},
                    {equalOnlyField<int>(() => NumeroCupomCancelamento)},
                    {equalOnlyField<int>(() => NumeroSerieSatEmissao)},
                    {equalOnlyField<int>(() => NumeroSerieSatCancelamento)},
                    {equalOnlyField<int>(() => ChaveAcessoCancelamento)},
                    {equalOnlyField<int>(() => DigestValueCFeCancelamento)},
                    {equalOnlyField<int>(() => AssinaturaQRCodeCupom)},
                    {equalOnlyField<int>(() => AssinaturaQRCodeCupomCancelado)},
                    {equalOnlyField<int>(() => TokenBridge)},
                    {equalOnlyField<int>(() => PendenteMultiNf)},
                    {equalOnlyField<int>(() => cMsg)},
                    {equalOnlyField<int>(() => xMsg)},
                    {equalOnlyField<int>(() => NfseProtocolo)},
                    {equalOnlyField<int>(() => NfseId)},
                    {equalOnlyField<int>(() => RpsTipo)},
                    {equalOnlyField<int>(() => RpsSerie)},
                    {equalOnlyField<int>(() => RpsLote)},
                    {equalOnlyField<int>(() => RpsNumero)},
                    {equalOnlyField<int>(() => Status)}
                    ";
        }

        /// <summary>
        /// Builds an entity from the current row by passing each index field to the reader
        /// extension for its column type. For example, dr.toGuid(Ide) reads the column whose number
        /// buildIndex stored in Ide. Every field is read, Id included, so the reader must return
        /// the columns that allFields lists, and buildIndex must already have run on that reader.
        /// Until then every index field is 0, and every read would use column 0.
        /// </summary>
        public override Movimento_NFe fill(SqlDataReader dr) {
            // A new object is created for each row, so entities returned for earlier rows are not
            // touched by later calls.
            var obj = new Movimento_NFe();
            // The Guid columns go through toGuid, so what a NULL becomes is settled by that
            // extension rather than in this method.
            obj.Ide = dr.toGuid(Ide);
            obj.Chave_Acesso = dr.toString(Chave_Acesso);
            obj.Filial = dr.toInt(Filial);
            obj.Movimento__Ide = dr.toGuid(Movimento__Ide);
            obj.Sequencia = dr.toInt(Sequencia);
            obj.Tipo_Documento = dr.toInt(Tipo_Documento);
            obj.Tipo_Emissao = dr.toInt(Tipo_Emissao);
            obj.Modelo = dr.toInt(Modelo);
            obj.Serie = dr.toInt(Serie);
            obj.Numero_Nota = dr.toInt(Numero_Nota);
            obj.Lote = dr.toString(Lote);
            // Date columns use toDateTime. Data_Saida_Branco, read a few lines below, is a
            // separate Bit column, so neither it nor Data_Saida is derived from the other.
            obj.Data_Emissao = dr.toDateTime(Data_Emissao);
            obj.Numero_Recibo = dr.toString(Numero_Recibo);
            obj.Tipo_Ambiente = dr.toInt(Tipo_Ambiente);
            obj.Protocolo_Autorizacao = dr.toString(Protocolo_Autorizacao);
            obj.Protocolo_Denegado = dr.toString(Protocolo_Denegado);
            obj.Codigo_Status = dr.toInt(Codigo_Status);
            obj.Descricao_Status = dr.toString(Descricao_Status);
            obj.Exportada = dr.toBool(Exportada);
            obj.Email_Enviado = dr.toBool(Email_Enviado);
            obj.XML_Documento = dr.toString(XML_Documento);
            obj.XML_Autorizacao = dr.toString(XML_Autorizacao);
            obj.XML_Recibo = dr.toString(XML_Recibo);
            obj.Data_Autorizacao = dr.toDateTime(Data_Autorizacao);
            obj.Data_Saida = dr.toDateTime(Data_Saida);
            obj.Data_Saida_Branco = dr.toBool(Data_Saida_Branco);
            obj.Digest_Value = dr.toString(Digest_Value);
            obj.Cancelado = dr.toBool(Cancelado);
            obj.Data_Cancelamento = dr.toDateTime(Data_Cancelamento);
            obj.Hora_Cancelamento = dr.toString(Hora_Cancelamento);
            obj.Protocolo_Cancelamento = dr.toString(Protocolo_Cancelamento);
            obj.XML_Canc = dr.toString(XML_Canc);
            obj.XML_Retorno_Canc = dr.toString(XML_Retorno_Canc);
            obj.Finalidade = dr.toInt(Finalidade);
            obj.Inutilizada = dr.toBool(Inutilizada);
            obj.Data_Inutilizada = dr.toDateTime(Data_Inutilizada);
            obj.Protocolo_Inutilizada = dr.toString(Protocolo_Inutilizada);
            obj.XML_Inutilizada = dr.toString(XML_Inutilizada);
            obj.XML_Retorno_Inutilizada = dr.toString(XML_Retorno_Inutilizada);
            // Id is read even though no statement from this record writes it, so its value here is
            // whatever the database already holds.
            obj.Id = dr.toInt(Id);
            obj.Data_Alteracao = dr.toDateTime(Data_Alteracao);
            obj.Liberar_Movimento = dr.toInt(Liberar_Movimento);
            obj.Save_Machine_Name = dr.toString(Save_Machine_Name);
            obj.Save_Machine_Mac = dr.toString(Save_Machine_Mac);
            obj.Machine_Name_Alteracao = dr.toString(Machine_Name_Alteracao);
            obj.Machine_Mac_Alteracao = dr.toString(Machine_Mac_Alteracao);
            obj.UltimaSequenciaEvento = dr.toInt(UltimaSequenciaEvento);
            obj.Encerrado = dr.toBool(Encerrado);
            obj.DataEncerramento = dr.toDateTime(DataEncerramento);
            obj.ProtocoloEncerramento = dr.toString(ProtocoloEncerramento);
            obj.XMLEncerramento = dr.toString(XMLEncerramento);
            obj.XMLRetornoEncerramento = dr.toString(XMLRetornoEncerramento);
            obj.NumeroCupomCancelamento = dr.toInt(NumeroCupomCancelamento);
            obj.NumeroSerieSatEmissao = dr.toInt(NumeroSerieSatEmissao);
            obj.NumeroSerieSatCancelamento = dr.toInt(NumeroSerieSatCancelamento);
            obj.ChaveAcessoCancelamento = dr.toString(ChaveAcessoCancelamento);
            obj.DigestValueCFeCancelamento = dr.toString(DigestValueCFeCancelamento);
            obj.AssinaturaQRCodeCupom = dr.toString(AssinaturaQRCodeCupom);
            obj.AssinaturaQRCodeCupomCancelado = dr.toString(AssinaturaQRCodeCupomCancelado);
            obj.TokenBridge = dr.toGuid(TokenBridge);
            obj.PendenteMultiNf = dr.toBool(PendenteMultiNf);
            obj.cMsg = dr.toInt(cMsg);
            obj.xMsg = dr.toString(xMsg);
            obj.NfseProtocolo = dr.toGuid(NfseProtocolo);
            obj.NfseId = dr.toString(NfseId);
            obj.RpsTipo = dr.toString(RpsTipo);
            obj.RpsSerie = dr.toString(RpsSerie);
            obj.RpsLote = dr.toInt(RpsLote);
            obj.RpsNumero = dr.toInt(RpsNumero);
            obj.Status = dr.toInt(Status);
            // Each property of the returned object is read from this row; nothing is kept on the
            // record between rows.
            return obj;
        }

        /// <summary>
        /// The join variant adds nothing to fill. It reads the same columns through the same index
        /// fields, pairs with buildIndexJoin (which is buildIndex) and reads no columns of any
        /// joined table.
        /// </summary>
        public override Movimento_NFe fillJoin(SqlDataReader dr) {
            var obj = fill(dr);
            return obj;
        }

        /// <summary>
        /// Reads only Tipo_Documento, Serie, Numero_Nota, Codigo_Status, Cancelado and Modelo, the
        /// six columns that buildIndexJoinForRelatorio indexes. Every other property keeps the
        /// value the Movimento_NFe constructor gives it. It uses the same index fields as fill, so
        /// it has to follow buildIndexJoinForRelatorio or buildIndex on the same reader.
        /// </summary>
        public Movimento_NFe fillJoinForRelatorio(SqlDataReader dr) {
            // A new entity for each row, as in fill, with only the six properties below assigned.
            var obj = new Movimento_NFe();
            obj.Tipo_Documento = dr.toInt(Tipo_Documento);
            obj.Serie = dr.toInt(Serie);
            obj.Numero_Nota = dr.toInt(Numero_Nota);
            obj.Codigo_Status = dr.toInt(Codigo_Status);
            // Cancelado is the only Bit column among the six and is read with toBool; the other
            // five are Int columns read with toInt.
            obj.Cancelado = dr.toBool(Cancelado);
            obj.Modelo = dr.toInt(Modelo);
            return obj;
        }

        /// <summary>
        /// Stores in each field the value getIndex returns for that field's column in dr, qualified
        /// by alias when one is given. Because the numbers stay in the fields, one call serves
        /// every row that fill reads from the same reader. The field set matches allFields, so the
        /// reader should come from a query that selects what allFields lists.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null) {
            // Each field is set from its own lookup only, so the order of these assignments does
            // not affect the result.
            Ide = getIndex<int>(() => Ide, dr, alias);
            Chave_Acesso = getIndex<int>(() => Chave_Acesso, dr, alias);
            Filial = getIndex<int>(() => Filial, dr, alias);
            Movimento__Ide = getIndex<int>(() => Movimento__Ide, dr, alias);
            Sequencia = getIndex<int>(() => Sequencia, dr, alias);
            Tipo_Documento = getIndex<int>(() => Tipo_Documento, dr, alias);
            Tipo_Emissao = getIndex<int>(() => Tipo_Emissao, dr, alias);
            Modelo = getIndex<int>(() => Modelo, dr, alias);
            Serie = getIndex<int>(() => Serie, dr, alias);
            Numero_Nota = getIndex<int>(() => Numero_Nota, dr, alias);
            Lote = getIndex<int>(() => Lote, dr, alias);
            Data_Emissao = getIndex<int>(() => Data_Emissao, dr, alias);
            Numero_Recibo = getIndex<int>(() => Numero_Recibo, dr, alias);
            Tipo_Ambiente = getIndex<int>(() => Tipo_Ambiente, dr, alias);
            Protocolo_Autorizacao = getIndex<int>(() => Protocolo_Autorizacao, dr, alias);
            Protocolo_Denegado = getIndex<int>(() => Protocolo_Denegado, dr, alias);
            Codigo_Status = getIndex<int>(() => Codigo_Status, dr, alias);
            Descricao_Status = getIndex<int>(() => Descricao_Status, dr, alias);
            Exportada = getIndex<int>(() => Exportada, dr, alias);
            Email_Enviado = getIndex<int>(() => Email_Enviado, dr, alias);
            XML_Documento = getIndex<int>(() => XML_Documento, dr, alias);
            XML_Autorizacao = getIndex<int>(() => XML_Autorizacao, dr, alias);
            XML_Recibo = getIndex<int>(() => XML_Recibo, dr, alias);
            Data_Autorizacao = getIndex<int>(() => Data_Autorizacao, dr, alias);
            Data_Saida = getIndex<int>(() => Data_Saida, dr, alias);
            Data_Saida_Branco = getIndex<int>(() => Data_Saida_Branco, dr, alias);
            Digest_Value = getIndex<int>(() => Digest_Value, dr, alias);
            Cancelado = getIndex<int>(() => Cancelado, dr, alias);
            Data_Cancelamento = getIndex<int>(() => Data_Cancelamento, dr, alias);
            Hora_Cancelamento = getIndex<int>(() => Hora_Cancelamento, dr, alias);
            Protocolo_Cancelamento = getIndex<int>(() => Protocolo_Cancelamento, dr, alias);
            XML_Canc = getIndex<int>(() => XML_Canc, dr, alias);
            XML_Retorno_Canc = getIndex<int>(() => XML_Retorno_Canc, dr, alias);
            Finalidade = getIndex<int>(() => Finalidade, dr, alias);
            Inutilizada = getIndex<int>(() => Inutilizada, dr, alias);
            Data_Inutilizada = getIndex<int>(() => Data_Inutilizada, dr, alias);
            Protocolo_Inutilizada = getIndex<int>(() => Protocolo_Inutilizada, dr, alias);
            XML_Inutilizada = getIndex<int>(() => XML_Inutilizada, dr, alias);
            XML_Retorno_Inutilizada = getIndex<int>(() => XML_Retorno_Inutilizada, dr, alias);
            // Id is indexed along with the written columns, matching allFields, which also selects
            // it.
            Id = getIndex<int>(() => Id, dr, alias);
            Data_Alteracao = getIndex<int>(() => Data_Alteracao, dr, alias);
            Liberar_Movimento = getIndex<int>(() => Liberar_Movimento, dr, alias);
            Save_Machine_Name = getIndex<int>(() => Save_Machine_Name, dr, alias);
            Save_Machine_Mac = getIndex<int>(() => Save_Machine_Mac, dr, alias);
            Machine_Name_Alteracao = getIndex<int>(() => Machine_Name_Alteracao, dr, alias);
            Machine_Mac_Alteracao = getIndex<int>(() => Machine_Mac_Alteracao, dr, alias);
            UltimaSequenciaEvento = getIndex<int>(() => UltimaSequenciaEvento, dr, alias);
            Encerrado = getIndex<int>(() => Encerrado, dr, alias);
            DataEncerramento = getIndex<int>(() => DataEncerramento, dr, alias);
            ProtocoloEncerramento = getIndex<int>(() => ProtocoloEncerramento, dr, alias);
            XMLEncerramento = getIndex<int>(() => XMLEncerramento, dr, alias);
            XMLRetornoEncerramento = getIndex<int>(() => XMLRetornoEncerramento, dr, alias);
            NumeroCupomCancelamento = getIndex<int>(() => NumeroCupomCancelamento, dr, alias);
            NumeroSerieSatEmissao = getIndex<int>(() => NumeroSerieSatEmissao, dr, alias);
            NumeroSerieSatCancelamento = getIndex<int>(() => NumeroSerieSatCancelamento, dr, alias);
            ChaveAcessoCancelamento = getIndex<int>(() => ChaveAcessoCancelamento, dr, alias);
            DigestValueCFeCancelamento = getIndex<int>(() => DigestValueCFeCancelamento, dr, alias);
            AssinaturaQRCodeCupom = getIndex<int>(() => AssinaturaQRCodeCupom, dr, alias);
            AssinaturaQRCodeCupomCancelado = getIndex<int>(() => AssinaturaQRCodeCupomCancelado, dr, alias);
            TokenBridge = getIndex<int>(() => TokenBridge, dr, alias);
            PendenteMultiNf = getIndex<int>(() => PendenteMultiNf, dr, alias);
            cMsg = getIndex<int>(() => cMsg, dr, alias);
            xMsg = getIndex<int>(() => xMsg, dr, alias);
            NfseProtocolo = getIndex<int>(() => NfseProtocolo, dr, alias);
            NfseId = getIndex<int>(() => NfseId, dr, alias);
            RpsTipo = getIndex<int>(() => RpsTipo, dr, alias);
            RpsSerie = getIndex<int>(() => RpsSerie, dr, alias);
            RpsLote = getIndex<int>(() => RpsLote, dr, alias);
            RpsNumero = getIndex<int>(() => RpsNumero, dr, alias);
            // Status is the last column in every list of this class. A new column needs entries in
            // buildIndex, fill and allFields, and, if it is written, also in allInsert,
            // allInsertValues, allUpdateValues and getParameters.
            Status = getIndex<int>(() => Status, dr, alias);
        }

        /// <summary>
        /// Delegates to buildIndex with the same alias, so the join path indexes exactly this
        /// table's columns and pairs with fillJoin.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null) {
            buildIndex(dr, alias);
        }

        /// <summary>
        /// Sets only the six index fields that fillJoinForRelatorio reads. Every other field keeps
        /// what it held, 0 on a new instance or a number from an earlier reader, so
        /// fillJoinForRelatorio, not fill, is the reader method that matches this call.
        /// </summary>
        public void buildIndexJoinForRelatorio(SqlDataReader dr, string alias = null) {
            // Same six fields in the same order as fillJoinForRelatorio, with Modelo last in both,
            // unlike their order in fill and buildIndex.
            Tipo_Documento = getIndex<int>(() => Tipo_Documento, dr, alias);
            Serie = getIndex<int>(() => Serie, dr, alias);
            Numero_Nota = getIndex<int>(() => Numero_Nota, dr, alias);
            Codigo_Status = getIndex<int>(() => Codigo_Status, dr, alias);
            Cancelado = getIndex<int>(() => Cancelado, dr, alias);
            Modelo = getIndex<int>(() => Modelo, dr, alias);
        }

        #endregion Functions

        #region SQL

        /// <summary>
        /// The bare table name. TABLE_ALIAS repeats it with an AS clause, so a rename has to be
        /// made in both places.
        /// </summary>
        public override string TABLE_NAME { get; } = "Movimento_NFe";

        /// <summary>
        /// Produces the select list by applying get&lt;int&gt; to every field, Id included, and
        /// passes alias through so that callers can qualify the columns. Its field set is the one
        /// buildIndex looks up and fill reads, so the three have to change together. Unlike the
        /// insert and update lists, it includes Id.
        /// </summary>
        public override string allFields(string alias = null) {
            return $@"
                {get<int>(() => Ide, alias)},
                {get<int>(() => Chave_Acesso, alias)},
                {get<int>(() => Filial, alias)},
                {get<int>(() => Movimento__Ide, alias)},
                {get<int>(() => Sequencia, alias)},
                {get<int>(() => Tipo_Documento, alias)},
                {get<int>(() => Tipo_Emissao, alias)},
                {get<int>(() => Modelo, alias)},
                {get<int>(() => Serie, alias)},
                {get<int>(() => Numero_Nota, alias)},
                {get<int>(() => Lote, alias)},
                {get<int>(() => Data_Emissao, alias)},
                {get<int>(() => Numero_Recibo, alias)},
                {get<int>(() => Tipo_Ambiente, alias)},
                {get<int>(() => Protocolo_Autorizacao, alias)},
                {get<int>(() => Protocolo_Denegado, alias)},
                {get<int>(() => Codigo_Status, alias)},
                {get<int>(() => Descricao_Status, alias)},
                {get<int>(() => Exportada, alias)},
                {get<int>(() => Email_Enviado, alias)},
                {get<int>(() => XML_Documento, alias)},
                {get<int>(() => XML_Autorizacao, alias)},
                {get<int>(() => XML_Recibo, alias)},
                {get<int>(() => Data_Autorizacao, alias)},
                {get<int>(() => Data_Saida, alias)},
                {get<int>(() => Data_Saida_Branco, alias)},
                {get<int>(() => Digest_Value, alias)},
                {get<int>(() => Cancelado, alias)},
                {get<int>(() => Data_Cancelamento, alias)},
                {get<int>(() => Hora_Cancelamento, alias)},
                {get<int>(() => Protocolo_Cancelamento, alias)},
                {get<int>(() => XML_Canc, alias)},
                {get<int>(() => XML_Retorno_Canc, alias)},
                {get<int>(() => Finalidade, alias)},
                {get<int>(() => Inutilizada, alias)},
                {get<int>(() => Data_Inutilizada, alias)},
                {get<int>(() => Protocolo_Inutilizada, alias)},
                {get<int>(() => XML_Inutilizada, alias)},
                {get<int>(() => XML_Retorno_Inutilizada, alias)},
                {get<int>(() => Id, alias)},
                {get<int>(() => Data_Alteracao, alias)},
                {get<int>(() => Liberar_Movimento, alias)},
                {get<int>(() => Save_Machine_Name, alias)},
                {get<int>(() => Save_Machine_Mac, alias)},
                {get<int>(() => Machine_Name_Alteracao, alias)},
                {get<int>(() => Machine_Mac_Alteracao, alias)},
                {get<int>(() => UltimaSequenciaEvento, alias)},
                {get<int>(() => Encerrado, alias)},
                {get<int>(() => DataEncerramento, alias)},
                {get<int>(() => ProtocoloEncerramento, alias)},
                {get<int>(() => XMLEncerramento, alias)},
                {get<int>(() => XMLRetornoEncerramento, alias)},
                {get<int>(() => NumeroCupomCancelamento, alias)},
                {get<int>(() => NumeroSerieSatEmissao, alias)},
                {get<int>(() => NumeroSerieSatCancelamento, alias)},
                {get<int>(() => ChaveAcessoCancelamento, alias)},
                {get<int>(() => DigestValueCFeCancelamento, alias)},
                {get<int>(() => AssinaturaQRCodeCupom, alias)},
                {get<int>(() => AssinaturaQRCodeCupomCancelado, alias)},
                {get<int>(() => TokenBridge, alias)},
                {get<int>(() => PendenteMultiNf, alias)},
                {get<int>(() => cMsg, alias)},
                {get<int>(() => xMsg, alias)},
                {get<int>(() => NfseProtocolo, alias)},
                {get<int>(() => NfseId, alias)},
                {get<int>(() => RpsTipo, alias)},
                {get<int>(() => RpsSerie, alias)},
                {get<int>(() => RpsLote, alias)},
                {get<int>(() => RpsNumero, alias)},
                {get<int>(() => Status, alias)}
                ";
        }

        /// <summary>
        /// Gives the FROM form of the table: Movimento_NFe under the alias Movimento_NFeCoreDR,
        /// which is the name of this class. In SQL, once a table is aliased with AS, qualified
        /// column references into that entry have to use the alias text.
        /// </summary>
        public override string TABLE_ALIAS { get; } = "Movimento_NFe AS Movimento_NFeCoreDR";

        #endregion SQL
    }
}
