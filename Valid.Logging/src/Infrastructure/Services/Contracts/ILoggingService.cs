/*
 * Logging contract shared by the drivers and the application.
 */
using System;
using Valid.Logging.Infrastructure.Models;

namespace Valid.Logging.Infrastructure.Services.Contracts
{
    public interface ILoggingService
    {
        void Log(LogLevel logLevel, string log);
        void Log(LogLevel logLevel, Exception ex);
        void Log(LogLevel logLevel, string format, params object[] logs);
        void Log(LogLevel logLevel, object log);
    }
}
