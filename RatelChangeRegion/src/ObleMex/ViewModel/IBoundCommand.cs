namespace ObleMex.ViewModel
{
    using System.ComponentModel;

    /// <summary>
    /// A named command whose Enabled changes are announced through PropertyChanged.
    /// </summary>
    public interface IBoundCommand : INotifyPropertyChanged
    {
        string Name { get; }

        bool Enabled { get; }

        void Execute();
    }
}
