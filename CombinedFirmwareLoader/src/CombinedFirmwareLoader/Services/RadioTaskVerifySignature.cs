namespace CombinedFirmwareLoader.Services
{
	using System;
	using CombinedFirmwareLoader.Entities;
	using ObleMex.Rfid.Ratel.Configuration;
	
	using ObleMex.Rfid.Indy;
	
	/// <summary>
	/// Task that verifies the radio firmware signature is compatible with the firmware being loaded.
	/// </summary>
	public class RadioTaskVerifySignature : RadioTask
	{
		/// <summary>
		/// Initializes a new instance of the RadioTaskVerifySignature class.
		/// </summary>
		public RadioTaskVerifySignature() : base(Properties.Resources.TaskNameVerifyHardwareCompatible)
		{
		}
		
		/// <summary>
		/// Gets or sets the signatures to validate against.
		/// </summary>
		public FirmwareSignature[] Signatures
		{
			get;
			set;
		}
		
		/// <inheritdoc/>
        public override void PerformTask(IDownloadContext context)
        {
            context.Log.Info("RadioTaskVerifySignature+");
            
            // Each task opens its own RadioInterface on the configured port and disposes it at the
            // end, so no connection carries over between tasks.
            using (RadioInterface radio = new RadioInterface(Service.Get<IPortNameProvider>().PortName)) {            
                // Get the signature and validate
                bool valid = false;
                
                string signatureAsText = radio.ReadFirmwareSignatureAsBase64();
                // Compatibility is decided by FirmwareSignature.Equals against each accepted
                // entry.
                FirmwareSignature actualSignature = FirmwareSignature.FromBase64(signatureAsText);
                context.Log.InfoFormat("Radio Signature: {0}", actualSignature);
                
                // The loop has no early exit; any one matching entry is enough. An empty array
                // always ends in the hardware compatibility error.
                foreach (FirmwareSignature signature in this.Signatures)
                {
                    if (signature.Equals(actualSignature))
                    {
                        valid = true;
                    }
                }
                
                // Check a valid signature was present
                if (!valid)
                {
                    // This is thrown inside the using block, so the port is released before the
                    // error reaches the task runner.
                    throw new DownloadException(Properties.Resources.ErrorFirmwareInvalidForHardware);
                }
            }
            
            context.Log.Info("RadioTaskVerifySignature-");
        }
	}
}
