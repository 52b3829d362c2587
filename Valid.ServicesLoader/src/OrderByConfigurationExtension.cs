/*
 * Reorders plugin file paths using an optional per-device configuration file in the application
 * folder. Each line of the file is matched by substring against the paths, and matches are yielded
 * in the file's line order. When no file applies, the paths pass through unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Valid.ServicesLoader.Models.Enums;
using Valid.Shared;

namespace Valid.ServicesLoader
{
	internal static class OrderByConfigurationExtension
	{
		internal static IEnumerable<string> OrderByConfiguration(this IEnumerable<string> list, ConfigurationType type)
		{
			var configFile = string.Empty;
			// Pad has no case here, so it always keeps the original order.
			switch (type)
			{
				case ConfigurationType.FingerprintDevice:
					configFile = Path.Combine(PathExtensions.GetCurrentPath(), "fingerprint-devices-order.cfg");
					break;
				case ConfigurationType.Camera:
					configFile = Path.Combine(PathExtensions.GetCurrentPath(), "camera-devices-order.cfg");
					break;
			}

			//Return original list with any ordering.
			if (string.IsNullOrEmpty(configFile) || !File.Exists(configFile))
			{
				foreach (var item in list)
				{
					yield return item;
				}
			}
			else // Order by configuration file.
			{
				// Paths that no line matches are dropped. A line contained in more than one path
				// yields each of them; a blank line names no device and yields none.
				var devices = File.ReadAllLines(configFile);
				foreach (var device in devices)
				{
					foreach (var result in list.Where(x => device.Trim().Length > 0 && x.Contains(device)))
						yield return result;
				}
			}
		}
	}
}
