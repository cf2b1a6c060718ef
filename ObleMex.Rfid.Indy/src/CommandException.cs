/*
 * Exception raised by CyneniaDataPacket when a control processor reply names a different command
 * than its request or carries non-zero options.
 */
using System.Security.Permissions ;
using System ;

namespace ObleMex.Rfid.Indy
	{
	/// <summary>
	/// Command failures
	/// </summary>
	[Serializable]
	public class CommandException
		:
		Exception	
		{
		public CommandException ( ) { }
		public CommandException ( string message )
			: base ( message ) { }
		public CommandException ( string message, Exception inner )
			: base ( message, inner ) { }
		};
	}
