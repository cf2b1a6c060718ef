/*
 * Signature for a parameterless factory that DefaultServiceContainer resolves lazily.
 */
namespace ObleMex.Services {
	public delegate object CreateServiceDelegate();
}
