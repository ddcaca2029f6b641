/*
 * Maps the ClasseImpostoOperacao entity to and from the ClasseImpostoOperacao table for the
 * DataRecord base class. Each public int field names one column for the SQL-text builders and,
 * after buildIndex runs, also holds that column's position in the current SqlDataReader. Writes
 * use four parallel pieces: the column list from allInsert, the placeholders from allInsertValues,
 * the typed values from getParameters and the SET list from allUpdateValues, with PK as the key
 * condition. Reads call buildIndex and then fill once per row on the same reader. The join
 * variants do the same for the nested OperacaoCoreDR and CfopCoreDR mappers, so one joined row
 * yields the entity with its Operacao and Cfop filled in.
 */
namespace DALCore.DataRecords 
{
    using Entity;
    using DALCore.Databases;
    using DALCore.Databases.SqlRecords;
    using System.Data.SqlClient;
    using System.Data;
    using Util.Extensions;
    
    /// <summary>
    /// Every int field does two jobs. The SQL helpers receive it as a lambda, such as () =&gt;
    /// this.Ide, to identify a column. buildIndex overwrites its value with a reader position that
    /// fill later uses. The ordinals stored by one buildIndex call stay in the instance until the
    /// next call, so an instance is tied to the column layout of the last reader it indexed.
    /// </summary>
    public class ClasseImpostoOperacaoCoreDR : DataRecord<ClasseImpostoOperacao>
    {
	    /// <summary>
	    /// TABLE_NAME is the bare table name. TABLE_ALIAS is the same table under the alias
	    /// ClasseImpostoOperacaoCoreDR, which matches the class name. Both are overrides the base
	    /// class reads, so renaming either one changes the SQL built there.
	    /// </summary>
	    public override string TABLE_NAME { get; } = "ClasseImpostoOperacao";
        public override string TABLE_ALIAS { get; } = "ClasseImpostoOperacao AS ClasseImpostoOperacaoCoreDR";

	    /// <summary>
	    /// Ide is the key column, and PK filters on it alone. It is sent as
	    /// SqlDbType.UniqueIdentifier and read back with toGuid, so the entity side holds a Guid
	    /// even though this field is an int.
	    /// </summary>
	    public int Ide;
	    /// <summary>
	    /// Id is selected in allFields, indexed in buildIndex and filled with toInt. It appears in
	    /// none of getParameters, allInsert, allInsertValues or allUpdateValues, so inserts and
	    /// updates from this mapper never supply a value for it.
	    /// </summary>
	    public int Id;
	    /// <summary>
	    /// ClasseImposto__Ide is handled like Ide: sent as UniqueIdentifier and read with toGuid.
	    /// It is a plain value column here, and no nested mapper loads the record it refers to.
	    /// </summary>
	    public int ClasseImposto__Ide;
	    /// <summary>
	    /// Operacao__Codigo and Cfop__Codigo are sent as SqlDbType.Int and read with toInt.
	    /// fillJoin additionally builds the full Operacao and Cfop objects from the same row
	    /// through the nested mappers. These code columns stay on the entity either way.
	    /// </summary>
	    public int Operacao__Codigo;
	    public int Cfop__Codigo;
	    /// <summary>
	    /// The int type of these fields says nothing about the column's data. IcmsCst is text, sent
	    /// as VarChar and read with toString. The int only ever holds the reader ordinal found by
	    /// buildIndex.
	    /// </summary>
	    public int IcmsCst;
	    /// <summary>
	    /// IcmsPerc through IcmsPercStRetUfDest are mostly SqlDbType.Decimal columns read with
	    /// toDecimal. The exceptions are PisCofinsTipo and IpiCst, which are VarChar/toString, and
	    /// CodEnq, TipoBC, TipoBcSt and MotivoDesonerado, which are Int/toInt.
	    /// </summary>
	    public int IcmsPerc;
	    public int IcmsPercSt;
	    public int IcmsBcstMva;
	    public int PercCredIcms;
	    public int PisCofinsTipo;
	    public int PisPerc;
	    public int PisPercSt;
	    public int CofinsPerc;
	    public int CofinsPercSt;
	    public int IpiCst;
	    public int IpiPerc;
	    public int FcpPerc;
	    public int FcpPercSt;
	    public int FcpPercStRet;
	    /// <summary>
	    /// CodEnq is an Int column, even though its neighbours are decimals, so it is sent as
	    /// SqlDbType.Int and filled with toInt.
	    /// </summary>
	    public int CodEnq;
	    public int IcmsPercStRet;
	    /// <summary>
	    /// TipoBC and TipoBcSt are Int columns read with toInt. Nothing in this mapper restricts
	    /// them to particular values; whatever integer the entity holds is written as is.
	    /// </summary>
	    public int TipoBC;
	    public int TipoBcSt;
	    public int IcmsPercRedBc;
	    public int IcmsPercRedBcSt;
	    public int IcmsPercDeson;
	    public int MotivoDesonerado;
	    public int IcmsPercDiferido;
	    public int IcmsBcMva;
	    public int IcmsPercStRetUfDest;
	    /// <summary>
	    /// DctfNatRecPIS and DctfNatRecCofins are text columns (VarChar out, toString in), not
	    /// numbers.
	    /// </summary>
	    public int DctfNatRecPIS;
	    public int DctfNatRecCofins;
	    /// <summary>
	    /// BcIcmsSomaFrete through FcpStCalculoDifBase are SqlDbType.Bit flags read with toBool.
	    /// The exceptions are IcmsEfetivoRedBc and IcmsEfetivoPerc, which are Decimal.
	    /// </summary>
	    public int BcIcmsSomaFrete;
	    public int BcIcmsSomaIpi;
	    public int BcIcmsStSomaFrete;
	    public int BcIcmsStSomaIpi;
	    public int BcIpiSomaFrete;
	    public int IcmsStSomaTotal;
	    public int DiminuirIcmsDesonerado;
	    public int IcmsEfetivoRedBc;
	    public int IcmsEfetivoPerc;
	    public int ImpostoIntegraBc;
	    public int BcIcmsSomaDespesasAcessorias;
	    public int BcIcmsStSomaDespesasAcessorias;
	    public int FcpStCalculoDifBase;
	    /// <summary>
	    /// The Iss columns mix types, and each type must agree between getParameters and fill.
	    /// IssCst, IssExigibilidade and IssCodigoDeducao are Int. IssRetido is Bit.
	    /// IssProcessoSuspensao and IssDeducao are VarChar. The rest, from IssAliquota and IssPis
	    /// through IssOutras, are Decimal.
	    /// </summary>
	    public int IssCst;
	    public int IssExigibilidade;
	    public int IssRetido;
	    public int IssAliquota;
	    public int IssProcessoSuspensao;
	    public int IssCodigoDeducao;
	    public int IssDeducao;
	    public int IssPis;
	    public int IssCofins;
	    public int IssInss;
	    public int IssIr;
	    public int IssCsll;
	    public int IssCpp;
	    public int IssOutras;
	    /// <summary>
	    /// CalculoAutomaticoIssPerc is a Bit flag, written with SqlDbType.Bit and read with toBool.
	    /// </summary>
	    public int CalculoAutomaticoIssPerc;
	    /// <summary>
	    /// DataAlteracao is sent as SqlDbType.DateTime straight from obj.DataAlteracao and read
	    /// with toDateTime. Nothing in this mapper sets it, so the caller supplies the value that
	    /// gets stored.
	    /// </summary>
	    public int DataAlteracao;
	    /// <summary>
	    /// Status is the last column in every list. A new column has to be added to the field list
	    /// and to getParameters, allInsert, allInsertValues, allUpdateValues, fill, buildIndex and
	    /// allFields. The three insert lists must keep the same position, because allInsert and
	    /// allInsertValues are paired by order.
	    /// </summary>
	    public int Status;

