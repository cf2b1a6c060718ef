/*
 * Gives entity setters a way to raise PropertyChanged by passing their own property name.
 */
using System.ComponentModel;

namespace ChannelSelect.Entities
{
	// http://msdn.microsoft.com/en-us/library/ms743695.aspx
	public abstract class ObservableEntity : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Taking a local copy first means a handler removed after the null check cannot cause
			// a call through null.
			PropertyChangedEventHandler temp = this.PropertyChanged;

			if (temp != null)
			{
				temp(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
