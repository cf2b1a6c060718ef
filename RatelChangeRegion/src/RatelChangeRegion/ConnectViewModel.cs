/*
 * View model for finding and connecting to a reader through the shared Service.Connection. It
 * exposes the discovered device names, the selected name, and three commands that run Connect,
 * Disconnect and Enumerate through the base class's Execute. All three commands are disabled while
 * IsBusy is set, and Connect and Disconnect also depend on the current connection state. Enumerate
 * fills DeviceNames and selects the first name if nothing is selected yet. Connect passes the
 * selection to the connection service before connecting.
 */
namespace RatelChangeRegion
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ObleMex.ViewModel;

    internal class ConnectViewModel: BusyViewModelBase
    {
        public const string PropertyNameSelectedDeviceName = "SelectedDeviceName";
        public const string PropertyNameDeviceNames = "DeviceNames";
        private string deviceName;
        private IList<string> devices;

        public ConnectViewModel(Control synchronizeInvoke): base(synchronizeInvoke)
        {
            // Starts with an empty list so bindings see a non-null list before the first
            // enumeration.
            this.DeviceNames = new string[0];
        }

        public string SelectedDeviceName
        {
            get
            {
                return this.deviceName;
            }
            set
            {
                if (this.deviceName != value)
                {
                    this.deviceName = value;
                    this.OnPropertyChanged(PropertyNameSelectedDeviceName);
                }
            }
        }

        public IList<string> DeviceNames
        {
            get
            {
                return this.devices;
            }
            protected set
            {
                // Compares references, so a new list with the same contents still raises the
                // change.
                if (this.devices != value)
                {
                    this.devices = value;
                    this.OnPropertyChanged(PropertyNameDeviceNames);
                }
            }
        }

        /// <summary>
        /// Each read builds a new DelegateCommand, so its cached can-execute state starts over.
        /// </summary>
        public ICommand ConnectAction
        {
            get
            {
                return new DelegateCommand
                (
                    (parameter) =>
                    {
                        this.Execute(this.Connect, parameter);
                    },
                    (parameter) =>
                    {
                        return (!this.IsBusy && !Service.Connection.IsConnected);
                    }
                );
            }
        }

        public ICommand DisconnectAction
        {
            get
            {
                return new DelegateCommand
                (
                    (parameter) =>
                    {
                        this.Execute(this.Disconnect, parameter);
                    },
                    (parameter) =>
                    {
                        return (!this.IsBusy && Service.Connection.IsConnected);
                    }
                );
            }
        }

        public ICommand EnumerateAction
        {
            get
            {
                return new DelegateCommand
                (
                    (parameter) =>
                    {
                        this.Execute(this.Enumerate, parameter);
                    },
                    (parameter) =>
                    {
                        return (!this.IsBusy);
                    }
                );
            }
        }

        private void Connect(object parameter)
        {
            // ConnectService writes the port configuration when the name changes; an empty
            // selection that differs from the stored name throws ArgumentNullException there,
            // before Connect runs.
            Service.Connection.DeviceName = this.SelectedDeviceName;
            Service.Connection.Connect();
        }

        private void Disconnect(object parameter)
        {
            Service.Connection.Disconnect(false);
        }

        private void Enumerate(object parameter)
        {
            IEnumerable<string> deviceNames = Service.Connection.Enumerate();

            // ConnectService returns a string array, which already implements IList<string>, so
            // that array is used directly without copying.
            this.DeviceNames = (deviceNames as IList<string>) ?? new List<string>(deviceNames);
            if (string.IsNullOrEmpty(this.SelectedDeviceName))
            {
                // Takes the first name only; an empty list leaves the selection unchanged.
                foreach (string name in this.DeviceNames)
                {
                    this.SelectedDeviceName = name;
                    break;
                }
            }
        }
    }
}
