using System;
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
			// PropertyChanged.
			source.DataBindings.Add("Enabled", command, "Enabled");
			source.Click += new EventHandler((sender, e)=>{ command.Execute(); } );
		}
	}
}
