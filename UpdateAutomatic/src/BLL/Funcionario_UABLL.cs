/*
 * Moves each employee's individual permissions into the group-based permission tables by building
 * SQL text and running it through AtualizaBancoBLL. getAllWithFill loads employees and attaches
 * their general, branch and operation permission lists. migrarPermissoesGrupos then handles one
 * employee. It skips anyone already in a group or with nothing to move, points superusers at the
 * default group, and otherwise builds a dedicated group. Building a group follows a fixed order:
 * insert the group, read its Ide back by name, insert the child rows, then update the employee.
 * Most statements sit inside IF EXISTS checks on INFORMATION_SCHEMA, so they do nothing when the
 * target table has no columns.
 */
using DAL;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;
using static Util.Enumerators.Registro;

namespace BLL
{
    public class Funcionario_UABLL
    {
        public static List<Funcionario> getAllWithFill()
        {
            // fill modifies the employees in place, so the list returned is the same one the DAL
            // produced.
            return fill(Funcionario_UADAL.getAllFuncionarios());
        }

        /// <summary>
        /// Retorna o Grupo de Permissão com o nome 'Padrão'
        /// </summary>
        public static Guid getPermissaoGrupoDefault()
        {
            // Only a row flagged Padrao = 'True' and named 'Padrão' matches. If the returned text
            // is not a GUID, for example when nothing matched, Guid.Parse throws a
            // FormatException.
            string sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Permissao_Grupo') 
                               BEGIN
                                   SELECT Ide 
                                   FROM Permissao_Grupo
                                   WHERE Padrao = 'True' AND
                                   Nome = 'Padrão'
                               END";
            return Guid.Parse(AtualizaBancoBLL.runReturnString(sql));

        }

        /// <summary>
        /// Retora a Permissão_Grupo do funcionário
        /// </summary>
        /// <param name="selObj">Funcionário Selecionado</param>
        public static Guid getPermissaoGrupoByCodFuncionario(Funcionario selObj)
        {
            // The group is found by the same name that gerarPermissao_Grupo inserts: 'Permissões
            // funcionário ' plus the employee Codigo (Codigo 42 gives 'Permissões funcionário
            // 42'). Both strings must be changed together.
            string sql = @"IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Permissao_Grupo') 
                               BEGIN
                                   SELECT Ide 
                                   FROM Permissao_Grupo
                                   WHERE Nome = 'Permissões funcionário " + selObj.Codigo.ToString() + "'" + "END";
            string getGrupoBySql = AtualizaBancoBLL.runReturnString(sql);
            return Guid.Parse(getGrupoBySql);
        }

        /// <summary>
        /// Retorna o próximo Codigo para a Permissao_Grupo
        /// </summary>
        public static int getLastCodigoPermissaoGrupo()
        {
            string sql = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Permissao_Grupo') 
                               BEGIN
                                   SELECT MAX(Codigo) 
                                   FROM Permissao_Grupo
                               END";
            string ultimoCodigo = AtualizaBancoBLL.runReturnString(sql);
            // Empty text is taken to mean there are no groups yet, so numbering starts at 1.
            // Otherwise the next number is the maximum plus one, e.g. "7" gives 8. Text that is
            // not numeric makes int.Parse throw.
            int novoCodigo = ultimoCodigo.Equals(string.Empty) ? 1 : int.Parse(ultimoCodigo) + 1;
            return novoCodigo;
        }

        #region Lists
        /// <summary>
        /// The three fill methods pass straight through to the DAL with the employee as argument.
        /// </summary>
        public static List<FuncionarioPermissao> fillPermissoes(Funcionario selObj)
        {
            return Funcionario_UADAL.getPermissoes(selObj);
        }

        public static List<Funcionario_Filial> fillPermissoesFilial(Funcionario selObj)
        {
            return Funcionario_UADAL.getPermissoesFilial(selObj);
        }

        public static List<Funcionario_Operacao> fillPermissoesOperacao(Funcionario selObj)
        {
            return Funcionario_UADAL.getPermissoesOperacao(selObj);
        }

        public static List<Funcionario> fill(List<Funcionario> list)
        {
            // Each employee costs three DAL calls, so a list of n employees triggers 3n lookups.
            foreach (var i in list)
            {
                i.Permissoes = fillPermissoes(i);
                i.PermissaoFilial = fillPermissoesFilial(i);
                i.PermissaoOperacao = fillPermissoesOperacao(i);
            }
            return list;
        }
        #endregion

