using System;
using System.Collections.Generic;

namespace Elledor.Common.Startup.CommandLine
{
  public class ArgParser
  {
    /// <summary>
    /// _args is keyed by Name, while _mapping is keyed by the aliases that appear on the command
    /// line. Only aliases are matched during parsing.
    /// </summary>
    private Dictionary<string, IArgument> _args = new Dictionary<string, IArgument>();
    private Dictionary<string, IArgument> _mapping = new Dictionary<string, IArgument>();
    private List<string> _unparsed = new List<string>();
    private List<string> _invalid = new List<string>();

    #region ArgParser Members

    public ArgParser()
    {
    }

    public ArgParser(IEnumerable<IArgument> arguments)
    {
      foreach (IArgument arg in arguments)
      {
        AddArgument(arg);
      }
    }

    /// <summary>
    /// Maps the specified IArgument to it's Name property.
    /// </summary>
    public IArgument this[string name]
    {
      get
      {
        if (!_args.ContainsKey(name))
        {
          return null;
        }
        return _args[name];
      }
      set
      {
        // The old argument's aliases are removed before the new ones are added, so replacing an
        // argument leaves no stale alias behind.
        if (_args.ContainsKey(name))
        {
          foreach (string alias in _args[name].Aliases)
          {
            _mapping.Remove(alias);
          }
        }
        _args[name] = value;
        foreach (string alias in value.Aliases)
        {
          // When two arguments share an alias, the argument added last wins.
          _mapping[alias] = value;
        }
      }
    }

    public void AddArgument(IArgument arg)
    {
      this[arg.Name] = arg;
    }

    public string[] GetUnparsedArguments()
    {
      return _unparsed.ToArray();
    }

    public string[] GetInvalidArguments()
    {
      return _invalid.ToArray();
    }

    /// <summary>
    /// Clears all argument values and resets them to default,
    /// prepares the parser for reuse.
    /// </summary>
    public void Reset()
    {
      _unparsed.Clear();
      _invalid.Clear();

      foreach (IArgument arg in _args.Values)
      {
        arg.Reset();
      }
    }    
    
    /// <summary>
    /// Parse the specified array of command line arguments. Use OnParse() 
    /// if you need post-validation on the arguments.
    /// </summary>
    /// <param name="args">The args obtained from a Main method.</param>
    public void Parse(string[] args)
    {
      for (int i = 0; i < args.Length; i++)
      {
        // An empty string argument has no first character, so it is collected as unparsed.
        char s = args[i].Length > 0 ? args[i][0] : '\0';
        if (s == '-' || s == '/')
        {
          if (args[i].Length < 2) // "-" or "/"
          {
            _invalid.Add(args[i]);
          }
          else
          {
            string arg = args[i].Substring(1);
            // The name and value are split at the first "=" only. For example, "-a=b=c" gives the
            // name "a" and the value "b=c", and a bare switch passes null.
            string[] nameval = arg.Split(new char[] { '=' }, 2);
            if (_mapping.ContainsKey(nameval[0]))
            {
              if (_mapping[nameval[0]].Parse(nameval.Length > 1 ? nameval[1] : null))
              {
                continue; // bail
              }
            }
            // Unknown names and values that fail to parse are both collected as invalid, and
            // parsing carries on.
            _invalid.Add(args[i]);
          }
        }
        else
        {
          _unparsed.Add(args[i]);
        }
      }
      // OnParse runs even when some arguments were invalid.
      OnParse();
    }

    /// <summary>
    /// Called after a successful parse operation.
    /// </summary>
    protected virtual void OnParse() { }

    #endregion
  }
}
