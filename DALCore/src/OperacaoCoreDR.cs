/*
 * Maps Operacao entities to and from rows of the Operacao table by supplying the column lists,
 * parameter arrays and row readers that the DataRecord base works with. The int fields hold no
 * entity data: buildIndex fills each one with the position of its column in the current
 * SqlDataReader, and fill then reads every entity property through that stored position, so
 * indexing has to happen before reading. Writing goes the other way: getParameters turns an entity
 * into SqlParameters, while allInsert, allInsertValues and allUpdateValues produce the matching
 * SQL text. A nested LayoutImpressaoCoreDR reads one joined layout row into Layout_Ticket, and
 * every list here names the same columns in the same order.
 */
using Entity;
using Util.Extensions;
using System;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Linq.Expressions;
using System.Data;
using DALCore.DataRecords;

namespace DALCore.DataRecords
{
    /// <summary>
    /// Instances carry per-reader state in their int fields, so those fields reflect only the last
    /// reader passed to buildIndex; an instance reused with a reader whose select list is ordered
    /// differently has to be indexed again before fill, or it will read the wrong columns.
    /// </summary>
    public class OperacaoCoreDR : DataRecord<Operacao>
    {
        /// <summary>
        /// Column positions, one per mapped column. Being int fields they start at 0 and only
        /// buildIndex changes them, so calling fill before buildIndex reads column 0 for every
        /// property. The same fields are also the targets of the lambdas handed to the SqlField,
        /// SqlFilter and SqlFunction helpers, which is how every list below refers to a column
        /// without a string literal.
        /// </summary>
        public int Codigo;
        public int Entrada_Saida;
        public int Nome;
        public int Estoque;
        public int Financeiro;
        public int Comissao;
        public int TotalSomaComissao;
        public int Nota;
        public int CupomFiscal;
        public int Tipo;
        public int PercAproveitamento;
        public int DetalheNFe;
        public int DetalheTicket;
        public int CalculaICMS;
        public int CalculaIPI;
        public int CalculaPIS;
        public int CalculaCOFINS;
        public int ObsFiscais;
        public int ObsNFCe;
        public int Ticket;
        /// <summary>
        /// Data_Alteracao is the one column sent as SqlDbType.DateTime and read with toDateTime;
        /// the parameter type and the read helper have to be changed together.
        /// </summary>
        public int Data_Alteracao;
        public int Solicitar_Ticket;
        public int Solicitar_Impressora;
        public int Imprime_Agrupado;
        /// <summary>
        /// Each __Ide column is sent as UniqueIdentifier and read with toGuid. Of these, only
        /// Layout_Ticket__Ide has a matching object filled in fillJoin; the other layout ids stay
        /// plain values on the entity.
        /// </summary>
        public int Layout_Ticket__Ide;
        public int Solicita_Liberar_Movimento;
        public int Tipo_Baixa_Estoque;
        public int Permite_Baixa_Parcial_Estoque;
        public int Emitir_NF_Sem_Receb;
        public int Permite_Abertura_OS;
        public int Layout_Ticket_OS__Ide;
        public int PermiteEmitirCfe;
        public int CalculaISS;
        public int PermiteEmitirNFSe;
        public int LayoutTicketCozinha__Ide;
        public int LayoutTicketCozinhaCancelamento__Ide;
        public int Inativo;
        public int Descricao;
        public int ImprimeAgrupadoCozinha;
        public int LayoutNFe__Ide;
        /// <summary>
        /// Adding a column means adding a field here plus an entry in getParameters, allInsert,
        /// allInsertValues, allUpdateValues, fill, buildIndex and allFields, keeping the same
        /// position in each list so that they stay aligned.
        /// </summary>
        public int LayoutCarne__Ide;

        /// <summary>
        /// Key condition on Codigo alone, built with the same helper that writes each assignment in
        /// allUpdateValues, so the key filter and the SET entries share one form.
        /// </summary>
        public override String PK => SqlFilter.equalOnlyField(() => Codigo);

        /// <summary>
        /// Nested record for the joined print layout. It is owned by this instance and keeps its
        /// own index state, and it is used only through buildIndexJoin and fillJoin.
        /// </summary>
        public LayoutImpressaoCoreDR LayoutImpressaoDR = new LayoutImpressaoCoreDR();

