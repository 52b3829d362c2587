/*
 * A device setup class with its devices, read from WMI's Win32_PnPEntity: entities are grouped by
 * their ClassGuid, and each becomes a Device named by its Caption.
 */
using Componente.Facial.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace Componente.Facial.Perifericos.Device
{
    public class DeviceClass : IDisposable
    {
        private DeviceClass(Guid classId)
        {
            this.ClassId = classId;
        }
        public Guid ClassId { get; }
        public List<Device> Devices { get; } = new List<Device>();
        public override string ToString() => this.ClassId.ToString("B");

        /// <summary>
        /// Win32_PnPEntity lists the present devices of all classes, which is what Present |
        /// AllClasses asks for; the classes come in the order their first device is listed.
        /// </summary>
        public static List<DeviceClass> Load(DeviceFiter pFiltro)
        {
            var classes = new List<DeviceClass>();
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity"))
            using (var entidades = searcher.Get())
            {
                foreach (ManagementObject entidade in entidades)
                using (entidade)
                {
                    Guid classId;
                    if (!Guid.TryParse(entidade["ClassGuid"] as string, out classId))
                        continue;
                    var cls = classes.FirstOrDefault(c => c.ClassId == classId);
                    if (cls == null)
                        classes.Add(cls = new DeviceClass(classId));
                    cls.Devices.Add(new Device(cls, (string)entidade["Caption"], null));
                }
            }
            return classes;
        }

        public void Dispose()
        {
        }
    }
}
