// Stand-in for the PayGo TEF library's flow and native calls (not served by any registry): there is no terminal here, so initialisation fails and nothing is ever approved.
using System;
using System.Collections.Generic;
using Muxx.Lib.Entities;
using Muxx.Lib.ValueObjects.Enums;

namespace Muxx.Lib.Services
{
    /// <summary>
    /// The transaction flow. With no terminal library on this machine FluxoInit answers false,
    /// every step reports failure and no result fields come back.
    /// </summary>
    public static class Fluxos
    {
        private static readonly List<Param> parametros = new List<Param>();

        public static Func<bool> CancelarOperacaoFunc { get; set; }

        public static List<Info> ResultsEnviadosComSucesso { get; } = new List<Info>();

        public static void Clear()
        {
            parametros.Clear();
            ResultsEnviadosComSucesso.Clear();
        }

        public static void ParamsAdd(PWINFO pwInfo, string value, bool obrigatorio) => parametros.Add(new Param(pwInfo, value, obrigatorio));

        /// <summary>No terminal library is installed, so the library never initialises.</summary>
        public static bool FluxoInit(string caminho, bool inicializar) => false;

        public static bool FluxoPrincipal(PWOPER operacao, List<Param> parametrosOperacao) => false;

        public static bool PossuiPendencia() => false;

        public static bool FluxoConfirmacaoPendencia(PWCNF confirmacao) => false;

        /// <summary>Nothing was sent, so there is nothing to collect.</summary>
        public static void FluxoGetResultPwInfos() => ResultsEnviadosComSucesso.Clear();

        public static bool RequerConfirmacao() => false;

        public static bool FluxoConfirmacao(PWCNF confirmacao) => false;
    }
}

namespace Muxx.Lib.Helpers
{
    /// <summary>The native calls: there is no PIN pad, so displaying returns an error code.</summary>
    public static class PGWebLib
    {
        const int SemPinPad = -1;

        public static DebugType DebugType { get; set; }

        public static int PW_iPPDisplay(string mensagem) => SemPinPad;
    }
}
