/*
 * Discovers fingerprint reader plugins in Plugins\Fingerprint. FindAllReadersConnected builds
 * every IFingerprintReader type in the configured order and keeps those whose device is present.
 * LoadReaderFromFile builds one reader from a given library without checking for a device.
 * BootstrapAllPlugins lets IBootstrappable types in the same folder register with a container that
 * the caller supplies. Constructor arguments come from the shared container, except a parameter
 * named useGrFinger, which receives the caller's flag.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Valid.DI;
using Valid.DI.Contracts;
using Valid.Fingerprint.Infrastructure.Contracts;
using Valid.ServicesLoader.Infrastructure.Models;
using Valid.Shared;

namespace Valid.ServicesLoader.Services.Fingerprint
{
	public class FingerprintService
	{
		private Logger _log = LogManager.GetCurrentClassLogger();

		public async Task<FingerprintReaders> FindAllReadersConnected(bool useGrFingerIfAvailable = true)
		{
			var files = Directory
				.GetFiles(Path.Combine(PathExtensions.GetCurrentPath(), @"Plugins", "Fingerprint"), "*.dll")
				.OrderByConfiguration(Models.Enums.ConfigurationType.FingerprintDevice);

			// Count() enumerates the lazy ordered sequence, and the loop enumerates it again, so
			// the configuration file is read twice.
			var readers = new List<IFingerprintReader>(files.Count());
			foreach (var file in files)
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
					var iface = type.GetInterface("IFingerprintReader");
					if (iface != null)
					{
						try
						{
							var constructor = type.GetConstructors().First();
							var parameters = constructor.GetParameters();
							var parametersToSend = new List<object>();
							foreach (var parameter in parameters)
							{
								try
								{
									// The match is on the parameter name, not its type, so a
									// plugin must name it exactly useGrFinger to receive the flag.
									if (parameter.Name.Equals("useGrFinger"))
										parametersToSend.Add(useGrFingerIfAvailable);
									else
										parametersToSend.Add(ContainerInstance.Instance.Container.GetInstance(parameter.ParameterType));
								}
								catch (Exception e)
								{
									throw;
								}

							}
							var reader = Activator.CreateInstance(type, parametersToSend.ToArray()) as IFingerprintReader;
							var devicePresent = await reader.IsDevicePresent();
							// Every present reader is kept, not only the first. A reader whose
							// construction or presence check throws is logged and skipped.
							if (devicePresent)
								readers.Add(reader);
						}
						catch (Exception ex)
						{
							_log.Log(LogLevel.Error, ex);
						}
					}
				}
			}
			// The result can wrap an empty list.
			return new FingerprintReaders(readers);
		}

		public Task<IFingerprintReader> LoadReaderFromFile(string file, bool useGrFingerIfAvailable = false)
		{
			var assembly = Assembly.LoadFile(file);
			var types = assembly.GetTypes();
			foreach (var type in types)
			{
				var iface = type.GetInterface("IFingerprintReader");
				if (iface != null)
				{
					try
					{
						// Unlike FindAllReadersConnected, this path returns the first type it
						// constructs, even if no device is attached.
						var constructor = type.GetConstructors().First();
						var parameters = constructor.GetParameters();
						var parametersToSend = new List<object>();
						foreach (var parameter in parameters)
						{
							try
							{
								if (parameter.Name.Equals("useGrFinger"))
									parametersToSend.Add(useGrFingerIfAvailable);
								else
									parametersToSend.Add(ContainerInstance.Instance.Container.GetInstance(parameter.ParameterType));
							}
							catch (Exception)
							{
								throw;
							}

						}
						var reader = Activator.CreateInstance(type, parametersToSend.ToArray()) as IFingerprintReader;
						return Task.FromResult(reader);
					}
					catch (Exception ex)
					{
						_log.Log(LogLevel.Error, ex);
					}
				}
			}
			return Task.FromResult<IFingerprintReader>(null);
		}

		/// <summary>Aciona todos os plugins IBootstrappables encontrados.</summary>
		public static void BootstrapAllPlugins(IContainer container)
		{
			// This scan ignores the order configuration and visits every library in the folder.
			var dlls = Directory.GetFiles(Path.Combine(PathExtensions.GetCurrentPath(), @"Plugins", "Fingerprint"), "*.dll");
			foreach (var file in dlls)
			{
				try
				{
					var assembly = Assembly.LoadFile(file);
					var types = assembly.GetTypes();
					foreach (var type in types)
					{
						var iface = type.GetInterface("IBootstrappable");
						if (iface != null)
						{
							try
							{
								// CreateInstance by full name needs a parameterless constructor. A
								// failure is logged for that type only.
								var plugin = assembly.CreateInstance(type.FullName) as IBootstrappable;
								plugin.Bootstrap(container);
							}
							catch (Exception ex)
							{
								LogManager.GetCurrentClassLogger().Log(LogLevel.Error, ex);
							}
						}
					}
				}
				catch (Exception) { }
			}
		}
	}
}
