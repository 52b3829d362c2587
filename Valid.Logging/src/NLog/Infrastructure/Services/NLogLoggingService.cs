/*
 * Forwards every logging call to a single NLog logger after converting the shared level, so the
 * overloads differ only in the payload passed on.
 */
using Valid.Logging.Infrastructure.Services.Contracts;
using System;

namespace Valid.Logging.NLog.Infrastructure.Services
{
    public class NLogLoggingService : ILoggingService
    {
        /// <summary>
        /// NLog names this logger after the declaring class; all four overloads share it.
        /// </summary>
        private global::NLog.Logger _log = global::NLog.LogManager.GetCurrentClassLogger();

        public void Log(Valid.Logging.Infrastructure.Models.LogLevel logLevel, string log)
        {
            _log.Log(logLevel.ToNLogLevel(), log);
        }

        public void Log(Valid.Logging.Infrastructure.Models.LogLevel logLevel, Exception ex)
        {
            _log.Log(logLevel.ToNLogLevel(), ex);
        }

        public void Log(Valid.Logging.Infrastructure.Models.LogLevel logLevel, string format, params object[] logs)
        {
            // The format and arguments go to NLog unformatted; it builds the message.
            _log.Log(logLevel.ToNLogLevel(), format, logs);
        }
        public void Log(Valid.Logging.Infrastructure.Models.LogLevel logLevel, object log)
        {
            _log.Log(logLevel.ToNLogLevel(), log);
        }
    }
}