        /// <summary>
        /// OperacaoDR is a nested mapper created with this instance and kept for its lifetime. It
        /// holds its own ordinals, which only buildIndexJoin sets and only fillJoin reads.
        /// </summary>
        public OperacaoCoreDR OperacaoDR = new OperacaoCoreDR();
        /// <summary>
        /// CFOPObjDR is the nested mapper for the Cfop part of a joined row. Like OperacaoDR, it
        /// needs buildIndexJoin to run before fillJoin on the same reader.
        /// </summary>
        public CfopCoreDR CFOPObjDR = new CfopCoreDR();

        /// <summary>
        /// PK gives the base class the key condition for this table, built from Ide alone.
        /// </summary>
        public override string PK { 
            get
            {
                // equalOnlyField is the same helper that builds each item of allUpdateValues. The
                // key condition and the Ide assignment in an update are therefore produced the
                // same way from the same field.
                return SqlFilter.equalOnlyField(() => this.Ide);
            }
        }

        /// <summary>
        /// getParameters builds the typed values for an insert or update from one entity. It covers
        /// the 62 written columns, which is every field except Id, in the same order as allInsert.
        /// </summary>
        public override SqlParameter[] getParameters(ClasseImpostoOperacao obj)
        {
            // Each parameter name comes from SqlFilter.get on the field. allInsertValues calls the
            // same helper for its placeholders, so a placeholder and its parameter are derived
            // from one place and stay matched as long as both use the same field. The SqlDbType
            // given here must agree with the reader method used in fill; for example, Bit pairs
            // with toBool and UniqueIdentifier with toGuid.
            SqlParameter[] parameters = new SqlParameter[] { 
                SqlDbParameter.create(SqlFilter.get(() => this.Ide), SqlDbType.UniqueIdentifier, obj.Ide), 
                SqlDbParameter.create(SqlFilter.get(() => this.ClasseImposto__Ide), SqlDbType.UniqueIdentifier, obj.ClasseImposto__Ide), 
                SqlDbParameter.create(SqlFilter.get(() => this.Operacao__Codigo), SqlDbType.Int, obj.Operacao__Codigo), 
                SqlDbParameter.create(SqlFilter.get(() => this.Cfop__Codigo), SqlDbType.Int, obj.Cfop__Codigo), 
                SqlDbParameter.create(SqlFilter.get(() => this.IcmsCst), SqlDbType.VarChar, obj.IcmsCst), 
                SqlDbParameter.create(SqlFilter.get(() => this.IcmsPerc), SqlDbType.Decimal, obj.IcmsPerc), 
                SqlDbParameter.create(SqlFilter.get(() => this.IcmsPercSt), SqlDbType.Decimal, obj.IcmsPercSt), 
                SqlDbParameter.create(SqlFilter.get(() => this.IcmsBcstMva), SqlDbType.Decimal, obj.IcmsBcstMva), 
                SqlDbParameter.create(SqlFilter.get(() => this.PercCredIcms), SqlDbType.Decimal, obj.PercCredIcms), 
                SqlDbParameter.create(SqlFilter.get(() => this.PisCofinsTipo), SqlDbType.VarChar, obj.PisCofinsTipo), 
                SqlDbParameter.create(SqlFilter.get(() => this.PisPerc), SqlDbType.Decimal, obj.PisPerc), 
                SqlDbParameter.create(SqlFilter.get(() => this.PisPercSt), SqlDbType.Decimal, obj.PisPercSt), 
                SqlDbParameter.create(SqlFilter.get(() => this.CofinsPerc), SqlDbType.Decimal, obj.CofinsPerc), 
                SqlDbParameter.create(SqlFilter.get(() => this.CofinsPercSt), SqlDbType.Decimal, obj.CofinsPercSt), 
                SqlDbParameter.create(SqlFilter.get(() => this.IpiCst), SqlDbType.VarChar, obj.IpiCst), 
                SqlDbParameter.create(SqlFilter.get(() => this.IpiPerc), SqlDbType.Decimal, obj.IpiPerc), 
                SqlDbParameter.create(SqlFilter.get(() => this.FcpPerc), SqlDbType.Decimal, obj.FcpPerc), 
                SqlDbParameter.create(SqlFilter.get(() => this.FcpPercSt), SqlDbType.Decimal, obj.FcpPercSt), 
                SqlDbParameter.create(SqlFilter.get(() => this.FcpPercStRet), SqlDbType.Decimal, obj.FcpPercStRet), 
                SqlDbParameter.create(SqlFilter.get(() => this.CodEnq), SqlDbType.Int, obj.CodEnq), 
                SqlDbParameter.create(SqlFilter.get(() => this.IcmsPercStRet), SqlDbType.Decimal, obj.IcmsPercStRet), 
                SqlDbParameter.create(SqlFilter.get(() => this.TipoBC), SqlDbType.Int, obj.TipoBC), 
                SqlDbParameter.create(SqlFilter.get(() => this.TipoBcSt), SqlDbType.Int, obj.TipoBcSt), 
                SqlDbParameter.create(SqlFilter.get(() => this.IcmsPercRedBc), SqlDbType.Decimal, obj.IcmsPercRedBc), 
                SqlDbParameter.create(SqlFilter.get(() => this.IcmsPercRedBcSt), SqlDbType.Decimal, obj.IcmsPercRedBcSt), 
                SqlDbParameter.create(SqlFilter.get(() => this.IcmsPercDeson), SqlDbType.Decimal, obj.IcmsPercDeson), 
                SqlDbParameter.create(SqlFilter.get(() => this.MotivoDesonerado), SqlDbType.Int, obj.MotivoDesonerado), 
                SqlDbParameter.create(SqlFilter.get(() => this.IcmsPercDiferido), SqlDbType.Decimal, obj.IcmsPercDiferido), 
                SqlDbParameter.create(SqlFilter.get(() => this.IcmsBcMva), SqlDbType.Decimal, obj.IcmsBcMva), 
                SqlDbParameter.create(SqlFilter.get(() => this.IcmsPercStRetUfDest), SqlDbType.Decimal, obj.IcmsPercStRetUfDest), 
                SqlDbParameter.create(SqlFilter.get(() => this.DctfNatRecPIS), SqlDbType.VarChar, obj.DctfNatRecPIS), 
                SqlDbParameter.create(SqlFilter.get(() => this.DctfNatRecCofins), SqlDbType.VarChar, obj.DctfNatRecCofins), 
                SqlDbParameter.create(SqlFilter.get(() => this.BcIcmsSomaFrete), SqlDbType.Bit, obj.BcIcmsSomaFrete), 
                SqlDbParameter.create(SqlFilter.get(() => this.BcIcmsSomaIpi), SqlDbType.Bit, obj.BcIcmsSomaIpi), 
                SqlDbParameter.create(SqlFilter.get(() => this.BcIcmsStSomaFrete), SqlDbType.Bit, obj.BcIcmsStSomaFrete), 
                SqlDbParameter.create(SqlFilter.get(() => this.BcIcmsStSomaIpi), SqlDbType.Bit, obj.BcIcmsStSomaIpi), 
                SqlDbParameter.create(SqlFilter.get(() => this.BcIpiSomaFrete), SqlDbType.Bit, obj.BcIpiSomaFrete), 
                SqlDbParameter.create(SqlFilter.get(() => this.IcmsStSomaTotal), SqlDbType.Bit, obj.IcmsStSomaTotal), 
                SqlDbParameter.create(SqlFilter.get(() => this.DiminuirIcmsDesonerado), SqlDbType.Bit, obj.DiminuirIcmsDesonerado), 
                SqlDbParameter.create(SqlFilter.get(() => this.IcmsEfetivoRedBc), SqlDbType.Decimal, obj.IcmsEfetivoRedBc), 
                SqlDbParameter.create(SqlFilter.get(() => this.IcmsEfetivoPerc), SqlDbType.Decimal, obj.IcmsEfetivoPerc), 
                SqlDbParameter.create(SqlFilter.get(() => this.ImpostoIntegraBc), SqlDbType.Bit, obj.ImpostoIntegraBc), 
                SqlDbParameter.create(SqlFilter.get(() => this.BcIcmsSomaDespesasAcessorias), SqlDbType.Bit, obj.BcIcmsSomaDespesasAcessorias), 
                SqlDbParameter.create(SqlFilter.get(() => this.BcIcmsStSomaDespesasAcessorias), SqlDbType.Bit, obj.BcIcmsStSomaDespesasAcessorias), 
                SqlDbParameter.create(SqlFilter.get(() => this.FcpStCalculoDifBase), SqlDbType.Bit, obj.FcpStCalculoDifBase), 
                SqlDbParameter.create(SqlFilter.get(() => this.IssCst), SqlDbType.Int, obj.IssCst), 
                SqlDbParameter.create(SqlFilter.get(() => this.IssExigibilidade), SqlDbType.Int, obj.IssExigibilidade), 
                SqlDbParameter.create(SqlFilter.get(() => this.IssRetido), SqlDbType.Bit, obj.IssRetido), 
                SqlDbParameter.create(SqlFilter.get(() => this.IssAliquota), SqlDbType.Decimal, obj.IssAliquota), 
                SqlDbParameter.create(SqlFilter.get(() => this.IssProcessoSuspensao), SqlDbType.VarChar, obj.IssProcessoSuspensao), 
                SqlDbParameter.create(SqlFilter.get(() => this.IssCodigoDeducao), SqlDbType.Int, obj.IssCodigoDeducao), 
                SqlDbParameter.create(SqlFilter.get(() => this.IssDeducao), SqlDbType.VarChar, obj.IssDeducao), 
                SqlDbParameter.create(SqlFilter.get(() => this.IssPis), SqlDbType.Decimal, obj.IssPis), 
                SqlDbParameter.create(SqlFilter.get(() => this.IssCofins), SqlDbType.Decimal, obj.IssCofins), 
                SqlDbParameter.create(SqlFilter.get(() => this.IssInss), SqlDbType.Decimal, obj.IssInss), 
                SqlDbParameter.create(SqlFilter.get(() => this.IssIr), SqlDbType.Decimal, obj.IssIr), 
                SqlDbParameter.create(SqlFilter.get(() => this.IssCsll), SqlDbType.Decimal, obj.IssCsll), 
                SqlDbParameter.create(SqlFilter.get(() => this.IssCpp), SqlDbType.Decimal, obj.IssCpp), 
                SqlDbParameter.create(SqlFilter.get(() => this.IssOutras), SqlDbType.Decimal, obj.IssOutras), 
                SqlDbParameter.create(SqlFilter.get(() => this.CalculoAutomaticoIssPerc), SqlDbType.Bit, obj.CalculoAutomaticoIssPerc), 
                SqlDbParameter.create(SqlFilter.get(() => this.DataAlteracao), SqlDbType.DateTime, obj.DataAlteracao), 
                SqlDbParameter.create(SqlFilter.get(() => this.Status), SqlDbType.Int, obj.Status), 
            };
            // A new array is built on every call, so callers can attach it to a command without
            // sharing parameter objects between commands.
            return parameters;
        }

