/*
 * Maps the shared log level to NLog's level before each logging call; only Debug, Error and Info
 * have counterparts.
 */
namespace Valid.Logging
{
    internal static class NLogExtensions
    {
        public static global::NLog.LogLevel ToNLogLevel(this Infrastructure.Models.LogLevel logLevel)
        {
            switch (logLevel)
            {
                case Infrastructure.Models.LogLevel.Debug: return global::NLog.LogLevel.Debug;
                case Infrastructure.Models.LogLevel.Error: return global::NLog.LogLevel.Error;
                case Infrastructure.Models.LogLevel.Info: return global::NLog.LogLevel.Info;
            }

            // Any other value yields Off, silencing that entry.
            return global::NLog.LogLevel.Off;
        }
    }
}
