namespace ObleMex.Rfid.Ratel.Configuration
{
	using System;
    
    /// <summary>
    /// Defines an action: verify the hardware against a set of firmware signatures.
    /// </summary>
    [Serializable]
	public class LoaderActionVerify : LoaderAction
	{		
		/// <summary>
		/// Gets or sets the signatures.
		/// </summary>
		public FirmwareSignature[] Signatures
		{
			// Accepted signatures. RadioTaskVerifySignature passes on any single match.
			get;
			set;
		}
	}
}
