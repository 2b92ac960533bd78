using System;
using System.Text;

namespace Elledor.Common.Startup.CommandLine
{
  /// <summary>
  /// Wrapper for values that are parsed from command line arguments.
  /// </summary>
  public abstract class Argument<T>
  : IArgument
  {
    private string _name;
    private string[] _aliases;
    private T _value; // actual value
    private T _default; // default/initial value

    #region Argument<T> Members

    /// <summary>
    /// Constructor
    /// </summary>
    public Argument()
    : this(String.Empty, default(T), new string[0])
    { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="name">The name of the argument object.</param>
    /// <param name="aliases">Aliases for the name of the argument as it appears in the command line.</param>
    public Argument(string name, string[] aliases)
    : this(name, default(T), aliases)
    { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="name">The name of the argument object.</param>
    /// <param name="defaultValue">Default/initial value of the argument.</param>
    /// <param name="aliases">Aliases for the name of the argument as it appears in the command line.</param>
    public Argument(string name, T defaultValue, string[] aliases)
    {
      Name = name;
      Aliases = aliases;
      _default = defaultValue;
      _value = _default;
    }

    /// <summary>
    /// Gets the type of the specific Argument.
    /// </summary>
    public Type ArgType
    {
      get { return typeof(T); }
    }

    /// <summary>
    /// Gets or sets the name of the argument.
    /// </summary>
    public string Name
    {
      get { return _name; }
      set { _name = (value == null) ? String.Empty : value; }
    }

    /// <summary>
    /// Gets or sets the value of the argument.
    /// </summary>
    public object ArgValue
    {
      get { return _value; }
      set
      {
        // Setting null restores the default value, not default(T).
        if (value == null)
        {
          _value = _default;
          return;
        }
        if (value is T)
        {
          _value = (T)value;
          return;
        }
        throw new ArgumentException("The specifed value is of an incorrect type.");
      }
    }

    /// <summary>
    /// Gets or sets the typed value of the argument.
    /// </summary>
    public T Value
    {
      get { return _value; }
      set { _value = value; }
    }

    /// <summary>
    /// Gets or sets the default value of the argument.
    /// </summary>
    public object ArgDefaultValue
    {
      get { return _default; }
      set
      {
        if (value == null)
        {
          _default = default(T);
          return;
        }
        if (value is T)
        {
          _default = (T)value;
          return;
        }
        throw new ArgumentException("The specified value is of an incorrect type.");
      }
    }

    /// <summary>
    /// Gets or sets the typed default value of the argument.
    /// </summary>
    public T Default
    {
      get { return _default; }
      set { _default = value; }
    }

    /// <summary>
    /// Gets or sets the aliases of the name of the argument.
    /// </summary>
    public string[] Aliases
    {
      get { return _aliases; }
      set { _aliases = (value == null) ? new string[0] : value; }
    }

    public void Reset()
    {
      _value = _default;
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append('-');
      // The first alias is preferred because aliases are what the parser matches. For example, an
      // alias "v" with value 3 gives "-v=3".
      sb.Append(_aliases.Length > 0 ? _aliases[0] : _name);
      sb.Append('=');
      sb.Append(_value);
      return sb.ToString();
    }

    #endregion Argument Members

    #region Abstract Definition

    public abstract bool Parse(string value);

    #endregion
  }

  #region Supported Types

  /// <summary>
  /// Boolean argument.
  /// </summary>
  public sealed class BooleanArgument
  : Argument<Boolean>
  {
    public BooleanArgument()
    { }

    public BooleanArgument(string name, string[] aliases)
    : base(name, aliases)
    { }

    public BooleanArgument(string name, bool defaultValue, string[] aliases)
    : base(name, defaultValue, aliases)
    { }

    /// <summary>
    /// Parses the string and converts it to the Argument's type.
    /// </summary>
    /// <param name="value"></param>
    public override bool Parse(string value)
    {
      bool val;
      bool ret = true;
      // A bare switch such as "-x" means true.
      if (String.IsNullOrEmpty(value))
      {
        val = true;
      }
      else if (!(ret = bool.TryParse(value, out val)))
      {
        // Text that does not parse resets the value to the default and reports failure.
        val = Default;
      }
      Value = val;
      return ret;
    }
  }

  /// <summary>
  /// Integer argument.
  /// </summary>
  public sealed class Int32Argument
  : Argument<int>
  {
    public Int32Argument()
    { }

    public Int32Argument(string name, string[] aliases)
    : base(name, aliases)
    { }

    public Int32Argument(string name, int defaultValue, string[] aliases)
    : base(name, defaultValue, aliases)
    { }

    /// <summary>
    /// Parses the string and converts it to the Argument's type.
    /// </summary>
    /// <param name="value"></param>
    public override bool Parse(string value)
    {
      if (String.IsNullOrEmpty(value))
      {
        // A bare integer switch sets the value to 0, not to the default.
        Value = 0;
        return true;
      }
      int tmp;
      if (Int32.TryParse(value, out tmp))
      {
        Value = tmp;
        return true;
      }
      // On failure the previous value is kept unchanged.
      return false;
    }
  }

  /// <summary>
  /// String argument.
  /// </summary>
  public sealed class StringArgument
  : Argument<string>
  {
    public StringArgument()
    { }

    public StringArgument(string name, string[] aliases)
    : base(name, aliases)
    { }

    public StringArgument(string name, string defaultValue, string[] aliases)
    : base(name, defaultValue, aliases)
    { }

    public override bool Parse(string value)
    {
      // StringArgument accepts any value, and a bare switch gives an empty string.
      Value = (value == null) ? String.Empty : value;
      return true;
    }
  }

  #endregion Supported Classes
}