        /// <summary>
        /// allInsert returns the comma-separated column list for an INSERT. It holds the same 62
        /// fields as getParameters, with Id left out.
        /// </summary>
        public override string allInsert()
        {
            // The column names come from SqlField.onlyField. Position i in this list pairs with
            // position i in allInsertValues, so reordering one list without the other would put
            // values into the wrong columns.
            return @"
                    " + SqlField.onlyField(() => this.Ide) + @",
                    " + SqlField.onlyField(() => this.ClasseImposto__Ide) + @",
                    " + SqlField.onlyField(() => this.Operacao__Codigo) + @",
                    " + SqlField.onlyField(() => this.Cfop__Codigo) + @",
                    " + SqlField.onlyField(() => this.IcmsCst) + @",
                    " + SqlField.onlyField(() => this.IcmsPerc) + @",
                    " + SqlField.onlyField(() => this.IcmsPercSt) + @",
                    " + SqlField.onlyField(() => this.IcmsBcstMva) + @",
                    " + SqlField.onlyField(() => this.PercCredIcms) + @",
                    " + SqlField.onlyField(() => this.PisCofinsTipo) + @",
                    " + SqlField.onlyField(() => this.PisPerc) + @",
                    " + SqlField.onlyField(() => this.PisPercSt) + @",
                    " + SqlField.onlyField(() => this.CofinsPerc) + @",
                    " + SqlField.onlyField(() => this.CofinsPercSt) + @",
                    " + SqlField.onlyField(() => this.IpiCst) + @",
                    " + SqlField.onlyField(() => this.IpiPerc) + @",
                    " + SqlField.onlyField(() => this.FcpPerc) + @",
                    " + SqlField.onlyField(() => this.FcpPercSt) + @",
                    " + SqlField.onlyField(() => this.FcpPercStRet) + @",
                    " + SqlField.onlyField(() => this.CodEnq) + @",
                    " + SqlField.onlyField(() => this.IcmsPercStRet) + @",
                    " + SqlField.onlyField(() => this.TipoBC) + @",
                    " + SqlField.onlyField(() => this.TipoBcSt) + @",
                    " + SqlField.onlyField(() => this.IcmsPercRedBc) + @",
                    " + SqlField.onlyField(() => this.IcmsPercRedBcSt) + @",
                    " + SqlField.onlyField(() => this.IcmsPercDeson) + @",
                    " + SqlField.onlyField(() => this.MotivoDesonerado) + @",
                    " + SqlField.onlyField(() => this.IcmsPercDiferido) + @",
                    " + SqlField.onlyField(() => this.IcmsBcMva) + @",
                    " + SqlField.onlyField(() => this.IcmsPercStRetUfDest) + @",
                    " + SqlField.onlyField(() => this.DctfNatRecPIS) + @",
                    " + SqlField.onlyField(() => this.DctfNatRecCofins) + @",
                    " + SqlField.onlyField(() => this.BcIcmsSomaFrete) + @",
                    " + SqlField.onlyField(() => this.BcIcmsSomaIpi) + @",
                    " + SqlField.onlyField(() => this.BcIcmsStSomaFrete) + @",
                    " + SqlField.onlyField(() => this.BcIcmsStSomaIpi) + @",
                    " + SqlField.onlyField(() => this.BcIpiSomaFrete) + @",
                    " + SqlField.onlyField(() => this.IcmsStSomaTotal) + @",
                    " + SqlField.onlyField(() => this.DiminuirIcmsDesonerado) + @",
                    " + SqlField.onlyField(() => this.IcmsEfetivoRedBc) + @",
                    " + SqlField.onlyField(() => this.IcmsEfetivoPerc) + @",
                    " + SqlField.onlyField(() => this.ImpostoIntegraBc) + @",
                    " + SqlField.onlyField(() => this.BcIcmsSomaDespesasAcessorias) + @",
                    " + SqlField.onlyField(() => this.BcIcmsStSomaDespesasAcessorias) + @",
                    " + SqlField.onlyField(() => this.FcpStCalculoDifBase) + @",
                    " + SqlField.onlyField(() => this.IssCst) + @",
                    " + SqlField.onlyField(() => this.IssExigibilidade) + @",
                    " + SqlField.onlyField(() => this.IssRetido) + @",
                    " + SqlField.onlyField(() => this.IssAliquota) + @",
                    " + SqlField.onlyField(() => this.IssProcessoSuspensao) + @",
                    " + SqlField.onlyField(() => this.IssCodigoDeducao) + @",
                    " + SqlField.onlyField(() => this.IssDeducao) + @",
                    " + SqlField.onlyField(() => this.IssPis) + @",
                    " + SqlField.onlyField(() => this.IssCofins) + @",
                    " + SqlField.onlyField(() => this.IssInss) + @",
                    " + SqlField.onlyField(() => this.IssIr) + @",
                    " + SqlField.onlyField(() => this.IssCsll) + @",
                    " + SqlField.onlyField(() => this.IssCpp) + @",
                    " + SqlField.onlyField(() => this.IssOutras) + @",
                    " + SqlField.onlyField(() => this.CalculoAutomaticoIssPerc) + @",
                    " + SqlField.onlyField(() => this.DataAlteracao) + @",
                    " + SqlField.onlyField(() => this.Status) + @"
                    ";
        }

