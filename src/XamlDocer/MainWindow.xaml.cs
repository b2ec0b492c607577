  /*
   * Opens the main window and binds its UI to a new MainWindowViewModel for each window.
   */
  using System.Windows;
  using System.Windows.Controls;

  namespace XamlDocer
  {
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
      public MainWindow()
      {
        InitializeComponent();
        DataContext = new MainWindowViewModel();
      }
    }
  }
