/*
 * Holds the shared port name provider. StartUp must run before any radio connection, and ShutDown
 * disposes the provider only when it implements IDisposable.
 */
using ChannelSelect.Services;
using System;

namespace ChannelSelect
{
	public static class Service
	{
		public static IPortNameProvider PortNameProvider { get; set; }

		public static void StartUp()
		{
			PortNameProvider = new PortNameProvider();
		}

		public static void ShutDown()
		{
			Dispose(PortNameProvider);
		}

		private static bool Dispose(object value)
		{
			IDisposable disposable = value as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
				return true;
			}
			return false;
		}
	}
}