        /// <summary>
        /// allInsertValues returns the placeholders that follow the column list of allInsert, one
        /// per written column, in the same order.
        /// </summary>
        public override string allInsertValues()
        {
            // Each placeholder comes from SqlFilter.get, the same call that names the parameters
            // in getParameters, which is what binds each value to its column.
            return @"
                    " + SqlFilter.get(() => this.Ide) + @",
                    " + SqlFilter.get(() => this.ClasseImposto__Ide) + @",
                    " + SqlFilter.get(() => this.Operacao__Codigo) + @",
                    " + SqlFilter.get(() => this.Cfop__Codigo) + @",
                    " + SqlFilter.get(() => this.IcmsCst) + @",
                    " + SqlFilter.get(() => this.IcmsPerc) + @",
                    " + SqlFilter.get(() => this.IcmsPercSt) + @",
                    " + SqlFilter.get(() => this.IcmsBcstMva) + @",
                    " + SqlFilter.get(() => this.PercCredIcms) + @",
                    " + SqlFilter.get(() => this.PisCofinsTipo) + @",
                    " + SqlFilter.get(() => this.PisPerc) + @",
                    " + SqlFilter.get(() => this.PisPercSt) + @",
                    " + SqlFilter.get(() => this.CofinsPerc) + @",
                    " + SqlFilter.get(() => this.CofinsPercSt) + @",
                    " + SqlFilter.get(() => this.IpiCst) + @",
                    " + SqlFilter.get(() => this.IpiPerc) + @",
                    " + SqlFilter.get(() => this.FcpPerc) + @",
                    " + SqlFilter.get(() => this.FcpPercSt) + @",
                    " + SqlFilter.get(() => this.FcpPercStRet) + @",
                    " + SqlFilter.get(() => this.CodEnq) + @",
                    " + SqlFilter.get(() => this.IcmsPercStRet) + @",
                    " + SqlFilter.get(() => this.TipoBC) + @",
                    " + SqlFilter.get(() => this.TipoBcSt) + @",
                    " + SqlFilter.get(() => this.IcmsPercRedBc) + @",
                    " + SqlFilter.get(() => this.IcmsPercRedBcSt) + @",
                    " + SqlFilter.get(() => this.IcmsPercDeson) + @",
                    " + SqlFilter.get(() => this.MotivoDesonerado) + @",
                    " + SqlFilter.get(() => this.IcmsPercDiferido) + @",
                    " + SqlFilter.get(() => this.IcmsBcMva) + @",
                    " + SqlFilter.get(() => this.IcmsPercStRetUfDest) + @",
                    " + SqlFilter.get(() => this.DctfNatRecPIS) + @",
                    " + SqlFilter.get(() => this.DctfNatRecCofins) + @",
                    " + SqlFilter.get(() => this.BcIcmsSomaFrete) + @",
                    " + SqlFilter.get(() => this.BcIcmsSomaIpi) + @",
                    " + SqlFilter.get(() => this.BcIcmsStSomaFrete) + @",
                    " + SqlFilter.get(() => this.BcIcmsStSomaIpi) + @",
                    " + SqlFilter.get(() => this.BcIpiSomaFrete) + @",
                    " + SqlFilter.get(() => this.IcmsStSomaTotal) + @",
                    " + SqlFilter.get(() => this.DiminuirIcmsDesonerado) + @",
                    " + SqlFilter.get(() => this.IcmsEfetivoRedBc) + @",
                    " + SqlFilter.get(() => this.IcmsEfetivoPerc) + @",
                    " + SqlFilter.get(() => this.ImpostoIntegraBc) + @",
                    " + SqlFilter.get(() => this.BcIcmsSomaDespesasAcessorias) + @",
                    " + SqlFilter.get(() => this.BcIcmsStSomaDespesasAcessorias) + @",
                    " + SqlFilter.get(() => this.FcpStCalculoDifBase) + @",
                    " + SqlFilter.get(() => this.IssCst) + @",
                    " + SqlFilter.get(() => this.IssExigibilidade) + @",
                    " + SqlFilter.get(() => this.IssRetido) + @",
                    " + SqlFilter.get(() => this.IssAliquota) + @",
                    " + SqlFilter.get(() => this.IssProcessoSuspensao) + @",
                    " + SqlFilter.get(() => this.IssCodigoDeducao) + @",
                    " + SqlFilter.get(() => this.IssDeducao) + @",
                    " + SqlFilter.get(() => this.IssPis) + @",
                    " + SqlFilter.get(() => this.IssCofins) + @",
                    " + SqlFilter.get(() => this.IssInss) + @",
                    " + SqlFilter.get(() => this.IssIr) + @",
                    " + SqlFilter.get(() => this.IssCsll) + @",
                    " + SqlFilter.get(() => this.IssCpp) + @",
                    " + SqlFilter.get(() => this.IssOutras) + @",
                    " + SqlFilter.get(() => this.CalculoAutomaticoIssPerc) + @",
                    " + SqlFilter.get(() => this.DataAlteracao) + @",
                    " + SqlFilter.get(() => this.Status) + @"
                    ";
        }

