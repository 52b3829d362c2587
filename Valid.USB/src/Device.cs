/*
 * Scans every Plug and Play entity reported by WMI and reports whether one is a USB device
 * matching the given vendor, product and revision. Each DeviceID is split into its bus segment and
 * an ampersand-separated identifier segment, whose tagged parts are compared without regard to
 * case. Root hubs and entries with an interface part are skipped.
 */
using System;
using System.Management;
namespace Valid.USB
{
    public class Device
    {
        /// <summary>
        /// vendorId must always match, while an empty productId or revision matches any value. The
        /// method returns on the first matching device.
        /// </summary>
        public static bool IsDevicePresent(string vendorId, string productId = "", string revision = "")
        {
            using (var searcher = new ManagementClass("Win32_PnPEntity"))
            {
                foreach (var device in searcher.GetInstances())
                {
                    //split the DeviceID by '\\'.
                    //1st part will be USB or ROOT, 2nd part sometimes VID/PID/REV, 3rd part sometimes MI
                    var connection = device["DeviceID"].ToString().Split('\\');
                    // Only IDs whose first segment is USB are considered, and a second segment
                    // beginning ROOT_HUB marks a hub, not a device.
                    if (connection[0].Equals("USB", StringComparison.CurrentCultureIgnoreCase) && !connection[1].StartsWith("ROOT_HUB", StringComparison.CurrentCultureIgnoreCase))
                    {
                        //split 2nd part into VID, PID, and REV if used
                        connection = connection[1].Split('&');
                        // Tags absent from the ID leave these empty, so a device without PID_
                        // fails any non-empty productId.
                        string vid = string.Empty, pid = string.Empty, rev = string.Empty, mi = string.Empty;
                        foreach (var device_info in connection)
                        {
                            // For example, "VID_ABCD&PID_0001&REV_0200" yields vid "ABCD", pid
                            // "0001" and rev "0200", with the four- or three-letter tag stripped.
                            if (device_info.StartsWith("VID_", StringComparison.CurrentCultureIgnoreCase))
                                vid = device_info.Substring(4);
                            if (device_info.StartsWith("PID_", StringComparison.CurrentCultureIgnoreCase))
                                pid = device_info.Substring(4);
                            if (device_info.StartsWith("REV_", StringComparison.CurrentCultureIgnoreCase))
                                rev = device_info.Substring(4);
                            if (device_info.StartsWith("MI_", StringComparison.CurrentCultureIgnoreCase))
                                mi = device_info.Substring(3);
                        }
                        // ignore MI (multi interface) devices since they can make it look like
                        // the same device is connected twice
                        if (string.IsNullOrEmpty(mi) && vid.Equals(vendorId, StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (string.IsNullOrEmpty(productId) || pid.Equals(productId, StringComparison.CurrentCultureIgnoreCase))
                            {
                                if (string.IsNullOrEmpty(revision) || revision.Equals(rev, StringComparison.CurrentCultureIgnoreCase))
                                    return true;
                            }
                        }
                    }
                }
                // Reached only when no instance matched all the supplied filters.
                return false;
            }
        }
    }
}
