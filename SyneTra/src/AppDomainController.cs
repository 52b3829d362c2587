/*
 * Runs inside the child application domain. It loads a plugin assembly from a given path, picks
 * its plugin class, creates an instance, invokes a named method on it and forwards the plugin's
 * onExecutedCommand results through onResponseCallBackReceived. The subscriber, AppDomainHandler,
 * lives in the parent domain, and it is reached through remoting because the class derives from
 * MarshalByRefObject.
 */
using System;
using System.Reflection;

namespace SyneTra
{
    public delegate void AppDomainCallBackEventHandler(object sender, Photo.PhotoEventArgs e);

    public delegate void AppDomainEventHandler(object sender, Photo.PhotoEventArgs e);

    /// <summary>
    /// Controlador que será responsável por ler e chamar os dll 
    /// que estiverem dentro do AppDomain
    /// </summary>
    public class AppDomainController : MarshalByRefObject
    {
        public event AppDomainCallBackEventHandler onResponseCallBackReceived;
        public event AppDomainEventHandler onResponseAppDomainReceived;

        /// <summary>
        /// Picks the plugin class by naming convention: the fourth dot-separated part of the file
        /// name must equal the fifth dot-separated part of a type's full name. For example,
        /// A.B.C.Cam.dll gives "Cam", which matches the type N1.N2.N3.N4.Cam; a type with fewer
        /// parts is passed over. An exception while loading or searching, including a failed
        /// match, goes to the caller with its cause.
        /// </summary>
        private Type getAssemblyClass(String arqLibrary)
        {
            Assembly assembly = null;
            Module[] modules = null;
            Type pluginType = null;
            try
            {
                int lastIndexOf = arqLibrary.LastIndexOf('\\');
                string filename = arqLibrary.Substring(lastIndexOf + 1);
                string[] fileNameParts = filename.Split('.');

                assembly = Assembly.LoadFrom(arqLibrary);
                modules = assembly.GetModules();

                // Only the types of the assembly's first module are searched.
                Type[] arrTypes = modules[0].GetTypes();

                Type matchedType = null;
                foreach (Type item in arrTypes)
                {
                    string[] typeNameParts = item.FullName.Split('.');
                    if (typeNameParts.Length > 4 && fileNameParts[3].Equals(typeNameParts[4]))
                    {
                        matchedType = item;
                        break;
                    }
                }
                if (matchedType == null)
                    throw new TypeLoadException("No plugin class " + fileNameParts[3] + " in " + arqLibrary + ".");

                pluginType = modules[0].GetType(matchedType.FullName);
            }
            catch (Exception)
            {
                throw;
            }

            assembly = null;
            modules = null;

            return pluginType;
        }

        /// <summary>
        /// Chama internamente os modulos e comandos instanciados dentro do AppDomain
        /// </summary>
        /// <param name="dll">Arquivo a ser chamado</param>
        /// <param name="method">Método a ser acionado</param>
        /// <param name="parameters">Parametros necessários ao @method</param>
        public void CallInternal(String dll, string method, object[] parameters)
        {
            Type pluginType = getAssemblyClass(dll);

            // The class needs a public parameterless constructor.
            object pluginInstance = Activator.CreateInstance(pluginType);

            MethodInfo methodInformation = pluginType.GetMethod(method);

            ((Photo.IPhoto)pluginInstance).onExecutedCommand -= new Photo.PhotoEventHandler(onPhotoCommandReceived);
            ((Photo.IPhoto)pluginInstance).onExecutedCommand += new Photo.PhotoEventHandler(onPhotoCommandReceived);
            // The invoke's return value is ignored. Results come back only through
            // onExecutedCommand, which must be subscribed before the call.
            methodInformation.Invoke(pluginInstance, parameters);
        }

        /// <summary>
        /// Recebe a resposta do @assemblyName
        /// </summary>
        /// <param name="sender">Objeto 'pluginInstance'</param>
        /// <param name="e">Resposta ao callback</param>
        private void onPhotoCommandReceived(object sender, Photo.PhotoEventArgs e)
        {
            try
            {
                // An exception from the subscriber, including the one raised when no handler is
                // attached, is swallowed so that it does not reach the plugin.
                AppDomainCallBackEventHandler handler = onResponseCallBackReceived;
                handler(sender, e);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Raises onResponseAppDomainReceived directly with the given sender and arguments.
        /// </summary>
        public void CallBack(object sender, Photo.PhotoEventArgs e)
        {
            AppDomainEventHandler handler = onResponseAppDomainReceived;
            handler(sender, e);
        }
    }
}
