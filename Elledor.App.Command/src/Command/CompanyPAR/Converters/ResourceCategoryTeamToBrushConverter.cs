/*
 * Turns a ResourceCategory value into the DrawingBrush icon for that kind of team, for use in WPF
 * bindings. Each brush is fetched by key from the application-wide resource dictionary, so those
 * keys must be defined in Application.Current.Resources before any binding runs. The converter
 * works in one direction only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Elledor.Tags;

namespace Elledor.App.Command.CompanyPAR.Converters
{
  /// <summary>
  /// Convert ResourceCategory enum to a Brush
  /// </summary>
  public class ResourceCategoryTeamToBrushConverter : IValueConverter
  {
    #region IValueConverter Members

    /// <summary>
    /// The value must be a boxed ResourceCategory: a null or a value of another type fails at the
    /// cast and throws. A key missing from the resources yields a null brush rather than an error,
    /// while a resource of another type throws at its DrawingBrush cast.
    /// </summary>
    public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
    {
      DrawingBrush retVal = null;
      ResourceCategory category = ( ResourceCategory )value;

      // Set the Teams's image brush
      retVal = ( DrawingBrush )Application.Current.Resources[ "Other_Team" ];
      // Other_Team is loaded before the switch, so None and any value not listed fall back to it.
      // EmergencyMedicalServices, HealthCare and PublicHealth all share the HealthCare_Team brush.
      switch( category )
      {
        case ResourceCategory.None:
          break;
        case ResourceCategory.EmergencyManagementAgency:
          retVal = ( DrawingBrush )Application.Current.Resources[ "EmergMgmtAgency_Team" ];
          break;
        case ResourceCategory.EmergencyMedicalServices:
          retVal = ( DrawingBrush )Application.Current.Resources[ "HealthCare_Team" ];
          break;
        case ResourceCategory.HealthCare:
          retVal = ( DrawingBrush )Application.Current.Resources[ "HealthCare_Team" ];
          break;
        case ResourceCategory.FireService:
          retVal = ( DrawingBrush )Application.Current.Resources[ "FireService_Team" ];
          break;
        case ResourceCategory.GovernmentalAdministrative:
          retVal = ( DrawingBrush )Application.Current.Resources[ "GovAdmin_Team" ];
          break;
        case ResourceCategory.Hazmat:
          retVal = ( DrawingBrush )Application.Current.Resources[ "Hazmat_Team" ];
          break;
        case ResourceCategory.LawEnforcement:
          retVal = ( DrawingBrush )Application.Current.Resources[ "LawEnforcement_Team" ];
          break;
        case ResourceCategory.PublicHealth:
          retVal = ( DrawingBrush )Application.Current.Resources[ "HealthCare_Team" ];
          break;
        case ResourceCategory.PublicSafetyCommunications:
          retVal = ( DrawingBrush )Application.Current.Resources[ "PublicSafetyCommun_Team" ];
          break;
        case ResourceCategory.PublicWorks:
          retVal = ( DrawingBrush )Application.Current.Resources[ "PublicWorks_Team" ];
          break;
        case ResourceCategory.SearchAndRescue:
          retVal = ( DrawingBrush )Application.Current.Resources[ "SearchRescue_Team" ];
          break;
        case ResourceCategory.Education:
          retVal = ( DrawingBrush )Application.Current.Resources[ "Education_Team" ];
          break;
        case ResourceCategory.Volunteer:
          retVal = ( DrawingBrush )Application.Current.Resources[ "Volunteer_Team" ];
          break;
        default:
          retVal = ( DrawingBrush )Application.Current.Resources[ "Other_Team" ];
          break;
      }

      return retVal;
    }

    /// <summary>
    /// A brush cannot be mapped back to a category, so bindings that use this converter must be
    /// one-way.
    /// </summary>
    public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
    {
      throw new NotSupportedException();
    }

    #endregion
  }
}
