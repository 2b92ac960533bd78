using System.Collections.Generic;
using System.Data.Common;

using Elledor.Common.Configuration;
using Elledor.Common.BadgePrinting;

namespace Elledor.App.Command
{
  /// <summary>
  /// Command's program settings (stored per organisation in the AppSetting table): the PC reader
  /// settings of GenericPCSettings, the badge output type ("Print" or "Encode") and one print
  /// config per badge kind.
  /// </summary>
  public class CommandSettings : GenericPCSettings
  {
    // Print config names, as FrmMain.PrintBadge asks for them; each defaults to its badge project
    // from the application settings.
    private static readonly string[] PRINT_CONFIG_NAMES = { "Assignments", "Company", "Responders", "Equipment", "Patients" };

    private readonly Dictionary<string, PrintConfig> _printConfigs = new Dictionary<string, PrintConfig>();

    public CommandSettings(string appName) : base(appName)
    {
      foreach (string name in PRINT_CONFIG_NAMES)
      {
        PrintConfig config = new PrintConfig(name);
        _printConfigs.Add(name, config);
        // Each print config is stored as one XML string setting, kept in step by OnLoadEnd and
        // OnSaveBegin.
        AddSetting("PrintConfig" + name, typeof(string), config.WriteXml(), true, false);
      }
      AddSetting("OutputType", typeof(string), "Print", true, false);
    }

    /// <summary>
    /// "Print" (badge printer) or "Encode" (smart-card encoder).
    /// </summary>
    public string OutputType
    {
      get { return (string)this["OutputType"]; }
      set { this["OutputType"] = value; }
    }

    public IPrintConfig GetPrintConfig(string name)
    {
      PrintConfig config;
      return _printConfigs.TryGetValue(name, out config) ? config : null;
    }

    public IEnumerable<IPrintConfig> GetPrintConfigs()
    {
      foreach (PrintConfig config in _printConfigs.Values)
        yield return config;
    }

    protected override void OnLoadEnd(DbTransaction t)
    {
      base.OnLoadEnd(t);
      foreach (KeyValuePair<string, PrintConfig> p in _printConfigs)
      {
        p.Value.ReadXml((string)this["PrintConfig" + p.Key]);
        if (string.IsNullOrEmpty(p.Value.BadgeProject))
          p.Value.BadgeProject = (string)Properties.Settings.Default["BadgeProject" + p.Key];
      }
    }

    protected override void OnSaveBegin(DbTransaction t)
    {
      base.OnSaveBegin(t);
      foreach (KeyValuePair<string, PrintConfig> p in _printConfigs)
        this["PrintConfig" + p.Key] = p.Value.WriteXml();
    }
  }
}
