/*
 * Splits a firmware stream into byte-array blocks of a fixed size and exposes them through the
 * enumerator pattern. The last block may be shorter than the others. The object is its own
 * enumerator, so every GetEnumerator call shares one stream position and one current block.
 * MoveNext reads the next block through ReadBlock, Current returns it, and Reset rewinds the
 * stream to position zero, which needs a seekable stream. Dispose closes the stream whether it was
 * opened here from a file name or passed in by the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace ObleMex.Rfid.Indy
{
	/// <summary>
	/// Enumerator for firmware data. Used to iterate over a file containing
	/// firmware data to be updated.
	/// </summary>
	public class FirmwareReader : IEnumerator<byte[]>, IEnumerable<byte[]>
	{
		private bool disposed = false;
		private int blockSize;
		private Stream fileStream;
		private byte[] block = null;
  
		#region Construction

		/// <summary>
		/// FirmwareReader constructor.
		/// </summary>
		/// <param name="fileName">Name of firmware file to read blocks from.</param>
		/// <param name="blockSize">Block size used to return blocks.</param>
		public FirmwareReader(string fileName, int blockSize)
			: this(new FileStream(fileName, FileMode.Open), blockSize)
		{}

		/// <summary>
		/// FirmwareReader constructor.
		/// </summary>
		/// <param name="firmwareSource">Source stream from which to read firmware blocks</param>
		/// <param name="blockSize">Block size used to return blocks.</param>
		public FirmwareReader(Stream firmwareSource, int blockSize)
		{
			// A size of zero would give empty blocks that never advance the stream, so any size
			// below one is refused up front.
			if (blockSize < 1)
			{
				throw new ArgumentOutOfRangeException("blockSize");
			}

			this.fileStream = firmwareSource;
			this.blockSize = blockSize;		
		}
		
		#endregion
		
		#region Properties

		public int PercentRead
		{
			get
			{
				CheckDisposed();
				// Gives a whole-number percentage of the stream consumed so far; for example,
				// position 512 of 2048 bytes gives 25.
				return (int)(fileStream.Position * 100 / fileStream.Length);
			}
		}
  
		#endregion

		#region IEnumerator<byte[]> Members

		byte[] IEnumerator<byte[]>.Current
		{
			get { return this.CurrentBlock(); }
		}

		#endregion
		
		#region IEnumerator Members

		object IEnumerator.Current
		{
			get { return this.CurrentBlock(); }
		}

		#endregion

		#region Methods
	
		public byte[] CurrentBlock()
		{
			// The block is null before the first MoveNext and again after MoveNext has returned
			// false.
			if (this.block == null)
			{
				throw new InvalidOperationException();
			}

			return this.block;
		}

		public bool MoveNext()
		{
			bool result;
			
			if (this.fileStream.Position < this.fileStream.Length)
			{
				this.block = ReadBlock();
				result = true;
			}
			else
			{
				this.block = null;
				result = false;
			}

			return result;
		}
			
		public void Reset()
		{
			this.block = null;
			this.fileStream.Position = 0;
		}
  
		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion

		#region IEnumerable<byte[]> Members

		public IEnumerator<byte[]> GetEnumerator()
		{
			return this;
		}
		
		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this;
		}

		bool IEnumerator.MoveNext()
		{
			return this.MoveNext();
		}

		void IEnumerator.Reset()
		{
			this.Reset();
		}

		#endregion
		
		protected virtual void Dispose(bool disposing)
		{
			if (this.disposed == false)
			{
				if (disposing)
				{
					// The stream is closed here even when it was supplied by the caller rather
					// than opened from a file name.
					this.fileStream.Close();
				}
			
				this.disposed = true;
			}
		}
	
		private void CheckDisposed()
		{
			if (this.disposed)
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}
		}

		private byte[] ReadBlock()
		{
			CheckDisposed();

			byte[] block = null;

			if (this.fileStream.Position < this.fileStream.Length)
			{
				// Every block is blockSize bytes except the last; for example, 1000 bytes with a
				// blockSize of 256 give 256, 256, 256 and then 232.
				block = new byte[Math.Min(this.blockSize, (this.fileStream.Length) - this.fileStream.Position)];

				// A read that returns fewer bytes than requested is treated as a failure, not
				// retried.
				if (block.Length != this.fileStream.Read(block, 0, block.Length))
				{
					throw new IOException("Failed to read block");
				}
			}
			
			return block;
		}
	}
}