        /// <summary>
        /// allUpdateValues returns the assignment list for an UPDATE, one equalOnlyField item per
        /// written column, with Id again left out.
        /// </summary>
        public override string allUpdateValues()
        {
            // The list starts with Ide, the same column PK filters on. An update therefore also
            // assigns the key from obj.Ide, and that value must equal the key in the filter for
            // the row to keep its identity.
            return @"
                    " + SqlFilter.equalOnlyField(() => this.Ide) + @",
                    " + SqlFilter.equalOnlyField(() => this.ClasseImposto__Ide) + @",
                    " + SqlFilter.equalOnlyField(() => this.Operacao__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => this.Cfop__Codigo) + @",
                    " + SqlFilter.equalOnlyField(() => this.IcmsCst) + @",
                    " + SqlFilter.equalOnlyField(() => this.IcmsPerc) + @",
                    " + SqlFilter.equalOnlyField(() => this.IcmsPercSt) + @",
                    " + SqlFilter.equalOnlyField(() => this.IcmsBcstMva) + @",
                    " + SqlFilter.equalOnlyField(() => this.PercCredIcms) + @",
                    " + SqlFilter.equalOnlyField(() => this.PisCofinsTipo) + @",
                    " + SqlFilter.equalOnlyField(() => this.PisPerc) + @",
                    " + SqlFilter.equalOnlyField(() => this.PisPercSt) + @",
                    " + SqlFilter.equalOnlyField(() => this.CofinsPerc) + @",
                    " + SqlFilter.equalOnlyField(() => this.CofinsPercSt) + @",
                    " + SqlFilter.equalOnlyField(() => this.IpiCst) + @",
                    " + SqlFilter.equalOnlyField(() => this.IpiPerc) + @",
                    " + SqlFilter.equalOnlyField(() => this.FcpPerc) + @",
                    " + SqlFilter.equalOnlyField(() => this.FcpPercSt) + @",
                    " + SqlFilter.equalOnlyField(() => this.FcpPercStRet) + @",
                    " + SqlFilter.equalOnlyField(() => this.CodEnq) + @",
                    " + SqlFilter.equalOnlyField(() => this.IcmsPercStRet) + @",
                    " + SqlFilter.equalOnlyField(() => this.TipoBC) + @",
                    " + SqlFilter.equalOnlyField(() => this.TipoBcSt) + @",
                    " + SqlFilter.equalOnlyField(() => this.IcmsPercRedBc) + @",
                    " + SqlFilter.equalOnlyField(() => this.IcmsPercRedBcSt) + @",
                    " + SqlFilter.equalOnlyField(() => this.IcmsPercDeson) + @",
                    " + SqlFilter.equalOnlyField(() => this.MotivoDesonerado) + @",
                    " + SqlFilter.equalOnlyField(() => this.IcmsPercDiferido) + @",
                    " + SqlFilter.equalOnlyField(() => this.IcmsBcMva) + @",
                    " + SqlFilter.equalOnlyField(() => this.IcmsPercStRetUfDest) + @",
                    " + SqlFilter.equalOnlyField(() => this.DctfNatRecPIS) + @",
                    " + SqlFilter.equalOnlyField(() => this.DctfNatRecCofins) + @",
                    " + SqlFilter.equalOnlyField(() => this.BcIcmsSomaFrete) + @",
                    " + SqlFilter.equalOnlyField(() => this.BcIcmsSomaIpi) + @",
                    " + SqlFilter.equalOnlyField(() => this.BcIcmsStSomaFrete) + @",
                    " + SqlFilter.equalOnlyField(() => this.BcIcmsStSomaIpi) + @",
                    " + SqlFilter.equalOnlyField(() => this.BcIpiSomaFrete) + @",
                    " + SqlFilter.equalOnlyField(() => this.IcmsStSomaTotal) + @",
                    " + SqlFilter.equalOnlyField(() => this.DiminuirIcmsDesonerado) + @",
                    " + SqlFilter.equalOnlyField(() => this.IcmsEfetivoRedBc) + @",
                    " + SqlFilter.equalOnlyField(() => this.IcmsEfetivoPerc) + @",
                    " + SqlFilter.equalOnlyField(() => this.ImpostoIntegraBc) + @",
                    " + SqlFilter.equalOnlyField(() => this.BcIcmsSomaDespesasAcessorias) + @",
                    " + SqlFilter.equalOnlyField(() => this.BcIcmsStSomaDespesasAcessorias) + @",
                    " + SqlFilter.equalOnlyField(() => this.FcpStCalculoDifBase) + @",
                    " + SqlFilter.equalOnlyField(() => this.IssCst) + @",
                    " + SqlFilter.equalOnlyField(() => this.IssExigibilidade) + @",
                    " + SqlFilter.equalOnlyField(() => this.IssRetido) + @",
                    " + SqlFilter.equalOnlyField(() => this.IssAliquota) + @",
                    " + SqlFilter.equalOnlyField(() => this.IssProcessoSuspensao) + @",
                    " + SqlFilter.equalOnlyField(() => this.IssCodigoDeducao) + @",
                    " + SqlFilter.equalOnlyField(() => this.IssDeducao) + @",
                    " + SqlFilter.equalOnlyField(() => this.IssPis) + @",
                    " + SqlFilter.equalOnlyField(() => this.IssCofins) + @",
                    " + SqlFilter.equalOnlyField(() => this.IssInss) + @",
                    " + SqlFilter.equalOnlyField(() => this.IssIr) + @",
                    " + SqlFilter.equalOnlyField(() => this.IssCsll) + @",
                    " + SqlFilter.equalOnlyField(() => this.IssCpp) + @",
                    " + SqlFilter.equalOnlyField(() => this.IssOutras) + @",
                    " + SqlFilter.equalOnlyField(() => this.CalculoAutomaticoIssPerc) + @",
                    " + SqlFilter.equalOnlyField(() => this.DataAlteracao) + @",
                    " + SqlFilter.equalOnlyField(() => this.Status) + @"
                    ";
        }

