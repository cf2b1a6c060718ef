namespace ObleMex.Rfid.Ratel.Configuration
{
	using System;

	/// <summary>
	/// Base class for the actions held in a combined firmware file.
	/// </summary>
	[Serializable]
	public abstract class LoaderAction
	{
		/// <summary>
		/// Initializes a new instance of the LoaderAction class.
		/// </summary>
		protected LoaderAction()
		{
		}
	}
}
