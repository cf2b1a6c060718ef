extern alias Loader;

namespace ObleMex.Tests.CombinedFirmwareLoader
{
	using System;
	using System.IO;
	using System.Xml.Serialization;
	using Loader::CombinedFirmwareLoader;
	using Loader::CombinedFirmwareLoader.Services;
	using global::ObleMex.Rfid.Indy;
	using Loader::ObleMex.Rfid.Ratel.Configuration;
	using global::ObleMex.Services;
	using global::ReaderStandIn;

	/// <summary>
	/// A reader stand-in on a pty of the test's own, the program's services with their port on it,
	/// and .cff files written through CombinedFirmwareFile.
	/// </summary>
	public abstract class ReaderFixture : IDisposable
	{
		/// <summary>
		/// The signature the stand-in's default settings give.
		/// </summary>
		protected static readonly FirmwareSignature ReaderSignature = new FirmwareSignature(new Version(2, 4, 3, 0), "RA00107", new Version(3, 1, 0, 0));

		private readonly string folder = Path.Combine(Path.GetTempPath(), "cfl-" + Guid.NewGuid().ToString("N"));
		private readonly DefaultServiceContainer container = new DefaultServiceContainer();

		protected ReaderFixture()
		{
			Directory.CreateDirectory(folder);
			Reader = Accessory.Start(Path.Combine(folder, "COM7:"), null);
			ServiceManager.CurrentContainer = container;
			Service.RegisterServices(container);
			Service.Get<IPortNameProvider>().PortName = Path.Combine(folder, "COM7:");
		}

		protected Accessory Reader { get; private set; }

		public void Dispose()
		{
			Reader.Dispose();
			container.Dispose();
			Environment.SetEnvironmentVariable("POWER_BATTERY_STATE", null);
			Environment.SetEnvironmentVariable("POWER_BATTERY_STRENGTH", null);
			Directory.Delete(folder, true);
		}

		protected static byte[] Image(Version version, int length)
		{
			var image = new byte[length];
			new Random(length).NextBytes(image);
			Buffer.BlockCopy(RatelConvert.GetBytes(version), 0, image, 0, 4);
			return image;
		}

		protected string WriteFile(params LoaderAction[] actions)
		{
			string file = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".cff");
			using (var stream = File.Create(file))
			{
				new XmlSerializer(typeof(CombinedFirmwareFile)).Serialize(stream, new CombinedFirmwareFile { Actions = actions });
			}

			return file;
		}
	}
}
