  namespace XamlDocer
  {
    /// <summary>
    /// The model behind <see cref="MainWindowViewModel"/>; the view model creates and exposes it.
    /// </summary>
    public class MainModel
    {
    }
  }
