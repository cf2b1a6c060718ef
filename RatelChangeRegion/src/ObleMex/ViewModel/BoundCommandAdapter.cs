using System;
using System.ComponentModel;

namespace ObleMex.ViewModel
{
	/// <summary>
	/// Adapts an ICommand to an IBoundCommand.
	/// </summary>
	public class BoundCommandAdapter : IBoundCommand, INotifyPropertyChanged
	{
		private ICommand Command { get; set; }
		
		/// <summary>
		/// Creates a bound command from a ICommand implementation
		/// </summary>
		/// <param name="command"></param>
		public BoundCommandAdapter(ICommand command)
		{
			if (command == null)
			{
				throw new ArgumentNullException("command");
			}
			
			this.Command = command;
			// Forwards CanExecuteChanged as a change of Enabled so that data bindings re-read it.
			this.Command.CanExecuteChanged += new EventHandler((sender, e) => { OnPropertyChanged("Enabled"); });
		}
		
		/// <summary>
		/// PropertyChanged event
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// The name of the adapted command
		/// </summary>
		public string Name
		{
			get
			{
				// Adapted commands always report an empty name.
				return string.Empty;
			}
		}
		
		/// <summary>
		/// Determines whether the adapted command can execute or not.
		/// </summary>
		public bool Enabled
		{
			get
			{
				// This is evaluated on every read and never cached.
				return this.Command.CanExecute(null);
			}
		}
		
		/// <summary>
		/// Execute the adapted command
		/// </summary>
		public void Execute()
		{
			this.Command.Execute(null);
		}
		
		/// <summary>
		/// Invokes PropertyChanged
		/// </summary>
		/// <param name="propertyName"></param>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// A local copy keeps a handler removed after the null check from causing a
			// NullReferenceException.
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
