/*
 * Names of the video capture devices present: the WMI entities of the Windows Image and Camera
 * device setup classes.
 */
using System.Collections.Generic;
using System.Management;

namespace Componente.Facial.Perifericos.Webcam
{
    public static class WebCamGrabber
    {
        private static readonly string[] ClassesCaptura =
        {
            "{6bdd1fc6-810f-11d0-bec7-08002b2e1002}", // Image
            "{ca3e7ab9-b4c3-4ae6-8251-579ef933890f}"  // Camera
        };

        public static List<string> GetAvailableDevices()
        {
            var nomes = new List<string>();
            foreach (var classGuid in ClassesCaptura)
            {
                using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE ClassGuid = '" + classGuid + "'"))
                using (var entidades = searcher.Get())
                {
                    foreach (ManagementObject entidade in entidades)
                    using (entidade)
                        nomes.Add((string)entidade["Caption"]);
                }
            }
            return nomes;
        }
    }
}
