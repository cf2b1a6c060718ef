/*
 * Static, lazily created instances that connect the application's services. The region
 * configuration is loaded once from the Data folder next to the assembly and shared by
 * CountryCodeProvider, RegulatoryRegionIdentityProvider and RegionService; ConvertService builds
 * on those two providers. Connection copies its FirmwareSignature into Regions every time the
 * connection state changes. ShutDown disposes the connection service, and the region service when
 * it is disposable.
 */
namespace RatelChangeRegion
{
    using System;
    using System.IO;
    using System.Reflection;
    using Services;
    using ObleMex.Rfid.Ratel.Configuration;

    public static class Service
    {
        private static ConnectService connectionService;
        private static RegionService regionService;
        private static IRegionConfigurationProvider regionConfigurationProvider;
        private static IConvertService convertService;
        private static ICountryCodeProvider countryCodeProvider;
        private static IRegulatoryRegionIdentityProvider regulatoryRegionIdentityProvider;

        public static ConnectService Connection
        {
            get
            {
                if (connectionService == null)
                {
                    connectionService = new ConnectService();
                    connectionService.IsConnectedChanged += delegate(object sender, EventArgs e)
                    {
                        // After a normal Disconnect the signature is null, so Regions receives
                        // null; after a Disconnect for reset, the previous signature is passed
                        // along again.
                        Regions.FirmwareSignature = connectionService.FirmwareSignature;
                    };
                }
                return connectionService;
            }
        }

        public static RegionService Regions
        {
            get
            {
                if (regionService == null)
                {
                    regionService = new RegionService(RegionConfigurationProvider);
                }
                return regionService;
            }
        }

        public static IRegionConfigurationProvider RegionConfigurationProvider
        {
            get
            {
                if (regionConfigurationProvider == null)
                {
                    var result = new RegionConfigurationProvider();

                    try
                    {
                        // CodeBase is a URI, so it is converted to a local path before taking its
                        // directory.
                        string path = System.IO.Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
                        path = Path.Combine(path, "Data");
                        string fileName = Path.Combine(path, "Motorola Regions.xml");

                        // if Motorola Regions.xml exists open it
                        if (!File.Exists(fileName))
                        {
                            // otherwise open any .xml file
                            string[] files = Directory.GetFiles(path, "*.xml");
                            // With no XML file in Data, the provider is kept without anything
                            // loaded.
                            if (files.Length > 0)
                            {
                                result.Load(files[0]);
                            }
                        }
                        else
                        {
                            result.Load(fileName);
                        }
                    }
                    catch (DirectoryNotFoundException)
                    {
                    }
                    catch (FileNotFoundException)
                    {
                    }
                    catch (Exception)
                    {
                    }
                    // The provider is cached even when loading threw, because every exception is
                    // swallowed above, so later reads do not try to load again.
                    regionConfigurationProvider = result;
                }
                return regionConfigurationProvider;
            }
        }

        public static IConvertService ConvertService
        {
            get
            {
                if (convertService == null)
                {
                    convertService = new ConvertService(CountryCodeProvider, RegulatoryRegionIdentityProvider);
                }
                return convertService;
            }
        }

        public static ICountryCodeProvider CountryCodeProvider
        {
            get
            {
                if (countryCodeProvider == null)
                {
                    countryCodeProvider = new CountryCodeProvider(RegionConfigurationProvider);
                }
                return countryCodeProvider;
            }
        }

        public static IRegulatoryRegionIdentityProvider RegulatoryRegionIdentityProvider
        {
            get
            {
                if (regulatoryRegionIdentityProvider == null)
                {
                    regulatoryRegionIdentityProvider = new RegulatoryRegionIdentityProvider(RegionConfigurationProvider);
                }
                return regulatoryRegionIdentityProvider;
            }
        }

        public static void ShutDown()
        {
            // Reads the fields rather than the properties, so ShutDown never creates a service
            // only to dispose it.
            IDisposable temp = connectionService;
            
            if (temp != null)
            {
                temp.Dispose();
            }
            
            temp = regionService as IDisposable;
            
            if (temp != null)
            {
                temp.Dispose();
            }
        }
    }
}