        /// <summary>
        /// Builds one parameter per column from obj. The name comes from SqlFilter.get, the same
        /// helper that writes the placeholders in allInsertValues, so the names in the SQL text and
        /// in this array come from one source. Each SqlDbType has to match the read helper used in
        /// fill: VarChar with toString, Bit with toBool, Int with toInt, UniqueIdentifier with
        /// toGuid and DateTime with toDateTime.
        /// </summary>
        public override SqlParameter[] getParameters(Operacao obj)
        {
            // The array follows the field order, and one entry exists for every column that
            // appears in allInsert and allUpdateValues, so any placeholder in that text has a
            // parameter to bind.
            var ret = new[]
            {
                SqlDbParameter.create(SqlFilter.get(() => Codigo), SqlDbType.Int, obj.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => Entrada_Saida), SqlDbType.VarChar, obj.Entrada_Saida),
                SqlDbParameter.create(SqlFilter.get(() => Nome), SqlDbType.VarChar, obj.Nome),
                SqlDbParameter.create(SqlFilter.get(() => Estoque), SqlDbType.Bit, obj.Estoque),
                SqlDbParameter.create(SqlFilter.get(() => Financeiro), SqlDbType.Bit, obj.Financeiro),
                SqlDbParameter.create(SqlFilter.get(() => Comissao), SqlDbType.Bit, obj.Comissao),
                SqlDbParameter.create(SqlFilter.get(() => TotalSomaComissao), SqlDbType.Bit, obj.TotalSomaComissao),
                SqlDbParameter.create(SqlFilter.get(() => Nota), SqlDbType.Bit, obj.Nota),
                SqlDbParameter.create(SqlFilter.get(() => CupomFiscal), SqlDbType.Bit, obj.CupomFiscal),
                SqlDbParameter.create(SqlFilter.get(() => Tipo), SqlDbType.VarChar, obj.Tipo),
                SqlDbParameter.create(SqlFilter.get(() => PercAproveitamento), SqlDbType.Bit, obj.PercAproveitamento),
                SqlDbParameter.create(SqlFilter.get(() => DetalheNFe), SqlDbType.Bit, obj.DetalheNFe),
                SqlDbParameter.create(SqlFilter.get(() => DetalheTicket), SqlDbType.Bit, obj.DetalheTicket),
                SqlDbParameter.create(SqlFilter.get(() => CalculaICMS), SqlDbType.Bit, obj.CalculaICMS),
                SqlDbParameter.create(SqlFilter.get(() => CalculaIPI), SqlDbType.Bit, obj.CalculaIPI),
                SqlDbParameter.create(SqlFilter.get(() => CalculaPIS), SqlDbType.Bit, obj.CalculaPIS),
                SqlDbParameter.create(SqlFilter.get(() => CalculaCOFINS), SqlDbType.Bit, obj.CalculaCOFINS),
                SqlDbParameter.create(SqlFilter.get(() => ObsFiscais), SqlDbType.VarChar, obj.ObsFiscais),
                SqlDbParameter.create(SqlFilter.get(() => ObsNFCe), SqlDbType.VarChar, obj.ObsNFCe),
                SqlDbParameter.create(SqlFilter.get(() => Ticket), SqlDbType.Bit, obj.Ticket),
                SqlDbParameter.create(SqlFilter.get(() => Data_Alteracao), SqlDbType.DateTime, obj.Data_Alteracao),
                SqlDbParameter.create(SqlFilter.get(() => Solicitar_Ticket), SqlDbType.Bit, obj.Solicitar_Ticket),
                SqlDbParameter.create(SqlFilter.get(() => Solicitar_Impressora), SqlDbType.Bit, obj.Solicitar_Impressora),
                SqlDbParameter.create(SqlFilter.get(() => Imprime_Agrupado), SqlDbType.Bit, obj.Imprime_Agrupado),
                SqlDbParameter.create(SqlFilter.get(() => Layout_Ticket__Ide), SqlDbType.UniqueIdentifier, obj.Layout_Ticket__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Solicita_Liberar_Movimento), SqlDbType.Bit, obj.Solicita_Liberar_Movimento),
                SqlDbParameter.create(SqlFilter.get(() => Tipo_Baixa_Estoque), SqlDbType.Int, obj.Tipo_Baixa_Estoque),
                SqlDbParameter.create(SqlFilter.get(() => Permite_Baixa_Parcial_Estoque), SqlDbType.Bit, obj.Permite_Baixa_Parcial_Estoque),
                SqlDbParameter.create(SqlFilter.get(() => Emitir_NF_Sem_Receb), SqlDbType.Bit, obj.Emitir_NF_Sem_Receb),
                SqlDbParameter.create(SqlFilter.get(() => Permite_Abertura_OS), SqlDbType.Bit, obj.Permite_Abertura_OS),
                SqlDbParameter.create(SqlFilter.get(() => Layout_Ticket_OS__Ide), SqlDbType.UniqueIdentifier, obj.Layout_Ticket_OS__Ide),
                SqlDbParameter.create(SqlFilter.get(() => PermiteEmitirCfe), SqlDbType.Bit, obj.PermiteEmitirCfe),
                SqlDbParameter.create(SqlFilter.get(() => CalculaISS), SqlDbType.Bit, obj.CalculaISS),
                SqlDbParameter.create(SqlFilter.get(() => PermiteEmitirNFSe), SqlDbType.Bit, obj.PermiteEmitirNFSe),
                SqlDbParameter.create(SqlFilter.get(() => LayoutTicketCozinha__Ide), SqlDbType.UniqueIdentifier, obj.LayoutTicketCozinha__Ide),
                SqlDbParameter.create(SqlFilter.get(() => LayoutTicketCozinhaCancelamento__Ide), SqlDbType.UniqueIdentifier, obj.LayoutTicketCozinhaCancelamento__Ide),
                SqlDbParameter.create(SqlFilter.get(() => Inativo), SqlDbType.Bit, obj.Inativo),
                SqlDbParameter.create(SqlFilter.get(() => Descricao), SqlDbType.VarChar, obj.Descricao),
                SqlDbParameter.create(SqlFilter.get(() => ImprimeAgrupadoCozinha), SqlDbType.Bit, obj.ImprimeAgrupadoCozinha),
                SqlDbParameter.create(SqlFilter.get(() => LayoutNFe__Ide), SqlDbType.UniqueIdentifier, obj.LayoutNFe__Ide),
                SqlDbParameter.create(SqlFilter.get(() => LayoutCarne__Ide), SqlDbType.UniqueIdentifier, obj.LayoutCarne__Ide)
            };
            return ret;
        }

        /// <summary>
        /// Column-name list for an INSERT, written with onlyField, so no table alias is attached.
        /// It pairs by position with allInsertValues: Tipo is tenth here and its placeholder is
        /// tenth there. Entries are separated by commas and the last one has none, so a column
        /// appended at the end needs a comma added to the entry before it.
        /// </summary>
        public override string allInsert() =>
            $@"
                    {SqlField.onlyField(() => Codigo)},
                    {SqlField.onlyField(() => Entrada_Saida)},
                    {SqlField.onlyField(() => Nome)},
                    {SqlField.onlyField(() => Estoque)},
                    {SqlField.onlyField(() => Financeiro)},
                    {SqlField.onlyField(() => Comissao)},
                    {SqlField.onlyField(() => TotalSomaComissao)},
                    {SqlField.onlyField(() => Nota)},
                    {SqlField.onlyField(() => CupomFiscal)},
                    {SqlField.onlyField(() => Tipo)},
                    {SqlField.onlyField(() => PercAproveitamento)},
                    {SqlField.onlyField(() => DetalheNFe)},
                    {SqlField.onlyField(() => DetalheTicket)},
                    {SqlField.onlyField(() => CalculaICMS)},
                    {SqlField.onlyField(() => CalculaIPI)},
                    {SqlField.onlyField(() => CalculaPIS)},
                    {SqlField.onlyField(() => CalculaCOFINS)},
                    {SqlField.onlyField(() => ObsFiscais)},
                    {SqlField.onlyField(() => ObsNFCe)},
                    {SqlField.onlyField(() => Ticket)},
                    {SqlField.onlyField(() => Data_Alteracao)},
                    {SqlField.onlyField(() => Solicitar_Ticket)},
                    {SqlField.onlyField(() => Solicitar_Impressora)},
                    {SqlField.onlyField(() => Imprime_Agrupado)},
                    {SqlField.onlyField(() => Layout_Ticket__Ide)},
                    {SqlField.onlyField(() => Solicita_Liberar_Movimento)},
                    {SqlField.onlyField(() => Tipo_Baixa_Estoque)},
                    {SqlField.onlyField(() => Permite_Baixa_Parcial_Estoque)},
                    {SqlField.onlyField(() => Emitir_NF_Sem_Receb)},
                    {SqlField.onlyField(() => Permite_Abertura_OS)},
                    {SqlField.onlyField(() => Layout_Ticket_OS__Ide)},
                    {SqlField.onlyField(() => PermiteEmitirCfe)},
                    {SqlField.onlyField(() => CalculaISS)},
                    {SqlField.onlyField(() => PermiteEmitirNFSe)},
                    {SqlField.onlyField(() => LayoutTicketCozinha__Ide)},
                    {SqlField.onlyField(() => LayoutTicketCozinhaCancelamento__Ide)},
                    {SqlField.onlyField(() => Inativo)},
                    {SqlField.onlyField(() => Descricao)},
                    {SqlField.onlyField(() => ImprimeAgrupadoCozinha)},
                    {SqlField.onlyField(() => LayoutNFe__Ide)},
                    {SqlField.onlyField(() => LayoutCarne__Ide)}
                    ";

        /// <summary>
        /// Placeholder list for the VALUES part of an INSERT. SQL matches values to the column list
        /// by position, so the order here must follow allInsert exactly; swapping two lines would
        /// store each value in the other's column wherever the types allow it.
        /// </summary>
        public override string allInsertValues() =>
            $@"
                    {SqlFilter.get(() => Codigo)},
                    {SqlFilter.get(() => Entrada_Saida)},
                    {SqlFilter.get(() => Nome)},
                    {SqlFilter.get(() => Estoque)},
                    {SqlFilter.get(() => Financeiro)},
                    {SqlFilter.get(() => Comissao)},
                    {SqlFilter.get(() => TotalSomaComissao)},
                    {SqlFilter.get(() => Nota)},
                    {SqlFilter.get(() => CupomFiscal)},
                    {SqlFilter.get(() => Tipo)},
                    {SqlFilter.get(() => PercAproveitamento)},
                    {SqlFilter.get(() => DetalheNFe)},
                    {SqlFilter.get(() => DetalheTicket)},
                    {SqlFilter.get(() => CalculaICMS)},
                    {SqlFilter.get(() => CalculaIPI)},
                    {SqlFilter.get(() => CalculaPIS)},
                    {SqlFilter.get(() => CalculaCOFINS)},
                    {SqlFilter.get(() => ObsFiscais)},
                    {SqlFilter.get(() => ObsNFCe)},
                    {SqlFilter.get(() => Ticket)},
                    {SqlFilter.get(() => Data_Alteracao)},
                    {SqlFilter.get(() => Solicitar_Ticket)},
                    {SqlFilter.get(() => Solicitar_Impressora)},
                    {SqlFilter.get(() => Imprime_Agrupado)},
                    {SqlFilter.get(() => Layout_Ticket__Ide)},
                    {SqlFilter.get(() => Solicita_Liberar_Movimento)},
                    {SqlFilter.get(() => Tipo_Baixa_Estoque)},
                    {SqlFilter.get(() => Permite_Baixa_Parcial_Estoque)},
                    {SqlFilter.get(() => Emitir_NF_Sem_Receb)},
                    {SqlFilter.get(() => Permite_Abertura_OS)},
                    {SqlFilter.get(() => Layout_Ticket_OS__Ide)},
                    {SqlFilter.get(() => PermiteEmitirCfe)},
                    {SqlFilter.get(() => CalculaISS)},
                    {SqlFilter.get(() => PermiteEmitirNFSe)},
                    {SqlFilter.get(() => LayoutTicketCozinha__Ide)},
                    {SqlFilter.get(() => LayoutTicketCozinhaCancelamento__Ide)},
                    {SqlFilter.get(() => Inativo)},
                    {SqlFilter.get(() => Descricao)},
                    {SqlFilter.get(() => ImprimeAgrupadoCozinha)},
                    {SqlFilter.get(() => LayoutNFe__Ide)},
                    {SqlFilter.get(() => LayoutCarne__Ide)}
                    ";

        /// <summary>
        /// Assignment list for an UPDATE, with one equalOnlyField entry per column, the same form
        /// PK uses. Codigo is in the list as well, so an update also writes the key column from
        /// obj.Codigo along with the other columns.
        /// </summary>
        public override string allUpdateValues() =>
            $@"
                    {SqlFilter.equalOnlyField(() => Codigo)},
                    {SqlFilter.equalOnlyField(() => Entrada_Saida)},
                    {SqlFilter.equalOnlyField(() => Nome)},
                    {SqlFilter.equalOnlyField(() => Estoque)},
                    {SqlFilter.equalOnlyField(() => Financeiro)},
                    {SqlFilter.equalOnlyField(() => Comissao)},
                    {SqlFilter.equalOnlyField(() => TotalSomaComissao)},
                    {SqlFilter.equalOnlyField(() => Nota)},
                    {SqlFilter.equalOnlyField(() => CupomFiscal)},
                    {SqlFilter.equalOnlyField(() => Tipo)},
                    {SqlFilter.equalOnlyField(() => PercAproveitamento)},
                    {SqlFilter.equalOnlyField(() => DetalheNFe)},
                    {SqlFilter.equalOnlyField(() => DetalheTicket)},
                    {SqlFilter.equalOnlyField(() => CalculaICMS)},
                    {SqlFilter.equalOnlyField(() => CalculaIPI)},
                    {SqlFilter.equalOnlyField(() => CalculaPIS)},
                    {SqlFilter.equalOnlyField(() => CalculaCOFINS)},
                    {SqlFilter.equalOnlyField(() => ObsFiscais)},
                    {SqlFilter.equalOnlyField(() => ObsNFCe)},
                    {SqlFilter.equalOnlyField(() => Ticket)},
                    {SqlFilter.equalOnlyField(() => Data_Alteracao)},
                    {SqlFilter.equalOnlyField(() => Solicitar_Ticket)},
                    {SqlFilter.equalOnlyField(() => Solicitar_Impressora)},
                    {SqlFilter.equalOnlyField(() => Imprime_Agrupado)},
                    {SqlFilter.equalOnlyField(() => Layout_Ticket__Ide)},
                    {SqlFilter.equalOnlyField(() => Solicita_Liberar_Movimento)},
                    {SqlFilter.equalOnlyField(() => Tipo_Baixa_Estoque)},
                    {SqlFilter.equalOnlyField(() => Permite_Baixa_Parcial_Estoque)},
                    {SqlFilter.equalOnlyField(() => Emitir_NF_Sem_Receb)},
                    {SqlFilter.equalOnlyField(() => Permite_Abertura_OS)},
                    {SqlFilter.equalOnlyField(() => Layout_Ticket_OS__Ide)},
                    {SqlFilter.equalOnlyField(() => PermiteEmitirCfe)},
                    {SqlFilter.equalOnlyField(() => CalculaISS)},
                    {SqlFilter.equalOnlyField(() => PermiteEmitirNFSe)},
                    {SqlFilter.equalOnlyField(() => LayoutTicketCozinha__Ide)},
                    {SqlFilter.equalOnlyField(() => LayoutTicketCozinhaCancelamento__Ide)},
                    {SqlFilter.equalOnlyField(() => Inativo)},
                    {SqlFilter.equalOnlyField(() => Descricao)},
                    {SqlFilter.equalOnlyField(() => ImprimeAgrupadoCozinha)},
                    {SqlFilter.equalOnlyField(() => LayoutNFe__Ide)},
                    {SqlFilter.equalOnlyField(() => LayoutCarne__Ide)}
                    ";

        /// <summary>
        /// Builds a new Operacao from the row the reader is currently on, reading each property
        /// through the position that buildIndex stored in the field of the same name. fill itself
        /// calls no Read, so the caller has to advance the reader and call it once per row.
        /// </summary>
        public override Operacao fill(SqlDataReader dr)
        {
            // Each property is read by position, not by name. For example, if buildIndex stored 5
            // in Nome, this line evaluates dr.toString(5). The helper chosen per property decides
            // the result type: toBool for the Bit columns, toGuid for the __Ide columns, toInt for
            // Codigo and Tipo_Baixa_Estoque.
            var ret = new Operacao
            {
                Codigo = dr.toInt(Codigo),
                Entrada_Saida = dr.toString(Entrada_Saida),
                Nome = dr.toString(Nome),
                Estoque = dr.toBool(Estoque),
                Financeiro = dr.toBool(Financeiro),
                Comissao = dr.toBool(Comissao),
                TotalSomaComissao = dr.toBool(TotalSomaComissao),
                Nota = dr.toBool(Nota),
                CupomFiscal = dr.toBool(CupomFiscal),
                Tipo = dr.toString(Tipo),
                PercAproveitamento = dr.toBool(PercAproveitamento),
                DetalheNFe = dr.toBool(DetalheNFe),
                DetalheTicket = dr.toBool(DetalheTicket),
                CalculaICMS = dr.toBool(CalculaICMS),
                CalculaIPI = dr.toBool(CalculaIPI),
                CalculaPIS = dr.toBool(CalculaPIS),
                CalculaCOFINS = dr.toBool(CalculaCOFINS),
                ObsFiscais = dr.toString(ObsFiscais),
                ObsNFCe = dr.toString(ObsNFCe),
                Ticket = dr.toBool(Ticket),
                Data_Alteracao = dr.toDateTime(Data_Alteracao),
                Solicitar_Ticket = dr.toBool(Solicitar_Ticket),
                Solicitar_Impressora = dr.toBool(Solicitar_Impressora),
                Imprime_Agrupado = dr.toBool(Imprime_Agrupado),
                Layout_Ticket__Ide = dr.toGuid(Layout_Ticket__Ide),
                Solicita_Liberar_Movimento = dr.toBool(Solicita_Liberar_Movimento),
                Tipo_Baixa_Estoque = dr.toInt(Tipo_Baixa_Estoque),
                Permite_Baixa_Parcial_Estoque = dr.toBool(Permite_Baixa_Parcial_Estoque),
                Emitir_NF_Sem_Receb = dr.toBool(Emitir_NF_Sem_Receb),
                Permite_Abertura_OS = dr.toBool(Permite_Abertura_OS),
                Layout_Ticket_OS__Ide = dr.toGuid(Layout_Ticket_OS__Ide),
                PermiteEmitirCfe = dr.toBool(PermiteEmitirCfe),
                CalculaISS = dr.toBool(CalculaISS),
                PermiteEmitirNFSe = dr.toBool(PermiteEmitirNFSe),
                LayoutTicketCozinha__Ide = dr.toGuid(LayoutTicketCozinha__Ide),
                LayoutTicketCozinhaCancelamento__Ide = dr.toGuid(LayoutTicketCozinhaCancelamento__Ide),
                Inativo = dr.toBool(Inativo),
                Descricao = dr.toString(Descricao),
                ImprimeAgrupadoCozinha = dr.toBool(ImprimeAgrupadoCozinha),
                LayoutNFe__Ide = dr.toGuid(LayoutNFe__Ide),
                LayoutCarne__Ide = dr.toGuid(LayoutCarne__Ide)
            };

            // The entity is returned with Layout_Ticket left unset; only fillJoin populates it.
            return ret;
        }

        /// <summary>
        /// Reads the same row twice: once for the Operacao columns and once for the layout columns
        /// that share the row. This relies on buildIndexJoin having indexed both records on this
        /// reader, because the nested record otherwise keeps positions of 0 or ones left over from
        /// an earlier reader.
        /// </summary>
        public override Operacao fillJoin(SqlDataReader dr)
        {
            // All plain columns come from fill, so fillJoin stays in step with fill without
            // repeating the column list.
            var obj = fill(dr);
            // Only Layout_Ticket receives a joined object; the other layout ids on the entity
            // remain Guid values with no object attached.
            obj.Layout_Ticket = LayoutImpressaoDR.fill(dr);
            return obj;
        }


        /// <summary>
        /// Looks up the position of every column in this reader and stores it in the field of the
        /// same name, for fill to use. The alias is passed to each getIndex call so that columns
        /// selected under a table alias can be found; it defaults to null when no alias is given.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Each line overwrites the position from any earlier reader, so a call here fully
            // re-targets this instance to dr.
            Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
            Entrada_Saida = SqlFunction.getIndex(() => Entrada_Saida, dr, alias);
            Nome = SqlFunction.getIndex(() => Nome, dr, alias);
            Estoque = SqlFunction.getIndex(() => Estoque, dr, alias);
            Financeiro = SqlFunction.getIndex(() => Financeiro, dr, alias);
            Comissao = SqlFunction.getIndex(() => Comissao, dr, alias);
            TotalSomaComissao = SqlFunction.getIndex(() => TotalSomaComissao, dr, alias);
            Nota = SqlFunction.getIndex(() => Nota, dr, alias);
            CupomFiscal = SqlFunction.getIndex(() => CupomFiscal, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            PercAproveitamento = SqlFunction.getIndex(() => PercAproveitamento, dr, alias);
            DetalheNFe = SqlFunction.getIndex(() => DetalheNFe, dr, alias);
            DetalheTicket = SqlFunction.getIndex(() => DetalheTicket, dr, alias);
            CalculaICMS = SqlFunction.getIndex(() => CalculaICMS, dr, alias);
            CalculaIPI = SqlFunction.getIndex(() => CalculaIPI, dr, alias);
            CalculaPIS = SqlFunction.getIndex(() => CalculaPIS, dr, alias);
            CalculaCOFINS = SqlFunction.getIndex(() => CalculaCOFINS, dr, alias);
            ObsFiscais = SqlFunction.getIndex(() => ObsFiscais, dr, alias);
            ObsNFCe = SqlFunction.getIndex(() => ObsNFCe, dr, alias);
            Ticket = SqlFunction.getIndex(() => Ticket, dr, alias);
            // Positions are looked up column by column, so the order of these lines does not
            // depend on the order of the select list; only the field-to-column pairing matters.
            Data_Alteracao = SqlFunction.getIndex(() => Data_Alteracao, dr, alias);
            Solicitar_Ticket = SqlFunction.getIndex(() => Solicitar_Ticket, dr, alias);
            Solicitar_Impressora = SqlFunction.getIndex(() => Solicitar_Impressora, dr, alias);
            Imprime_Agrupado = SqlFunction.getIndex(() => Imprime_Agrupado, dr, alias);
            Layout_Ticket__Ide = SqlFunction.getIndex(() => Layout_Ticket__Ide, dr, alias);
            Solicita_Liberar_Movimento = SqlFunction.getIndex(() => Solicita_Liberar_Movimento, dr, alias);
            Tipo_Baixa_Estoque = SqlFunction.getIndex(() => Tipo_Baixa_Estoque, dr, alias);
            Permite_Baixa_Parcial_Estoque = SqlFunction.getIndex(() => Permite_Baixa_Parcial_Estoque, dr, alias);
            Emitir_NF_Sem_Receb = SqlFunction.getIndex(() => Emitir_NF_Sem_Receb, dr, alias);
            Permite_Abertura_OS = SqlFunction.getIndex(() => Permite_Abertura_OS, dr, alias);
            Layout_Ticket_OS__Ide = SqlFunction.getIndex(() => Layout_Ticket_OS__Ide, dr, alias);
            PermiteEmitirCfe = SqlFunction.getIndex(() => PermiteEmitirCfe, dr, alias);
            CalculaISS = SqlFunction.getIndex(() => CalculaISS, dr, alias);
            PermiteEmitirNFSe = SqlFunction.getIndex(() => PermiteEmitirNFSe, dr, alias);
            LayoutTicketCozinha__Ide = SqlFunction.getIndex(() => LayoutTicketCozinha__Ide, dr, alias);
            LayoutTicketCozinhaCancelamento__Ide = SqlFunction.getIndex(() => LayoutTicketCozinhaCancelamento__Ide, dr, alias);
            Inativo = SqlFunction.getIndex(() => Inativo, dr, alias);
            Descricao = SqlFunction.getIndex(() => Descricao, dr, alias);
            ImprimeAgrupadoCozinha = SqlFunction.getIndex(() => ImprimeAgrupadoCozinha, dr, alias);
            LayoutNFe__Ide = SqlFunction.getIndex(() => LayoutNFe__Ide, dr, alias);
            // After the last lookup every field refers to dr; fill can now be called for each row
            // this reader returns.
            LayoutCarne__Ide = SqlFunction.getIndex(() => LayoutCarne__Ide, dr, alias);
        }


        /// <summary>
        /// Prepares both this record and the nested layout record for fillJoin on the same reader,
        /// and has to be called before fillJoin on each new reader.
        /// </summary>
        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // The alias given by the caller applies to the Operacao columns only.
            this.buildIndex(dr, alias);
            // The nested record is indexed with no alias, so its columns are looked up with its
            // default lookup, whatever alias was passed for the Operacao columns.
            LayoutImpressaoDR.buildIndex(dr);
        }

        /// <summary>
        /// Select list of every mapped column in field order. It takes the same optional alias as
        /// buildIndex, whose lookups also go through that alias, so a query selected with a given
        /// alias is indexed with the same one.
        /// </summary>
        public override string allFields(string alias = null) =>
            $@"
                {SqlField.get(() => Codigo, alias)},
                {SqlField.get(() => Entrada_Saida, alias)},
                {SqlField.get(() => Nome, alias)},
                {SqlField.get(() => Estoque, alias)},
                {SqlField.get(() => Financeiro, alias)},
                {SqlField.get(() => Comissao, alias)},
                {SqlField.get(() => TotalSomaComissao, alias)},
                {SqlField.get(() => Nota, alias)},
                {SqlField.get(() => CupomFiscal, alias)},
                {SqlField.get(() => Tipo, alias)},
                {SqlField.get(() => PercAproveitamento, alias)},
                {SqlField.get(() => DetalheNFe, alias)},
                {SqlField.get(() => DetalheTicket, alias)},
                {SqlField.get(() => CalculaICMS, alias)},
                {SqlField.get(() => CalculaIPI, alias)},
                {SqlField.get(() => CalculaPIS, alias)},
                {SqlField.get(() => CalculaCOFINS, alias)},
                {SqlField.get(() => ObsFiscais, alias)},
                {SqlField.get(() => ObsNFCe, alias)},
                {SqlField.get(() => Ticket, alias)},
                {SqlField.get(() => Data_Alteracao, alias)},
                {SqlField.get(() => Solicitar_Ticket, alias)},
                {SqlField.get(() => Solicitar_Impressora, alias)},
                {SqlField.get(() => Imprime_Agrupado, alias)},
                {SqlField.get(() => Layout_Ticket__Ide, alias)},
                {SqlField.get(() => Solicita_Liberar_Movimento, alias)},
                {SqlField.get(() => Tipo_Baixa_Estoque, alias)},
                {SqlField.get(() => Permite_Baixa_Parcial_Estoque, alias)},
                {SqlField.get(() => Emitir_NF_Sem_Receb, alias)},
                {SqlField.get(() => Permite_Abertura_OS, alias)},
                {SqlField.get(() => Layout_Ticket_OS__Ide, alias)},
                {SqlField.get(() => PermiteEmitirCfe, alias)},
                {SqlField.get(() => CalculaISS, alias)},
                {SqlField.get(() => PermiteEmitirNFSe, alias)},
                {SqlField.get(() => LayoutTicketCozinha__Ide, alias)},
                {SqlField.get(() => LayoutTicketCozinhaCancelamento__Ide, alias)},
                {SqlField.get(() => Inativo, alias)},
                {SqlField.get(() => Descricao, alias)},
                {SqlField.get(() => ImprimeAgrupadoCozinha, alias)},
                {SqlField.get(() => LayoutNFe__Ide, alias)},
                {SqlField.get(() => LayoutCarne__Ide, alias)}
                ";

        /// <summary>
        /// Bare table name, with no alias attached.
        /// </summary>
        public override string TABLE_NAME { get; } = "Operacao";
        /// <summary>
        /// Table name already joined to its alias with AS, in the form a FROM clause takes; the
        /// alias text is fixed by this initializer and is the same for every instance.
        /// </summary>
        public override String TABLE_ALIAS { get; } = "Operacao AS OperacaoCoreDR";
    }
}
