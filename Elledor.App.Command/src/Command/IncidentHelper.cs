namespace Elledor.App.Command
{
  /// <summary>
  /// Names of the incident's fixed places.
  /// </summary>
  internal static class IncidentHelper
  {
    internal static class Locations
    {
      /// <summary>
      /// The command post, where units with no assignment are shown.
      /// </summary>
      public const string Post = "Post";
    }
  }

  /// <summary>
  /// Command levels of assignments and teams (IItemInfo.Level). Companies sit at level 8, as
  /// teams loaded from a template do.
  /// </summary>
  internal static class Enum_CommandLevel
  {
    public const int Personnel = 8;
  }

  /// <summary>
  /// Patient fields the patient summary report groups by (its GroupBy parameter).
  /// </summary>
  internal enum Enum_PatientState
  {
    TriagePriorityCode,
    Destination,
    Assignment
  }
}
