using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using RatelChangeRegion.Entities;
using RatelChangeRegion.Properties;
using RatelChangeRegion.Services;

using ObleMex.Rfid.Ratel.Configuration;
using ObleMex.ViewModel;

namespace RatelChangeRegion
{
	/// <summary>
	/// View-Model class for reading, modifying and writing the regulatory region of the reader.
	/// </summary>
	internal class RegionViewModel : BusyViewModelBase
    {
		/// <summary>
		/// SelectedRegion property
		/// </summary>
		public const string PropertyNameSelectedRegion = "SelectedRegion";

		/// <summary>
		/// RegionNames property
		/// </summary>
		public const string PropertyNameRegionNames = "Regions";
		
		/// <summary>
		/// Message property
		/// </summary>
		public const string PropertyNameMessage = "Message";
		
		/// <summary>
		/// The selecte regulatory region
		/// </summary>
		private RegionCountryCode selectedRegion;
		
		/// <summary>
		/// Message string.
		/// </summary>
		private string message;
		
		/// <summary>
		/// Collection of country codes
		/// </summary>
		private IList<RegionCountryCode> regions;

		/// <summary>
		/// Initializes a new instance of the RegionViewModel class.
		/// </summary>
		/// <param name="synchronizeInvoke">Control to synchronize PropertyChanged events</param>
		public RegionViewModel(Control synchronizeInvoke) : base(synchronizeInvoke)
		{
			// Starts with an empty array so binding and UpdateSelectedRegion see a non-null list
			// before enumeration.
			this.RegionNames = new RegionCountryCode[0];
            // Calls Enumerate directly, not through Execute. IsBusy and ErrorMessage are not
            // updated, and exceptions reach whoever raised RegionsChanged.
            Service.Regions.RegionsChanged += new EventHandler((sender, e) =>
            {
                this.Enumerate(null);
            });
			// A region read runs on every connection, including the reconnect at the end of Write.
			Service.Connection.IsConnectedChanged +=new EventHandler((sender, e) =>
			                          {
			                          	if (Service.Connection.IsConnected == true)
			                          	{
			                          		this.Read(null);
			                          	}
			                          });
		}

		/// <summary>
		/// Gets or sets a message string.
		/// </summary>
		public string Message
		{
			get
			{
				return this.message;
			}

			protected set
			{
				if (this.message != value)
				{
					this.message = value;
					this.OnPropertyChanged(PropertyNameMessage);
				}
			}
		}

		/// <summary>
		/// Gets or sets the SelectedRegion property
		/// </summary>
		public RegionCountryCode SelectedRegion
		{
			get
			{
				return this.selectedRegion;
			}

			set
			{
				if (this.selectedRegion != value)
				{
					this.selectedRegion = value;
					this.OnPropertyChanged(PropertyNameSelectedRegion);
				}
			}
		}

		/// <summary>
		/// Gets or sets the RegionNames property
		/// </summary>
		public IList<RegionCountryCode> RegionNames
		{
			get
			{
				return this.regions;
			}

			private set
			{
				if (this.regions != value)
				{
					this.regions = value;
					this.OnPropertyChanged(PropertyNameRegionNames);
				}
			}
		}

		/// <summary>
		/// Gets the command that displays the application name and version.
		/// </summary>
		public ICommand AboutAction
		{
			get
			{
				return new DelegateCommand(
					parameter => { Execute(this.About, parameter); },
					parameter => { return !this.IsBusy; }
				);
			}
		}
		
		/// <summary>
		/// Gets the command that enumerates the country codes and regulatory region name.
		/// </summary>
        public ICommand EnumerateAction
        {
            get
            {
                return new DelegateCommand(
                    parameter => { Execute(this.Enumerate, parameter); },
                    this.CanExecuteAny);
            }
        }

		/// <summary>
		/// Gets the command that reads the regulatory region from the reader.
		/// </summary>
        public ICommand ReadAction
        {
            get
            {
                return new DelegateCommand(
                    parameter => { Execute(this.Read, parameter); },
                    this.CanExecuteAny);
            }
        }
		
		/// <summary>
		/// Gets the command that verifies the regulatory region programmed to the reader.
		/// </summary>
		public ICommand VerifyAction
        {
            get
            {
                return new DelegateCommand(
                    parameter => { Execute(this.Verify, parameter); },
                    this.CanExecuteAny);
            }
        }
		
		/// <summary>
		/// Gets the command that writes the regulatory region to the reader.
		/// </summary>
        public ICommand WriteAction
        {
            get
            {
                return new DelegateCommand(
                    parameter => { Execute(this.Write, parameter); },
                    this.CanExecuteAny);
            }
        }
		
		/// <summary>
		/// Shows the full assembly name as the message.
		/// </summary>
		private void About(object parameter)
		{
			this.Message = System.Reflection.Assembly.GetExecutingAssembly().GetName().FullName;
		}

