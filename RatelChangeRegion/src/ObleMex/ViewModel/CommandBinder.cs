using System;
using System.ComponentModel;

namespace ObleMex.ViewModel
{
	/// <summary>
	/// Binds commands to components of a specific type.
	/// </summary>
	public abstract class CommandBinder<T> : ICommandBinder
		where T : IComponent
	{
		/// <summary>
		/// The component type this binder accepts, so a caller can pick the binder that matches a
		/// source object.
		/// </summary>
		public Type SourceType
		{
			get { return typeof(T); }
		}
		
		/// <summary>
		/// Binds the command to the specified object.
		/// </summary>
		public void Bind(ICommand command, object source)
		{
			// The cast throws InvalidCastException when source is not a T.
			Bind(new BoundCommandAdapter(command), (T)source);
		}
		
		/// <summary>
		/// Binds the bound command to the the specified object
		/// </summary>
		/// <param name="command">A bound command instance</param>
		/// <param name="source">The source object</param>
		protected abstract void Bind(IBoundCommand command, T source);
	}
}
