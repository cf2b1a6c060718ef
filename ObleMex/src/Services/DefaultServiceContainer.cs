/*
 * Stores services keyed by full type name. CreateServiceDelegate factories are resolved on first
 * lookup, and held values are disposed together.
 */
namespace ObleMex.Services {
	using System;
	using System.Collections.Generic;

	public class DefaultServiceContainer : IServiceContainer, IDisposable {
		private bool disposed;
		private object syncLock = new object();
		private IDictionary<string, object> services;

		public DefaultServiceContainer() {
			services = new Dictionary<string, object>();
		}

		public void AddService(Type serviceType, object value) {
			// Overwrites any existing entry for the same key; a CreateServiceDelegate stored here
			// stays unresolved until GetService asks for it.
			services[GetKey(serviceType)] = value;
		}

		public bool RemoveService(Type serviceType) {
			return services.Remove(GetKey(serviceType));
		}

		public TService GetService<TService>() {
			var key = GetKey(typeof(TService));
			object value = null;
			lock (syncLock) {
				if (services.ContainsKey(key)) {
					value = services[key];
					// The factory runs once, and its result replaces the delegate, so later
					// lookups return the same instance.
					if (value.GetType() == typeof(CreateServiceDelegate)) {
						value = services[key] = ((CreateServiceDelegate)value)();
					}
				}
			}

			// An unregistered type leaves value null, so this cast throws when TService is a value
			// type.
			return (TService)value;
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) {
			if (!disposed) {
				if (disposing) {
					disposed = true;
					// Values are copied and then disposed in reverse enumeration order; unresolved
					// factories aren't IDisposable and are skipped.
					var values = new List<object>(services.Values).ToArray();
					Array.Reverse(values);
					foreach (var service in values) {
						IDisposable disposableService = service as IDisposable;
						if (disposableService != null) {
							disposableService.Dispose();
						}
					}
				}
				disposed = true;
			}
		}

		private static string GetKey(Type value) {
			return value.FullName;
		}
	}
}
