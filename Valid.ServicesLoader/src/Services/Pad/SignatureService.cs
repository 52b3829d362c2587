/*
 * Looks for the first connected signature pad among the libraries in Plugins\Pad. Each
 * ISignatureReader type is built through its first constructor, with its arguments resolved from
 * the shared container, and the first one reporting a device present is returned. Because no order
 * file exists for pads, the directory listing order is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Valid.DI;
using Valid.Shared;
using Valid.Signature.Infrastructure.Contracts;

namespace Valid.ServicesLoader.Services.Pad
{
	public class SignatureService
	{
		public async Task<ISignatureReader> LoadFirstPadAvailable()
		{
			var dlls = Directory
				.GetFiles(Path.Combine(PathExtensions.GetCurrentPath(), @"Plugins", "Pad"), "*.dll")
				.OrderByConfiguration(Models.Enums.ConfigurationType.Pad);

			foreach (var file in dlls)
			{
				Type[] types;
				try
				{
					var assembly = Assembly.LoadFile(file);
					types = assembly.GetTypes();
				}
				catch (Exception ex)
				{
					// A library that cannot be loaded, or whose dependencies cannot, is skipped.
					continue;
				}
				foreach (var type in types)
				{
					var iface = type.GetInterface("ISignatureReader");
					if (iface != null)
					{
						// Construction and presence-check errors are caught without logging, and
						// the next type is tried.
						try
						{
							var constructor = type.GetConstructors().First();
							var parameters = constructor.GetParameters();
							var parametersToSend = new List<object>();
							foreach (var parameter in parameters)
							{
								try
								{
									parametersToSend.Add(ContainerInstance.Instance.Container.GetInstance(parameter.ParameterType));
								}
								catch (Exception e)
								{
									throw;
								}

							}
							var pad = Activator.CreateInstance(type, parametersToSend.ToArray()) as ISignatureReader;
							var devicePresent = await pad.IsDevicePresent();
							if (devicePresent)
								return pad;
						}
						catch (Exception ex)
						{
						}
					}
				}
			}
			// Null means no pad reported a device present.
			return null;
		}
	}
}
