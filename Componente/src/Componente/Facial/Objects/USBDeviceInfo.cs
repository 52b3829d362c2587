/*
 * One Win32_PnPEntity entry with the parts of its DeviceID.
 */
namespace Componente.Facial.Objects
{
    /// <summary>
    /// Plain settable properties with no logic, so nothing here splits DeviceID into VendorId,
    /// ProductId, Revision or MI; whoever fills it sets each one.
    /// </summary>
    public class USBDeviceInfo
    {
        public string DeviceID { get; set; }
        public string Caption { get; set; }
        public string ClassGuid { get; set; }
        public string VendorId { get; set; }
        public string ProductId { get; set; }
        public string Revision { get; set; }
        public string MI { get; set; }
        public string VID_PID { get; set; }
    }
}
