// Stands in for IIS, which hosts the handheld services (WS/*.svc with WS/Web.config) on Windows: opens each
// service of WS on 127.0.0.1 at the port of App.config's "Porta", under the same .svc paths, until Enter is pressed.
// The connection file (ArqID.txt) is read beside this program, as IIS reads it in the site's folder.
using System;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using ConstantManager.Requests.Ws;
using WS;

namespace WsHost
{
    public class Program
    {
        public static void Main()
        {
            string url = "http://127.0.0.1:" + ConfigurationManager.AppSettings["Porta"];
            var servicos = new[]
            {
                Tuple.Create(typeof(AdicionalWS), typeof(IAdicionalWS), AdicionalWsRequestConstant.ServiceName),
                Tuple.Create(typeof(ImpressaoWS), typeof(IImpressaoWS), AreaImpressaoWsRequestConstant.ServiceName),
                Tuple.Create(typeof(ClassificacaoMercadologicaWS), typeof(IClassificacaoMercadologicaWS), ClassificacaoMercadologicaWsRequestConstant.ServiceName),
                Tuple.Create(typeof(CombinadoWS), typeof(ICombinadoWS), CombinadoWsRequestConstant.ServiceName),
                Tuple.Create(typeof(FuncionarioWS), typeof(IFuncionarioWS), FuncionarioWsRequestConstant.ServiceName),
                Tuple.Create(typeof(LoginDroidWS), typeof(ILoginDroidWS), LoginWsRequestConstant.ServiceName),
                Tuple.Create(typeof(MesaWS), typeof(IMesaWS), MesaWsRequestConstant.ServiceName),
                Tuple.Create(typeof(MovimentoWS), typeof(IMovimentoWS), MovimentoWsRequestConstant.ServiceName)
            };
            var hosts = servicos.Select(s =>
            {
                var host = new WebServiceHost(s.Item1, new Uri(url + s.Item3));
                host.AddServiceEndpoint(s.Item2, new WebHttpBinding(), "");
                host.Open();
                return host;
            }).ToList();
            Console.WriteLine("Serviços do Gourmet Droid em " + url + " (Enter encerra).");
            Console.ReadLine();
            hosts.ForEach(h => h.Close());
        }
    }
}