        /// <summary>
        /// fill builds one entity from the reader's current row. It reads by the ordinals that
        /// buildIndex stored, so buildIndex must already have run on a reader with the same column
        /// layout. The fields start at 0, so without that call every read would point at the first
        /// column.
        /// </summary>
        public override ClasseImpostoOperacao fill(SqlDataReader dr)
        {
            // A new entity is created for each row, so entities returned from successive calls do
            // not share state.
            ClasseImpostoOperacao obj = new ClasseImpostoOperacao();
            
	        // Each line passes the stored ordinal to an extension on SqlDataReader chosen by
	        // column type. For example, Ide is a UniqueIdentifier column, so it is read with
	        // toGuid at the position buildIndex found for it.
	        obj.Ide = dr.toGuid(this.Ide);
	        // Id is read here even though no write method includes it, so entities loaded from the
	        // table carry it.
	        obj.Id = dr.toInt(this.Id);
	        obj.ClasseImposto__Ide = dr.toGuid(this.ClasseImposto__Ide);
	        obj.Operacao__Codigo = dr.toInt(this.Operacao__Codigo);
	        obj.Cfop__Codigo = dr.toInt(this.Cfop__Codigo);
	        // Text columns use toString: IcmsCst, PisCofinsTipo, IpiCst, DctfNatRecPIS,
	        // DctfNatRecCofins, IssProcessoSuspensao and IssDeducao. These match the VarChar types
	        // in getParameters.
	        obj.IcmsCst = dr.toString(this.IcmsCst);
	        obj.IcmsPerc = dr.toDecimal(this.IcmsPerc);
	        obj.IcmsPercSt = dr.toDecimal(this.IcmsPercSt);
	        obj.IcmsBcstMva = dr.toDecimal(this.IcmsBcstMva);
	        obj.PercCredIcms = dr.toDecimal(this.PercCredIcms);
	        obj.PisCofinsTipo = dr.toString(this.PisCofinsTipo);
	        obj.PisPerc = dr.toDecimal(this.PisPerc);
	        obj.PisPercSt = dr.toDecimal(this.PisPercSt);
	        obj.CofinsPerc = dr.toDecimal(this.CofinsPerc);
	        obj.CofinsPercSt = dr.toDecimal(this.CofinsPercSt);
	        obj.IpiCst = dr.toString(this.IpiCst);
	        obj.IpiPerc = dr.toDecimal(this.IpiPerc);
	        obj.FcpPerc = dr.toDecimal(this.FcpPerc);
	        obj.FcpPercSt = dr.toDecimal(this.FcpPercSt);
	        obj.FcpPercStRet = dr.toDecimal(this.FcpPercStRet);
	        obj.CodEnq = dr.toInt(this.CodEnq);
	        obj.IcmsPercStRet = dr.toDecimal(this.IcmsPercStRet);
	        obj.TipoBC = dr.toInt(this.TipoBC);
	        obj.TipoBcSt = dr.toInt(this.TipoBcSt);
	        obj.IcmsPercRedBc = dr.toDecimal(this.IcmsPercRedBc);
	        obj.IcmsPercRedBcSt = dr.toDecimal(this.IcmsPercRedBcSt);
	        obj.IcmsPercDeson = dr.toDecimal(this.IcmsPercDeson);
	        obj.MotivoDesonerado = dr.toInt(this.MotivoDesonerado);
	        obj.IcmsPercDiferido = dr.toDecimal(this.IcmsPercDiferido);
	        obj.IcmsBcMva = dr.toDecimal(this.IcmsBcMva);
	        obj.IcmsPercStRetUfDest = dr.toDecimal(this.IcmsPercStRetUfDest);
	        obj.DctfNatRecPIS = dr.toString(this.DctfNatRecPIS);
	        obj.DctfNatRecCofins = dr.toString(this.DctfNatRecCofins);
	        // Bit columns are read with toBool. The run of flags from BcIcmsSomaFrete to
	        // DiminuirIcmsDesonerado matches the Bit parameters in getParameters.
	        obj.BcIcmsSomaFrete = dr.toBool(this.BcIcmsSomaFrete);
	        obj.BcIcmsSomaIpi = dr.toBool(this.BcIcmsSomaIpi);
	        obj.BcIcmsStSomaFrete = dr.toBool(this.BcIcmsStSomaFrete);
	        obj.BcIcmsStSomaIpi = dr.toBool(this.BcIcmsStSomaIpi);
	        obj.BcIpiSomaFrete = dr.toBool(this.BcIpiSomaFrete);
	        obj.IcmsStSomaTotal = dr.toBool(this.IcmsStSomaTotal);
	        obj.DiminuirIcmsDesonerado = dr.toBool(this.DiminuirIcmsDesonerado);
	        obj.IcmsEfetivoRedBc = dr.toDecimal(this.IcmsEfetivoRedBc);
	        obj.IcmsEfetivoPerc = dr.toDecimal(this.IcmsEfetivoPerc);
	        obj.ImpostoIntegraBc = dr.toBool(this.ImpostoIntegraBc);
	        obj.BcIcmsSomaDespesasAcessorias = dr.toBool(this.BcIcmsSomaDespesasAcessorias);
	        obj.BcIcmsStSomaDespesasAcessorias = dr.toBool(this.BcIcmsStSomaDespesasAcessorias);
	        obj.FcpStCalculoDifBase = dr.toBool(this.FcpStCalculoDifBase);
	        obj.IssCst = dr.toInt(this.IssCst);
	        obj.IssExigibilidade = dr.toInt(this.IssExigibilidade);
	        obj.IssRetido = dr.toBool(this.IssRetido);
	        obj.IssAliquota = dr.toDecimal(this.IssAliquota);
	        obj.IssProcessoSuspensao = dr.toString(this.IssProcessoSuspensao);
	        obj.IssCodigoDeducao = dr.toInt(this.IssCodigoDeducao);
	        obj.IssDeducao = dr.toString(this.IssDeducao);
	        obj.IssPis = dr.toDecimal(this.IssPis);
	        obj.IssCofins = dr.toDecimal(this.IssCofins);
	        obj.IssInss = dr.toDecimal(this.IssInss);
	        obj.IssIr = dr.toDecimal(this.IssIr);
	        obj.IssCsll = dr.toDecimal(this.IssCsll);
	        obj.IssCpp = dr.toDecimal(this.IssCpp);
	        obj.IssOutras = dr.toDecimal(this.IssOutras);
	        obj.CalculoAutomaticoIssPerc = dr.toBool(this.CalculoAutomaticoIssPerc);
	        // DataAlteracao is read with toDateTime, matching the DateTime parameter used when it
	        // is written.
	        obj.DataAlteracao = dr.toDateTime(this.DataAlteracao);
	        obj.Status = dr.toInt(this.Status);

            // The entity is returned with only its own columns set. The Operacao and Cfop objects
            // are filled only by fillJoin.
            return obj;
        }

