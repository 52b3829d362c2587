/*
 * Finger identifiers numbered 1 to 10 by implicit increments, plus one negative value.
 */
namespace Valid.Fingerprint.Infrastructure.Enums
{
	public enum FingerType
	{
		Anomalia = -1,

		PolegarDireito = 1,
		PolegarEsquerdo,

		IndicadorDireito,
		IndicadorEsquerdo,

		MedioDireito,
		MedioEsquerdo,

		AnelarDireito,
		AnelarEsquerdo,

		MinimoDireito,
		MinimoEsquerdo
	}
}
