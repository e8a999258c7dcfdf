/*
 * Installs the program as an automatically started Windows service under the LocalSystem account.
 * During installation it writes a PostgreSQL connection string named connDB into the installed
 * executable's .config file, built from installer parameters. Two static helpers let the running
 * program write or read a single connection string or app setting in its own configuration, and
 * the enuSecao value chooses which section they touch.
 */
namespace TaltaRix {

    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Configuration.Install;
    using System.ServiceProcess;

    [System.ComponentModel.RunInstaller(true)]
    public class ProjectInstaller : Installer {

        private IContainer components = null;
        private ServiceProcessInstaller serviceProcessInstaller1;
        private ServiceInstaller serviceInstaller1;
        
        public ProjectInstaller() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs after the base installer has registered the service. DbHost, DbPort, DbName, DbUser
        /// and DbPass come from the installer context parameters, and any parameter that was not
        /// passed ends up in the string as empty text.
        /// </summary>
        public override void Install(System.Collections.IDictionary stateSaver) {
            base.Install(stateSaver);
        
            string dbHost = this.Context.Parameters["DbHost"];
            string dbPort = this.Context.Parameters["DbPort"];
            string dbName = this.Context.Parameters["DbName"];
            string dbUser = this.Context.Parameters["DbUser"];
            string dbPass = this.Context.Parameters["DbPass"];
          
            ConnectionStringSettings connectionStringSettings = null;
            
            // The Password clause is added only when DbPass is non-empty, so an install without it
            // yields a string with no password at all; otherwise both branches carry the same
            // Npgsql settings.
            if (!string.IsNullOrEmpty(dbPass)) {
                connectionStringSettings = new ConnectionStringSettings("connDB", $"Application Name=TaltaRix;EntityAdminDatabase={dbName};Database={dbName};Host={dbHost};Port={dbPort};Username={dbUser};Password={dbPass};CommandTimeout=480;ConnectionIdleLifetime=5;ConnectionPruningInterval=5;", "Npgsql");
            } else {
                connectionStringSettings = new ConnectionStringSettings("connDB", $"Application Name=TaltaRix;EntityAdminDatabase={dbName};Database={dbName};Host={dbHost};Port={dbPort};Username={dbUser};CommandTimeout=480;ConnectionIdleLifetime=5;ConnectionPruningInterval=5;", "Npgsql");
            }
            

            // OpenExeConfiguration on assemblypath opens the .config file that sits next to the
            // installed service executable.
            //appconfig
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(this.Context.Parameters["assemblypath"]);

            //Remove do app.config
            configuration.ConnectionStrings.ConnectionStrings.Remove("connDB");

            //Adiciona para o app.config
            configuration.ConnectionStrings.ConnectionStrings.Add(connectionStringSettings);

            //Salvar as alterações
            configuration.Save();
        }

        /// <summary>
        /// Writes one key into the running executable's own configuration. Any pSecao other than
        /// ConnectionString targets appSettings. The key is removed and saved, then added with
        /// pValor and saved again. A connection string written here carries no provider name.
        /// </summary>
        public static void GravarConfiguracao(string pChave, string pValor, enuSecao pSecao) { 
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            if (pSecao == enuSecao.ConnectionString) {
                //Remove do app.config
                configuration.ConnectionStrings.ConnectionStrings.Remove(pChave);
            } else {
                //Remove do app.config
                configuration.AppSettings.Settings.Remove(pChave);
            }
            
            //Salvar as alterações
            configuration.Save();   

            if (pSecao == enuSecao.ConnectionString) {
                //Adiciona para o app.config
                configuration.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(pChave, pValor));
            } else {
                //Adiciona para o app.config
                configuration.AppSettings.Settings.Add(pChave, pValor);
            }

            //Salvar as alterações
            configuration.Save();
        }

        /// <summary>
        /// Reads through ConfigurationManager, so it sees the loaded configuration of the running
        /// process. A key that is absent yields null from the indexer, and the ToString call then
        /// throws.
        /// </summary>
        public static string LerConfiguracao(string pChave, enuSecao pSecao) {
            if (pSecao == enuSecao.ConnectionString) { 
                //Ler Connection String no  app.config
                return ConfigurationManager.ConnectionStrings[pChave].ToString();
            } else {
                //Ler App Settings no  app.config
                return ConfigurationManager.AppSettings[pChave].ToString();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Registers the service as TaltaRix with automatic start under LocalSystem; the null user
        /// name and password go with that built-in account.
        /// </summary>
        private void InitializeComponent() {
            this.serviceProcessInstaller1 = new ServiceProcessInstaller();
            this.serviceInstaller1 = new ServiceInstaller();
            this.serviceProcessInstaller1.Account = ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            this.serviceInstaller1.Description = "Serviço para processamento de EDIs de importação e exportação.";
            this.serviceInstaller1.DisplayName = "TaltaRix";
            this.serviceInstaller1.ServiceName = "TaltaRix";
            this.serviceInstaller1.StartType = ServiceStartMode.Automatic;
            this.Installers.AddRange(new Installer[] { this.serviceProcessInstaller1, this.serviceInstaller1 });
        }

        /// <summary>
        /// Picks the configuration section used by GravarConfiguracao and LerConfiguracao.
        /// </summary>
        public enum enuSecao { 
            ConnectionString,
            AppSettings
        }
    }
}
