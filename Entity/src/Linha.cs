/*
 * Holds one printable line: its text, what kind of content it carries, its alignment and the font
 * to render it with. The constructor builds a plain left-aligned text line in bold 8-point Courier
 * New, so callers only set what differs.
 */
using DevExpress.XtraPrinting;
using Util.Extensions;
using Util.Enumerators;
using System.Data.Entity.Validation;
using System.Windows.Media;
using DevExpress.Mvvm;
using System.ComponentModel.DataAnnotations;

namespace Entity
{
    public class Linha
    {
        public enum TIPO
        {
            STRING,
            IMAGEM,
            LOGO,
            LOGO_PARTNER,
            LOGO_VR,
            LOGO_FILIAL,
            CABECALHO,
            RODAPE,
            QRCODE_NFCE, 
            QRCODE_NFCE_MAIS_INFO,
            /// <summary>
            /// The names from here down are aliases of the members above, so TEXTO, Padrao and
            /// STRING compare equal, and a switch can't list two aliases of one value as separate
            /// cases.
            /// </summary>
            Padrao = STRING,
            TEXTO = STRING,
            Logo = LOGO,
            LogoFilial = LOGO_FILIAL,
            LogoParceiro = LOGO_PARTNER,
            LogoMelleTia = LOGO_VR,
            ImgCabecalho = CABECALHO,
            IMAGEM_CABECALHO = CABECALHO,
            ImgRodape = RODAPE,
            IMAGEM_RODAPE = RODAPE,
            IMAGEM_LOGOTIPO = LOGO,
            QrCode = QRCODE_NFCE,
            QrCodeNfceMaisInfos = QRCODE_NFCE_MAIS_INFO,
            CodeBar = IMAGEM
        }

        public string Conteudo { get; set; }
        public TIPO Tipo { get; set; }
        public LayoutImpressaoField.ALINHAMENTO Alinhamento { get; set; }
        public System.Drawing.Font Font { get; set; }

        public Linha()
        {
            this.Conteudo = string.Empty;
            this.Tipo = TIPO.STRING;
            this.Alinhamento = LayoutImpressaoField.ALINHAMENTO.ESQUERDA;
            this.Font = new System.Drawing.Font("Courier New", 8, System.Drawing.FontStyle.Bold);
        }
    }
}
