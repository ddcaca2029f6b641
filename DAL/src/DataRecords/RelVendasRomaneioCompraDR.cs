/*
 * Maps each row of a report query onto a RelVendasRomaneioCompra object. Each object holds a
 * client's name fields, code and address parts, plus a movement's sequence number and final total.
 * buildIndex resolves each column position from Cli_ForDR or MovimentoDR member names and keeps it
 * in the int fields. fill converts one row through those positions, so buildIndex has to run on
 * the reader first. fillJoin and buildIndexJoin call the same two methods.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class RelVendasRomaneioCompraDR : DataRecord<RelVendasRomaneioCompra>
    {
        /// <summary>
        /// These reader positions are set by buildIndex and read by fill. Each is 0 until
        /// buildIndex runs, so an earlier fill would pass 0 for every property.
        /// </summary>
        public int NomeCliente;
        public int FantasiaCliente;
        public int CodigoCliente;
        /// <summary>
        /// These nested records only lend member names to the lookups in buildIndex, and their own
        /// fields are left unchanged.
        /// </summary>
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Cli_ForDR Cli_ForDR = new Cli_ForDR();
        public int Sequencia;
        public int Total;
        public int Endereco;
        public int Numero;
        public int Complemento;
        public int Bairro;
        public int Cidade;
        public int Uf;
        public int Cep;
        public override string TABLE_NAME
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string TABLE_ALIAS
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string PK
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }

        public override string allInsert()
        {
            throw new NotImplementedException();
        }

        public override string allInsertValues()
        {
            throw new NotImplementedException();
        }

        public override string allUpdateValues()
        {
            throw new NotImplementedException();
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // The client and address columns are resolved from Cli_ForDR's member names, and each
            // lookup receives the given alias.
            NomeCliente = SqlFunction.getIndex(() => Cli_ForDR.Nome, dr, alias);
            FantasiaCliente = SqlFunction.getIndex(() => Cli_ForDR.Fantasia, dr, alias);
            CodigoCliente = SqlFunction.getIndex(() => Cli_ForDR.Codigo, dr, alias);
            Endereco = SqlFunction.getIndex(() => Cli_ForDR.Endereco, dr, alias);
            Numero = SqlFunction.getIndex(() => Cli_ForDR.Numero, dr, alias);
            Complemento = SqlFunction.getIndex(() => Cli_ForDR.Complemento, dr, alias);
            Bairro = SqlFunction.getIndex(() => Cli_ForDR.Bairro, dr, alias);
            Cidade = SqlFunction.getIndex(() => Cli_ForDR.Cidade, dr, alias);
            Uf = SqlFunction.getIndex(() => Cli_ForDR.UF, dr, alias);
            Cep = SqlFunction.getIndex(() => Cli_ForDR.CEP, dr, alias);
            // Sequencia and Total are resolved through MovimentoDR, with Total taken from its
            // Total_Final member.
            Sequencia = SqlFunction.getIndex(() => MovimentoDR.Sequencia, dr, alias);
            Total = SqlFunction.getIndex(() => MovimentoDR.Total_Final, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);
        }

        public override RelVendasRomaneioCompra fill(SqlDataReader dr)
        {
            var objeto = new RelVendasRomaneioCompra();
            objeto.NomeCliente = dr.toString(NomeCliente);
            objeto.FantasiaCliente = dr.toString(FantasiaCliente);
            // CodigoCliente is read as a long, while Sequencia below is an int. The address parts,
            // Numero and Cep included, are read as strings.
            objeto.CodigoCliente = dr.toLong(CodigoCliente);
            objeto.Endereco = dr.toString(Endereco);
            objeto.Numero = dr.toString(Numero);
            objeto.Complemento = dr.toString(Complemento);
            objeto.Bairro = dr.toString(Bairro);
            objeto.Cidade = dr.toString(Cidade);
            objeto.Uf = dr.toString(Uf);
            objeto.Cep = dr.toString(Cep);

            objeto.Sequencia = dr.toInt(Sequencia);
            objeto.Total = dr.toDecimal(Total);
            return objeto;
        }

        public override RelVendasRomaneioCompra fillJoin(SqlDataReader dr)
        {
            // Returns the object built by fill unchanged.
            return fill(dr);
        }
        public override SqlParameter[] getParameters(RelVendasRomaneioCompra obj)
        {
            throw new NotImplementedException();
        }
    }
}