        /// <summary>
        /// Verifica se o funcionario tem alguma permissao
        /// </summary>
        /// <param name="selObj">Funcionario Selecionado</param>
        /// <returns>True = não tem nenhuma; False = tem alguma</returns>
        private static bool hasAnyFuncionarioPermissao(Funcionario selObj)
        {
            // Returns true when there is nothing to migrate: all three lists are empty and the
            // employee is not a superuser. The lists must already be filled, because calling Count
            // on a null list throws.
            if (selObj.PermissaoFilial.Count.Equals(0) &&
                selObj.PermissaoOperacao.Count.Equals(0) &&
                selObj.Permissoes.Count.Equals(0) &&
                !selObj.Superusuario)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Migra as permissões antigas de funcionários para o novo grupo de permissões.
        /// </summary>
        /// <param name="selObj">Funcionario Selecionado</param>
        public static void migrarPermissoesGrupos(Funcionario selObj)
        {
            // Guid.Empty means the employee has no group yet. A superuser always passes the
            // nothing-to-migrate check, so a superuser without a group reaches the next branch
            // even when their lists are empty.
            if (!selObj.Permissao_Grupo__Ide.Equals(Guid.Empty) ||
                hasAnyFuncionarioPermissao(selObj))
            {
                //Já está no grupo ou não tem nenhuma permissão.
                return;
            }
            else if (selObj.Superusuario)
            {
                //Coloca o funcionario para o grupo Padrão
                string sUpdate = "UPDATE Funcionario SET Permissao_Grupo__Ide = '" + getPermissaoGrupoDefault() + "' WHERE Ide = '" + selObj.Ide.ToString() + "'";
                // Superusers get no group of their own; only their Permissao_Grupo__Ide is changed
                // to the default group. Unlike updateFuncionario, this update has no
                // table-existence check.
                AtualizaBancoBLL.runCommandDB(sUpdate);
            }
            else
            {
                gerarPermissao_Grupo(selObj);
            }
        }

        /// <summary>
        /// Método para criar e migrar as Permissões Antigas do Funcionário para o novo sistema de grupos de permissões 
        /// </summary>
        /// <param name="selObj">Funcionario Selecionado</param>
        public static void gerarPermissao_Grupo(Funcionario selObj)
        {
            #region Tabela Permissao_Grupo
            // The NOT EXISTS guard reuses an earlier group with the same name, so running this
            // twice for one employee creates one group. The next Codigo is still computed on every
            // call. The child inserts below have no such guard, so each call adds new child rows.
            // Acessa_Todas_Filiais is written as the text 'True' or 'False'.
            string sqlIns = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Permissao_Grupo') " +
                            "BEGIN IF NOT EXISTS(SELECT * FROM Permissao_Grupo WHERE Nome = 'Permissões funcionário " + selObj.Codigo.ToString() + "') " +
                            "INSERT INTO Permissao_Grupo (Ide, Codigo, Nome, Superusuario, Padrao, Data_Alteracao, Status, Acessa_Todas_Filiais) VALUES " +
                            "(NEWID(), " + getLastCodigoPermissaoGrupo().ToString() + ", 'Permissões funcionário " + selObj.Codigo.ToString() + "', 'False', 'False', SYSDATETIME(), 0, '" + selObj.Acessa_Todas_Filiais.ToString() + "') " +
                            "END";
            AtualizaBancoBLL.runCommandDB(sqlIns);
            // retorna o grupo_ide
            Guid grupo_ide = getPermissaoGrupoByCodFuncionario(selObj);
            #endregion

            #region Tabela Permissao_Grupo_Filial
            if (selObj.PermissaoFilial != null && selObj.PermissaoFilial.Count > 0)
            {
                // Branch and operation rows whose Status is Excluido are not migrated. General
                // permissions have no status filter; instead gerarPermissoes drops rows that have
                // no flags set.
                foreach (var i in selObj.PermissaoFilial.Where(i => !i.Status.Equals((int)Status.Excluido)))
                {
                    gerarPermissao_Grupo_Filial(i, grupo_ide);
                }
            }
            #endregion

            #region Tabela Permissao_Grupo_Operacao
            if (selObj.PermissaoOperacao != null && selObj.PermissaoOperacao.Count > 0)
            {
                foreach (var i in selObj.PermissaoOperacao.Where(i => !i.Status.Equals((int)Status.Excluido)))
                {
                    gerarPermissao_Grupo_Operacao(i, grupo_ide);
                }
            }
            #endregion

            #region Tabela Permissao
            if (selObj.Permissoes != null && selObj.Permissoes.Count > 0)
            {
                foreach (var i in selObj.Permissoes)
                {
                    gerarPermissoes(i, grupo_ide);
                }
            }
            #endregion

            #region Update Funcionario para o Grupo de Permissão
            // The employee is updated last. If an earlier step throws, Permissao_Grupo__Ide stays
            // Empty, and a later call to migrarPermissoesGrupos will try the migration again.
            updateFuncionario(selObj, grupo_ide);
            #endregion
        }

        /// <summary>
        /// Migra as Permissões da Acessa_Todas_Filiais
        /// </summary>
        /// <param name="selObj">Funcionario_Filial Selecionado</param>
        public static void gerarPermissao_Grupo_Filial(Funcionario_Filial selObj, Guid permissao_grupo)
        {
            // Each branch row becomes a group row with Status 0 and the current server time.
            // Apenas_Relatorio is written as the text 'True' or 'False'.
            string sqlIns = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Permissao_Grupo_Filial') " +
                           "BEGIN INSERT INTO Permissao_Grupo_Filial (Ide, Grupo__Ide, Filial__Codigo, Apenas_Relatorio, Data_Alteracao, Status) VALUES " +
                           "(NEWID(), '" + permissao_grupo.ToString() + "', " + selObj.Filial__Codigo.ToString() + ", " + "'" + selObj.Apenas_Relatorio.ToString() + "', SYSDATETIME(), 0) " +
                           "END";
            AtualizaBancoBLL.runCommandDB(sqlIns);
        }

        /// <summary>
        /// Migra as Permissões dos grupos Permissao_Grupo_Operacao
        /// </summary>
        /// <param name="selObj">Funcionario_Operacao Selecionado</param>
        public static void gerarPermissao_Grupo_Operacao(Funcionario_Operacao selObj, Guid permissao_grupo)
        {
            string sqlIns = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Permissao_Grupo_Operacao') " +
                            "BEGIN INSERT INTO Permissao_Grupo_Operacao (Ide, Grupo__Ide, Operacao__Codigo, Data_Alteracao, Status) VALUES " +
                            "(NEWID(), '" + permissao_grupo.ToString() + "', " + selObj.Operacao__Codigo.ToString() + ", SYSDATETIME(), 0) " +
                            "END";
            AtualizaBancoBLL.runCommandDB(sqlIns);
        }

        /// <summary>
        /// Migra as Permissões de Processos
        /// </summary>
        /// <param name="selObj">Funcionario_Permissao Selecionado</param>
        public static void gerarPermissoes(FuncionarioPermissao selObj, Guid permissao_grupo)
        {
            // A permission with none of its four flags set produces a value of 0, and no Permissao
            // row is written for it.
            int PermissaoTipo = tipoPermissao_Bitwise(selObj);
            if (PermissaoTipo > 0)
            {
                #region InsertSQL
                string sqlIns = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Permissao') " +
                               "BEGIN INSERT INTO Permissao (Ide, Grupo__Ide, Permissao_Id, Permissao_Tipo, Data_Alteracao, Status) VALUES " +
                               "(NEWID(), '" + permissao_grupo.ToString() + "', " + selObj.PermissaoID.ToString() + ", " + PermissaoTipo.ToString() + ", SYSDATETIME(), 0) " +
                               "END";
                AtualizaBancoBLL.runCommandDB(sqlIns);
                #endregion
            }
        }

        /// <summary>
        /// Salva a Permissão do Tipo correto
        /// </summary>
        /// <param name="selObj">Funcionario_Permissao Selecionado</param>
        public static int tipoPermissao_Bitwise(FuncionarioPermissao selObj)
        {
            // Combines the flags as bits: Acessar = 1, Gravar = 2, Apagar = 4, Permitir = 8. For
            // example, Acessar plus Apagar gives 5, and all four give 15. With every flag false
            // the result is 0.
            int novaPermissao = 0;
            if (!selObj.Acessar && !selObj.Gravar && !selObj.Permitir && !selObj.Apagar)
            {
                novaPermissao = 0;
            }
            else
            {
                if (selObj.Acessar) novaPermissao += 1;
                if (selObj.Gravar) novaPermissao += 2;
                if (selObj.Permitir) novaPermissao += 8;
                if (selObj.Apagar) novaPermissao += 4;
            }
            return novaPermissao;
        }

        /// <summary>
        /// update Funcionario Permissao_Grupo__Ide
        /// </summary>
        /// <param name="selObj">Funcionario Selecionado</param>
        public static void updateFuncionario(Funcionario selObj, Guid permissao_grupo)
        {
            #region updateFuncionario
            // Sets the employee's group by matching on Ide, and only when the Funcionario table
            // has columns.
            string sqlIns = @"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Funcionario') " +
                "BEGIN UPDATE Funcionario SET Permissao_Grupo__Ide =  '" + permissao_grupo.ToString() + "' WHERE Ide = '" + selObj.Ide.ToString() + "' END";
            AtualizaBancoBLL.runCommandDB(sqlIns);
            #endregion
        }
    }
}
