/*
 * Checks integration credentials and access tokens against the database. login returns true when
 * some aboutjetclass row has exactly the given user and password. validaToken Base64-decodes the
 * token and takes the CNPJ before the first hyphen. It finds the active company by that CNPJ's
 * first eight characters, then requires a configuration row of that group and company holding the
 * same token in the column chosen by tipoToken. Any exception is logged and reported as an invalid
 * token.
 */
using System;
using Repositorio.Services.Maintenance;
using Repositorio.Services.Maintenance.Enums;
using Repositorio.Entidades;
using Repositorio.Services;
using Repositorio.DAL;
using Repositorio.Util;
using Repositorio.DAL.Contexto;
using System.Linq;
using Repositorio.DAL.Repositorios;
using Repositorio.Entidades.DratevioIWS.Authenticator;
using System.Text;
using Repositorio.Entidades.Repositorios;

namespace Repositorio.Services.DratevioIWS.Authenticator
{
    /// <summary>
    /// Checks integration logins and company access tokens against the database, and logs failures
    /// to the DratevioIWS Windows event log.
    /// </summary>
    public class Authenticator
    {
        private static string EventoWindowsLog = "DratevioIWS";
        private static string EventoWindowsFonte = "DratevioIWS";

        private LogIncluir log = null;

        public Authenticator()
        {
            // Logger flags are fixed here rather than taken from system parameters.
            this.log = new LogIncluir(enuCodigoServico.DratevioIWS, EventoWindowsLog, EventoWindowsFonte, null, true, false, true, false, false);
        }

        public bool login(string usuario, string senha)
        {
            // Each call opens and disposes its own transaction.
            using (var transacao = new Transacao())
            {
                using (var repositorio = new aboutjetclassRepositorio(transacao.getContext()))
                {
                    return (repositorio.Get(x => x.usuarioavawsintegracao == usuario && x.senhaavawsintegracao == senha).FirstOrDefault() != null);
                }
            }
        }

        public retValidaToken validaToken(string token, int tipoToken)
        {
            retValidaToken retorno = new retValidaToken();

            try
            {
                using (var transacao = new Transacao())
                {
                    //Obtem o CNPJ e verifica se estão no mesmo grupo e empresa
                    byte[] data = Convert.FromBase64String(token);
                    // Example: decoded text 12345678000190-abc yields cnpj 12345678000190 and
                    // cnpjRaiz 12345678; invalid Base64 or a CNPJ part shorter than eight
                    // characters throws and ends in the catch below as invalid.
                    string decodedString = Encoding.UTF8.GetString(data);
                    string cnpj = decodedString.Split('-')[0];
                    string cnpjRaiz = cnpj.Substring(0, 8);

                    using (var repo = new empresaRepositorio(transacao.getContext()))
                    {
                        // Only active companies (ativoinativo 1) match; the grupo and empresa
                        // found here scope the token lookup that follows.
                        var empresa = repo.Get(x => x.cnpj == cnpjRaiz && x.ativoinativo == 1).FirstOrDefault();
                        if (empresa == null)
                        {
                            retorno.valido = false;
                            return retorno;
                        }

                        retorno.grupo = empresa.grupo;
                        retorno.empresa = empresa.codigo;
                    }

                    dratevioi_empresa_configuracao config = null;

                    using (var repo = new dratevioi_empresa_configuracaoRepositorio(transacao.getContext()))
                    {
                        // Type 1 checks tokenacessoservico and type 2 tokenacessoupdocs; any other
                        // value leaves config null, so the token is invalid.
                        switch (tipoToken)
                        {
                            case 1:
                                config = repo.Get(x => x.tokenacessoservico == token && x.grupo == retorno.grupo && x.empresa == retorno.empresa).FirstOrDefault();
                                break;
                            case 2:
                                config = repo.Get(x => x.tokenacessoupdocs == token && x.grupo == retorno.grupo && x.empresa == retorno.empresa).FirstOrDefault();

                                using (var repoFilial = new filialRepositorio(transacao.getContext()))
                                {
                                    // Type 2 also resolves the branch by the full CNPJ; filial
                                    // stays unset when none matches, and this lookup does not
                                    // affect validity.
                                    var filial = repoFilial.Get(x => x.cnpj == cnpj).FirstOrDefault();

                                    if (filial != null)
                                    {
                                        retorno.filial = filial.codigo;
                                    }
                                }
                                break;
                        }

                        // grupo and empresa remain filled on the result even when the token is
                        // invalid.
                        retorno.valido = (config != null);
                        return retorno;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged, then the method falls through to return an invalid result.
                this.log.GravarLog(enuTipoLog.Error, this.ToString() + ".ProcessarVerificarLicenca", null, null, null, null, null, null, null, null, null, null, null, null, null, null, ex, EventoWindowsLog: EventoWindowsLog, EventoWindowsFonte: EventoWindowsFonte);
            }

            retorno.valido = false;
            return retorno;
        }
    }
}
