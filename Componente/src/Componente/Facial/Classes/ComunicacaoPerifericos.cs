/*
 * Locates a connected camera among Windows Plug and Play devices and reports it as a
 * PerifericoEncontrado. VerificarConexaoPeriferico first resolves a device setup class GUID. It
 * does this from a VID/PID pair on USB entities in WMI, from a device name enumerated through
 * DeviceClass, or by trying webcam names and then model descriptions. It then scans
 * Win32_PnPEntity for the first entity of that class and maps its caption to a ModeloPeriferico.
 * The private helpers log and rethrow their errors, and the public method turns any failure into a
 * message on the returned object.
 */
using Componente.Facial.Enums;
using Componente.Facial.Extensions;
using Componente.Facial.Helpers;
using Componente.Facial.Objects;
using Componente.Facial.Perifericos.Device;
using NLog;
using System;
using System.Linq;
using System.Management;

namespace Componente.Facial.Classes
{
    public class ComunicacaoPerifericos
    {
        /// <summary>
        /// The logger is static but assigned here, so the private static helpers can only log once
        /// an instance exists; each new instance reassigns the same field.
        /// </summary>
        public ComunicacaoPerifericos()
        {
            _log = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// The final search looks in the resolved class for the device whose VID and PID or name
        /// matched, so that device is the one reported. The result is never null: on an exception
        /// only Mensagem is set.
        /// </summary>
        public PerifericoEncontrado VerificarConexaoPeriferico(PesquisarPeriferico pPerifericoConsulta)
        {
            PerifericoEncontrado oRetorno = null;
            string strClassGuid = String.Empty;
            // The VID/PID or the name that resolved the class GUID, so that the final search
            // reports that device and not the first one of its class.
            string strVID = null, strPID = null, strNome = null;
            USBDeviceInfo objUSBDeviceInfo = null;

            try
            {
                bool pidIsNullEmpyt = false;
                bool vidIsNullEmpyt = false;
                bool nameIsNullEmpyt = false;
                bool modelIsNullEmpyt = false;

                // Every model other than CanonRebelT6, including a missing Modelo, takes the
                // search chain below. For CanonRebelT6 the four flags keep their false initial
                // values, so the else branch resolves the class GUID from the model's Description,
                // "Canon EOS Rebel T6".
                if (pPerifericoConsulta == null || (pPerifericoConsulta.Modelo != ModeloPeriferico.CanonRebelT6))
                {
                    if (pPerifericoConsulta != null)
                    {
                        pidIsNullEmpyt = string.IsNullOrEmpty(pPerifericoConsulta.PID);
                        vidIsNullEmpyt = string.IsNullOrEmpty(pPerifericoConsulta.VID);
                        nameIsNullEmpyt = string.IsNullOrEmpty(pPerifericoConsulta.Nome);
                        modelIsNullEmpyt = !pPerifericoConsulta.Modelo.HasValue;
                    }
                    else
                    {
                        // A null query gives nothing to search by, so it takes automatic discovery.
                        pidIsNullEmpyt = vidIsNullEmpyt = nameIsNullEmpyt = modelIsNullEmpyt = true;
                    }

                    // A VID and PID given together take precedence over a name, and a name takes
                    // precedence over automatic discovery. A query with only one of VID or PID
                    // falls through to the name or to discovery.
                    if (pidIsNullEmpyt == false &&
                       vidIsNullEmpyt == false)
                        strClassGuid = ObterClassGuidPeriferico(strVID = pPerifericoConsulta.VID,
                                                                strPID = pPerifericoConsulta.PID);
                    else if (nameIsNullEmpyt == false)
                        strClassGuid = ObterClassGuidPeriferico(strNome = pPerifericoConsulta.Nome);
                    else
                    {
                        // Automatic discovery tries each camera name reported by WebCamGrabber
                        // against device names. The first name that resolves a class GUID ends the
                        // loop.
                        foreach (var itemCamera in Componente.Facial.Perifericos.Webcam.WebCamGrabber.GetAvailableDevices())
                        {
                            strClassGuid = ObterClassGuidPeriferico(strNome = itemCamera);
                            if (!string.IsNullOrEmpty(strClassGuid))
                            {
                                break;
                            }
                        }

                        if (string.IsNullOrEmpty(strClassGuid))
                        {
                            // If no webcam name resolves, each ModeloPeriferico name except
                            // NaoInformado is tried, in value order. EnumHelper turns the name
                            // into its value, and that value's Description text, "Canon EOS Rebel
                            // T6" and then "WebCam", is used as a device name.
                            foreach (var itemEnum in Enum.GetNames(typeof(ModeloPeriferico)))
                            {
                                if (itemEnum.Equals("NaoInformado"))
                                {
                                    continue;
                                }
                                var enumModelo = EnumHelper.GetEnumApromixadoFromString<ModeloPeriferico>(itemEnum, false);
                                strClassGuid = ObterClassGuidPeriferico(strNome = enumModelo.ToDescriptionString());
                                if (!string.IsNullOrEmpty(strClassGuid))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    //Validação de preenchimento de VendorId e ProductId juntos
                    if (pidIsNullEmpyt != vidIsNullEmpyt)
                        return new PerifericoEncontrado()
                        {
                            Mensagem = string.Format("Parâmetro {0} não informado.",
                                                     (pidIsNullEmpyt) ? "PID" : "VID")
                        };
                    else if (pidIsNullEmpyt == true &&
                             vidIsNullEmpyt == true)
                        strClassGuid = ObterClassGuidPeriferico(pPerifericoConsulta.VID,
                                                                pPerifericoConsulta.PID);
                    else if (nameIsNullEmpyt == true)
                        strClassGuid = ObterClassGuidPeriferico(pPerifericoConsulta.Nome);
                    else if (modelIsNullEmpyt == false)
                        strClassGuid = ObterClassGuidPeriferico(strNome = pPerifericoConsulta.Modelo.Value.ToDescriptionString());
                }

                //Controle de Interface :: Caso encontre uma IDClass ele pesquida o device no Win32_PnPEntity
                if (string.IsNullOrEmpty(strClassGuid) == false) //classeGuid
                    objUSBDeviceInfo = PesquisarDeviceWin32_PnPEntity(strVID, strPID, strClassGuid, strNome);

                // Encontrado reflects only whether the PnP scan returned an entity. An empty class
                // GUID skips the scan and leaves it false.
                oRetorno = new PerifericoEncontrado();
                oRetorno.Encontrado = (objUSBDeviceInfo != null);

                _log.Debug("Device diferente de nulo? : " + ((oRetorno.Encontrado) ? "SIM" : "NAO"));

                if (oRetorno.Encontrado == true)
                {
                    oRetorno.Mensagem = "Câmera encontrada";
                    oRetorno.NomeDispositivo = objUSBDeviceInfo.Caption;
                    oRetorno.VID_PID = objUSBDeviceInfo.DeviceID;
                    // The model comes from the matched entity's Caption, not from the query. The
                    // second argument is false only when the query asked for CanonRebelT6.
                    oRetorno.Periferico =
                        Componente.Facial.Helpers.EnumHelper.GetEnumApromixadoFromString<ModeloPeriferico>(objUSBDeviceInfo.Caption, (pPerifericoConsulta?.Modelo == ModeloPeriferico.CanonRebelT6) == false);
                    _log.Debug("Retorno Componente. Mensagem: " + oRetorno.NomeDispositivo);
                    _log.Debug("Retorno Componente. Mensagem: " + oRetorno.VID_PID);
                    _log.Debug("Retorno Componente. Mensagem: " + oRetorno.Periferico.ToString());
                }
                else
                    oRetorno.Mensagem = "Nenhuma câmera encontrada";


                _log.Debug("Retorno Componente. Mensagem: " + oRetorno.Mensagem);

                return oRetorno;
            }
            catch (Exception ex)
            {
                // The log prefers the inner exception's message, while the returned Mensagem
                // always uses the outer exception's message.
                var errordescription = "";
                if (ex.InnerException != null)
                {
                    errordescription = ex.InnerException.Message;
                }
                else
                {
                    errordescription = ex.Message;
                }
                _log.Error("VerificarConexaoPeriferico: " + errordescription);
                oRetorno = new PerifericoEncontrado() { Mensagem = "Falha ao encontrar a câmera: " + ex.Message };

                return oRetorno;
            }
            finally
            {
                // Runs on every exit, including the early return for a missing PID or VID and the
                // error return.
                GC.Collect();
            }
        }

        /// <summary>
        /// Requires either both VID and PID or neither, and always a class GUID; otherwise it
        /// throws. Null and empty arguments are treated alike. With no VID/PID it returns the first
        /// entity whose ClassGuid equals pClassGuid in lower case and, when pNome is given, whose
        /// Caption equals it ignoring case. Otherwise it returns the first entity whose VID and PID
        /// match ignoring case. It returns null when nothing matches.
        /// </summary>
        private static USBDeviceInfo PesquisarDeviceWin32_PnPEntity(string pVendorId = "",
                                                                   string pProductId = "",
                                                                   string pClassGuid = "",
                                                                   string pNome = "")
        {
            bool vidIsNullEmpty = false;
            bool pidIsNullEmpyt = false;
            bool classGuidEmpyt = false;
            ManagementObjectCollection collection = null;
            ManagementClass objClass = null;
            USBDeviceInfo oRetorno = null;

            try
            {
                vidIsNullEmpty = string.IsNullOrEmpty(pVendorId);
                pidIsNullEmpyt = string.IsNullOrEmpty(pProductId);
                classGuidEmpyt = string.IsNullOrEmpty(pClassGuid);
                _log.Debug("Iniciando validação de preenchimento de parametros VID PID CLASSGUID");
                //Validação de preenchimento de VendorId e ProductId juntos
                if (vidIsNullEmpty != pidIsNullEmpyt)
                    throw new Exception(string.Format("Campo {0} não informado.",
                                                        (vidIsNullEmpty) ? "VID" : "PID"));
                else if (classGuidEmpyt == true)
                    throw new Exception("Campo ClassGuid não informado.");
                _log.Debug("Validação de preenchimento de parametros OK");

                _log.Debug("Preparando para pesquisar dados em Win32_PnPEntity");
                //Win32_PnPEntity -> Device connected to a computer system. 
                //Win32_USBControllerDevice -> Devices connected to a USB controller
                objClass = new ManagementClass("Win32_PnPEntity");
                // GetInstances returns every PnP entity on the machine, so each call walks the
                // full WMI list. Each entity is disposed once read, the class and the collection
                // in the finally below.
                collection = objClass.GetInstances();

                _log.Debug("Retorno: collection Win32_PnPEntity possui valor: " + ((collection != null) ? "HAS VALUE" : "NOTHING"));
                _log.Debug("Quantidade:" + collection?.Count);
                foreach (ManagementObject entidade in collection)
                using (entidade)
                {
                    oRetorno = new USBDeviceInfo();
                    _log.Debug("Dispositivo encontrado: " + (string)entidade["ClassGuid"]);
                    oRetorno.DeviceID = (string)entidade["DeviceID"];
                    _log.Debug("DeviceID: " + oRetorno.DeviceID);
                    oRetorno.Caption = (string)entidade["Caption"];
                    oRetorno.ClassGuid = (string)entidade["ClassGuid"];

                    // DeviceID has the form bus\ids\instance. For
                    // "USB\VID_046D&PID_0825&MI_00\..." the second segment splits into VendorId
                    // "046D", ProductId "0825" and MI "00". A DeviceID without a backslash throws
                    // here, and the catch below ends the whole search.
                    var _strDeviceID = oRetorno.DeviceID.Split('\\');
                    _log.Debug("DeviceId :" + _strDeviceID.ToString());
                    string[] _ids = _strDeviceID[1].Split('&');
                    oRetorno.VendorId = string.Empty;
                    oRetorno.ProductId = string.Empty;
                    oRetorno.Revision = string.Empty;
                    oRetorno.MI = string.Empty;
                    // Every prefix test runs on each part. A part matching none of VID_, PID_,
                    // REV_ or MI_ leaves the fields at their empty defaults.
                    foreach (var _id in _ids)
                    {
                        _log.Debug("id :" + _id);
                        if (_id.StartsWith("VID_")) oRetorno.VendorId = _id.Substring(4);
                        if (_id.StartsWith("PID_")) oRetorno.ProductId = _id.Substring(4);
                        if (_id.StartsWith("REV_")) oRetorno.Revision = _id.Substring(4);
                        if (_id.StartsWith("MI_")) oRetorno.MI = _id.Substring(3);
                    }
                    //Realiza a pesquisa pelo guid passado
                    if (pidIsNullEmpyt == true && vidIsNullEmpty == true && classGuidEmpyt == false)
                    {
                        _log.Debug("vid & pid nulo : SIM");
                        _log.Debug("classbuid : " + oRetorno.ClassGuid);
                        // Only pClassGuid is lowercased; the WMI ClassGuid is compared exactly as
                        // returned.
                        if (pClassGuid.ToLower().Equals(oRetorno.ClassGuid) &&
                            (string.IsNullOrEmpty(pNome) || pNome.Equals(oRetorno.Caption, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            // VID_PID is rebuilt from the parsed parts rather than copied from
                            // DeviceID, so REV_, MI_ and the instance suffix are dropped. The
                            // "USB" prefix is written even for an entity on another bus.
                            oRetorno.VID_PID = string.Format("USB\\VID_{0}&PID_{1}", oRetorno.VendorId, oRetorno.ProductId);
                            return oRetorno;
                        }
                    }
                    else
                    {
                        _log.Debug("vid & pid nulo : NAO");
                        _log.Debug("VendorId : " + oRetorno.VendorId);
                        _log.Debug("pVendorId : " + oRetorno.ProductId);
                        if (oRetorno.VendorId.ToLower() == pVendorId.ToLower() && oRetorno.ProductId.ToLower() == pProductId.ToLower())
                        {
                            oRetorno.VID_PID = string.Format("USB\\VID_{0}&PID_{1}", oRetorno.VendorId, oRetorno.ProductId);

                            return oRetorno;
                        }
                    }
                }

                // Reached only after every entity was checked without a match.
                return null;
            }
            catch (Exception ex)
            {
                var errordescription = "";
                if (ex.InnerException != null)
                {
                    errordescription = ex.InnerException.Message;
                }
                else
                {
                    errordescription = ex.Message;
                }
                _log.Error("PesquisarDeviceWin32_PnPEntity: " + errordescription);
                // VerificarConexaoPeriferico catches this and turns it into its failure message.
                throw ex;
            }
            finally
            {
                collection?.Dispose();
                objClass?.Dispose();
            }
        }

        /// <summary>
        /// Walks every device of every class that DeviceClass.Load returns with the Present and
        /// AllClasses flags. It returns the braced class GUID of the first device whose Name equals
        /// pNomePeriferico ignoring case, or an empty string when none matches.
        /// </summary>
        private static string ObterClassGuidPeriferico(string pNomePeriferico)
        {
            string classGuid = string.Empty;
            try
            {
                var classes = Componente.Facial.Perifericos.Device.DeviceClass.Load(DeviceFiter.Present | DeviceFiter.AllClasses);
                _log.Debug("ObterClassGuidPeriferico :" + pNomePeriferico);
                foreach (var _class in classes)
                {
                    _log.Debug("ObterClassGuidPeriferico - classes :" + _class);
                    foreach (var _device in _class.Devices)
                    {
                        _log.Debug("ObterClassGuidPeriferico - device :" + _device.Name);
                        if (pNomePeriferico.Equals(_device.Name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Braces give the value the same form as the ClassGuid strings of
                            // Win32_PnPEntity, which the later scan compares against.
                            classGuid = "{" + _device.Class.ClassId.ToString() + "}";
                            break;
                        }
                    }
                    // The inner break only leaves the device loop; this check stops the class loop
                    // as well.
                    if (!string.IsNullOrEmpty(classGuid))
                    {
                        break;
                    }
                }

                // Devices and classes are disposed once the search is over, which releases each
                // device's icon. The GUID found is already a string, so it is unaffected.
                foreach (var _class in classes)
                {
                    foreach (var _device in _class.Devices)
                    {
                        _device.Dispose();
                    }
                    _class.Dispose();
                }

                return classGuid;
            }
            catch (Exception ex)
            {
                var errordescription = "";
                if (ex.InnerException != null)
                {
                    errordescription = ex.InnerException.Message;
                }
                else
                {
                    errordescription = ex.Message;
                }
                _log.Error("ObterClassGuidPerifericonomeperiferico: " + errordescription);
                throw ex;
            }
        }

        /// <summary>
        /// Both IDs are required. Only entities on the USB bus other than root hubs are considered.
        /// It returns the WMI ClassGuid of the first entity whose VID and PID match ignoring case
        /// and that has no MI_ part, or null when none does.
        /// </summary>
        private static string ObterClassGuidPeriferico(string pVendorId, string pProductId)
        {
            ManagementObjectCollection collection = null;
            ManagementClass objClass = null;
            try
            {
                bool vidIsNullEmpty = string.IsNullOrEmpty(pVendorId);
                bool pidIsNullEmpyt = string.IsNullOrEmpty(pProductId);
                //Validação de preenchimento de VendorId e ProductId juntos
                if (vidIsNullEmpty || pidIsNullEmpyt)
                    throw new Exception(string.Format("Campo {0} não informado.",
                                                        (vidIsNullEmpty) ? "VID" : "PID"));
                //Win32_PnPEntity -> Device connected to a computer system. 
                //Win32_USBControllerDevice -> Devices connected to a USB controller
                // Each entity is disposed once read, the class and the collection in the finally
                // below.
                objClass = new ManagementClass("Win32_PnPEntity");
                collection = objClass.GetInstances();
                foreach (ManagementObject entidade in collection)
                using (entidade)
                {
                    var _deviceId = (string)entidade["DeviceID"];
                    var _classGuid = (string)entidade["ClassGuid"];
                    string[] strDeviceID = _deviceId.Split('\\');

                    // The bus segment, "USB" in "USB\VID_...", is compared exactly and
                    // case-sensitively.
                    if ("USB".Equals(strDeviceID.FirstOrDefault()))
                    {
                        if (!strDeviceID[1].StartsWith("ROOT_HUB"))
                        {
                            var strIDs = strDeviceID[1].Split('&');
                            string vendorId = string.Empty;
                            string productId = string.Empty;
                            string revision = string.Empty;
                            string mi = string.Empty;
                            foreach (string strID in strIDs)
                            {
                                if (strID.StartsWith("VID_")) vendorId = strID.Substring(4);
                                if (strID.StartsWith("PID_")) productId = strID.Substring(4);
                                if (strID.StartsWith("REV_")) revision = strID.Substring(4);
                                if (strID.StartsWith("MI_")) mi = strID.Substring(3);
                            }
                            // Requiring an empty MI selects the composite parent device rather
                            // than one of its interface entries, which carry MI_00, MI_01 and so
                            // on under the same VID and PID.
                            if (string.IsNullOrEmpty(mi) && vendorId.ToLower().Equals(pVendorId.ToLower()) && productId.ToLower().Equals(pProductId.ToLower()))
                                return _classGuid;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                var errordescription = "";
                if (ex.InnerException != null)
                {
                    errordescription = ex.InnerException.Message;
                }
                else
                {
                    errordescription = ex.Message;
                }
                _log.Error("ObterClassGuidPerifericopid & vid: " + errordescription);
                throw ex;
            }
            finally
            {
                collection?.Dispose();
                objClass?.Dispose();
            }
        }

        #region Atributos e Objetos
        /// <summary>
        /// Shared by all instances and by the static helpers.
        /// </summary>
        private static NLog.Logger _log = null;
        #endregion
    }
}
