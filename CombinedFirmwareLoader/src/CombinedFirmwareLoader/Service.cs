namespace CombinedFirmwareLoader
{
    using CombinedFirmwareLoader.Services;
    using ObleMex.Rfid.Indy;
    using ObleMex.Services;

    /// <summary>
    /// Provides access to services by interface.
    /// </summary>
    public static class Service
    {
        /// <summary>
        /// Retrieves the specified type of the service.
        /// </summary>
        /// <typeparam name="TService">The type of the service.</typeparam>
        /// <returns>Service instance.</returns>
        public static TService Get<TService>()
        {
            // RegisterServices must have run before any task asks for the port name or the charge
            // status.
            return ServiceManager.Current.GetService<TService>();
        }

        /// <summary>
        /// Registers application services.
        /// </summary>
        /// <param name="serviceContainer">The service container.</param>
        public static void RegisterServices(IServiceContainer serviceContainer)
        {
            // One shared instance per interface serves every task for the whole run.
            serviceContainer.AddService(typeof(IPortNameProvider), new PortNameProvider());
            serviceContainer.AddService(typeof(IChargeStatus), new ChargeStatusService());
        }
    }
}