		private void Enumerate(object parameter)
		{
			this.Message = Resources.RegionActionEnumerateRegions;
			// The signature is copied before enumerating. Since only this method assigns it here,
			// CanExecuteAny keeps the other region commands disabled until an enumeration has run.
			Service.Regions.FirmwareSignature = Service.Connection.FirmwareSignature;
			var choices = Service.Regions.EnumerateRegions();
            // The result is reused when it is already an IList and copied otherwise. Either way a
            // new reference raises the RegionNames change.
            this.RegionNames = choices as IList<RegionCountryCode> ?? new List<RegionCountryCode>(choices);
            this.Message = string.Empty;
		}

        private void Read(object parameter)
        {
            this.Message = Resources.RegionActionReadRegion;
        	RegionCountryCode regionCountryCode;
        	
        	// Precedence is the valid Selection first, then a valid BackingStore, whose message
        	// carries a firmware warning, then the bare region with no country code.
        	RegionInformation regionInformation = Service.Regions.ReadRegion();
        	if (regionInformation.Selection.IsValid())
        	{
        		regionCountryCode = Service.ConvertService.ToRegionCountryCode(regionInformation.Selection);
                this.UpdateSelectedRegion(regionInformation.Selection.RegionIdentifier, regionInformation.Selection.CountryCode);
        		this.Message = string.Format(CultureInfo.CurrentUICulture, Resources.RegionActionReadDoneParamRegionParamTimestamp, regionCountryCode, regionInformation.Selection.Timestamp);
        	}
        	else if (regionInformation.BackingStore.IsValid())
        	{
        		regionCountryCode = Service.ConvertService.ToRegionCountryCode(regionInformation.BackingStore);
                this.UpdateSelectedRegion(regionInformation.BackingStore.RegionIdentifier, regionInformation.BackingStore.CountryCode);
				this.Message = string.Format(CultureInfo.CurrentUICulture, Resources.RegionActionReadDoneParamRegionParamTimestampWarnFirmware, regionCountryCode, regionInformation.BackingStore.Timestamp);
        	}
        	else 
        	{
        		// An empty country code makes UpdateSelectedRegion match on the identifier alone
        		// and take the first choice with that region.
        		this.UpdateSelectedRegion(regionInformation.RegionIdentifier, string.Empty);
        		this.Message = string.Format(CultureInfo.CurrentUICulture, Resources.RegionActionReadDoneParamRegion, regionInformation.RegionName);
        	}
        }

        private void Verify(object parameter)
        {
            this.Message = Resources.RegionActionVerifyRegion;
        	// This compares against the current SelectedRegion, which the operator may have
        	// changed since the last read.
        	bool same = Service.Regions.VerifyRegion(this.SelectedRegion);
        	if (same)
        	{
        		this.Message = Resources.RegionActionVerifyRegionSuccess;
        	}
        	else
        	{
        		this.Message = Resources.RegionActionVerifyRegionFailure;
        	}
        }

        private void Write(object parameter)
        {
			this.Message = Resources.RegionActionWriteRegion;
			// The selection is captured before writing because the reconnect below triggers Read,
			// which may replace SelectedRegion.
			RegionCountryCode selection = this.SelectedRegion;
            Service.Regions.WriteRegion(selection);

            this.Message = Resources.RegionActionResetReader;
			// Disconnecting and reconnecting resets the reader, with a one-second pause before
			// Connect.
			Service.Connection.Disconnect(true);
			Thread.Sleep(1000);
            Service.Connection.Connect();

            // The written selection is restored after any change made by the Read raised on
            // reconnection.
            this.SelectedRegion = selection;
            this.Message = string.Format(CultureInfo.CurrentUICulture, Resources.RegionActionWriteSuccessParam0, this.SelectedRegion);
        }
        
        private bool CanExecuteAny(object parameter)
        {
        	// Region commands need both an idle view model and a firmware signature, which only
        	// Enumerate assigns here.
        	return !this.IsBusy && Service.Regions.FirmwareSignature != null;
        }

        /// <summary>
        /// Sets the selected choice
        /// </summary>
        /// <param name="identifier">A regulatory region identifier</param>
        /// <param name="countryCode">An ISO 3166 2 character code Alpha-Two code</param>
        private void UpdateSelectedRegion(Guid identifier, string countryCode)
        {
            // SelectedRegion stays unchanged when no choice matches, which includes an empty list.
            foreach (var choice in this.RegionNames)
            {
            	if (string.IsNullOrEmpty(countryCode))
            	{
                    if (choice.RegionIdentifier.Identifier == identifier)
            		{
            			this.SelectedRegion = choice;
            			break;	
            		}
            	}
            	else
            	{
                    // The country code separates countries that share one region identifier.
                    if (choice.RegionIdentifier.Identifier == identifier && choice.CountryCode.AlphaTwoCode == countryCode)
	                {
	                    this.SelectedRegion = choice;
	                    break;	
	                }
            	}
            }
        }
    }
}
