/*
 * Takes a JSON request, deserializes it into an INFOJsonPackage and dispatches on its package mode
 * and capture type. CAPTURE and VERIFY load a plugin assembly from a subfolder of the base
 * directory named after the assembly. They create the plugin class, subscribe to its
 * onExecutedCommand event and call executeCommand. DISCOVER instead lists matching DLLs in the
 * base directory and replies with their names and versions. Every reply, whether a plugin result,
 * a discovery list or an error, leaves as a JSON string through onResponseReceived, by way of
 * setResponse or, for an error, of error. Obj and serialize are static, so all instances share the
 * current plugin and serializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using SyneTra.JsonINFO;

namespace SyneTra
{
    /// <summary>
    /// EventHandler que será acionado toda vez que o evento esperar por uma chamada de resposta.
    /// </summary>
    /// <param name="sender">Objeto quem solicitou ou requisitou o evento.</param>
    /// <param name="e">Eventargs que contem as mensagens necessárias a serem respondidas.</param>
    public delegate void BiometricEventHandler(object sender, BiometricEventArgs e);

    /// <summary>
    /// Requests go in as JSON and answers arrive later through the event, not as return values.
    /// </summary>
    public interface IBiometric
    {
        /// <summary>
        /// Evento responsável por dar o callback no framework 
        /// </summary>
        event BiometricEventHandler onResponseReceived;
        void Request(String json);
    }

    public class Biometric : MarshalByRefObject, IBiometric
    {
        /// <summary>
        /// Holds the plugin instance in use. The callbacks clear it when a plugin flags its final
        /// response. startPhoto reuses it while it is non-null, and the other start methods always
        /// replace it.
        /// </summary>
        public static Object Obj;
        
        /// <summary>
        /// Replaced at the start of every request. The plugin callbacks and error use whichever
        /// instance is current when they run.
        /// </summary>
        public static INFOSerialization serialize;

        public event BiometricEventHandler onResponseReceived;

        /// <summary>
        /// Chamada exposta ao WCF.
        /// </summary>
        /// <param name="json">Json de entrada</param>
        public void Request(String json)
        {
            // Deserialization failures, a missing mode or capture type, and an unsupported mode
            // and type pair are rethrown to the caller. Plugin and discovery failures are reported
            // as JSON through onResponseReceived.
            FilterRequest(json);
        }        

        /// <summary>
        /// Faz a filtragem dos tipos de captura
        /// </summary>
        /// <param name="json"></param>
        private void FilterRequest(string json)
        {
            try
            {
                serialize = new INFOSerialization();

                INFOJsonPackage packageAttr = serialize.DeserializeJson(json);

                // Both checks run before any dispatch, so a package that lacks either one never
                // reaches a plugin.
                if (packageAttr.PackageMode == INFOEnum.PACKAGE_MODE.NOT_DEFINED)
                {
                    throw new Exception("Please inform the package mode.");
                }
                if (packageAttr.CaptureType == INFOEnum.CAPTURE_TYPE.NONE)
                {
                    throw new Exception("Please inform the capture type.");
                }

                // CAPTURE supports finger, photo, signature and ABIS; any other type throws and is
                // rethrown below.
                if (packageAttr.PackageMode == INFOEnum.PACKAGE_MODE.CAPTURE)
                {
                    switch (packageAttr.CaptureType)
                    {
                        case INFOEnum.CAPTURE_TYPE.FINGER:                            
                            startFingerprint(packageAttr);
                            break;
                        case INFOEnum.CAPTURE_TYPE.PHOTO:
                            startPhoto(packageAttr);                            
                            break;
                        case INFOEnum.CAPTURE_TYPE.SIGNATURE:                            
                            startSignature(packageAttr);
                            break;

                        case INFOEnum.CAPTURE_TYPE.ABIS:
                            startABIS(packageAttr);
                            break;
                        default:
                            throw new Exception("Plugin ainda não implementado.");
                    }
                }
                else if (packageAttr.PackageMode == INFOEnum.PACKAGE_MODE.VERIFY)
                {
                    // VERIFY is handled only for ABIS, using the same startABIS path as CAPTURE.
                    switch (packageAttr.CaptureType)
                    {
                        case INFOEnum.CAPTURE_TYPE.ABIS:
                            startABIS(packageAttr);
                            break;
                        default:
                            throw new Exception("Plugin ainda não implementado.");
                    }
                }
                else if (packageAttr.PackageMode == INFOEnum.PACKAGE_MODE.DISCOVER)
                {
                    // DISCOVER runs no plugin. Any failure inside this block is reported through
                    // error rather than rethrown.
                    string Response = string.Empty;
                    List<INFOJsonPackage> packages = null;
                    List<string> lDLL = null;

                    try
                    {
                        packages = new List<INFOJsonPackage>();
                        INFOJsonPackage package = null;
                        // Only the base directory itself is scanned, not the per-plugin subfolders
                        // that the start methods load from.
                        string sPath = AppDomain.CurrentDomain.BaseDirectory;
                        if (Directory.Exists(sPath))
                        {
                            switch (packageAttr.CaptureType)
                            {
                                case INFOEnum.CAPTURE_TYPE.FINGER:
                                    // A file qualifies when its full path contains both "Finger"
                                    // and ".dll". A file named Plugin.Finger.dll is dropped.
                                    lDLL = Directory.GetFiles(sPath)
                                        .Where(p => p.Contains("Finger"))
                                        .Where(p => p.Contains(".dll"))
                                        .Where(p => Path.GetFileName(p) != "Plugin.Finger.dll")
                                        .ToList();
                                    break;
                                case INFOEnum.CAPTURE_TYPE.PHOTO:
                                    // This uses the same rule with "Photo", and drops
                                    // Plugin.Camera.dll.
                                    lDLL = Directory.GetFiles(sPath)
                                        .Where(p => p.Contains("Photo"))
                                        .Where(p => p.Contains(".dll"))
                                        .Where(p => Path.GetFileName(p) != "Plugin.Camera.dll")
                                        .ToList();
                                    break;
                                case INFOEnum.CAPTURE_TYPE.SIGNATURE:
                                    // This uses the same rule with "Signature", and drops
                                    // Plugin.Signature.dll.
                                    lDLL = Directory.GetFiles(sPath)
                                        .Where(p => p.Contains("Signature"))
                                        .Where(p => p.Contains(".dll"))
                                        .Where(p => Path.GetFileName(p) != "Plugin.Signature.dll")
                                        .ToList();
                                    break;
                            }
                            // For any other capture type lDLL stays null, so no exception occurs
                            // and an empty list is serialized. A known type with no matching files
                            // throws below, and the exception is reported through error.
                            if (lDLL != null)
                            {
                                if (lDLL.Count > 0)
                                {
                                    foreach (String item in lDLL)
                                    {
                                        // Each candidate is loaded into the current domain only to
                                        // read its name and version. The result has one entry per
                                        // file, in the order Directory.GetFiles returns them, and
                                        // each entry is marked DISCOVER with the requested capture
                                        // type.
                                        Assembly assembly = Assembly.LoadFrom(item);                                    
                                        package = new INFOJsonPackage();
                                        package.AssemblyName = assembly.GetName().Name;
                                        package.AssemblyVersion = assembly.GetName().Version.ToString();
                                        package.CaptureType = packageAttr.CaptureType;
                                        package.PackageMode = INFOEnum.PACKAGE_MODE.DISCOVER;
                                        packages.Add(package);
                                        assembly = null;
                                        package = null;
                                    }
                                }
                                else
                                {
                                    throw new Exception("Não existem assemblies para o tipo de captura informado.");
                                }
                            }
                        }
                    
                        Response = serialize.SerializeJson(packages);

                        // The reply is the serialized list, sent with fresh event arguments whose
                        // flag is left at false.
                        setResponse(Response, new BiometricEventArgs());
                    }
                    catch (Exception ex)
                    {
                        error(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Faz a chamada ao plugin de assinatura
        /// </summary>
        /// 
        /// <param name="packageAttr">Parametros que serão atribuidos ao assembly</param>
        private void startSignature(INFOJsonPackage packageAttr)
        {
            try
            {
                // A missing Signature section is replaced by a default one, so the plugin never
                // receives null.
                if (packageAttr.Signature == null)
                {
                    packageAttr.Signature = new INFOSignature();
                }

                // Must run before the path is built, so a null name or one with path separators or
                // other invalid file-name characters throws before any file access.
                checkAssemblyName(packageAttr.AssemblyName);

                string[] splitedAssemblyFolder = packageAttr.AssemblyName.Split('.');
                // The folder is the fourth dot-separated part of the name. For example, A.B.C.Pad
                // gives BaseDirectory + "Pad\A.B.C.Pad.dll". A name with fewer than four parts
                // throws here and is caught below.
                string folder = splitedAssemblyFolder[3];
                splitedAssemblyFolder = null;

                string path = AppDomain.CurrentDomain.BaseDirectory + folder + "\\" + packageAttr.AssemblyName + ".dll";

                // getAssemblyClass matches the class on the same fourth part, so the folder, the
                // file and the plugin class must all share it.
                Type pluginType = getAssemblyClass(path);

                if (Obj != null)
                {
                    Obj = null;
                }
                // A new plugin instance is created for every signature request, replacing any
                // previous one.
                Obj = Activator.CreateInstance(pluginType);

                ((Signature.ISignature)Obj).onExecutedCommand -= new Signature.SignatureEventHandler(onSignatureCommandReceived);
                ((Signature.ISignature)Obj).onExecutedCommand += new Signature.SignatureEventHandler(onSignatureCommandReceived);
                ((Signature.ISignature)Obj).executeCommand(packageAttr.Signature);

                pluginType = null;
            }
            catch (Exception ex)
            {
                // A failure here is answered through error, as in startFingerprint.
                error(ex);
                Obj = null;
            }
        }

        /// <summary>
        /// Recebe a resposta do assemblyName
        /// </summary>
        /// <param name="sender">Objeto 'signatureAssemblyType'</param>
        /// <param name="e">Resposta ao callback</param>
        private void onSignatureCommandReceived(object sender, Signature.SignatureEventArgs e)
        {
            INFOJsonPackage packageAttr = null;
            try
            {
                // The plugin flags its final response this way. Clearing Obj releases the shared
                // instance before the reply is sent.
                if (e.isDisposeDomainCalled)
                {
                    Obj = null;
                }

                packageAttr = new INFOJsonPackage();
                packageAttr.CaptureType = INFOEnum.CAPTURE_TYPE.SIGNATURE;
                // The sender is the plugin's own INFOSignature result. A sender of any other type
                // makes the cast throw, and the exception is reported through error.
                packageAttr.Signature = (INFOSignature)sender;
                // Only an OBJECT stream type is labelled STREAM_OBJECT; every other result is
                // labelled CAPTURE.
                if (packageAttr.Signature.StreamType == INFOEnum.SIGNATURE_STREAM_TYPE.OBJECT)
                {
                    packageAttr.PackageMode = INFOEnum.PACKAGE_MODE.STREAM_OBJECT;
                }
                else
                {
                    packageAttr.PackageMode = INFOEnum.PACKAGE_MODE.CAPTURE;
                }
                String serializedJson = serialize.SerializeJson(packageAttr);

                BiometricEventArgs arg = new BiometricEventArgs();

                setResponse(serializedJson, arg);

                packageAttr = null;
                arg = null;
                serializedJson = null;
                sender = null;
            }
            catch (Exception ex)
            {
                error(ex);
                packageAttr = null;
            }
        }

        /// <summary>
        /// Unlike the other start methods, this one reuses the shared plugin instance while Obj is
        /// non-null. Like them, it reports failures through error.
        /// </summary>
        private void startPhoto(INFOJsonPackage packageAttr)
        {
            try
            {
                if (packageAttr.Photo == null)
                {
                    packageAttr.Photo = new INFOPhoto();
                }

                checkAssemblyName(packageAttr.AssemblyName);

                string[] splitedAssemblyFolder = packageAttr.AssemblyName.Split('.');
                string folder = splitedAssemblyFolder[3];
                splitedAssemblyFolder = null;

                string path = AppDomain.CurrentDomain.BaseDirectory + folder + "\\" + packageAttr.AssemblyName + ".dll";

                Type pluginType = getAssemblyClass(path);

                // An instance left by an earlier photo request is kept, so its state carries over
                // between calls.
                if (Obj == null)
                {
                    Obj = Activator.CreateInstance(pluginType);
                }

                // If the kept instance fails, for example because it is not an IPhoto or
                // executeCommand throws, a new instance is created from pluginType and the
                // command is retried once. A second failure goes to the outer catch and error.
                try
                {
                    ((Photo.IPhoto)Obj).onExecutedCommand -= new Photo.PhotoEventHandler(onPhotoCommandReceived);
                    ((Photo.IPhoto)Obj).onExecutedCommand += new Photo.PhotoEventHandler(onPhotoCommandReceived);
                    ((Photo.IPhoto)Obj).executeCommand(packageAttr.Photo);

                    pluginType = null;
                }
                catch
                {
                    Obj = null;
                    // pluginType is still set here, because it is cleared only after a successful
                    // call.
                    Obj = Activator.CreateInstance(pluginType);

                    ((Photo.IPhoto)Obj).onExecutedCommand -= new Photo.PhotoEventHandler(onPhotoCommandReceived);
                    ((Photo.IPhoto)Obj).onExecutedCommand += new Photo.PhotoEventHandler(onPhotoCommandReceived);
                    ((Photo.IPhoto)Obj).executeCommand(packageAttr.Photo);

                    pluginType = null;
                }
            }
            catch (Exception ex)
            {
                error(ex);
            }
        }

        private void onPhotoCommandReceived(object sender, Photo.PhotoEventArgs e)
        {
            INFOJsonPackage packageAttr = null;
            try
            {
                packageAttr = new INFOJsonPackage();
                packageAttr.CaptureType = INFOEnum.CAPTURE_TYPE.PHOTO;
                // The sender is the plugin's INFOPhoto result. Its stream type decides whether the
                // reply is STREAM_OBJECT or CAPTURE.
                packageAttr.Photo = (INFOPhoto)sender;
                if (packageAttr.Photo.StreamType == INFOEnum.PHOTO_STREAM_TYPE.OBJECT)
                {
                    packageAttr.PackageMode = INFOEnum.PACKAGE_MODE.STREAM_OBJECT;
                }
                else
                {
                    packageAttr.PackageMode = INFOEnum.PACKAGE_MODE.CAPTURE;
                }
                // This check runs after the package is built, but before the reply is sent, so a
                // final response still produces a reply.
                if (e.isDisposeDomainCalled)
                {
                    Obj = null;
                }                
                String serializedJson = serialize.SerializeJson(packageAttr);

                BiometricEventArgs arg = new BiometricEventArgs();

                setResponse(serializedJson, arg);

                packageAttr = null;
                arg = null;
                serializedJson = null;
                sender = null;
            }
            catch (Exception ex)
            {
                error(ex);
            }
        }

        /// <summary>
        /// Always replaces the shared instance. As in the signature and ABIS paths, any failure
        /// here is reported through error and Obj is cleared.
        /// </summary>
        private void startFingerprint(INFOJsonPackage packageAttr)
        {
            try
            {
                if (packageAttr.Fingerprint == null)
                {
                    packageAttr.Fingerprint = new INFOFingerprint();
                }

                checkAssemblyName(packageAttr.AssemblyName);

                string[] splitedAssemblyFolder = packageAttr.AssemblyName.Split('.');
                string folder = splitedAssemblyFolder[3];
                splitedAssemblyFolder = null;

                string path = AppDomain.CurrentDomain.BaseDirectory + folder + "\\" + packageAttr.AssemblyName + ".dll";

                Type pluginType = getAssemblyClass(path);

                if (Obj != null)
                {
                    Obj = null;
                }
                Obj = Activator.CreateInstance(pluginType);

                ((Fingerprint.IFingerprint)Obj).onExecutedCommand -= new Fingerprint.FingerprintEventHandler(onFingerprintCommandReceived);
                ((Fingerprint.IFingerprint)Obj).onExecutedCommand += new Fingerprint.FingerprintEventHandler(onFingerprintCommandReceived);
                ((Fingerprint.IFingerprint)Obj).executeCommand(packageAttr.Fingerprint);

                pluginType = null;
            }
            catch (Exception ex)
            {
                error(ex);
                Obj = null;
            }
        }

        private void onFingerprintCommandReceived(object sender, Fingerprint.FingerprintEventArgs e)
        {
            INFOJsonPackage packageAttr = null;
            try
            {
                packageAttr = new INFOJsonPackage();
                packageAttr.CaptureType = INFOEnum.CAPTURE_TYPE.FINGER;
                // The sender is the plugin's INFOFingerprint result; a sender of any other type
                // fails the cast and the exception is reported through error.
                packageAttr.Fingerprint = (INFOFingerprint)sender;
                if (packageAttr.Fingerprint.StreamType == INFOEnum.FINGER_STREAM_TYPE.OBJECT)
                {
                    packageAttr.PackageMode = INFOEnum.PACKAGE_MODE.STREAM_OBJECT;
                }
                else
                {
                    packageAttr.PackageMode = INFOEnum.PACKAGE_MODE.CAPTURE;
                }
                if (e.isDisposeDomainCalled)
                {
                    // On the plugin's final response, the shared instance is released after the
                    // reply package is built.
                    Obj = null;
                }
                String serializedJson = serialize.SerializeJson(packageAttr);

                BiometricEventArgs arg = new BiometricEventArgs();

                setResponse(serializedJson, arg);

                packageAttr = null;
                arg = null;
                serializedJson = null;
                sender = null;
            }
            catch (Exception ex)
            {
                error(ex);
            }
        }

        /// <summary>
        /// Faz a chamada ao plugin ABIS
        /// </summary>
        /// 
        /// <param name="packageAttr">Parametros que serão atribuidos ao assembly</param>
        private void startABIS(INFOJsonPackage packageAttr)
        {
            // Like startSignature, this always creates a new instance and reports failures
            // through error.
            try
            {
                if (packageAttr.ABIS == null)
                {
                    packageAttr.ABIS = new INFOAbis();
                }

                checkAssemblyName(packageAttr.AssemblyName);

                string[] splitedAssemblyFolder = packageAttr.AssemblyName.Split('.');
                string folder = splitedAssemblyFolder[3];
                splitedAssemblyFolder = null;

                string path = AppDomain.CurrentDomain.BaseDirectory + folder + "\\" + packageAttr.AssemblyName + ".dll";

                Type pluginType = getAssemblyClass(path);

                if (Obj != null)
                {
                    Obj = null;
                }
                Obj = Activator.CreateInstance(pluginType);

                ((ABIS.IABIS)Obj).onExecutedCommand -= new ABIS.ABISEventHandler(onABISCommandReceived);
                ((ABIS.IABIS)Obj).onExecutedCommand += new ABIS.ABISEventHandler(onABISCommandReceived);
                ((ABIS.IABIS)Obj).executeCommand(packageAttr.ABIS);

                pluginType = null;
            }
            catch (Exception ex)
            {
                error(ex);
                Obj = null;
            }
        }

        /// <summary>
        /// Recebe a resposta do assemblyName
        /// </summary>
        /// <param name="sender">Objeto 'abisAssemblyType'</param>
        /// <param name="e">Resposta ao callback</param>
        private void onABISCommandReceived(object sender, ABIS.ABISEventArgs e)
        {
            INFOJsonPackage packageAttr = null;
            try
            {
                if (e.isDisposeDomainCalled)
                {
                    Obj = null;
                }

                packageAttr = new INFOJsonPackage();
                packageAttr.CaptureType = INFOEnum.CAPTURE_TYPE.ABIS;
                packageAttr.ABIS = (INFOAbis)sender;
                if (packageAttr.ABIS.StreamType == INFOEnum.ABIS_STREAM_TYPE.OBJECT)
                {
                    packageAttr.PackageMode = INFOEnum.PACKAGE_MODE.STREAM_OBJECT;
                }
                else
                {
                    // A non-OBJECT result is labelled VERIFY, even when the request came in
                    // CAPTURE mode.
                    packageAttr.PackageMode = INFOEnum.PACKAGE_MODE.VERIFY;
                }

                String serializedJson = serialize.SerializeJson(packageAttr);

                BiometricEventArgs arg = new BiometricEventArgs();

                setResponse(serializedJson, arg);

                packageAttr = null;
                arg = null;
                serializedJson = null;
                sender = null;
            }
            catch (Exception ex)
            {
                error(ex);
                packageAttr = null;
            }
        }

        /// <summary>
        /// The sender passed to subscribers is the JSON reply string itself. With no subscribers
        /// the reply is dropped.
        /// </summary>
        public void setResponse(Object sender, BiometricEventArgs e)
        {
            try
            {
                BiometricEventHandler handler = onResponseReceived;
                if (handler != null)
                {
                    handler(sender, e);
                }
            }
            catch (Exception Ex)
            {
                // An exception thrown by a subscriber is turned into an error reply, which goes to
                // the same subscribers once (see error).
                error(Ex);
            }
        }

        /// <summary>
        /// The reply carries only the exception message; its capture type, mode and payload are
        /// left at their defaults. It goes to the subscribers directly, not through setResponse, so
        /// a subscriber that throws on it too is not answered again, which would repeat without end.
        /// </summary>
        private void error(Exception ex)
        {
            String Response = String.Empty;
            INFOJsonPackage pkgResponse = new INFOJsonPackage();
            pkgResponse.ErrorDescription = ex.Message;

            Response = serialize.SerializeJson(pkgResponse);

            try
            {
                BiometricEventHandler handler = onResponseReceived;
                if (handler != null)
                {
                    handler(Response, new BiometricEventArgs());
                }
            }
            catch (Exception)
            { }

            Response = null;
            pkgResponse = null;
        }
        
        /// <summary>
        /// Path.GetInvalidFileNameChars includes the directory separators, so an accepted name is
        /// always a single path segment.
        /// </summary>
        private static void checkAssemblyName(string assemblyName)
        {
            if (assemblyName == null || assemblyName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new Exception("Invalid assembly name.");
            }
        }

        /// <summary>
        /// Picks the plugin class the same way as AppDomainController. The fourth dot-separated
        /// part of the file name must equal the fifth dot-separated part of a type's full name (a
        /// type with fewer parts is passed over), and only the first module is searched. An
        /// exception, including a failed match, goes to the calling start method with its cause.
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
    }
}
