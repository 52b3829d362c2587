/*
 * Finds the first connected camera among the plugin libraries in Plugins\Camera, trying them in
 * the configured camera order. Each type that implements ICamera is built through its first
 * constructor, with its arguments resolved from the shared container. The first instance that
 * reports a device present is returned.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Valid.Camera.Infrastructure.Contracts;
using Valid.DI;
using Valid.Shared;

namespace Valid.ServicesLoader.Services.Camera
{
	public class CameraService
	{
		private Logger _log = LogManager.GetCurrentClassLogger();

		public async Task<ICamera> LoadFirstCameraAvailable()
		{
			var dlls = Directory
				.GetFiles(Path.Combine(PathExtensions.GetCurrentPath(), @"Plugins", "Camera"), "*.dll")
				.OrderByConfiguration(Models.Enums.ConfigurationType.Camera);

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
					// A library that cannot be loaded, or whose dependencies cannot, is logged and
					// skipped.
					_log.Log(LogLevel.Error, ex);
					continue;
				}
				foreach (var type in types)
				{
					var iface = type.GetInterface("ICamera");
					if (iface != null)
					{
						try
						{
							// Only the first constructor is used, and each of its parameters must
							// be resolvable from the container.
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
									// The rethrow reaches the outer catch, which logs the error
									// and moves on to the next type.
									throw;
								}

							}
							var camera = Activator.CreateInstance(type, parametersToSend.ToArray()) as ICamera;
							var devicePresent = await camera.IsDevicePresent();
							if (devicePresent)
								return camera;
						}
						catch (Exception ex)
						{
							_log.Log(LogLevel.Error, ex);
						}
					}
				}
			}
			// Null means no plugin reported a present camera.
			return null;
		}
	}
}
