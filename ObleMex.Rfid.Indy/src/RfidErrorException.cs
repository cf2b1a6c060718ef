/*
 * Exception carrying an RfidStatus. The non-volatile update in RadioInterface throws it and
 * catches it by type to read the status back.
 */
using System ;
using System.Diagnostics.CodeAnalysis ;
using System.Globalization ;
using System.Linq ;
using System.Security.Permissions ;

namespace ObleMex.Rfid.Indy
	{
	/// <summary>
	/// Wrapping error returns from the Impinj API
	/// </summary>
	[Serializable]
	public class RfidErrorException
		:
		Exception
		{
		public RfidErrorException ( )
			: base ( )
			{
			// done
			}

		public RfidErrorException ( string message )
			: base ( message )
			{
			// done
			}

		public RfidErrorException ( string message, Exception inner )
			: base ( message, inner )
			{
			}

		/// <summary>
		/// Set only by Build; the other constructors leave it at the default value of RfidStatus.
		/// </summary>
		public RfidStatus Error { get ; set ; }

		public static RfidErrorException Build 
			(
			RfidStatus status,
			string functionName
			)
			{
	        // The status appears twice in the message, first by enum name and then as its integer
	        // value through the D format.
	        var message = String.Format
				(
				CultureInfo.InvariantCulture,
				"{0} failed with error {1} {1:D}",
				functionName,
				status
				) ;

			var exception = new RfidErrorException ( message ) ;
			exception.Error = status ;
			return exception ;
			}
		} // RfidErrorException
	} // namespace