        /// <summary>
        /// fillJoin builds the entity plus its Operacao and Cfop from one joined row. It depends on
        /// buildIndexJoin having indexed the reader for all three mappers.
        /// </summary>
        public override ClasseImpostoOperacao fillJoin(SqlDataReader dr)
        {
            // The base columns come first from fill, which uses this mapper's own ordinals.
            ClasseImpostoOperacao obj = fill(dr);
            
	        // The nested mappers read the same reader and the same row, each at its own ordinals.
	        // Their columns therefore have to be present in the joined result, or those reads
	        // would use positions indexed for a different layout.
	        obj.Operacao = OperacaoDR.fill(dr);
	        obj.Cfop = CFOPObjDR.fill(dr);

            return obj;
        }

        /// <summary>
        /// buildIndex looks up each column in the reader once and stores its position in the
        /// matching field. fill can then read by position for every row. The optional alias is
        /// handed to every lookup unchanged.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
	        // Each call passes the field as a lambda together with the reader and alias. Its
	        // result replaces the field's value, so from here on the field holds an ordinal rather
	        // than its initial 0.
	        Ide = SqlFunction.getIndex(() => this.Ide, dr, alias);
	        Id = SqlFunction.getIndex(() => this.Id, dr, alias);
	        ClasseImposto__Ide = SqlFunction.getIndex(() => this.ClasseImposto__Ide, dr, alias);
	        Operacao__Codigo = SqlFunction.getIndex(() => this.Operacao__Codigo, dr, alias);
	        Cfop__Codigo = SqlFunction.getIndex(() => this.Cfop__Codigo, dr, alias);
	        IcmsCst = SqlFunction.getIndex(() => this.IcmsCst, dr, alias);
	        IcmsPerc = SqlFunction.getIndex(() => this.IcmsPerc, dr, alias);
	        IcmsPercSt = SqlFunction.getIndex(() => this.IcmsPercSt, dr, alias);
	        IcmsBcstMva = SqlFunction.getIndex(() => this.IcmsBcstMva, dr, alias);
	        PercCredIcms = SqlFunction.getIndex(() => this.PercCredIcms, dr, alias);
	        PisCofinsTipo = SqlFunction.getIndex(() => this.PisCofinsTipo, dr, alias);
	        PisPerc = SqlFunction.getIndex(() => this.PisPerc, dr, alias);
	        PisPercSt = SqlFunction.getIndex(() => this.PisPercSt, dr, alias);
	        CofinsPerc = SqlFunction.getIndex(() => this.CofinsPerc, dr, alias);
	        CofinsPercSt = SqlFunction.getIndex(() => this.CofinsPercSt, dr, alias);
	        IpiCst = SqlFunction.getIndex(() => this.IpiCst, dr, alias);
	        IpiPerc = SqlFunction.getIndex(() => this.IpiPerc, dr, alias);
	        FcpPerc = SqlFunction.getIndex(() => this.FcpPerc, dr, alias);
	        FcpPercSt = SqlFunction.getIndex(() => this.FcpPercSt, dr, alias);
	        FcpPercStRet = SqlFunction.getIndex(() => this.FcpPercStRet, dr, alias);
	        CodEnq = SqlFunction.getIndex(() => this.CodEnq, dr, alias);
	        IcmsPercStRet = SqlFunction.getIndex(() => this.IcmsPercStRet, dr, alias);
	        TipoBC = SqlFunction.getIndex(() => this.TipoBC, dr, alias);
	        TipoBcSt = SqlFunction.getIndex(() => this.TipoBcSt, dr, alias);
	        IcmsPercRedBc = SqlFunction.getIndex(() => this.IcmsPercRedBc, dr, alias);
	        IcmsPercRedBcSt = SqlFunction.getIndex(() => this.IcmsPercRedBcSt, dr, alias);
	        IcmsPercDeson = SqlFunction.getIndex(() => this.IcmsPercDeson, dr, alias);
	        MotivoDesonerado = SqlFunction.getIndex(() => this.MotivoDesonerado, dr, alias);
	        IcmsPercDiferido = SqlFunction.getIndex(() => this.IcmsPercDiferido, dr, alias);
	        IcmsBcMva = SqlFunction.getIndex(() => this.IcmsBcMva, dr, alias);
	        IcmsPercStRetUfDest = SqlFunction.getIndex(() => this.IcmsPercStRetUfDest, dr, alias);
	        DctfNatRecPIS = SqlFunction.getIndex(() => this.DctfNatRecPIS, dr, alias);
	        DctfNatRecCofins = SqlFunction.getIndex(() => this.DctfNatRecCofins, dr, alias);
	        BcIcmsSomaFrete = SqlFunction.getIndex(() => this.BcIcmsSomaFrete, dr, alias);
	        BcIcmsSomaIpi = SqlFunction.getIndex(() => this.BcIcmsSomaIpi, dr, alias);
	        BcIcmsStSomaFrete = SqlFunction.getIndex(() => this.BcIcmsStSomaFrete, dr, alias);
	        BcIcmsStSomaIpi = SqlFunction.getIndex(() => this.BcIcmsStSomaIpi, dr, alias);
	        BcIpiSomaFrete = SqlFunction.getIndex(() => this.BcIpiSomaFrete, dr, alias);
	        IcmsStSomaTotal = SqlFunction.getIndex(() => this.IcmsStSomaTotal, dr, alias);
	        DiminuirIcmsDesonerado = SqlFunction.getIndex(() => this.DiminuirIcmsDesonerado, dr, alias);
	        IcmsEfetivoRedBc = SqlFunction.getIndex(() => this.IcmsEfetivoRedBc, dr, alias);
	        IcmsEfetivoPerc = SqlFunction.getIndex(() => this.IcmsEfetivoPerc, dr, alias);
	        ImpostoIntegraBc = SqlFunction.getIndex(() => this.ImpostoIntegraBc, dr, alias);
	        BcIcmsSomaDespesasAcessorias = SqlFunction.getIndex(() => this.BcIcmsSomaDespesasAcessorias, dr, alias);
	        BcIcmsStSomaDespesasAcessorias = SqlFunction.getIndex(() => this.BcIcmsStSomaDespesasAcessorias, dr, alias);
	        FcpStCalculoDifBase = SqlFunction.getIndex(() => this.FcpStCalculoDifBase, dr, alias);
	        IssCst = SqlFunction.getIndex(() => this.IssCst, dr, alias);
	        IssExigibilidade = SqlFunction.getIndex(() => this.IssExigibilidade, dr, alias);
	        IssRetido = SqlFunction.getIndex(() => this.IssRetido, dr, alias);
	        IssAliquota = SqlFunction.getIndex(() => this.IssAliquota, dr, alias);
	        IssProcessoSuspensao = SqlFunction.getIndex(() => this.IssProcessoSuspensao, dr, alias);
	        IssCodigoDeducao = SqlFunction.getIndex(() => this.IssCodigoDeducao, dr, alias);
	        IssDeducao = SqlFunction.getIndex(() => this.IssDeducao, dr, alias);
	        IssPis = SqlFunction.getIndex(() => this.IssPis, dr, alias);
	        IssCofins = SqlFunction.getIndex(() => this.IssCofins, dr, alias);
	        IssInss = SqlFunction.getIndex(() => this.IssInss, dr, alias);
	        IssIr = SqlFunction.getIndex(() => this.IssIr, dr, alias);
	        IssCsll = SqlFunction.getIndex(() => this.IssCsll, dr, alias);
	        IssCpp = SqlFunction.getIndex(() => this.IssCpp, dr, alias);
	        IssOutras = SqlFunction.getIndex(() => this.IssOutras, dr, alias);
	        CalculoAutomaticoIssPerc = SqlFunction.getIndex(() => this.CalculoAutomaticoIssPerc, dr, alias);
	        DataAlteracao = SqlFunction.getIndex(() => this.DataAlteracao, dr, alias);
	        // Status is indexed last. This list has to include every column that fill reads, Id
	        // included, or fill would use a stale or zero ordinal for the missing one.
	        Status = SqlFunction.getIndex(() => this.Status, dr, alias);
        }
        /// <summary>
        /// buildIndexJoin indexes a joined reader for this mapper and both nested mappers, which
        /// fillJoin needs before its first row.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // This mapper's own columns are looked up with the caller's alias.
            this.buildIndex(dr, alias);
            
