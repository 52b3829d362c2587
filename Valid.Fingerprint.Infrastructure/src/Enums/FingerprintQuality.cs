/*
 * Grades in ascending order, so values compare directly; None sits below Low.
 */
namespace Valid.Fingerprint.Infrastructure.Enums
{
	public enum FingerprintQuality
	{
		None = -1,
		Low = 0,
		Medium = 1,
		High = 2
	}
}
