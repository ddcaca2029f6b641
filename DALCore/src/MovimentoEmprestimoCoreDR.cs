/*
 * Maps a MovimentoEmprestimo entity to and from the MovimentoEmprestimo table. It builds the SQL
 * column, placeholder and assignment lists and the typed parameters for inserts and updates, and
 * turns reader rows back into entities. Reading takes two steps on one instance. First, buildIndex
 * or buildIndexJoin stores, in the int fields, what SqlFunction.getIndex returns for each column
 * of the current reader. Then fill or fillJoin passes those stored ints to the reader's conversion
 * helpers. The join variants do the same for the UsuarioAcerto record and for two linked Movimento
 * records, each with its Operacao and Cli_For, all taken from one row.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Keeps per-reader state: every buildIndex call overwrites this instance's int fields, so they
    /// describe only the reader that was indexed last.
    /// </summary>
    public class MovimentoEmprestimoCoreDR : DataRecord<MovimentoEmprestimo>
    {
		/// <summary>
		/// Each int field identifies one column through the lambdas passed to the Sql helpers and,
		/// after buildIndex, holds the value SqlFunction.getIndex returned for it. These ints are
		/// not row data, which is why Ide is an int here even though its value is sent as
		/// UniqueIdentifier. Until buildIndex runs, every field is 0, so fill would pass 0 for
		/// every column.
		/// </summary>
		public int Ide;
		/// <summary>
		/// Id appears in fill, buildIndex and allFields but in none of the parameter, insert or
		/// update lists, so this record reads it from the table but never writes it.
		/// </summary>
		public int Id;
		public int Sequencia;
		public int DataAcerto;
		public int UsuarioAcerto__Ide;
		public int MovimentoDevolvido__Ide;
		public int MovimentoVenda__Ide;
		public int Efetivado;
		public int DataAlteracao;
		public int Status;
		public int Tipo;
		public int DataInicial;
		public int DataFinal;
		public int Obra;
		public int Observacao;
		public int TotalFinal;
		public int Desconto;
		public int OutroTexto;
		public int OutroValor;
		public int AVista;
		public int DataVencimento;
		public int DataEmissao;
		public int MovimentoMedicao__Ide;
        
	/// <summary>
	/// Uses SqlFilter.equalOnlyField on Ide alone, the same helper that produces each
	/// allUpdateValues entry, so the key condition and the update list share one text form per
	/// column.
	/// </summary>
	public override string PK 
        { get { return SqlFilter.equalOnlyField(() => Ide); } }

	public override string TABLE_NAME { get; } = "MovimentoEmprestimo";
	/// <summary>
	/// Pairs the table name with an alias equal to this class's name, in a single string.
	/// </summary>
	public override string TABLE_ALIAS { get; } = "MovimentoEmprestimo AS MovimentoEmprestimoCoreDR";
        public MovimentoEmprestimoAcertoCoreDR MovimentoEmprestimoAcertoDR = new MovimentoEmprestimoAcertoCoreDR();
        /// <summary>
        /// Two separate MovimentoCoreDR instances are needed because each keeps its own column
        /// positions. The sale and return movements are read from the same row under different
        /// aliases, and a shared instance would let the second buildIndex overwrite the first one's
        /// positions.
        /// </summary>
        public MovimentoCoreDR MovimentoVendaDR = new MovimentoCoreDR();
        public MovimentoCoreDR MovimentoDevolucaoDR = new MovimentoCoreDR();
        public FuncionarioCoreDR UsuarioAcertoDR = new FuncionarioCoreDR();
        public UnidadesCoreDR UnidadesDR = new UnidadesCoreDR();
        public Movimento_ProdutoCoreDR MovimentoProdutoDR = new Movimento_ProdutoCoreDR();

	/// <summary>
	/// Builds one typed parameter per written column, naming each with SqlFilter.get on the same
	/// field that allInsertValues uses, so a placeholder and its parameter come from identical
	/// calls. Guids go as UniqueIdentifier, flags as Bit, amounts as Decimal, free text as Text and
	/// dates as DateTime; Id gets no parameter.
	/// </summary>
	public override SqlParameter[] getParameters(MovimentoEmprestimo obj)
	{
        // Adding a column means adding it here and in allInsert, allInsertValues, allUpdateValues,
        // fill, buildIndex and allFields, because each list is written out by hand and none is
        // derived from another.
        var parameters =  new SqlParameter[]{
			 SqlDbParameter.create(SqlFilter.get(() => Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
			 SqlDbParameter.create(SqlFilter.get(() => Sequencia), System.Data.SqlDbType.Int, obj.Sequencia),
			 SqlDbParameter.create(SqlFilter.get(() => DataAcerto), System.Data.SqlDbType.DateTime, obj.DataAcerto),
			 SqlDbParameter.create(SqlFilter.get(() => UsuarioAcerto__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.UsuarioAcerto__Ide),
			 SqlDbParameter.create(SqlFilter.get(() => MovimentoDevolvido__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.MovimentoDevolvido__Ide),
			 SqlDbParameter.create(SqlFilter.get(() => MovimentoVenda__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.MovimentoVenda__Ide),
			 SqlDbParameter.create(SqlFilter.get(() => Efetivado), System.Data.SqlDbType.Bit, obj.Efetivado),
			 SqlDbParameter.create(SqlFilter.get(() => DataAlteracao), System.Data.SqlDbType.DateTime, obj.DataAlteracao),
			 SqlDbParameter.create(SqlFilter.get(() => Status), System.Data.SqlDbType.Int, obj.Status),
			 SqlDbParameter.create(SqlFilter.get(() => Tipo), System.Data.SqlDbType.Int, obj.Tipo),
			 SqlDbParameter.create(SqlFilter.get(() => DataInicial), System.Data.SqlDbType.DateTime, obj.DataInicial),
			 SqlDbParameter.create(SqlFilter.get(() => DataFinal), System.Data.SqlDbType.DateTime, obj.DataFinal),
			 SqlDbParameter.create(SqlFilter.get(() => Obra), System.Data.SqlDbType.Text, obj.Obra),
			 SqlDbParameter.create(SqlFilter.get(() => Observacao), System.Data.SqlDbType.Text, obj.Observacao),
			 SqlDbParameter.create(SqlFilter.get(() => TotalFinal), System.Data.SqlDbType.Decimal, obj.TotalFinal),
			 SqlDbParameter.create(SqlFilter.get(() => Desconto), System.Data.SqlDbType.Decimal, obj.Desconto),
			 SqlDbParameter.create(SqlFilter.get(() => OutroTexto), System.Data.SqlDbType.Text, obj.OutroTexto),
			 SqlDbParameter.create(SqlFilter.get(() => OutroValor), System.Data.SqlDbType.Decimal, obj.OutroValor),
			 SqlDbParameter.create(SqlFilter.get(() => AVista), System.Data.SqlDbType.Bit, obj.AVista),
			 SqlDbParameter.create(SqlFilter.get(() => DataVencimento), System.Data.SqlDbType.DateTime, obj.DataVencimento),
			 SqlDbParameter.create(SqlFilter.get(() => DataEmissao), System.Data.SqlDbType.DateTime, obj.DataEmissao),
			 SqlDbParameter.create(SqlFilter.get(() => MovimentoMedicao__Ide), System.Data.SqlDbType.UniqueIdentifier, obj.MovimentoMedicao__Ide)}
		;
        return parameters;
	}

	/// <summary>
	/// Lists the 22 insert columns by bare name. An INSERT pairs columns with values by position,
	/// so this order must match allInsertValues entry for entry.
	/// </summary>
	public override string allInsert()
	{
        // The commas between entries are literal text inside the verbatim string, so the last
        // entry carries none; the surrounding newlines and indentation are plain whitespace to
        // SQL.
        return $@"
                                                {SqlField.onlyField(() => Ide)},
                                                {SqlField.onlyField(() => Sequencia)},
                                                {SqlField.onlyField(() => DataAcerto)},
                                                {SqlField.onlyField(() => UsuarioAcerto__Ide)},
                                                {SqlField.onlyField(() => MovimentoDevolvido__Ide)},
                                                {SqlField.onlyField(() => MovimentoVenda__Ide)},
                                                {SqlField.onlyField(() => Efetivado)},
                                                {SqlField.onlyField(() => DataAlteracao)},
                                                {SqlField.onlyField(() => Status)},
                                                {SqlField.onlyField(() => Tipo)},
                                                {SqlField.onlyField(() => DataInicial)},
                                                {SqlField.onlyField(() => DataFinal)},
                                                {SqlField.onlyField(() => Obra)},
                                                {SqlField.onlyField(() => Observacao)},
                                                {SqlField.onlyField(() => TotalFinal)},
                                                {SqlField.onlyField(() => Desconto)},
                                                {SqlField.onlyField(() => OutroTexto)},
                                                {SqlField.onlyField(() => OutroValor)},
                                                {SqlField.onlyField(() => AVista)},
                                                {SqlField.onlyField(() => DataVencimento)},
                                                {SqlField.onlyField(() => DataEmissao)},
                                                {SqlField.onlyField(() => MovimentoMedicao__Ide)}
                                                ";
	}

	/// <summary>
	/// Returns the placeholders in the same order as allInsert, produced by the same SqlFilter.get
	/// calls that name the parameters in getParameters. For example, the fourth placeholder is the
	/// one getParameters binds to obj.UsuarioAcerto__Ide.
	/// </summary>
	public override string allInsertValues()
	{
        return $@"
                                                      {SqlFilter.get(() => Ide)},
                                                      {SqlFilter.get(() => Sequencia)},
                                                      {SqlFilter.get(() => DataAcerto)},
                                                      {SqlFilter.get(() => UsuarioAcerto__Ide)},
                                                      {SqlFilter.get(() => MovimentoDevolvido__Ide)},
                                                      {SqlFilter.get(() => MovimentoVenda__Ide)},
                                                      {SqlFilter.get(() => Efetivado)},
                                                      {SqlFilter.get(() => DataAlteracao)},
                                                      {SqlFilter.get(() => Status)},
                                                      {SqlFilter.get(() => Tipo)},
                                                      {SqlFilter.get(() => DataInicial)},
                                                      {SqlFilter.get(() => DataFinal)},
                                                      {SqlFilter.get(() => Obra)},
                                                      {SqlFilter.get(() => Observacao)},
                                                      {SqlFilter.get(() => TotalFinal)},
                                                      {SqlFilter.get(() => Desconto)},
                                                      {SqlFilter.get(() => OutroTexto)},
                                                      {SqlFilter.get(() => OutroValor)},
                                                      {SqlFilter.get(() => AVista)},
                                                      {SqlFilter.get(() => DataVencimento)},
                                                      {SqlFilter.get(() => DataEmissao)},
                                                      {SqlFilter.get(() => MovimentoMedicao__Ide)}
                                                      ";
	}

	/// <summary>
	/// Produces one entry per written column with SqlFilter.equalOnlyField, the helper PK uses. Ide
	/// is included alongside the other 21, so the key column appears in the assignment list as well
	/// as in PK.
	/// </summary>
	public override string allUpdateValues() 
	{
        return $@"
                                                      {SqlFilter.equalOnlyField(() => Ide)},
                                                      {SqlFilter.equalOnlyField(() => Sequencia)},
                                                      {SqlFilter.equalOnlyField(() => DataAcerto)},
                                                      {SqlFilter.equalOnlyField(() => UsuarioAcerto__Ide)},
                                                      {SqlFilter.equalOnlyField(() => MovimentoDevolvido__Ide)},
                                                      {SqlFilter.equalOnlyField(() => MovimentoVenda__Ide)},
                                                      {SqlFilter.equalOnlyField(() => Efetivado)},
                                                      {SqlFilter.equalOnlyField(() => DataAlteracao)},
                                                      {SqlFilter.equalOnlyField(() => Status)},
                                                      {SqlFilter.equalOnlyField(() => Tipo)},
                                                      {SqlFilter.equalOnlyField(() => DataInicial)},
                                                      {SqlFilter.equalOnlyField(() => DataFinal)},
                                                      {SqlFilter.equalOnlyField(() => Obra)},
                                                      {SqlFilter.equalOnlyField(() => Observacao)},
                                                      {SqlFilter.equalOnlyField(() => TotalFinal)},
                                                      {SqlFilter.equalOnlyField(() => Desconto)},
                                                      {SqlFilter.equalOnlyField(() => OutroTexto)},
                                                      {SqlFilter.equalOnlyField(() => OutroValor)},
                                                      {SqlFilter.equalOnlyField(() => AVista)},
                                                      {SqlFilter.equalOnlyField(() => DataVencimento)},
                                                      {SqlFilter.equalOnlyField(() => DataEmissao)},
                                                      {SqlFilter.equalOnlyField(() => MovimentoMedicao__Ide)}
                                                      ";
	}

	/// <summary>
	/// Creates a new entity from the current row by handing each stored position to a typed reader
	/// helper. Reference columns use toGuid, Efetivado and AVista use toBool, amounts use
	/// toDecimal, text uses toString and dates use toDateTime. It reads only the positions this
	/// record holds, so buildIndex must already have run for this reader.
	/// </summary>
	public override MovimentoEmprestimo fill(SqlDataReader dr)
	{
        var movimentoEmprestimo = new MovimentoEmprestimo
        {
			 Ide = dr.toGuid(this.Ide),
			 Id = dr.toInt(this.Id),
			 Sequencia = dr.toInt(this.Sequencia),
			 DataAcerto = dr.toDateTime(this.DataAcerto),
			 UsuarioAcerto__Ide = dr.toGuid(this.UsuarioAcerto__Ide),
			 MovimentoDevolvido__Ide = dr.toGuid(this.MovimentoDevolvido__Ide),
			 MovimentoVenda__Ide = dr.toGuid(this.MovimentoVenda__Ide),
			 Efetivado = dr.toBool(this.Efetivado),
			 DataAlteracao = dr.toDateTime(this.DataAlteracao),
			 Status = dr.toInt(this.Status),
			 Tipo = dr.toInt(this.Tipo),
			 DataInicial = dr.toDateTime(this.DataInicial),
			 DataFinal = dr.toDateTime(this.DataFinal),
			 Obra = dr.toString(this.Obra),
			 Observacao = dr.toString(this.Observacao),
			 TotalFinal = dr.toDecimal(this.TotalFinal),
			 Desconto = dr.toDecimal(this.Desconto),
			 OutroTexto = dr.toString(this.OutroTexto),
			 OutroValor = dr.toDecimal(this.OutroValor),
			 AVista = dr.toBool(this.AVista),
			 DataVencimento = dr.toDateTime(this.DataVencimento),
			 DataEmissao = dr.toDateTime(this.DataEmissao),
			 MovimentoMedicao__Ide = dr.toGuid(this.MovimentoMedicao__Ide)
        };
        return movimentoEmprestimo;
	}

    /// <summary>
    /// Fills the main entity and its related objects from one row, in an order the assignments
    /// need. Each nested movement is created by its own fill before its Operacao and Cli_For are
    /// set on it, because those assignments go onto the object that fill just returned. It relies
    /// on buildIndexJoin, not only buildIndex, so the nested records hold their positions.
    /// </summary>
    public override MovimentoEmprestimo fillJoin(SqlDataReader dr)
    {
        // Runs against this instance's own positions, which buildIndexJoin set through buildIndex
        // with the caller's alias.
        var movimentoEmprestimo = fill(dr);
        movimentoEmprestimo.UsuarioAcerto = UsuarioAcertoDR.fill(dr);
        // Reads MovimentoDevolvido through MovimentoDevolucaoDR, whose positions were looked up
        // under "Devolucao", so it reads different columns from the same row than MovimentoVendaDR
        // does.
        movimentoEmprestimo.MovimentoDevolvido = MovimentoDevolucaoDR.fill(dr);
        movimentoEmprestimo.MovimentoDevolvido.Operacao = MovimentoDevolucaoDR.OperacaoDR.fill(dr);
        movimentoEmprestimo.MovimentoDevolvido.Cli_For = MovimentoDevolucaoDR.Cli_ForDR.fill(dr);
        // Follows the same pattern for MovimentoVenda, using MovimentoVendaDR and its "Venda"
        // positions.
        movimentoEmprestimo.MovimentoVenda = MovimentoVendaDR.fill(dr);
        movimentoEmprestimo.MovimentoVenda.Operacao = MovimentoVendaDR.OperacaoDR.fill(dr);
        movimentoEmprestimo.MovimentoVenda.Cli_For = MovimentoVendaDR.Cli_ForDR.fill(dr);
        return movimentoEmprestimo;
    }

	/// <summary>
	/// Looks up and stores the position of each of the 23 columns, Id included, passing alias
	/// through to every lookup. This replaces any positions left from an earlier reader.
	/// </summary>
	public override void buildIndex(SqlDataReader dr, string alias = null)
	{
		// Each call receives the field lambda, the reader and the alias, and its return value
		// replaces the field's previous int.
		this.Ide = SqlFunction.getIndex(() => Ide, dr, alias);
		this.Id = SqlFunction.getIndex(() => Id, dr, alias);
		this.Sequencia = SqlFunction.getIndex(() => Sequencia, dr, alias);
		this.DataAcerto = SqlFunction.getIndex(() => DataAcerto, dr, alias);
		this.UsuarioAcerto__Ide = SqlFunction.getIndex(() => UsuarioAcerto__Ide, dr, alias);
		this.MovimentoDevolvido__Ide = SqlFunction.getIndex(() => MovimentoDevolvido__Ide, dr, alias);
		this.MovimentoVenda__Ide = SqlFunction.getIndex(() => MovimentoVenda__Ide, dr, alias);
		this.Efetivado = SqlFunction.getIndex(() => Efetivado, dr, alias);
		this.DataAlteracao = SqlFunction.getIndex(() => DataAlteracao, dr, alias);
		this.Status = SqlFunction.getIndex(() => Status, dr, alias);
		this.Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
		this.DataInicial = SqlFunction.getIndex(() => DataInicial, dr, alias);
		this.DataFinal = SqlFunction.getIndex(() => DataFinal, dr, alias);
		this.Obra = SqlFunction.getIndex(() => Obra, dr, alias);
		this.Observacao = SqlFunction.getIndex(() => Observacao, dr, alias);
		this.TotalFinal = SqlFunction.getIndex(() => TotalFinal, dr, alias);
		this.Desconto = SqlFunction.getIndex(() => Desconto, dr, alias);
		this.OutroTexto = SqlFunction.getIndex(() => OutroTexto, dr, alias);
		this.OutroValor = SqlFunction.getIndex(() => OutroValor, dr, alias);
		this.AVista = SqlFunction.getIndex(() => AVista, dr, alias);
		this.DataVencimento = SqlFunction.getIndex(() => DataVencimento, dr, alias);
		this.DataEmissao = SqlFunction.getIndex(() => DataEmissao, dr, alias);
		this.MovimentoMedicao__Ide = SqlFunction.getIndex(() => MovimentoMedicao__Ide, dr, alias);
	}

    public override void buildIndexJoin(SqlDataReader dr, string alias = null)
    {
        // Indexes the main columns first with the caller's alias, then each related record; the
        // nested calls ignore the caller's alias and use their own.
        buildIndex(dr, alias);

        // UsuarioAcertoDR is indexed with no alias, unlike the two movement records below.
        UsuarioAcertoDR.buildIndex(dr, alias: null);
        // The return movement and its OperacaoDR and Cli_ForDR all use "Devolucao", keeping their
        // positions apart from the sale movement's three records, which use "Venda".
        MovimentoDevolucaoDR.buildIndex(dr, "Devolucao");
        MovimentoDevolucaoDR.OperacaoDR.buildIndex(dr, "Devolucao");
        MovimentoDevolucaoDR.Cli_ForDR.buildIndex(dr, "Devolucao");
        MovimentoVendaDR.buildIndex(dr, "Venda");
        MovimentoVendaDR.OperacaoDR.buildIndex(dr, "Venda");
        MovimentoVendaDR.Cli_ForDR.buildIndex(dr, "Venda");
    }

    /// <summary>
    /// Returns the select list for all 23 columns, each formed by SqlField.get with the optional
    /// alias. Unlike allInsert it includes Id, so a select reads one more column than an insert
    /// writes.
    /// </summary>
    public override string allFields(string alias = null)
    {
        return $@"
                                                                   {SqlField.get(() => Ide, alias)},
                                                                   {SqlField.get(() => Id, alias)},
                                                                   {SqlField.get(() => Sequencia, alias)},
                                                                   {SqlField.get(() => DataAcerto, alias)},
                                                                   {SqlField.get(() => UsuarioAcerto__Ide, alias)},
                                                                   {SqlField.get(() => MovimentoDevolvido__Ide, alias)},
                                                                   {SqlField.get(() => MovimentoVenda__Ide, alias)},
                                                                   {SqlField.get(() => Efetivado, alias)},
                                                                   {SqlField.get(() => DataAlteracao, alias)},
                                                                   {SqlField.get(() => Status, alias)},
                                                                   {SqlField.get(() => Tipo, alias)},
                                                                   {SqlField.get(() => DataInicial, alias)},
                                                                   {SqlField.get(() => DataFinal, alias)},
                                                                   {SqlField.get(() => Obra, alias)},
                                                                   {SqlField.get(() => Observacao, alias)},
                                                                   {SqlField.get(() => TotalFinal, alias)},
                                                                   {SqlField.get(() => Desconto, alias)},
                                                                   {SqlField.get(() => OutroTexto, alias)},
                                                                   {SqlField.get(() => OutroValor, alias)},
                                                                   {SqlField.get(() => AVista, alias)},
                                                                   {SqlField.get(() => DataVencimento, alias)},
                                                                   {SqlField.get(() => DataEmissao, alias)},
                                                                   {SqlField.get(() => MovimentoMedicao__Ide, alias)}
                                                                   ";
    }
}
}
