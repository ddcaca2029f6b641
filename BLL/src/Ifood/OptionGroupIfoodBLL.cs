using ApiIfood.Providers;
using ApiIfood.Requests;
using ApiIfood.Responses;
using DAL;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Util;
using Util.Extensions;

namespace BLL.Ifood {
    public class OptionGroupIfoodBLL {

        private static readonly HashSet<string> gruposInseridos = new HashSet<string>();

        public static void syncComplementos(List<Adicional> listAdicionais) {

            IfoodBLL.insertLog("> Iniciando sincronia Option-Groups...", true);
            if (!listAdicionais.Any())
                IfoodBLL.insertLog(">------ Não foram encontrados registros para serem sincronizados.", false);
            else {
                // Distinct marketplace ids of parent products; items whose parent has no IdIfood
                // are left out, so their option groups are never looked up again below.
                List<string> codigosProdutoPai = listAdicionais.Where(i => i.Produto.IdIfood.isNotEmpty()).Select(i => i.Produto.IdIfood.ToString()).Select(i => i).GroupBy(i => i).Select(i => i.FirstOrDefault()).ToList();
                // Each add-on is handled one at a time; a new group shared by several parents is
                // posted only once per sync, and each send uses that parent's Adicional_Max.
                gruposInseridos.Clear();
                foreach (Adicional adicional in listAdicionais) {
                    createLinkWithProdutoPai(adicional);
                    createLinkWithComplemento(adicional);
                }
                // One entry per group, keyed by Ide, so the id write-back below runs once per
                // group even when many add-ons share it.
                List<Classificacao_Mercadologica> complementos = listAdicionais.Select(i => i.ProdutoAdicional.Classificacao_Mercadologica).GroupBy(i => i.Ide).Select(i => i.FirstOrDefault()).ToList();
                // Fetched after the inserts above, so groups just created are already in the list.
                List<OptionGroupResponse> optGroups = listAllOptionGroupsFromCodList(codigosProdutoPai);
                foreach (Classificacao_Mercadologica optGroup in complementos.Where(i => i.IdIfood.isEmpty())) {
                    // Groups are matched by externalCode, which holds the local Ide as text. With
                    // no match, a blank response is used, so the id written back comes from an
                    // empty response.
                    OptionGroupResponse optGroupResp = optGroups.FirstOrDefault(i => i.externalCode.Equals(optGroup.Ide.ToString())) ?? new OptionGroupResponse();
                    optGroup.IdIfood = optGroupResp.id.toGuid();
                    CategoriaIfoodBLL.updateIdIfood(optGroup);
                }
                IfoodBLL.insertLog(">------ Option-Groups sincronizados com sucesso!", false);
            }

        }

        /// <summary>
        /// Esse método cria o vínculo entre o complemento(pizza 5 sabores) e o produto pai de algum canal específico
        /// </summary>
        static void createLinkWithProdutoPai(Adicional adicional) {
            List<OptionGroupResponse> ListOptionGroups = listOptionGroups(adicional.Produto.IdIfood.ToString());
            // Update only when the group has a stored id and the marketplace already lists it
            // under this parent; otherwise a new group is posted, unless already posted in this sync.
            if (adicional.ProdutoAdicional.Classificacao_Mercadologica.IdIfood.isNotEmpty() && ListOptionGroups.Any(i => i.externalCode.Equals(adicional.ProdutoAdicional.Classificacao_Mercadologica.Ide.ToString())))
                updateOptionGroup(adicional.ProdutoAdicional.Classificacao_Mercadologica, adicional.Produto.Adicional_Max);
            else if (gruposInseridos.Add(adicional.ProdutoAdicional.Classificacao_Mercadologica.Ide.ToString()))
                insertOptionGroup(adicional.ProdutoAdicional.Classificacao_Mercadologica, adicional.Produto.Adicional_Max);

            // Linking is skipped when the parent already holds this group, so a second run adds no
            // duplicate link.
            if (!ListOptionGroups.Any(i => i.externalCode.Equals(adicional.ProdutoAdicional.Classificacao_Mercadologica.Ide.ToString())))
                OptionGroupLinkIfoodBLL.insertLinkWithProdutoPai(adicional);
        }

        /// <summary>
        /// Esse método cria o vínculo dos opcionais do complemento(borda,refri,etc) com o mesmo
        /// </summary>
        static void createLinkWithComplemento(Adicional adicional) {
            OptionGroupLinkIfoodBLL.insertLinkWithComplemento(adicional);
        }

        static void insertOptionGroup(Classificacao_Mercadologica optionGroup, Int32 totalAdicionalProdutoPai) {
            new OptionGroupProvider().postOptionGroup(new OptionGroupRequest().createRequestForInsert(optionGroup, totalAdicionalProdutoPai));
        }

        static void updateOptionGroup(Classificacao_Mercadologica optionGroup, Int32 totalAdicionalProdutoPai) {
            new OptionGroupProvider().putOptionGroup(new OptionGroupRequest().createRequestForUpdate(optionGroup, totalAdicionalProdutoPai), optionGroup.Ide.ToString());
        }

        public static List<OptionGroupResponse> listOptionGroups(string codigoProdutoPai) {
            return new OptionGroupProvider().listOptionGroups(codigoProdutoPai);
        }

        public static List<OptionGroupResponse> listAllOptionGroupsFromCodList(List<string> listCodigos) {
            List<OptionGroupResponse> listOptiongroupResp = new List<OptionGroupResponse>();
            foreach (string codigoProdPai in listCodigos) {
                listOptiongroupResp.AddRange(listOptionGroups(codigoProdPai));
            }
            return listOptiongroupResp;
        }
    }
}
