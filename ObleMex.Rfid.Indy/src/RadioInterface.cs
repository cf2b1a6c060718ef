/*
 * Drives a reader with a radio (MAC) side and a control side through an ITransport that the
 * instance owns and disposes. Open clears every cached version, serial number and state, and
 * DetermineRadioState fills them in again. A radio serial number chooses between enabling flow
 * control and reading versions through RegisterAccess, or disabling it and asking the transport
 * about the control bootloader. RadioResetToBootloader, ControlDownloadFirmware and MacReset end
 * by closing the port, while ControlResetToBootloader closes and reopens it. The non-volatile
 * memory update enters update mode, streams blocks with per-block retries and then runs an exit
 * exchange.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace ObleMex.Rfid.Indy
	{
    using log4net ;

    public class RadioInterface
        :
        IOemRegisterAccess,
        IDisposable
		{
        /// <summary>
        /// Attempts allowed per block in UpdateMacNonVolatileMemory; with 2, a block is sent at
        /// most twice before its last recoverable error is thrown.
        /// </summary>
        private const int MaximumNonVolatileMemoryAttempts = 2;

        private static ILog log = LogManager.GetLogger ( typeof ( RadioInterface ) ) ;

        private bool disposed ;

        /// <summary>
        /// Default stack for a named serial port: a SerialTransport wrapped in a FlowedTransport,
        /// which this instance then owns and disposes.
        /// </summary>
        public RadioInterface
            (
            String portName
            )
            :
            this ( new FlowedTransport ( new SerialTransport ( portName ) ) )
            {
            }

        /// <summary>
        /// Rejecting null here lets every later member use Transport without a check.
        /// </summary>
        public RadioInterface ( ITransport transport )
            {
            if ( transport == null )
                {
                throw new ArgumentNullException ( "transport" ) ;
                }

            this.Transport = transport ;
            }

        public FirwareState RadioState { get ; private set ; }

        public FirwareState ControlState { get ; private set ; }

	    public Version ControlFirmwareVersion { get ; private set ; }

	    public Version ControlBootloaderVersion { get ; private set ; }

	    public Version RadioFirmwareVersion { get ; private set ; }

	    public Version RadioBootloaderVersion { get ; private set ; }

		public string RadioSerialNumber { get ; private set ; }

		public string ControlSerialNumber { get ; private set ; }

		public bool IsOpen
			{
            get
                {
                return this.Transport.IsOpen ;
                }
			}

        protected ITransport Transport { get ; private set ; }

        #region Public

        /// <summary>
        /// Cached values are cleared even when the port is already open, so the properties report
        /// Unknown until DetermineRadioState runs again.
        /// </summary>
        public void Open ( )
            {
            this.UnknownRadio ( ) ;

            if ( this.Transport.IsOpen == false )
                {
				// Basically we know nothing about the firmware
				// but we have to be able to talks

				this.Transport.Open ( ) ;

				// Half-second pause after a fresh open, before any traffic; it is skipped when the
				// port was already open.
				Thread.Sleep ( 500 ) ; // millis
                }
            }

        public void Close ( )
            {
            this.Transport.Close ( ) ;
            }

        /// <summary>
        /// Opens the port if needed, then classifies the radio by its serial number. An empty or
        /// missing serial number leaves RadioState Unknown and takes the else branch below.
        /// </summary>
        public void DetermineRadioState ( )
			{
            log.Debug ( "DetermineRadioState+" ) ;

			// The radio needs to be open, but this logic will
			// ask the question
			if ( this.IsOpen == false )
			    {
                log.Debug ( "opening port" ) ;

				this.Open ( ) ;
                }

			// From either state, whether in bootloader or firmware, attempt
			// to read the serial number
			this.RadioSerialNumber = this.Transport.EnumerateRadio ( ) ;

			// Determine state
			this.RadioState = RadioStateFromSerialNumber ( this.RadioSerialNumber ) ;

			// Firmware and Bootloader both enable flow control and read four versions and the
			// control serial number through register access. ControlState is set to Firmware here
			// without being read from the device.
			if ( this.RadioState == FirwareState.Firmware
				|| this.RadioState == FirwareState.Bootloader )
				{
				// set the port options
				this.Transport.IsFlowControlEnabled = true ;

				IRegisterAccess mac =
					new RegisterAccess ( this.Transport ) ;

				// Read the radio state
				this.RadioBootloaderVersion =
					mac.ReadImpinjBootloaderVersion ( ) ;
				this.RadioFirmwareVersion =
					mac.ReadImpinjFirmwareVersion ( ) ;

				// Read control status
				this.ControlBootloaderVersion =
					mac.ReadCyneniaBootloaderVersion ( ) ;
				this.ControlFirmwareVersion =
				mac.ReadCyneniaFirmwareVersion ( ) ;

				this.ControlState = FirwareState.Firmware ;

				this.ControlSerialNumber =
					mac.ReadCyneniaSerialNumber ( ) ;
				}
			else
				{
				// set the port options
				this.Transport.IsFlowControlEnabled = false ;

				// Read control status
				this.ControlBootloaderVersion =
					this.Transport.EnumerateControl ( ) ;
				// In this branch the control side is judged by EnumerateControl alone. A null
				// version gives Firmware, any version gives Bootloader, and the control firmware
				// version and serial number are cleared.
				this.ControlState =
					( this.ControlBootloaderVersion == null )
					? FirwareState.Firmware
					: FirwareState.Bootloader ;
				this.ControlFirmwareVersion = null ;
				this.ControlSerialNumber = String.Empty ;
				}

            log.Debug ( "DeterminRadioState-" ) ;
            }
        
		/// <summary>
		/// Asks the control processor to reset into its bootloader by writing ResetToBootloader to
		/// the ResetControl register, then cycles the port.
		/// </summary>
		public void ControlResetToBootloader ( )
			{
			// request the unit to reset into bootloader
			HostRegisterRequest register =
				HostRegisterRequest.Write
					(
					( ushort ) RegisterAddresses.ResetControl,
					( uint ) CyneniaCommandSpecial.ResetToBootloader
					) ;

			this.Transport.WriteRadio ( register ) ;

			this.Transport.Close ( ) ;

			// KLUDGE - 
			//	You'll get
			//		'Access to the port is denied.'
			//	if you attempt to configured the port options
			//	immediatly after reseting the radio. Either give
			//	it some time to close or open and close the port
			//	to get the port refreshed with new enumerated
			//	values provided nt naturally.
			Thread.Sleep ( 500 ) ; // milli sec

			// set the port options
			this.Transport.IsFlowControlEnabled = false ;

            // Reopened without flow control. ControlDownloadFirmware later relies on
            // EnumerateControl over this port to confirm bootloader mode.
            this.Transport.Open();
        }

		/// <summary>
		/// Creates a fresh RegisterAccess on the shared transport for one read of the control
		/// battery level.
		/// </summary>
		public int ReadBatteryPercent  ( )
			{
			IRegisterAccess mac =
				new RegisterAccess ( this.Transport ) ;

			return
				mac.ReadCyneniaBatteryLevel ( ) ;
			}

        /// <summary>
        /// Read the Firmware Signature the normal way - from the MAC and OEM.
        /// </summary>
        public string ReadFirmwareSignatureAsBase64()
            {
            // Assembles a 24-byte signature. Bytes 0-3 come from the MAC firmware version
            // register, and bytes 4-7 from the eighth value of the OEM read at address 4. Bytes
            // 8-23 are the first 16 bytes of the converted OEM array.
            RegisterAccess impinjMac = new RegisterAccess(this.Transport);

            // MAC NV SIG1
            int signatureTopBits = impinjMac.MacReadRegister((int)RegisterAddresses.MacFirmwareVersion);

            // OEM SIG2 - SIG9
            int[] signatureBottomBits = impinjMac.MacReadOemData(4, 8);

            byte[] signature = new byte[24];
            System.Buffer.BlockCopy(RatelConvert.GetBytes(signatureTopBits), 0, signature, 0, 4);
            System.Buffer.BlockCopy(RatelConvert.GetBytes(signatureBottomBits[7]), 0, signature, 4, 4);
            System.Buffer.BlockCopy(RatelConvert.GetBytes(signatureBottomBits), 0, signature, 8, 16);

            // 24 bytes always encode to exactly 32 Base64 characters with no padding.
            return System.Convert.ToBase64String(signature);
            }

        /// <summary>
        /// Requests a bootloader reset of the MAC, closes the port and waits two seconds; the
        /// caller must open the port again before further traffic.
        /// </summary>
        public void RadioResetToBootloader ( )
			{
			this.Transport.ResetRadio ( MacResetType.ToBootloader ) ;

			this.Close ( ) ;

			Thread.Sleep ( 2000 ) ; // millis
			}

		/// <summary>
		/// Requires the control processor to already answer EnumerateControl with a version;
		/// otherwise it throws before anything is erased.
		/// </summary>
		public void ControlDownloadFirmware ( Stream binary )
			{
			// Assert state
			if ( this.Transport.EnumerateControl ( ) == null )
				{
				throw new InvalidOperationException ( "Control processor is not in bootloader mode" ) ;

				// I could reset it to bootloader,
				// but for the weindy users I leave it
				// to them to do that.
				}
			// Flash is erased once, and then every block the reader yields is written in order.
			// The reader is disposed before the port is closed and the two-second wait begins.
			this.Transport.EraseFlash ( ) ;

			using (
				FirmwareReader reader =
					new FirmwareReader ( binary, 216 ) )
				{
				foreach ( byte [] data in reader )
					{
					this.Transport.WriteBlock ( data ) ;
					}
				}

            // close the port port
            this.Close ( ) ;

            Thread.Sleep ( 2000 ) ; // millis
            }

        /// <summary>
        /// The first block lands at absolute address 0x104000 with test mode off; later blocks
        /// follow at steps of the maximum payload.
        /// </summary>
        public void MacUpdateNonVolatileMemory ( Stream binary )
			{
			this.UpdateMacNonVolatileMemory ( 0x104000, binary, false ) ;
			}
		
		/// <summary>
		/// Each OEM helper opens its own RegisterAccess on the shared transport and disposes it
		/// when the call returns.
		/// </summary>
		public int[] MacReadOemData(int address, int count)
			{
			using ( RegisterAccess mac =
				new RegisterAccess ( this.Transport ) )
				{
                return mac.MacReadOemData(address, count);
				}
			}

        public void MacWriteOemData(int address, int[] data)
			{
			using (RegisterAccess mac =
				new RegisterAccess(this.Transport))
				{
				mac.MacWriteOemData ( address, data ) ;
				}
			}

        public void MacCommitOemChanges ( )
           		{
			using ( RegisterAccess mac =
				new RegisterAccess ( this.Transport ) )
				{
                mac.MacCommitOemChanges ( ) ;
				}
            }

        /// <summary>
        /// Writes each address/value pair in enumeration order and then commits once. An empty
        /// sequence still sends a commit, and the commit call is not reached if a write throws.
        /// </summary>
        public void MacUpdateOem
            (
            IEnumerable<KeyValuePair<int, int>> registers
            )
			{
			using ( RegisterAccess mac =
				new RegisterAccess ( this.Transport ) )
				{
                foreach (KeyValuePair<int, int> register in registers)
                    {
                    mac.MacWriteOemRegister
                        (
                        ( uint ) register.Key,
                        ( uint ) register.Value
                        ) ;
                    }

                mac.MacCommitOemChanges ( ) ;
				}
			}








        /// <summary>
        /// Soft reset of the MAC, a one-second wait, then the port is closed.
        /// </summary>
        public void MacReset ( )
			{
			this.Transport.ResetRadio ( MacResetType.Soft ) ;

			Thread.Sleep ( 1000 ) ;

            // close the port port
            this.Close ( ) ;
			}

		public void Dispose ( )
			{
			this.Dispose ( true ) ;

			GC.SuppressFinalize ( this ) ;
			}

		/// <summary>
		/// The disposed flag makes repeated calls harmless. The transport is disposed only when
		/// disposing is true and only if it implements IDisposable.
		/// </summary>
		protected virtual void Dispose ( bool disposing )
	        {
	        if ( this.disposed == false )
                {
                if ( disposing == true )
                    {
                    var disposable = this.Transport as System.IDisposable ;

                    if ( disposable != null )
                        {
                        disposable.Dispose ( ) ;
                        }
                    }
                this.disposed = true ;
                }
	        }
        #endregion

        // ==================================================================
        // Private methods
        // ==================================================================

        #region Private Methods

		private static FirwareState RadioStateFromSerialNumber ( string radioSerialNumber )
			{
			// loose case
			if ( String.IsNullOrEmpty (  radioSerialNumber ) )
				{
				// A null or empty serial number gives Unknown.
				return
					FirwareState.Unknown ;
				}

			else
			if ( radioSerialNumber.StartsWith ( "BL", StringComparison.OrdinalIgnoreCase ) )
				{
				// A serial number starting with BL in any letter case, such as bl1234, means
				// bootloader; any other non-empty serial number is taken as running firmware.
				return
					FirwareState.Bootloader ;
				}

			else
			return
				FirwareState.Firmware ;
			}

        /// <summary>
        /// Resets all eight cached properties to their unknown values; Open calls it first.
        /// </summary>
        private void UnknownRadio ( )
            {
            this.ControlBootloaderVersion = null ;
            this.ControlFirmwareVersion = null ;
            this.ControlSerialNumber = String.Empty ;
            this.ControlState = FirwareState.Unknown ;

			this.RadioBootloaderVersion = null ;
			this.RadioFirmwareVersion = null ;
			this.RadioSerialNumber = String.Empty ;
			this.RadioState = FirwareState.Unknown ;
            }

/// <summary>
/// Runs the update in three phases. First it enters update mode and checks the entry status. Then
/// it sends the stream as UpdateRange packets with per-block retries, and finally it sends
/// UpdateComplete and checks the exit status. Entry failures throw at once. Block-phase failures
/// are caught as RfidErrorException and, except for a write failure, rethrown only after the exit
/// exchange.
/// </summary>
private void UpdateMacNonVolatileMemory (
	uint absoluteAddress,
	Stream binary,
	bool testMode )
	{
	// entry/exit procedure
	// write 'range'

	RegisterAccess mac =
		new RegisterAccess ( this.Transport ) ;

	// The entry request returns maxLength. The entry status is then read separately into
	// statusPacket, which is reused for every later reply.
	uint maxLength =
		mac.InitiateNonVolatileMemoryUpdate ( ) ;

	// The status is not returned for every packet like has
	// been the case for Host Register read/writes.
	NonVolatileMemoryPacketStatus statusPacket =
		new NonVolatileMemoryPacketStatus ( ) ;

	// This action will also read the MAC status packet
	// This logic is aware of the 'module busy' case
	this.Transport.ReadRadio ( statusPacket ) ;

	// Validate the packet ...
	if (statusPacket.IsValid() == false)
		{
		log.ErrorFormat ( "{0} MAC failed to enter non-volatile update mode received an invalid status packet", "UpdateMacNonVolatileMemory" ) ;

		// throw, better brick
		throw
			RfidErrorException.Build
				(
				RfidStatus.ErrorNonVolatileInitFailed,
				"UpdateMacNonVolatileMemory"
				) ;
		}
	// .. validate it was successfully entered
	else if ( NonVolatileMemoryStatus.EntryOk != statusPacket.Status )
		{
		log.ErrorFormat
			(
			"{0} MAC failed to enter non-volatile update mode " +
				"(status=0x{1:X8}, error=0x{2:X8})\n",
			"UpdateMacNonVolatileMemory",
			statusPacket.Status,
			statusPacket.MacErrorCode
			) ;
		throw RfidErrorException.Build
			(
			RfidStatus.ErrorNonVolatileInitFailed,
			"UpdateMacNonVolatileMemory"
			) ;
		}

	// Holds the status of any RfidErrorException caught in the block phase; Ok means every block
	// succeeded.
	RfidStatus rfidError = RfidStatus.Ok ;

	// Init retry state machine
	RfidStatus error = RfidStatus.Ok ;

	// Count of attempts, for bail out
	uint errorCount = 0 ;

	try
		{
		/// Max length of update only a 4 times multiple as seen by the MACs, the divide
		///		by 4 subtraction was just a convert from uint to bytes, the 5 (HDR) for
		///		the Header for the packet (command version type size), moving on ...
		uint maximumPayload = ( maxLength - 5 ) * 4 ;
		
		// Starts at the absolute address and grows by maximumPayload per block. For maxLength 64
		// the payload is (64 - 5) * 4 = 236 bytes, so blocks go to 0x104000, 0x1040EC, 0x1041D8
		// and so on.
		uint address = absoluteAddress ;

		using ( FirmwareReader reader = new FirmwareReader ( binary, ( int ) maximumPayload ) )
			{
			foreach ( byte [ ] block in reader )
				{
				NonVolatileMemoryPacket packet =
					new NonVolatileMemoryPacketUpdateRange ( address, testMode, block, 0, block.Length );

				// Retry state is reset for each block, so the attempt limit applies per block, not
				// across the whole stream.
				errorCount = 0 ;
				error = RfidStatus.Ok ;

				// The same packet is resent while the status is not Success and the failure count
				// is under the limit. With a limit of 2, one CRC error followed by Success passes,
				// while two failures in a row end the loop.
				do
					{
					// Send the packet
					log.InfoFormat ( "> {0}", packet );
					this.Transport.WriteRadio ( packet ) ;
					// Get the status please
					this.Transport.ReadRadio ( statusPacket ) ;

					// Validate the packet ...
					if ( statusPacket.IsValid ( ) == false )
						{
						log.ErrorFormat ( "{0} MAC failed to receive status packet in response to update", "UpdateMacNonVolatileMemory" ) ;

						// throw, better brick
						throw RfidErrorException.Build
							(
							RfidStatus.ErrorRadioFailure,
							"UpdateMacNonVolatileMemory"
							) ;
						}

					log.InfoFormat ( "< {0}", statusPacket ) ;

					// exam the error code
					switch ( statusPacket.Status )
						{
						case NonVolatileMemoryStatus.Success:
							errorCount = 0 ;
							error = RfidStatus.Ok ;
							break ;
						// These four statuses end the update with no retry and become
						// ErrorNonVolatileWriteFailed.
						case NonVolatileMemoryStatus.WriteFailed:
						case NonVolatileMemoryStatus.GeneralReceivePacketError:
						case NonVolatileMemoryStatus.InternalMemoryBoundsError:
						case NonVolatileMemoryStatus.ReceiveTimeout:
							log.ErrorFormat
								(
								"{0}: Critical error on write to nonvolatile memory " +
								"(status=0x{1:X8}, error=0x{2:X8}), " +
								"MAC will reset\n",
								"UpdateMacNonVolatileMemory",
								statusPacket.Status,
								statusPacket.MacErrorCode
								) ;
							throw
								RfidErrorException.Build
									(
									RfidStatus.ErrorNonVolatileWriteFailed,
									"UpdateMacNonVolatileMemory"
									) ;
						// CRC, bounds, packet-size, header and unrecognised statuses are
						// retryable: each adds one failure and records its own RfidStatus for the
						// throw after the loop.
						case NonVolatileMemoryStatus.CrcError:
							// Hum, we could try again ...
							log.WarnFormat
								(
								"{0}: CRC Error on MAC write to nonvolatile memory " +
								"(status=0x{1:X8}, error=0x{2:X8})\n",
								"UpdateMacNonVolatileMemory",
								statusPacket.Status,
								statusPacket.MacErrorCode
								) ;
							errorCount++ ;
							error = RfidStatus.ErrorNonVolatileCrcFailed ;
							break ;
						case NonVolatileMemoryStatus.BoundsCheckError:
							log.WarnFormat
								(
								"{0}: Attempted to write to invalid nonvolatile memory address " +
								"(address=0x{1:X8}, length={2}, status=0x{3:X8}, error=0x{4:X8})\n",
								"UpdateMacNonVolatileMemory",
								address,
								maximumPayload,
								statusPacket.Status,
								statusPacket.MacErrorCode
								) ;
							errorCount++ ;
							error = RfidStatus.ErrorNonVolatileOutOfBounds ;
							break ;
						case NonVolatileMemoryStatus.ReceivePacketMax:
							log.WarnFormat
								(
								"{0}: Exceeded max packet size " +
								"(status=0x{1:X8}, error=0x{2:X8})\n",
								"UpdateMacNonVolatileMemory",
								statusPacket.Status,
								statusPacket.MacErrorCode
								) ;
							errorCount++ ;
							error = RfidStatus.ErrorNonVolatileMaxPacketLength ;
							break ;
		case NonVolatileMemoryStatus.UnknownCommand:
	    case NonVolatileMemoryStatus.CommandIgnored:
	    case NonVolatileMemoryStatus.Magic:
	    case NonVolatileMemoryStatus.PacketLength:
		        log.WarnFormat
					(
					"{0}: Unexpected values in the packet header " +
					"(status=0x{1:X8}, error=0x{2:X8})\n",
					"UpdateMacNonVolatileMemory",
					statusPacket.Status,
					statusPacket.MacErrorCode
					) ;
			    errorCount ++ ;
			    error = RfidStatus.ErrorNonVolatilePacketHeader ;
			    break ;
		    default:
				log.WarnFormat
					(
					"{0}: MAC returned unexpected status " +
					"(status=0x{1:X8}, error=0x{2:X8})\n",
					"UpdateMacNonVolatileMemory",
					statusPacket.Status,
					statusPacket.MacErrorCode
					) ;
			    errorCount ++ ;
			    error = RfidStatus.ErrorFailure ;
			    break ;
						}
					}
				while ( statusPacket.Status != NonVolatileMemoryStatus.Success && errorCount < MaximumNonVolatileMemoryAttempts ) ;

				// did we give up? Throw whatever we got last error on ...
				if ( errorCount >= MaximumNonVolatileMemoryAttempts )
					{
					// Reached only when the loop stopped on the attempt limit; error holds the
					// status from the last failed attempt.
					log.ErrorFormat ( "{0}: MAC exceeded NV Update retries\n", "UpdateMacNonVolatileMemory" ) ;
					throw RfidErrorException.Build
						(
						error,
						"UpdateMacNonVolatileMemory"
						) ;
					}

				// Getter better for the next run
				address += maximumPayload;
				}
			} // for blocks
		} // try nvmu state machine
	catch ( RfidErrorException exception )
		{
		// Only RfidErrorException is caught, so any other exception from the reader or transport
		// skips the exit exchange entirely.
		rfidError = exception.Error ;
		}

	// A write failure is rethrown at once as a new exception with the same status, and
	// UpdateComplete is not sent.
	if ( RfidStatus.ErrorNonVolatileWriteFailed == rfidError )
		{
		throw RfidErrorException.Build
			(
			rfidError,
			"UpdateMacNonVolatileMemory"
			) ;
		}

	// Tell'em we are done
	NonVolatileMemoryPacket completePacket = NonVolatileMemoryPacket.UpdateComplete ( ) ;

	// UpdateComplete is also sent after retry exhaustion or an invalid status reply, so the exit
	// exchange happens in those cases too.
	log.InfoFormat ( "> {0}", completePacket ) ;
	this.Transport.WriteRadio ( completePacket ) ;
	// Get the status please
	this.Transport.ReadRadio ( statusPacket ) ;
	log.InfoFormat ( "< {0}", statusPacket ) ;

	// if we got here by any means, throw on
	if ( rfidError != RfidStatus.Ok )
		{
		// A saved block-phase error takes priority over whatever exit status came back; that exit
		// reply is only logged.
		throw RfidErrorException.Build
			(
			rfidError,
			"UpdateMacNonVolatileMemory"
			) ;
		}

	// Success needs an ExitSuccess or ExitNoWrites status and a reply whose RegardingCommand is
	// UpdateComplete; any other combination throws ErrorNonVolatileWriteFailed.
	switch ( statusPacket.Status )
		{
	case NonVolatileMemoryStatus.ExitSuccess:
		if ( NonVolatileMemoryCommand.UpdateComplete == statusPacket.RegardingCommand )
			{
			log.InfoFormat ( "{0}: MAC's nonvolatile memory updated successfully\n", "UpdateMacNonVolatileMemory" ) ;
			// done
			return ;
			}
		else
			{
			log.ErrorFormat
				(
				"{0}: MAC returned unexpected status or reponse to update complete " +
				"(status=0x{1:X8}, error=0x{2:X8}, re_cmd=0x{3:X8})\n",
				"UpdateMacNonVolatileMemory",
				statusPacket.Status,
				statusPacket.MacErrorCode,
				statusPacket.RegardingCommand
				) ;
			throw
				RfidErrorException.Build
					(
					RfidStatus.ErrorNonVolatileWriteFailed,
					"UpdateMacNonVolatileMemory"
					) ;
			}
	case NonVolatileMemoryStatus.ExitNoWrites:
		if ( NonVolatileMemoryCommand.UpdateComplete == statusPacket.RegardingCommand )
			{
			log.InfoFormat ( "{0}: MAC's nonvolatile memory updated successfully\n", "UpdateMacNonVolatileMemory" ) ;
			// done
			return ;
			}
		else
			{
			log.ErrorFormat
				(
				"{0}: MAC returned unexpected status or reponse to update complete " +
				"(status=0x{1:X8}, error=0x{2:X8}, re_cmd=0x{3:X8})\n",
				"UpdateMacNonVolatileMemory",
				statusPacket.Status,
				statusPacket.MacErrorCode,
				statusPacket.RegardingCommand
				) ;
			throw RfidErrorException.Build
				(
				RfidStatus.ErrorNonVolatileWriteFailed,
				"UpdateMacNonVolatileMemory"
				) ;
			}
	default:
		log.ErrorFormat
			(
			"{0}: MAC returned unexpected status or reponse to update complete " +
			"(status=0x{1:X8}, error=0x{2:X8}, re_cmd=0x{3:X8})\n",
			"UpdateMacNonVolatileMemory",
			statusPacket.Status,
			statusPacket.MacErrorCode,
			statusPacket.RegardingCommand
			) ;

		throw RfidErrorException.Build
			(
			RfidStatus.ErrorNonVolatileWriteFailed,
			"UpdateMacNonVolatileMemory"
			) ;
		}
	}

			#endregion Private Methods
    	}
	}
