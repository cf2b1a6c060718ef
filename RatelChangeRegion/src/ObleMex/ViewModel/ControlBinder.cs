using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ObleMex.ViewModel
{
	/// <summary>
	/// Binds a command to a System.Windows.Forms.Control
	/// </summary>
	public class ControlBinder : CommandBinder<Control>
	{
		protected override void Bind(IBoundCommand command, Control source)
		{
			// Enabled follows the adapter's Enabled, which is re-read when it raises
			// PropertyChanged. Mono's Binding follows only <Property>Changed events, not
			// PropertyChanged, so the binding is read again here.
			Binding enabled = source.DataBindings.Add("Enabled", command, "Enabled");
			command.PropertyChanged += new PropertyChangedEventHandler((sender, e) => { enabled.ReadValue(); });
			source.Click += new EventHandler((sender, e)=>{ command.Execute(); } );
		}
	}
}
