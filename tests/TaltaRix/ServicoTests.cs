/*
 * Drives the TaltaRix service by invoking its non-public OnStart and OnStop through reflection,
 * after placing a ctf.txt import file in the scenario. The test polls up to 600 times at 100 ms
 * intervals, about one minute, for the pre-nota to reach status 2. It then checks that OnStop
 * returns within ten seconds.
 */
using Repositorio.Tests.Services;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Xunit;

namespace Repositorio.Tests.TaltaRix
{
    public class ServicoTests
    {
        private static void Chama(global::TaltaRix.TaltaRix pServico, string pMetodo, params object[] pParametros)
        {
            // Looks up a non-public instance method by name and invokes it on pServico.
            typeof(global::TaltaRix.TaltaRix).GetMethod(pMetodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pServico, pParametros);
        }

        [Fact]
        public void ServicoRodaAPassadaEParaSemEsperarAPausa()
        {
            var cenario = new CenarioImportacao();
            cenario.Arquivo("ctf.txt", "000;INT-S1;13122026", cenario.Nota2000(1301));
            var servico = new global::TaltaRix.TaltaRix();

            // The empty string array is cast to object so it is passed as OnStart's single
            // argument instead of being expanded as the params array.
            Chama(servico, "OnStart", (object)new string[0]);
            for (int i = 0; i < 600 && !2.Equals(cenario.Valor("select status from pre_notafiscalsimples where grupo = @p0")); i++) Thread.Sleep(100);
            Assert.Equal(2, cenario.Valor("select status from pre_notafiscalsimples where grupo = @p0"));

            // A parada acorda a thread da pausa de um minuto entre as passadas.
            var tempo = Stopwatch.StartNew();
            Chama(servico, "OnStop");
            Assert.True(tempo.Elapsed.TotalSeconds < 10, "OnStop levou " + tempo.Elapsed);
        }
    }
}
