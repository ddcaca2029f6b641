/*
 * Maps rows of the ContaBancariaCarteira table to ContaBancariaCarteira entities and back for the
 * DataRecord base class. Column names come from lambdas over this class's own int fields. The same
 * fields also hold column positions: buildIndex fills them from a reader, and fill then reads each
 * column at its stored position. Writes go through getParameters and the insert and update lists,
 * which cover every column except Id. The join variants also read the linked bank account through
 * a nested ContaBancariaCoreDR, so buildIndexJoin has to run before fillJoin on the same reader.
 */
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using static DALCore.Databases.SqlRecords.SqlField;
using static DALCore.Databases.SqlRecords.SqlFilter;
using Entity;
using static Util.Extensions.SqlDataReaderExtension;
using static DALCore.Databases.SqlRecords.SqlFunction;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Each public int field has two jobs: its lambda supplies the column name to the SQL helpers,
    /// and its value holds that column's position in the current reader. Adding a column means
    /// touching the field, getParameters, the three insert and update lists, fill, buildIndex and
    /// allFields together.
    /// </summary>
    public class ContaBancariaCarteiraCoreDR : DataRecord<ContaBancariaCarteira>
    {
        public override string TABLE_NAME { get; } = nameof(ContaBancariaCarteira); // NO SQL SERVER
        /// <summary>
        /// Produces "ContaBancariaCarteira AS ContaBancariaCarteiraCoreDR", so queries that use the
        /// alias refer to the table by the class name.
        /// </summary>
        public override string TABLE_ALIAS { get; } = nameof(ContaBancariaCarteira) + " AS " + nameof(ContaBancariaCarteiraCoreDR);
        
        /// <summary>
        /// Reads the joined bank account columns in fillJoin; its own index fields are set only by
        /// buildIndexJoin.
        /// </summary>
        public ContaBancariaCoreDR ContaBancariaDR = new ContaBancariaCoreDR();

        /// <summary>
        /// These ints start at 0 until buildIndex runs; if fill runs earlier, every column is read
        /// from position 0.
        /// </summary>
        public int Ide;
        /// <summary>
        /// Id is indexed, selected and read, but it has no parameter and is left out of the insert
        /// and update lists, so it is never written from the entity.
        /// </summary>
        public int Id;
        public int Codigo;
        public int ContaBancaria__Ide;
        public int Carteira;
        public int CarteiraVariacao;
        public int CarteiraRemessa;
        public int CodTransmissao;
        public int Convenio;
        public int ConvenioDigito;
        public int Cedente;
        public int UltimaRemessa;
        public int NossoNumero;
        public int CCM;
        public int MensagemBoleto1;
        public int MensagemBoleto2;
        public int MensagemBoleto3;
        public int Inativo;
        public int Status;
        public int DataAlteracao;
        public int LayoutCnab;

        /// <summary>
        /// The row filter compares only Ide, the Guid key, and ignores Id.
        /// </summary>
        public override string PK => equalOnlyField(() => Ide); // Primary key

        /// <summary>
        /// Builds 20 parameters, one per written column, with Id left out. Each name comes from the
        /// same get call that allInsertValues emits, so every value placeholder binds to the
        /// parameter of the same column. The declared SQL types must match the entity types: Ide
        /// and ContaBancaria__Ide are UniqueIdentifier, Inativo is Bit and DataAlteracao is
        /// DateTime.
        /// </summary>
        public override SqlParameter[] getParameters(ContaBancariaCarteira obj)
            => new[]
            {
                SqlDbParameter.create(@get(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(@get(() => Codigo), System.Data.SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(@get(() => ContaBancaria__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.ContaBancaria__Ide),
                SqlDbParameter.create(@get(() => Carteira), System.Data.SqlDbType.VarChar, obj.Carteira),
                SqlDbParameter.create(@get(() => CarteiraVariacao), System.Data.SqlDbType.VarChar, obj.CarteiraVariacao),
                SqlDbParameter.create(@get(() => CarteiraRemessa), System.Data.SqlDbType.VarChar, obj.CarteiraRemessa),
                SqlDbParameter.create(@get(() => CodTransmissao), System.Data.SqlDbType.VarChar, obj.CodTransmissao),
                SqlDbParameter.create(@get(() => Convenio), System.Data.SqlDbType.VarChar, obj.Convenio),
                SqlDbParameter.create(@get(() => ConvenioDigito), System.Data.SqlDbType.VarChar, obj.ConvenioDigito),
                SqlDbParameter.create(@get(() => Cedente), System.Data.SqlDbType.VarChar, obj.Cedente),
                SqlDbParameter.create(@get(() => UltimaRemessa), System.Data.SqlDbType.Int, obj.UltimaRemessa),
                SqlDbParameter.create(@get(() => NossoNumero), System.Data.SqlDbType.VarChar, obj.NossoNumero),
                SqlDbParameter.create(@get(() => CCM), System.Data.SqlDbType.VarChar, obj.CCM),
                SqlDbParameter.create(@get(() => MensagemBoleto1), System.Data.SqlDbType.VarChar, obj.MensagemBoleto1),
                SqlDbParameter.create(@get(() => MensagemBoleto2), System.Data.SqlDbType.VarChar, obj.MensagemBoleto2),
                SqlDbParameter.create(@get(() => MensagemBoleto3), System.Data.SqlDbType.VarChar, obj.MensagemBoleto3),
                SqlDbParameter.create(@get(() => Inativo), System.Data.SqlDbType.Bit, obj.Inativo),
                SqlDbParameter.create(@get(() => Status), System.Data.SqlDbType.Int, obj.Status),
                SqlDbParameter.create(@get(() => DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao),
                SqlDbParameter.create(@get(() => LayoutCnab), System.Data.SqlDbType.Int, obj.LayoutCnab),
            };

        /// <summary>
        /// The column list for INSERT. Its order must match allInsertValues position by position,
        /// or values land in the wrong columns.
        /// </summary>
        public override string allInsert()
            => $@"
                    {onlyField(() => Ide)},
                    {onlyField(() => Codigo)},
                    {onlyField(() => ContaBancaria__Ide)},
                    {onlyField(() => Carteira)},
                    {onlyField(() => CarteiraVariacao)},
                    {onlyField(() => CarteiraRemessa)},
                    {onlyField(() => CodTransmissao)},
                    {onlyField(() => Convenio)},
                    {onlyField(() => ConvenioDigito)},
                    {onlyField(() => Cedente)},
                    {onlyField(() => UltimaRemessa)},
                    {onlyField(() => NossoNumero)},
                    {onlyField(() => CCM)},
                    {onlyField(() => MensagemBoleto1)},
                    {onlyField(() => MensagemBoleto2)},
                    {onlyField(() => MensagemBoleto3)},
                    {onlyField(() => Inativo)},
                    {onlyField(() => Status)},
                    {onlyField(() => DataAlteracao)},
                    {onlyField(() => LayoutCnab)}
                    ";

        /// <summary>
        /// The VALUES list for INSERT, in the same order as allInsert. It uses the names the
        /// parameters carry, not the values themselves.
        /// </summary>
        public override string allInsertValues()
            => $@"
                    {get(() => Ide)},
                    {get(() => Codigo)},
                    {get(() => ContaBancaria__Ide)},
                    {get(() => Carteira)},
                    {get(() => CarteiraVariacao)},
                    {get(() => CarteiraRemessa)},
                    {get(() => CodTransmissao)},
                    {get(() => Convenio)},
                    {get(() => ConvenioDigito)},
                    {get(() => Cedente)},
                    {get(() => UltimaRemessa)},
                    {get(() => NossoNumero)},
                    {get(() => CCM)},
                    {get(() => MensagemBoleto1)},
                    {get(() => MensagemBoleto2)},
                    {get(() => MensagemBoleto3)},
                    {get(() => Inativo)},
                    {get(() => Status)},
                    {get(() => DataAlteracao)},
                    {get(() => LayoutCnab)}
                    ";

        /// <summary>
        /// The SET list for UPDATE. It also assigns Ide, which PK matches on, so the key is written
        /// back with its own parameter value.
        /// </summary>
        public override string allUpdateValues()
            => $@"
                    {equalOnlyField(() => Ide)},
                    {equalOnlyField(() => Codigo)},
                    {equalOnlyField(() => ContaBancaria__Ide)},
                    {equalOnlyField(() => Carteira)},
                    {equalOnlyField(() => CarteiraVariacao)},
                    {equalOnlyField(() => CarteiraRemessa)},
                    {equalOnlyField(() => CodTransmissao)},
                    {equalOnlyField(() => Convenio)},
                    {equalOnlyField(() => ConvenioDigito)},
                    {equalOnlyField(() => Cedente)},
                    {equalOnlyField(() => UltimaRemessa)},
                    {equalOnlyField(() => NossoNumero)},
                    {equalOnlyField(() => CCM)},
                    {equalOnlyField(() => MensagemBoleto1)},
                    {equalOnlyField(() => MensagemBoleto2)},
                    {equalOnlyField(() => MensagemBoleto3)},
                    {equalOnlyField(() => Inativo)},
                    {equalOnlyField(() => Status)},
                    {equalOnlyField(() => DataAlteracao)},
                    {equalOnlyField(() => LayoutCnab)}
                    ";

        /// <summary>
        /// Copies one reader row into a new entity, using the positions buildIndex stored in the
        /// fields. The converter chosen for each column must match its SQL type, for example toGuid
        /// for the two UniqueIdentifier columns and toBool for the Bit column.
        /// </summary>
        public override ContaBancariaCarteira fill(SqlDataReader dr)
        {
            ContaBancariaCarteira obj = new ContaBancariaCarteira();
            obj.Ide = dr.toGuid(Ide);
            obj.Id = dr.toInt(Id);
            obj.Codigo = dr.toInt(Codigo);
            obj.ContaBancaria__Ide = dr.toGuid(ContaBancaria__Ide);
            obj.Carteira = dr.toString(Carteira);
            obj.CarteiraVariacao = dr.toString(CarteiraVariacao);
            obj.CarteiraRemessa = dr.toString(CarteiraRemessa);
            obj.CodTransmissao = dr.toString(CodTransmissao);
            obj.Convenio = dr.toString(Convenio);
            obj.ConvenioDigito = dr.toString(ConvenioDigito);
            obj.Cedente = dr.toString(Cedente);
            obj.UltimaRemessa = dr.toInt(UltimaRemessa);
            obj.NossoNumero = dr.toString(NossoNumero);
            obj.CCM = dr.toString(CCM);
            obj.MensagemBoleto1 = dr.toString(MensagemBoleto1);
            obj.MensagemBoleto2 = dr.toString(MensagemBoleto2);
            obj.MensagemBoleto3 = dr.toString(MensagemBoleto3);
            // Inativo is stored as Bit and converted to bool here.
            obj.Inativo = dr.toBool(Inativo);
            obj.Status = dr.toInt(Status);
            obj.DataAlteracao = dr.toDateTime(DataAlteracao);
            obj.LayoutCnab = dr.toInt(LayoutCnab);
            return obj;
        }

        /// <summary>
        /// Fills the carteira and then the linked bank account from the same row. This relies on
        /// buildIndexJoin having indexed both records against this reader.
        /// </summary>
        public override ContaBancariaCarteira fillJoin(SqlDataReader dr)
        {
            ContaBancariaCarteira obj = fill(dr);
            obj.ContaBancaria = ContaBancariaDR.fill(dr);
            return obj;
        }

        /// <summary>
        /// Looks up each column's position in the reader, qualified by alias when one is given, and
        /// stores it in the matching field. Run this once per reader, before fill, so that later
        /// rows reuse the positions.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Ide = getIndex(() => Ide, dr, alias);
            Id = getIndex(() => Id, dr, alias);
            Codigo = getIndex(() => Codigo, dr, alias);
            ContaBancaria__Ide = getIndex(() => ContaBancaria__Ide, dr, alias);
            Carteira = getIndex(() => Carteira, dr, alias);
            CarteiraVariacao = getIndex(() => CarteiraVariacao, dr, alias);
            CarteiraRemessa = getIndex(() => CarteiraRemessa, dr, alias);
            CodTransmissao = getIndex(() => CodTransmissao, dr, alias);
            Convenio = getIndex(() => Convenio, dr, alias);
            ConvenioDigito = getIndex(() => ConvenioDigito, dr, alias);
            Cedente = getIndex(() => Cedente, dr, alias);
            UltimaRemessa = getIndex(() => UltimaRemessa, dr, alias);
            NossoNumero = getIndex(() => NossoNumero, dr, alias);
            CCM = getIndex(() => CCM, dr, alias);
            MensagemBoleto1 = getIndex(() => MensagemBoleto1, dr, alias);
            MensagemBoleto2 = getIndex(() => MensagemBoleto2, dr, alias);
            MensagemBoleto3 = getIndex(() => MensagemBoleto3, dr, alias);
            Inativo = getIndex(() => Inativo, dr, alias);
            Status = getIndex(() => Status, dr, alias);
            DataAlteracao = getIndex(() => DataAlteracao, dr, alias);
            LayoutCnab = getIndex(() => LayoutCnab, dr, alias);
        }

        /// <summary>
        /// Indexes this record with the caller's alias, then indexes the nested bank account
        /// record.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);

            // No alias is passed here, so the bank account columns are looked up with
            // ContaBancariaCoreDR's own default naming.
            ContaBancariaDR.buildIndex(dr);
        }

        /// <summary>
        /// The SELECT column list, qualified with alias when one is given. Unlike the write lists,
        /// it includes Id, so fill and buildIndex find all 21 columns.
        /// </summary>
        public override string allFields(string alias = null)
            => $@"
                {@get(() => Ide, alias)},
                {@get(() => Id, alias)},
                {@get(() => Codigo, alias)},
                {@get(() => ContaBancaria__Ide, alias)},
                {@get(() => Carteira, alias)},
                {@get(() => CarteiraVariacao, alias)},
                {@get(() => CarteiraRemessa, alias)},
                {@get(() => CodTransmissao, alias)},
                {@get(() => Convenio, alias)},
                {@get(() => ConvenioDigito, alias)},
                {@get(() => Cedente, alias)},
                {@get(() => UltimaRemessa, alias)},
                {@get(() => NossoNumero, alias)},
                {@get(() => CCM, alias)},
                {@get(() => MensagemBoleto1, alias)},
                {@get(() => MensagemBoleto2, alias)},
                {@get(() => MensagemBoleto3, alias)},
                {@get(() => Inativo, alias)},
                {@get(() => Status, alias)},
                {@get(() => DataAlteracao, alias)},
                {@get(() => LayoutCnab, alias)}
                ";
    }
}
