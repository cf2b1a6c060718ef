// Part of the reader stand-in: a pseudo-terminal whose slave is linked at a path, so a program
// opens it as its serial port.
namespace ReaderStandIn
{
	using System;
	using System.Runtime.InteropServices;

	internal class PseudoTerminal : IDisposable
	{
		private const int ReadWrite = 2;
		private const int NoControllingTerminal = 0x100;
		private const short PollIn = 0x01;
		private const short PollHangUp = 0x10;

		private int master;
		private string linkPath;

		public PseudoTerminal(string linkPath)
		{
			this.master = posix_openpt(ReadWrite | NoControllingTerminal);
			if (this.master < 0 || grantpt(this.master) != 0 || unlockpt(this.master) != 0)
			{
				throw new InvalidOperationException("No pseudo-terminal: errno " + Marshal.GetLastWin32Error());
			}

			this.linkPath = linkPath;
			unlink(linkPath);
			if (symlink(Marshal.PtrToStringAnsi(ptsname(this.master)), linkPath) != 0)
			{
				throw new InvalidOperationException("Cannot link " + linkPath + ": errno " + Marshal.GetLastWin32Error());
			}
		}

		/// <summary>
		/// Waits up to timeout ms. Returns the bytes read, 0 when nothing came, or -1 while no host
		/// has the slave open.
		/// </summary>
		public int Read(byte[] buffer, int timeout)
		{
			PollDescriptor[] descriptors = { new PollDescriptor { Descriptor = this.master, Events = PollIn } };

			if (poll(descriptors, 1, timeout) <= 0)
			{
				return 0;
			}

			if ((descriptors[0].Returned & PollIn) != 0)
			{
				int count = (int)read(this.master, buffer, (IntPtr)buffer.Length);
				if (count > 0)
				{
					return count;
				}
			}

			return ((descriptors[0].Returned & PollHangUp) != 0) ? -1 : 0;
		}

		public void Write(byte[] buffer)
		{
			write(this.master, buffer, (IntPtr)buffer.Length);
		}

		public void Dispose()
		{
			if (this.master >= 0)
			{
				unlink(this.linkPath);
				close(this.master);
				this.master = -1;
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct PollDescriptor
		{
			public int Descriptor;
			public short Events;
			public short Returned;
		}

		[DllImport("libc", SetLastError = true)]
		private static extern int posix_openpt(int flags);

		[DllImport("libc", SetLastError = true)]
		private static extern int grantpt(int descriptor);

		[DllImport("libc", SetLastError = true)]
		private static extern int unlockpt(int descriptor);

		[DllImport("libc")]
		private static extern IntPtr ptsname(int descriptor);

		[DllImport("libc", SetLastError = true)]
		private static extern int symlink(string target, string path);

		[DllImport("libc", SetLastError = true)]
		private static extern int unlink(string path);

		[DllImport("libc", SetLastError = true)]
		private static extern int poll([In, Out] PollDescriptor[] descriptors, uint count, int timeout);

		[DllImport("libc", SetLastError = true)]
		private static extern IntPtr read(int descriptor, byte[] buffer, IntPtr count);

		[DllImport("libc", SetLastError = true)]
		private static extern IntPtr write(int descriptor, byte[] buffer, IntPtr count);

		[DllImport("libc", SetLastError = true)]
		private static extern int close(int descriptor);
	}
}
