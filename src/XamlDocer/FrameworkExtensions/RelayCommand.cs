  using System;
  using System.Windows.Input;

  namespace XamlDocer.FrameworkExtensions
  {
    /// <summary>
    /// A command that relays its work to an action and asks a predicate whether it can run.
    /// </summary>
    public class RelayCommand : ICommand
    {
      private readonly Action<object> _execute;
      private readonly Predicate<object> _canExecute;
      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="execute">The action that runs on execution.</param>
      /// <param name="canExecute">The predicate that tells whether the command can run.</param>
      public RelayCommand(Action<object> execute, Predicate<object> canExecute)
      {
      _execute = execute;
      _canExecute = canExecute;
      }
      /// <summary>
      /// Raised when the command manager suggests that the ability to run may have changed.
      /// </summary>
      public event EventHandler CanExecuteChanged
      {
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
      }
      /// <summary>
      /// Asks the predicate whether the command can run.
      /// </summary>
      /// <param name="parameter">Parameter object.</param>
      /// <returns>The predicate's answer.</returns>
      public bool CanExecute(object parameter)
      {
      return(_canExecute(parameter));
      }
      /// <summary>
      /// Runs the action.
      /// </summary>
      /// <param name="parameter">Parameter object.</param>
      public void Execute(object parameter)
      {
      _execute(parameter);
      }
    }
  }
