/*
 * Raises PropertyChanged on the thread that owns the given control, so changes made on worker
 * threads can update bound Windows Forms controls. With no control, the event is raised on the
 * calling thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ChannelSelect.ViewModels
{
	// http://msdn.microsoft.com/en-us/library/ms743695.aspx
	public abstract class ObservableViewModel : INotifyPropertyChanged
	{
		private Control control = null;

		protected ObservableViewModel(Control control)
		{
			this.control = control;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler temp = this.PropertyChanged;

			if (temp != null)
			{
				if (control != null && control.InvokeRequired)
				{
					// Invoke blocks the caller until the re-entered call has raised the event on
					// the UI thread.
					control.Invoke(new Action<string>(OnPropertyChanged), propertyName);
				}
				else
				{
					temp(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}
	}
}
