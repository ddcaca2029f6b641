/*
 * Drives a CIDBio fingerprint reader to capture a print, merge templates, load employee templates
 * into the device, identify an employee and cancel a capture. The device methods first read the
 * configured reader model and do nothing, returning empty or 0, unless it is IDBIO. Most device
 * calls are wrapped in CIDBio.Init and CIDBio.Terminate around a single operation on the one
 * shared CIDBio instance. A negative RetCode becomes an ExceptionFP whose text comes from the
 * CODIGO_RETORNO description. The capture path also turns the reader's raw 8-bit gray buffer into
 * a WPF BitmapImage.
 */
using ControliD;
using Entity;
using Entity.Configs;
using static Entity.LeitorBiometrico.ControlID;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows.Media.Imaging;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.LeitorBiometrico
{
    public class LeitorBiometricoBLL
    {
        /// <summary>
        /// Static, so every method and every caller in the process uses this same reader object.
        /// </summary>
        private static CIDBio idbio = new CIDBio();

        public static void captureDigital(Funcionario funcionario, out string template, out BitmapImage impressao)
        {
            int modelo_leitor_digital = Configs.Venda_Rapida_PDV_ConfigBLL.getModeloLeitorDigital();
            // These defaults, an empty template and a blank image, are what the caller gets when
            // the model is not IDBIO.
            template = string.Empty;
            impressao = new BitmapImage();

            if (modelo_leitor_digital.Equals(Venda_Rapida_PDV_Config.MODELO_LEITOR_DIGITAL.IDBIO.toInt()))
            {
                try
                {
                    CIDBio.Init();
                    byte[] imageBuffer;
                    uint width;
                    uint height;
                    int quality;

                    RetCode ret = idbio.CaptureImageAndTemplate(out template, out imageBuffer, out width, out height, out quality);
                    // Terminate runs before the return code is checked, so the device is released
                    // whether the capture succeeded or not.
                    CIDBio.Terminate();

                    // Only negative codes are errors; zero and positive codes are treated as
                    // success and the buffer is converted.
                    if (ret < 0)
                        throw new ExceptionFP(getErrorMessage(ret.toInt()));
                    else
                        impressao = ImageBufferToBitmapImage(imageBuffer, width, height);
                }
                catch (Exception ex)
                {
                    CIDBio.Terminate();
                    throw ex;
                }
            }            
        }

        /// <summary>
        /// Combines three captured templates into one; returns an empty string when the model is
        /// not IDBIO.
        /// </summary>
        public static string mergeTemplates(string template1, string template2, string template3)
        {
            if (Configs.Venda_Rapida_PDV_ConfigBLL.getModeloLeitorDigital().Equals(Venda_Rapida_PDV_Config.MODELO_LEITOR_DIGITAL.IDBIO.toInt()))
            {
                CIDBio.Init();
                RetCode ret = idbio.MergeTemplates(template1, template2, template3, out string mergedTemplate);
                CIDBio.Terminate();

                if (ret < 0)
                    throw new ExceptionFP(getErrorMessage(ret.toInt()));

                return mergedTemplate;
            }
            return string.Empty;
        }

        /// <summary>
        /// Clears every template on the device, then writes each employee's stored template keyed
        /// by funcionario.Codigo, updating the splash text per employee. The first negative code
        /// throws and stops the loop, so employees after it are not written.
        /// </summary>
        public static void voidSyncLeitor()
        {
            if (Configs.Venda_Rapida_PDV_ConfigBLL.getModeloLeitorDigital().Equals(Venda_Rapida_PDV_Config.MODELO_LEITOR_DIGITAL.IDBIO.toInt()))
            {
                // deleteAllTemplate checks the model again itself and throws on a negative code
                // before any template is saved.
                deleteAllTemplate();
                List<Funcionario> funcionarios = FuncionarioBLL.listDigitais();

                foreach (var funcionario in funcionarios)
                {
                    Entity.Common.setSplashScreenState("Sincronizando a digital do funcionário: "+funcionario.getStrCodigoWithNome());
                    CIDBio.Init();
                    RetCode ret = idbio.SaveTemplate(funcionario.Codigo, funcionario.TemplateDigital);
                    CIDBio.Terminate();

                    if (ret < 0)
                        throw new ExceptionFP(getErrorMessage(ret.toInt()));
                }
            }
        }

        private static void deleteAllTemplate()
        {
            if (Configs.Venda_Rapida_PDV_ConfigBLL.getModeloLeitorDigital().Equals(Venda_Rapida_PDV_Config.MODELO_LEITOR_DIGITAL.IDBIO.toInt()))
            {
                CIDBio.Init();
                RetCode ret = idbio.DeleteAllTemplates();
                CIDBio.Terminate();

                if (ret < 0)
                    throw new ExceptionFP(getErrorMessage(ret.toInt()));
            }
        }

        /// <summary>
        /// On .NET Framework these attributes let the catch block below receive corrupted-state
        /// exceptions such as access violations, so Terminate still runs before the exception is
        /// rethrown.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        public static long identifyFuncionario()
        {
            try
            {
                if (Configs.Venda_Rapida_PDV_ConfigBLL.getModeloLeitorDigital().Equals(Venda_Rapida_PDV_Config.MODELO_LEITOR_DIGITAL.IDBIO.toInt()))
                {
                    CIDBio.Init();
                    RetCode ret = idbio.CaptureAndIdentify(out long identifier, out int identifierTag, out int identifierType);
                    CIDBio.Terminate();

                    if (ret < 0)
                    {
                        // These two codes give 0, meaning no employee identified, instead of an
                        // exception; every other negative code throws.
                        if (!ret.Equals((RetCode)unchecked((int)0xFFFFFFFA)) && !ret.Equals((RetCode)unchecked((int)0xFFFFFFEC)))
                            throw new ExceptionFP(getErrorMessage(ret.toInt()));
                        else
                            return 0;
                    }
                    else
                        return identifier;
                }
                return 0;
            }
            catch (Exception ex)
            {
                CIDBio.Terminate();
                throw ex;
            }
        }

        /// <summary>
        /// Asks the device to cancel a capture in progress, calling Init first; a negative code
        /// throws.
        /// </summary>
        public static void cancelCaptura()
        {
            if (Configs.Venda_Rapida_PDV_ConfigBLL.getModeloLeitorDigital().Equals(Venda_Rapida_PDV_Config.MODELO_LEITOR_DIGITAL.IDBIO.toInt()))
            {
                CIDBio.Init();
                RetCode ret = idbio.CancelCapture();

                if (ret < 0)
                    throw new ExceptionFP(getErrorMessage(ret.toInt()));
            }
        }

        /// <summary>
        /// Converte uma matriz de bytes gray 8 bits em uma BitmapImage
        /// </summary>
        /// <param name="width">Largura da imagem</param>
        /// <param name="height">Altuda da imagem</param>
        public static BitmapImage ImageBufferToBitmapImage(byte[] imageBuf, uint width, uint height)
        {
            // The buffer is row-major, so pixel (i, j) is byte i + width * j. For example, with
            // width 4, pixel (1, 2) reads byte 1 + 4*2 = 9. The buffer must hold at least width *
            // height bytes.
            Bitmap bmp = new Bitmap((int)width, (int)height);

            for (int i = 0; i < bmp.Width; i++)
            {
                for (int j = 0; j < bmp.Height; j++)
                {
                    // The same byte is used for red, green and blue, which gives a gray pixel;
                    // FromArgb with three values sets alpha to 255.
                    Color color = Color.FromArgb(imageBuf[i + bmp.Width * j], imageBuf[i + bmp.Width * j], imageBuf[i + bmp.Width * j]);
                    bmp.SetPixel(i, j, color);
                }
            }

            MemoryStream memorySte = new MemoryStream();
            bmp.Save(memorySte, ImageFormat.Bmp);
            // The stream is rewound after Save so BitmapImage decodes from the first byte of the
            // BMP data.
            memorySte.Position = 0;

            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = memorySte;
            // OnLoad decodes all pixels during EndInit, so the image does not read from the stream
            // again later.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();

            return image;
        }

        /// <summary>
        /// Casts the raw code to the CODIGO_RETORNO enum and returns its description text; for any
        /// other model it returns an empty string.
        /// </summary>
        private static string getErrorMessage(int codErro)
        {
            if (Configs.Venda_Rapida_PDV_ConfigBLL.getModeloLeitorDigital().Equals(Venda_Rapida_PDV_Config.MODELO_LEITOR_DIGITAL.IDBIO.toInt()))
                return ((CODIGO_RETORNO)codErro).toStringDescription();

            return string.Empty;
        }
    }
}
