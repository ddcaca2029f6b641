/*
 * Loads employees and, for a given employee, their permission, operation and Filial rows from four
 * tables, each read only if that table exists. Each get method runs SELECT * guarded by an
 * INFORMATION_SCHEMA check, so a table that is absent yields an empty list instead of an error.
 * For every row, the get method first stores the ordinals of the columns that are present in
 * static fields, then calls its fill method, which reads only those columns and skips NULLs. The
 * fill methods therefore depend on ordinals set just before them on the same reader, and every
 * call to the class shares those fields.
 */
using Entity;
using Util.Extensions;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    public class Funcionario_UADAL
    {
        
        #region Funcionarios - All
        /// <summary>
        /// Returns every Funcionario row ordered by Codigo. The three methods below each take one
        /// of these objects and use its Ide.
        /// </summary>
        public static List<Funcionario> getAllFuncionarios()
        {
            List<Funcionario> list = new List<Funcionario>();
            SqlDataReader dr = null;

            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    // The SELECT runs only when INFORMATION_SCHEMA.COLUMNS lists a column of table
                    // Funcionario. Otherwise the batch returns no result set, no row is read, and
                    // the list stays empty.
                    string sql = @"IF EXISTS(SELECT * 
                                  FROM INFORMATION_SCHEMA.COLUMNS 
                                  WHERE TABLE_NAME = 'Funcionario')
                                  BEGIN
                                        SELECT *
                                        FROM Funcionario
                                        ORDER BY Codigo
                                  END";

                    SqlCommand cm = new SqlCommand(sql, cn);
                    cn.Open();

                    dr = cm.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                    while (dr.Read()) {

                        Funcionario obj = new Funcionario();
                        
                        // Ordinals are looked up by name, so the code works whatever the column
                        // order or extra columns of the table. A column that hasColumn reports as
                        // missing keeps its previous ordinal, which fillCabecalho never reads
                        // because it repeats the same check.
                        if (dr.hasColumn("Codigo")) f_Codigo = dr.GetOrdinal("Codigo");
                        if (dr.hasColumn("Superusuario")) f_Superusuario = dr.GetOrdinal("Superusuario");
                        if (dr.hasColumn("Acessa_Todas_Filiais")) f_Acessa_Todas_Filiais = dr.GetOrdinal("Acessa_Todas_Filiais");
                        if (dr.hasColumn("Ide")) f_Ide = dr.GetOrdinal("Ide");
                        if (dr.hasColumn("Permissao_Grupo__Ide")) f_Permissao_Grupo__Ide = dr.GetOrdinal("Permissao_Grupo__Ide");
                        if (dr.hasColumn("Status")) f_Status = dr.GetOrdinal("Status");

                        // fillCabecalho must run after the ordinal lookups above, because it reads
                        // the static f_ fields they just set.
                        obj = fillCabecalho(dr);
                        list.Add(obj);
                    }
                }
                catch { throw; }
                finally
                {
                    if (dr != null) dr.Close();
                    cn.Close();
                }
            }
            return list;
        }
        #endregion
        #region Funcionarios - FillCabecalho
        /// <summary>
        /// Each property is set only when its column exists and is not NULL; otherwise it keeps the
        /// value a new Funcionario starts with. For example, a row with Status NULL leaves
        /// aux.Status untouched.
        /// </summary>
        private static Funcionario fillCabecalho(SqlDataReader dr)
        {
            Funcionario aux = new Funcionario();


            // When present, Codigo and Status must be int columns, Ide and Permissao_Grupo__Ide
            // uniqueidentifier, and the two flags bit. Any other type makes the typed getter
            // throw.
            if (dr.hasColumn("Codigo")) if (!(dr[f_Codigo] == DBNull.Value)) aux.Codigo = dr.GetInt32(f_Codigo);
            if (dr.hasColumn("Superusuario")) if (!(dr[f_Superusuario] == DBNull.Value)) aux.Superusuario = dr.GetBoolean(f_Superusuario);
            if (dr.hasColumn("Acessa_Todas_Filiais")) if (!(dr[f_Acessa_Todas_Filiais] == DBNull.Value)) aux.Acessa_Todas_Filiais = dr.GetBoolean(f_Acessa_Todas_Filiais);
            if (dr.hasColumn("Ide")) if (!(dr[f_Ide] == DBNull.Value)) aux.Ide = dr.GetGuid(f_Ide);
            if (dr.hasColumn("Permissao_Grupo__Ide")) if (!(dr[f_Permissao_Grupo__Ide] == DBNull.Value)) aux.Permissao_Grupo__Ide = dr.GetGuid(f_Permissao_Grupo__Ide);
            if (dr.hasColumn("Status")) if (!(dr[f_Status] == DBNull.Value)) aux.Status = dr.GetInt32(f_Status);

            return aux;
        }
        #endregion
        #region Funcionarios - Permissoes
        /// <summary>
        /// Reads the FuncionariosPermissoes rows linked to selObj.Ide. selObj must be non-null, and
        /// an employee with no rows gives an empty list.
        /// </summary>
        public static List<FuncionarioPermissao> getPermissoes(Funcionario selObj) {

            List<FuncionarioPermissao> list = new List<FuncionarioPermissao>();
            SqlDataReader dr = null;

            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    // Same guard as the employee query: when FuncionariosPermissoes has no columns
                    // listed, no rows come back.
                    string sql = @"IF EXISTS(SELECT * 
                                  FROM INFORMATION_SCHEMA.COLUMNS 
                                  WHERE TABLE_NAME = 'FuncionariosPermissoes')
                                  BEGIN
                                        SELECT *
                                        FROM FuncionariosPermissoes
                                        WHERE (Funcionario__Ide = @Ide)
                                  END";

                    SqlCommand cm = new SqlCommand(sql, cn);
                    // The parameter is typed UniqueIdentifier, so the Guid in selObj.Ide is
                    // compared directly with Funcionario__Ide.
                    cm.Parameters.Add("@Ide", System.Data.SqlDbType.UniqueIdentifier).Value = selObj.Ide;

                    cn.Open();
                    dr = cm.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                    while (dr.Read()) { 

                        FuncionarioPermissao obj = new FuncionarioPermissao();

                        // As in the employee query, GetOrdinal is called only after a hasColumn
                        // check, so fillPermissoes can skip any column that is missing.
                        if (dr.hasColumn("PermissaoID")) fp_PermissaoID = dr.GetOrdinal("PermissaoID");
                        if (dr.hasColumn("Acessar")) fp_Acessar = dr.GetOrdinal("Acessar");
                        if (dr.hasColumn("Gravar")) fp_Gravar = dr.GetOrdinal("Gravar");
                        if (dr.hasColumn("Apagar")) fp_Apagar = dr.GetOrdinal("Apagar");
                        if (dr.hasColumn("Permitir")) fp_Permitir = dr.GetOrdinal("Permitir");
                        if (dr.hasColumn("Funcionario__Ide")) fp_Funcionario__Ide = dr.GetOrdinal("Funcionario__Ide");

                        // Relies on the fp_ ordinals that were just set for this reader.
                        obj = fillPermissoes(dr);
                        list.Add(obj);
                    }
                }
                catch { throw; }
                finally
                {
                    if (dr != null) dr.Close();
                    cn.Close();
                }
            }
            return list;
        }

        /// <summary>
        /// Maps PermissaoID (int), the four bit flags and Funcionario__Ide (uniqueidentifier),
        /// skipping absent or NULL columns in the same way as fillCabecalho.
        /// </summary>
        private static FuncionarioPermissao fillPermissoes(SqlDataReader dr) 
        {
            FuncionarioPermissao aux = new FuncionarioPermissao();

            if (dr.hasColumn("PermissaoID")) if (!(dr[fp_PermissaoID] == DBNull.Value)) aux.PermissaoID = dr.GetInt32(fp_PermissaoID);
            if (dr.hasColumn("Acessar")) if (!(dr[fp_Acessar] == DBNull.Value)) aux.Acessar = dr.GetBoolean(fp_Acessar);
            if (dr.hasColumn("Gravar")) if (!(dr[fp_Gravar] == DBNull.Value)) aux.Gravar = dr.GetBoolean(fp_Gravar);
            if (dr.hasColumn("Apagar")) if (!(dr[fp_Apagar] == DBNull.Value)) aux.Apagar = dr.GetBoolean(fp_Apagar);
            if (dr.hasColumn("Permitir")) if (!(dr[fp_Permitir] == DBNull.Value)) aux.Permitir = dr.GetBoolean(fp_Permitir);
            if (dr.hasColumn("Funcionario__Ide")) if (!(dr[fp_Funcionario__Ide] == DBNull.Value)) aux.Funcionario__Ide = dr.GetGuid(fp_Funcionario__Ide);

            return aux;
        }
        #endregion

        #region Funcionarios - Operacoes
        /// <summary>
        /// Reads the Funcionario_Operacao rows for selObj.Ide behind the same table-existence
        /// guard. No table or no rows gives an empty list.
        /// </summary>
        public static List<Funcionario_Operacao> getPermissoesOperacao(Funcionario selObj)
        {

            List<Funcionario_Operacao> list = new List<Funcionario_Operacao>();
            SqlDataReader dr = null;

            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    string sql = @"IF EXISTS(SELECT * 
                                  FROM INFORMATION_SCHEMA.COLUMNS 
                                  WHERE TABLE_NAME = 'Funcionario_Operacao')
                                  BEGIN
                                        SELECT *
                                        FROM Funcionario_Operacao
                                        WHERE (Funcionario__Ide = @Ide)
                                  END";

                    SqlCommand cm = new SqlCommand(sql, cn);
                    // Typed as UniqueIdentifier, as in getPermissoes.
                    cm.Parameters.Add("@Ide", System.Data.SqlDbType.UniqueIdentifier).Value = selObj.Ide;

                    cn.Open();
                    dr = cm.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                    while (dr.Read())
                    {

                        Funcionario_Operacao obj = new Funcionario_Operacao();

                        // GetOrdinal is called only for existing columns, matching the hasColumn
                        // checks inside the fill method.
                        if (dr.hasColumn("Operacao__Codigo")) fo_Operacao__Codigo = dr.GetOrdinal("Operacao__Codigo");
                        if (dr.hasColumn("Status")) fo_Status = dr.GetOrdinal("Status");
                        if (dr.hasColumn("Funcionario__Ide")) fo_Funcionario__Ide = dr.GetOrdinal("Funcionario__Ide");

                        obj = fillPermissoesOperacao(dr);
                        list.Add(obj);
                    }
                }
                catch { throw; }
                finally
                {
                    if (dr != null) dr.Close();
                    cn.Close();
                }
            }
            return list;
        }

        /// <summary>
        /// Maps only Operacao__Codigo and Status, both of which must be int columns when present.
        /// Funcionario__Ide is not copied into the result.
        /// </summary>
        private static Funcionario_Operacao fillPermissoesOperacao(SqlDataReader dr)
        {
            Funcionario_Operacao aux = new Funcionario_Operacao();

            if (dr.hasColumn("Operacao__Codigo")) if (!(dr[fo_Operacao__Codigo] == DBNull.Value)) aux.Operacao__Codigo = dr.GetInt32(fo_Operacao__Codigo);
            if (dr.hasColumn("Status")) if (!(dr[fo_Status] == DBNull.Value)) aux.Status = dr.GetInt32(fo_Status);            

            return aux;
        }
        #endregion

        #region Funcionarios - Filial
        /// <summary>
        /// Reads the Funcionario_Filial rows for selObj.Ide behind the same table-existence guard,
        /// returning an empty list when the table or its rows are missing.
        /// </summary>
        public static List<Funcionario_Filial> getPermissoesFilial(Funcionario selObj)
        {

            List<Funcionario_Filial> list = new List<Funcionario_Filial>();
            SqlDataReader dr = null;

            using (SqlConnection cn = new SqlConnection(Entity.Connection.getCon()))
            {
                try
                {
                    string sql = @"IF EXISTS(SELECT * 
                                  FROM INFORMATION_SCHEMA.COLUMNS 
                                  WHERE TABLE_NAME = 'Funcionario_Filial')
                                  BEGIN
                                        SELECT *
                                        FROM Funcionario_Filial
                                        WHERE (Funcionario__Ide = @Ide)
                                  END";

                    SqlCommand cm = new SqlCommand(sql, cn);
                    cm.Parameters.Add("@Ide", System.Data.SqlDbType.UniqueIdentifier).Value = selObj.Ide;

                    cn.Open();
                    dr = cm.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                    while (dr.Read())
                    {

                        Funcionario_Filial obj = new Funcionario_Filial();

                        // GetOrdinal is called only for existing columns, matching the hasColumn
                        // checks inside the fill method.
                        if (dr.hasColumn("Filial__Codigo")) ff_Filial__Codigo = dr.GetOrdinal("Filial__Codigo");
                        if (dr.hasColumn("Apenas_Relatorio")) ff_Apenas_Relatorio = dr.GetOrdinal("Apenas_Relatorio");
                        if (dr.hasColumn("Status")) ff_Status = dr.GetOrdinal("Status");

                        obj = fillPermissoesFilial(dr);
                        list.Add(obj);
                    }
                }
                catch { throw; }
                finally
                {
                    if (dr != null) dr.Close();
                    cn.Close();
                }
            }
            return list;
        }

        /// <summary>
        /// Maps Filial__Codigo, Apenas_Relatorio and Status, skipping absent or NULL columns.
        /// Apenas_Relatorio must be bit and the other two int.
        /// </summary>
        private static Funcionario_Filial fillPermissoesFilial(SqlDataReader dr)
        {
            Funcionario_Filial aux = new Funcionario_Filial();

            if (dr.hasColumn("Filial__Codigo")) if (!(dr[ff_Filial__Codigo] == DBNull.Value)) aux.Filial__Codigo = dr.GetInt32(ff_Filial__Codigo);
            if (dr.hasColumn("Apenas_Relatorio")) if (!(dr[ff_Apenas_Relatorio] == DBNull.Value)) aux.Apenas_Relatorio = dr.GetBoolean(ff_Apenas_Relatorio);
            if (dr.hasColumn("Status")) if (!(dr[ff_Status] == DBNull.Value)) aux.Status = dr.GetInt32(ff_Status);

            return aux;
        }
        #endregion
        #region Funcionarios - Propriedades Indices
        /// <summary>
        /// Column ordinals shared across calls: f_ for Funcionario, fp_ for FuncionariosPermissoes,
        /// fo_ for Funcionario_Operacao and ff_ for Funcionario_Filial. Each get method writes its
        /// group before every fill call, and because the fields are static, every call to the class
        /// writes the same fields.
        /// </summary>
        static int f_Codigo;
        static int f_Superusuario;
        static int f_Acessa_Todas_Filiais;
        static int f_Ide;
        static int f_Permissao_Grupo__Ide;
        static int f_Status;

        static int fp_PermissaoID;
        static int fp_Acessar;
        static int fp_Gravar;
        static int fp_Apagar;
        static int fp_Permitir;
        static int fp_Funcionario__Ide;

        static int fo_Operacao__Codigo;
        static int fo_Status;
        static int fo_Funcionario__Ide;

        static int ff_Filial__Codigo;
        static int ff_Apenas_Relatorio;
        static int ff_Status;
        #endregion
    }
}
