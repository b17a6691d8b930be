// Missing from the first commit: the schema's own settings (EMDR integration, RabbitMQ publishing, state
// diagrams), written from their callers; read from the appSettings of the server's settings file.
using System.Configuration;
using RabbitMQ.Client;

namespace DORVEZO.Server
{
    internal static class Configuration
    {
        public static bool StateDiagramEnabled { get { return ConfigurationManager.AppSettings["StateDiagramEnabled"] == "true"; } }

        public static bool EMDAIntegrationUsing { get { return ConfigurationManager.AppSettings["EMDAIntegrationUsing"] == "true"; } }

        public static string EmdrClientEntityID { get { return ConfigurationManager.AppSettings["EmdrClientEntityID"]; } }

        public static string RabbitExchangePELVETEC { get { return ConfigurationManager.AppSettings["RabbitExchangePELVETEC"]; } }

        /// <summary>
        /// The connection to the broker messages are published on: the server and account of the first
        /// queue in the AMPQ setting.
        /// </summary>
        public static ConnectionFactory AMPQConnectionFactory
        {
            get
            {
                string first = (ConfigurationManager.AppSettings["AMPQ"] ?? string.Empty).Split('|')[0];
                var settings = SchemaServerStarter.GetSettings(first);
                return new ConnectionFactory
                {
                    HostName = settings.TryGetValue("server", out var server) ? server : "127.0.0.1",
                    UserName = settings.TryGetValue("user", out var user) ? user : ConnectionFactory.DefaultUser,
                    Password = settings.TryGetValue("password", out var password) ? password : ConnectionFactory.DefaultPass
                };
            }
        }
    }
}
