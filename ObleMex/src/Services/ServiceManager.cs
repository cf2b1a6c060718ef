/*
 * Holds a static container that callers assign and read, either whole or through a narrower
 * provider view.
 */
namespace ObleMex.Services {
	using System;

	public class ServiceManager {
		private static IServiceContainer currentContainer;

		public static IServiceProvider Current {
			get { return CurrentContainer; }
		}

		public static IServiceContainer CurrentContainer {
			get { return currentContainer; }
			set { currentContainer = value; }
		}

		/// <summary>
		/// Disposes the value if it is IDisposable and reports whether it was.
		/// </summary>
		public static bool Dispose(object value) {
			IDisposable disposable = value as IDisposable;
			if (disposable != null) {
				disposable.Dispose();
			}
			return (disposable != null);
		}
	}
}
