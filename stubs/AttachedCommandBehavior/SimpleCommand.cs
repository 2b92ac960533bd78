// Stand-in for AttachedCommandBehavior (the MVVM command helper library 028's Company PAR view model uses; not on
// NuGet). Only SimpleCommand with ExecuteDelegate/CanExecuteDelegate, an ICommand over delegates.
using System;
using System.Windows.Input;

namespace AttachedCommandBehavior
{
  public class SimpleCommand : ICommand
  {
    public Predicate<object> CanExecuteDelegate { get; set; }
    public Action<object> ExecuteDelegate { get; set; }

    public bool CanExecute(object parameter)
    {
      return CanExecuteDelegate == null || CanExecuteDelegate(parameter);
    }

    public event EventHandler CanExecuteChanged
    {
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
    }

    public void Execute(object parameter)
    {
      if (ExecuteDelegate != null)
        ExecuteDelegate(parameter);
    }
  }
}
