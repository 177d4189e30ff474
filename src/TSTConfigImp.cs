using System;
using NLog;

namespace com.renterix.security
{
    /// <summary>
    /// Trazas de la librería a través de NLog; el destino lo configura la aplicación que la usa.
    /// </summary>
    internal static class TSTConfigImp
    {
        /// <summary>
        /// Logger de los eventos de las operaciones de firma.
        /// </summary>
        private static readonly Logger EventLog = LogManager.GetLogger("RenterixEfirma");

        /// <summary>
        /// Logger de las trazas internas.
        /// </summary>
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Escribe un evento de una operación con el nivel indicado.
        /// </summary>
        public static void WriteLineEventLog(LogLevel nivel, string formato, params object[] args)
        {
            EventLog.Log(nivel, formato, args);
        }

        /// <summary>
        /// Escribe una traza con el nivel indicado.
        /// </summary>
        public static void WriteLineLog(LogLevel nivel, string formato, params object[] args)
        {
            Log.Log(nivel, formato, args);
        }

        /// <summary>
        /// Escribe una traza de error con su excepción.
        /// </summary>
        public static void WriteLineLogError(Exception ex, string formato, params object[] args)
        {
            Log.Error(ex, formato, args);
        }
    }
}
