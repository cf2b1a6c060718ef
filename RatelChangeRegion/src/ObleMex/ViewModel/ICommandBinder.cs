namespace ObleMex.ViewModel
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Attaches a command to a UI source object of SourceType.
    /// </summary>
    public interface ICommandBinder
    {
        Type SourceType { get; }

        void Bind(ICommand command, object source);
    }
}
