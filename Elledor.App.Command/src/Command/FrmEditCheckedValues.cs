using System.Collections.Generic;

namespace Elledor.App.Command
{
  /// <summary>
  /// Input and result of FrmGenericChecked: the rows offered (key → cell texts), the columns, the
  /// limits on how many rows may be checked and, after OK, the checked keys.
  /// </summary>
  public class FrmEditCheckedValues
  {
    public FrmEditCheckedValues()
    {
      Items = new Dictionary<string, List<string>>();
      CheckedItems = new List<string>();
      ColumnHeaders = new List<string>();
      ColumnWidths = new List<int>();
      ColumnAutoSize = false;
      SortMember = 0;
      // -1: no limit (ElledorListView's convention).
      CheckedMin = -1;
      CheckedMax = -1;
      SupportFiltering = true;
    }

    public Dictionary<string, List<string>> Items { get; set; }
    public List<string> CheckedItems { get; set; }
    public List<string> ColumnHeaders { get; set; }
    public List<int> ColumnWidths { get; set; }
    public bool ColumnAutoSize { get; set; }
    public int SortMember { get; set; }
    public int CheckedMin { get; set; }
    public int CheckedMax { get; set; }
    public bool SupportFiltering { get; set; }
  }
}
