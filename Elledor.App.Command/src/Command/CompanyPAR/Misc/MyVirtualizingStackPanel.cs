using System;
using System.Windows.Controls;

namespace Elledor.App.Command.CompanyPAR.Misc
{
  public class MyVirtualizingStackPanel : VirtualizingStackPanel
  {
    /// <summary>
    /// Brings the item at index into view, swallowing any exception from BringIndexIntoView so the
    /// caller never has to guard the call.
    /// </summary>
    public void BringIntoView( int index )
    {
      try
      {
        this.BringIndexIntoView( index );
      }
      catch( Exception )
      {
        // this may throw an exception if the desired panel is 
        // not visible.
      }
    }
  }
}
