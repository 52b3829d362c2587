/*
 * Selects which device-order file applies; Pad maps to none.
 */
namespace Valid.ServicesLoader.Models.Enums
{
	internal enum ConfigurationType
	{
		FingerprintDevice,
		Camera,
		Pad
	}
}
