/*
 * Holds the detected fingerprint readers in a linked list with a movable cursor. Until the cursor
 * is moved, the first reader counts as current.
 */
using Valid.Fingerprint.Infrastructure.Contracts;

namespace Valid.ServicesLoader.Infrastructure.Models
{
	using System.Collections.Generic;

	public class FingerprintReaders
	{
		private readonly LinkedList<IFingerprintReader> _readers;

		private IFingerprintReader _current;

		public FingerprintReaders(List<IFingerprintReader> readers)
		{
			this._readers = new LinkedList<IFingerprintReader>(readers);
		}

		public IFingerprintReader Current
		{
			get
			{
				// An empty list has no First node, so Current is then null: no reader exists.
				return _current == null ? _readers.First?.Value : _current;
			}
			private set
			{
				_current = value;
			}
		}

		public IFingerprintReader Next()
		{
			// Find locates the node by equality. Moving past the last node (or, in Previous, before
			// the first) finds none, so Current falls back to the first reader.
			Current = Current != null ? _readers.Find(Current).Next?.Value : _readers.First?.Value;
			return Current;
		}

		public IFingerprintReader Previous()
		{
			Current = Current != null ? _readers.Find(Current).Previous?.Value : _readers.First?.Value;
			return Current;
		}
	}
}
