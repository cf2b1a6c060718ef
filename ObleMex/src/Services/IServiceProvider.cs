/*
 * Generic lookup returning the registered instance for a type.
 */
namespace ObleMex.Services {
	public interface IServiceProvider {
		TService GetService<TService>();
	}
}
