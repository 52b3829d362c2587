/*
 * The folder the application runs from, where its plug-ins and configuration files lie.
 */
using System;

namespace Valid.Shared
{
    public static class PathExtensions
    {
        public static string GetCurrentPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
