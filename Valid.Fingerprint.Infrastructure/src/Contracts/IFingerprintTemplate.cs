/*
 * Contract for extracting a template and its quality grade from an image, given either as a bitmap
 * or as raw bytes, and for comparing two templates. Implementers must also release their resources
 * through Dispose.
 */
using System;
using System.Threading.Tasks;
using Valid.Fingerprint.Infrastructure.Enums;
using System.Drawing;

namespace Valid.Fingerprint.Infrastructure.Contracts
{
	/// <summary>
	/// Interface para definir um template de fingerprint.
	/// O template de fingerprint visa encapsular a lógica de geração de template de um fingerprint.
	/// </summary>
	public interface IFingerprintTemplate : IDisposable
	{
		Task<Tuple<FingerprintQuality, Byte[]>> ExtractTemplateAsync(Bitmap image);
        Task<Tuple<FingerprintQuality, Byte[]>> ExtractTemplateAsync(Byte[] image);
		Tuple<Boolean, Int32> MatchTemplates(Byte[] template1, Byte[] template2);
	}
}
