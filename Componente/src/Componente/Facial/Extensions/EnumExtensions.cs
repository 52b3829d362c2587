/*
 * The Description text of an enum value, or its name when it has none.
 */
using System.ComponentModel;
using System.Reflection;

namespace Componente.Facial.Extensions
{
    public static class EnumExtensions
    {
        public static string ToDescriptionString(this System.Enum pValor)
        {
            var atributo = pValor.GetType().GetField(pValor.ToString())?.GetCustomAttribute<DescriptionAttribute>();
            return atributo != null ? atributo.Description : pValor.ToString();
        }
    }
}