            // The nested mappers are indexed with null instead of the caller's alias. Their column
            // lookups never receive the alias given to this method.
            OperacaoDR.buildIndex(dr, null);
            // CFOPObjDR is indexed after OperacaoDR on the same reader. Each one keeps its
            // ordinals in its own fields, so the order of these two calls does not matter to the
            // other.
            CFOPObjDR.buildIndex(dr, null);
        }

        /// <summary>
        /// allFields returns the select list of all 63 columns, Id included, each built by
        /// SqlField.get with the optional alias. This is the set of columns that buildIndex and
        /// fill expect to find in the reader.
        /// </summary>
        public override string allFields(string alias = null)
        {
            // The select list has the same order and membership as buildIndex. Adding a column
            // here without adding it there, or the reverse, leaves fill reading a column that was
            // never selected or never indexed.
            return @"
                " + SqlField.get(() => this.Ide, alias) + @",
                " + SqlField.get(() => this.Id, alias) + @",
                " + SqlField.get(() => this.ClasseImposto__Ide, alias) + @",
                " + SqlField.get(() => this.Operacao__Codigo, alias) + @",
                " + SqlField.get(() => this.Cfop__Codigo, alias) + @",
                " + SqlField.get(() => this.IcmsCst, alias) + @",
                " + SqlField.get(() => this.IcmsPerc, alias) + @",
                " + SqlField.get(() => this.IcmsPercSt, alias) + @",
                " + SqlField.get(() => this.IcmsBcstMva, alias) + @",
                " + SqlField.get(() => this.PercCredIcms, alias) + @",
                " + SqlField.get(() => this.PisCofinsTipo, alias) + @",
                " + SqlField.get(() => this.PisPerc, alias) + @",
                " + SqlField.get(() => this.PisPercSt, alias) + @",
                " + SqlField.get(() => this.CofinsPerc, alias) + @",
                " + SqlField.get(() => this.CofinsPercSt, alias) + @",
                " + SqlField.get(() => this.IpiCst, alias) + @",
                " + SqlField.get(() => this.IpiPerc, alias) + @",
                " + SqlField.get(() => this.FcpPerc, alias) + @",
                " + SqlField.get(() => this.FcpPercSt, alias) + @",
                " + SqlField.get(() => this.FcpPercStRet, alias) + @",
                " + SqlField.get(() => this.CodEnq, alias) + @",
                " + SqlField.get(() => this.IcmsPercStRet, alias) + @",
                " + SqlField.get(() => this.TipoBC, alias) + @",
                " + SqlField.get(() => this.TipoBcSt, alias) + @",
                " + SqlField.get(() => this.IcmsPercRedBc, alias) + @",
                " + SqlField.get(() => this.IcmsPercRedBcSt, alias) + @",
                " + SqlField.get(() => this.IcmsPercDeson, alias) + @",
                " + SqlField.get(() => this.MotivoDesonerado, alias) + @",
                " + SqlField.get(() => this.IcmsPercDiferido, alias) + @",
                " + SqlField.get(() => this.IcmsBcMva, alias) + @",
                " + SqlField.get(() => this.IcmsPercStRetUfDest, alias) + @",
                " + SqlField.get(() => this.DctfNatRecPIS, alias) + @",
                " + SqlField.get(() => this.DctfNatRecCofins, alias) + @",
                " + SqlField.get(() => this.BcIcmsSomaFrete, alias) + @",
                " + SqlField.get(() => this.BcIcmsSomaIpi, alias) + @",
                " + SqlField.get(() => this.BcIcmsStSomaFrete, alias) + @",
                " + SqlField.get(() => this.BcIcmsStSomaIpi, alias) + @",
                " + SqlField.get(() => this.BcIpiSomaFrete, alias) + @",
                " + SqlField.get(() => this.IcmsStSomaTotal, alias) + @",
                " + SqlField.get(() => this.DiminuirIcmsDesonerado, alias) + @",
                " + SqlField.get(() => this.IcmsEfetivoRedBc, alias) + @",
                " + SqlField.get(() => this.IcmsEfetivoPerc, alias) + @",
                " + SqlField.get(() => this.ImpostoIntegraBc, alias) + @",
                " + SqlField.get(() => this.BcIcmsSomaDespesasAcessorias, alias) + @",
                " + SqlField.get(() => this.BcIcmsStSomaDespesasAcessorias, alias) + @",
                " + SqlField.get(() => this.FcpStCalculoDifBase, alias) + @",
                " + SqlField.get(() => this.IssCst, alias) + @",
                " + SqlField.get(() => this.IssExigibilidade, alias) + @",
                " + SqlField.get(() => this.IssRetido, alias) + @",
                " + SqlField.get(() => this.IssAliquota, alias) + @",
                " + SqlField.get(() => this.IssProcessoSuspensao, alias) + @",
                " + SqlField.get(() => this.IssCodigoDeducao, alias) + @",
                " + SqlField.get(() => this.IssDeducao, alias) + @",
                " + SqlField.get(() => this.IssPis, alias) + @",
                " + SqlField.get(() => this.IssCofins, alias) + @",
                " + SqlField.get(() => this.IssInss, alias) + @",
                " + SqlField.get(() => this.IssIr, alias) + @",
                " + SqlField.get(() => this.IssCsll, alias) + @",
                " + SqlField.get(() => this.IssCpp, alias) + @",
                " + SqlField.get(() => this.IssOutras, alias) + @",
                " + SqlField.get(() => this.CalculoAutomaticoIssPerc, alias) + @",
                " + SqlField.get(() => this.DataAlteracao, alias) + @",
                " + SqlField.get(() => this.Status, alias) + @"
                ";
        }
    }
}
