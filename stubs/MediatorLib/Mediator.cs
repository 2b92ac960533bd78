// Stand-in for MediatorLib (the MVVM message mediator that 028's Company PAR view models use; not on NuGet).
// Only what 028 calls: a Mediator instance with Register(colleague), Mediator.NotifyColleagues<T>(message, arg) and
// [MediatorMessageSink(message, ParameterType = …)]. Registered objects are held weakly; a notification calls
// every registered method whose attribute names the message, with the argument.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MediatorLib
{
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
  public sealed class MediatorMessageSinkAttribute : Attribute
  {
    public MediatorMessageSinkAttribute(string message) { Message = message; }
    public string Message { get; private set; }
    public Type ParameterType { get; set; }
  }

  public class Mediator
  {
    private readonly Dictionary<string, List<KeyValuePair<WeakReference, MethodInfo>>> _sinks =
      new Dictionary<string, List<KeyValuePair<WeakReference, MethodInfo>>>();

    public void Register(object colleague)
    {
      foreach (MethodInfo m in colleague.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        foreach (MediatorMessageSinkAttribute a in m.GetCustomAttributes(typeof(MediatorMessageSinkAttribute), true))
          lock (_sinks)
          {
            List<KeyValuePair<WeakReference, MethodInfo>> list;
            if (!_sinks.TryGetValue(a.Message, out list))
              _sinks[a.Message] = list = new List<KeyValuePair<WeakReference, MethodInfo>>();
            list.Add(new KeyValuePair<WeakReference, MethodInfo>(new WeakReference(colleague), m));
          }
    }

    public void NotifyColleagues<T>(string message, T arg)
    {
      List<KeyValuePair<WeakReference, MethodInfo>> targets;
      lock (_sinks)
      {
        List<KeyValuePair<WeakReference, MethodInfo>> list;
        if (!_sinks.TryGetValue(message, out list))
          return;
        list.RemoveAll(p => !p.Key.IsAlive);
        targets = new List<KeyValuePair<WeakReference, MethodInfo>>(list);
      }
      foreach (var p in targets)
      {
        object target = p.Key.Target;
        if (target != null)
          p.Value.Invoke(target, p.Value.GetParameters().Length == 0 ? null : new object[] { arg });
      }
    }
  }
}
