/*
 * Finds the enum value a free text refers to, such as a device caption naming a camera model.
 */
using Componente.Facial.Extensions;
using System;

namespace Componente.Facial.Helpers
{
    public static class EnumHelper
    {
        /// <summary>
        /// The first value, in value order, whose name or Description text occurs in pValor
        /// ("Logitech HD WebCam C270" gives WebCam); default(T) when none does.
        /// </summary>
        public static T GetEnumApromixadoFromString<T>(string pValor, bool pIgnorarCaixa) where T : struct, System.Enum
        {
            var comparacao = pIgnorarCaixa ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            if (!string.IsNullOrEmpty(pValor))
            {
                foreach (T item in System.Enum.GetValues(typeof(T)))
                {
                    if (pValor.IndexOf(item.ToString(), comparacao) >= 0 ||
                        pValor.IndexOf(item.ToDescriptionString(), comparacao) >= 0)
                        return item;
                }
            }
            return default(T);
        }
    }
}
