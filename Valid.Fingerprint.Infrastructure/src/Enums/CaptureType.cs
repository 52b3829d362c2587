/*
 * Capture modes a reader can use; the reader methods default to Rolled.
 */
namespace Valid.Fingerprint.Infrastructure.Enums
{
	public enum CaptureType
	{
		Spooftolerant,
		Slap,
		Rolled,
		Normal,
		SingleFinger,
		RollFinger,
		SingleRight,
		FlatRight
	}
}
