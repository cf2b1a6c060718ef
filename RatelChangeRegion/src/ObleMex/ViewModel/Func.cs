namespace ObleMex.ViewModel
{
    /// <summary>
    /// One-argument delegate declared in this namespace with the same shape as System.Func.
    /// </summary>
    public delegate TReturn Func<TParameter, TReturn>(TParameter parameter);
}
