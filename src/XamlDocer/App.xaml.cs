  using System.Windows;

  namespace XamlDocer
  {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
  }
