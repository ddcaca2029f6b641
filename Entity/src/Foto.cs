/*
 * Represents an image attached to a record, held either as raw bytes in Imagem or as a URL in
 * FotoUrl whose downloaded bytes go into ImagemDownloaded. A non-empty FotoUrl selects URL mode:
 * getImagem and both getFotoArray methods branch on isTipoUrl. setFotoUrl and setImagem switch
 * modes by clearing the other source. The static helpers keep a list of photos keyed by Ide,
 * replacing entries in place and marking removals as deleted rather than taking them out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using Entity.Enumerators;
using Util;
using Util.Exceptions;
using Util.Extensions;
using static Util.Enumerators.Registro;
using static Util.Tool;

namespace Entity
{
    [Serializable]
    public class Foto
    {
        public int Id { get; set; }

        public Guid Ide { get; set; }

        public Guid RelacionadoIde { get; set; }

        public byte[] Imagem { get; set; }

        public DateTime DataAlteracao { get; set; }

        public int Status { get; set; }

        public bool Principal { get; set; }

        public string FotoUrl { get; set; }

        public Guid Tabela__Ide { get; set; }

        public int Tabela { get; set; }

        public int IdNuvemShop { get; set; }

        public Foto()
        {
            Ide = Guid.Empty;
            RelacionadoIde = Guid.Empty;
            Imagem = new byte[0];
            DataAlteracao = getDefaultDateTime();
            Status = (int)Util.Enumerators.Registro.Status.ATIVO;
            Principal = false;
            FotoUrl = string.Empty;
            Tabela__Ide = Guid.Empty;
            Tabela = TipoTabela.NONE.toInt();
            IdNuvemShop = 0;
        }

        /// <summary>
        /// Filled only by getFotoArrayWithException; getImagem returns it in URL mode, so it stays
        /// unset on a new Foto until that method runs.
        /// </summary>
        public byte[] ImagemDownloaded { get; set; }

        public byte[] getImagem()
        {
            return (isTipoUrl() ? ImagemDownloaded : Imagem);
        }

        // Image
        public BitmapImage ImagemBitmap
        {
            // An empty image gives a blank BitmapImage instead of being decoded.
            get { return !getImagem().isEmpty() ? getImagem().toBitmapImage() : new BitmapImage(); }
        }

        public bool isTipoUrl()
        {
            return FotoUrl.isNotEmpty();
        }

        public bool isNotTipoUrl()
        {
            return !isTipoUrl();
        }

        /// <summary>
        /// In URL mode this downloads again on every call without storing the bytes, and turns an
        /// empty result or any exception into an empty array; otherwise it returns Imagem through
        /// getImagem.
        /// </summary>
        public byte[] getFotoArray()
        {
            if (isTipoUrl())
            {
                try
                {
                    byte[] differentDataType = downloadImage(FotoUrl);
                    if (differentDataType.isNotEmpty()) return differentDataType;
                    else return new byte[0];
                }
                catch
                {
                    return new byte[0];
                }
            }
            else
                return getImagem();
        }

        /// <summary>
        /// Unlike getFotoArray, this keeps the download in ImagemDownloaded and throws ExceptionFP
        /// with a message for the user when nothing came back; exceptions from downloadImage itself
        /// reach the caller.
        /// </summary>
        public byte[] getFotoArrayWithException()
        {
            if (isTipoUrl())
            {
                ImagemDownloaded = downloadImage(FotoUrl);
                if (!ImagemDownloaded.isNotEmpty())
                    throw new ExceptionFP("Url inválida! Por favor, tente novamente ou selecione uma imagem.");

                return ImagemDownloaded;
            }
            else
                return Imagem;
        }

        /// <summary>
        /// Clearing both byte arrays leaves the URL as the only source of the image.
        /// </summary>
        public void setFotoUrl(string url)
        {
            FotoUrl = url;
            Imagem = new byte[0];
            ImagemDownloaded = new byte[0];
        }

        /// <summary>
        /// Clearing FotoUrl switches isTipoUrl off, so getImagem returns these bytes from now on.
        /// </summary>
        public void setImagem(byte[] imagem)
        {
            Imagem = imagem;
            ImagemDownloaded = new byte[0];
            FotoUrl = string.Empty;
        }

        /// <summary>
        /// A new Ide is appended unchanged, and a known Ide replaces the entry at the same index.
        /// Principal on the other photos is cleared only in the replace branch, so updating photo B
        /// with Principal true in a list of principal A and B leaves B as the only principal.
        /// </summary>
        public static void addOrUpdateFoto(List<Foto> fotos, Foto fotoNova)
        {
            if (!fotos.Any(i => i.Ide.Equals(fotoNova.Ide)))
                fotos.Add(fotoNova);
            else
            {
                var fotoExistente = fotos.FirstOrDefault(i => i.Ide.Equals(fotoNova.Ide));
                fotos[fotos.IndexOf(fotoExistente)] = fotoNova;
                if (fotoNova.Principal)
                {
                    foreach (var f in fotos.Where(i => !i.Ide.Equals(fotoNova.Ide)))
                        f.Principal = false;
                }
            }
        }

        public static void removerFotoLista(List<Foto> fotos, Foto foto)
        {
            // Soft delete: the entry stays in the list with Status DELETADO, and a photo whose Ide
            // is not in the list is ignored.
            if (fotos.Any(i => i.Ide.Equals(foto.Ide)))
                fotos.FirstOrDefault(i => i.Ide.Equals(foto.Ide)).Status = (int)Util.Enumerators.Registro.Status.DELETADO;
        }
    }
}
