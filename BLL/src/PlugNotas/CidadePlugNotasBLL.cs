/*
 * Asks the PlugNotas city provider about a city by its IBGE code, converted to a string for the
 * request; nothing from the response is returned.
 */
using System;
using ApiPlugNotas;
using ApiPlugNotas.Providers;
using ApiPlugNotas.Responses;
using ApiPlugNotas.Requests;
using ApiPlugNotas.Entities;
using Entity;
using Util.Extensions;

namespace BLL.PlugNotas
{
    public class CidadePlugNotasBLL
    {
        public static void validCidadeHomologadaByCodIBGE (Int32 cidadeCodIBGE)
        {
            CidadeProvider provider = new CidadeProvider();
            CidadeResponse response = provider.validCidadeHomologada(new CidadeRequest() { codigoIbge = cidadeCodIBGE.ToString() });
        }
    }
}
