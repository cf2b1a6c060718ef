/*
 * Adds registration and removal to the generic service lookup.
 */
namespace ObleMex.Services {
	using System;

	public interface IServiceContainer: IServiceProvider {
		void AddService(Type serviceType, object value);
		bool RemoveService(Type serviceType);
	}
}
