/*
 * Common fields of every parsed reply. Api sets success after a successful call and fills
 * arquivoTexto or arquivoBytes for XML and PDF downloads; the constructor starts the text fields
 * empty and success false.
 */
using System;
using ApiPlugNotas.Entities;
using Newtonsoft.Json;

namespace ApiPlugNotas
{
    [Serializable]
    public class BaseResponse : ModelBasePlugNotas
    {
        public string message { get; set; }
        public bool success { get; set; }

        public string arquivoTexto { get; set; }
        public Byte[] arquivoBytes { get; set; }

        public Entities.Data data { get; set; }

        //Construtor
        public BaseResponse()
        {
            message = string.Empty;
            success = false;

            arquivoTexto = string.Empty;
        }
    }
}
