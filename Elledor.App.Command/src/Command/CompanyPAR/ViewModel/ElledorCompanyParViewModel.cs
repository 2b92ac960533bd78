/*
 * Top-level view model of the company accountability window. SetReference wraps a Company in a
 * root CompanyViewModel, and the user ticks in the tree who and what is present. GetCompany then
 * removes the unticked people and equipment from the Company in place and returns it. It also
 * holds the zoom state: a slider value clamped to a fixed range and adjustable with Ctrl plus the
 * mouse wheel, and a list of preset zoom labels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Input;
using AttachedCommandBehavior;
using System.Windows;

namespace Elledor.App.Command.CompanyPAR.ViewModel
{
  public class ElledorCompanyParViewModel : INotifyPropertyChanged, IDisposable
  {
    #region Events

    public delegate void SaveClickedHandler( object sender, ElledorCompanyParEventArgs e );
    public event SaveClickedHandler SaveClicked;

    protected virtual void OnSaveClicked( object sender, ElledorCompanyParEventArgs e )
    {
      if( SaveClicked != null )
      {
        SaveClicked( sender, e );
      }
    }

    #endregion

    #region CTOR

    public ElledorCompanyParViewModel()
    {
      CompanyViewModel = new ObservableCollection<CompanyViewModel>();

      // Starts at 1.25, inside the 0.2 to 4.0 range that the SliderValue setter clamps to.
      SliderValue = 1.25;

      // Display labels only; nothing here turns a chosen label into SliderValue.
      ZoomValues = new ObservableCollection<string>();
      ZoomValues.Add( "20 %" );
      ZoomValues.Add( "50 %" );
      ZoomValues.Add( "70 %" );
      ZoomValues.Add( "100 %" );
      ZoomValues.Add( "150 %" );
      ZoomValues.Add( "200 %" );
      ZoomValues.Add( "400 %" );

      SaveCommand = new SimpleCommand { ExecuteDelegate = x => SaveCommandExecute() };
      SearchCommand = new SimpleCommand { ExecuteDelegate = x => SearchCommandExecute() };
      PreviewMouseWheelCommand = new SimpleCommand { ExecuteDelegate = x => PreviewMouseWheelCommandExecute( x ) };

    }

    #endregion

    #region Command Implementation

    public ICommand SaveCommand { get; protected set; }

    protected void SaveCommandExecute()
    {
      // Passes the stored Company as it is; the pruning in GetCompany runs only when that method
      // is called.
      OnSaveClicked( this, new ElledorCompanyParEventArgs( _Company ) );
    }

    public ICommand SearchCommand { get; protected set; }
    public ICommand PreviewMouseWheelCommand { get; protected set; }

    protected void SearchCommandExecute()
    {
    }

    /// <summary>
    /// Zooms only while either Ctrl key is down. A wheel step with Delta 120 adds 0.12, so 1.25
    /// becomes 1.37. The preset selection is cleared first, and marking the event handled stops it
    /// from routing further.
    /// </summary>
    protected void PreviewMouseWheelCommandExecute( object x )
    {
      MouseWheelEventArgs args = x as MouseWheelEventArgs;
      if( args != null )
      {
        if( Keyboard.IsKeyDown( Key.LeftCtrl ) || Keyboard.IsKeyDown( Key.RightCtrl ) )
        {
          SelectedZoomValue = null;
          SliderValue += ( args.Delta / 1000.0 );
          args.Handled = true;
        }
      }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Each call adds another root node, while _Company keeps only the latest Company; GetCompany
    /// prunes under every root but returns only that one.
    /// </summary>
    public void SetReference( Elledor.Tags.Company c )
    {
      _Company = c;

      CompanyViewModel.Add( new CompanyViewModel( null, _Company ) );
    }

    /// <summary>
    /// Works on the Company held by reference, so the caller receives the same object with the
    /// unticked items removed.
    /// </summary>
    public Elledor.Tags.Company GetCompany()
    {
      // Remove any people or equipment that no longer belongs to the company and all crews
      foreach( CompanyViewModel cvm in CompanyViewModel )
      {
        UpdateCompany( cvm );
      }

      return _Company;
    }

    /// <summary>
    /// For personnel and equipment containers, each item whose ItemPresent toggle exists and is
    /// unchecked is removed from this node's tag; items without a toggle are kept. Crew containers
    /// recurse into each crew node, so removals reach every crew level.
    /// </summary>
    private void UpdateCompany( CompanyViewModel cvm )
    {
      // Remove any people or equipment that no longer belongs to the company and all crews
      foreach( ContainerBaseViewModel container in cvm.Items )
      {
        PersonnelContainerViewModel pcvm = container as PersonnelContainerViewModel;
        EquipmentContainerViewModel ecvm = container as EquipmentContainerViewModel;
        CrewContainerViewModel ccvm = container as CrewContainerViewModel;

        if( pcvm != null )
        {
          foreach( TeamTagItemViewModel ttivm in pcvm.Items )
          {
            if( ttivm.ItemPresent != null && !ttivm.ItemPresent.IsChecked )
            {
              PersonnelViewModel pvm = ttivm.Data as PersonnelViewModel;
              cvm.TeamTag.People.Remove( pvm._Personnel );
            }
          }
        }

        if( ecvm != null )
        {
          foreach( TeamTagItemViewModel ttivm in ecvm.Items )
          {
            if( ttivm.ItemPresent != null && !ttivm.ItemPresent.IsChecked )
            {
              EquipmentViewModel evm = ttivm.Data as EquipmentViewModel;
              cvm.TeamTag.Equipment.Remove( evm._Equipment );
            }
          }
        }

        if( ccvm != null )
        {
          foreach( CompanyViewModel c in ccvm.Items )
          {
            UpdateCompany( c );
          }
        }
      }
    }

    #endregion

    #region Public properties

    public ObservableCollection<CompanyViewModel> CompanyViewModel
    {
      get
      {
        return _CompanyViewModel;
      }
      set
      {
        _CompanyViewModel = value;
        OnPropertyChanged( "CompanyViewModel" );
      }
    }

    /// <summary>
    /// Stores the text without raising a change notification.
    /// </summary>
    public string SearchText
    {
      get
      {
        return _SearchText;
      }
      set
      {
        if( value != _SearchText )
        {
          _SearchText = value;
        }
      }
    }

    /// <summary>
    /// Clamps to the range 0.2 to 4.0 and always notifies, even when clamping leaves the value
    /// unchanged. For example, 3.95 plus 0.12 is stored as 4.0.
    /// </summary>
    public double SliderValue
    {
      get
      {
        return _SliderValue;
      }
      set
      {
        _SliderValue = value;
        if( _SliderValue < _SLIDER_MIN_VALUE_ )
        {
          _SliderValue = _SLIDER_MIN_VALUE_;
        }
        if( _SliderValue > _SLIDER_MAX_VALUE_ )
        {
          _SliderValue = _SLIDER_MAX_VALUE_;
        }
        OnPropertyChanged( "SliderValue" );
      }
    }

    public ObservableCollection<string> ZoomValues
    {
      get
      {
        return _ZoomValues;
      }
      set
      {
        _ZoomValues = value;
        OnPropertyChanged( "ZoomValues" );
      }
    }

    public string SelectedZoomValue
    {
      get
      {
        return _SelectedZoomValue;
      }
      set
      {
        _SelectedZoomValue = value;
        OnPropertyChanged( "SelectedZoomValue" );
      }
    }

    #endregion

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged( string propertyName )
    {
      if( PropertyChanged != null )
      {
        PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
      }
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
    }

    #endregion

    #region private members

    private const double _SLIDER_MIN_VALUE_ = 0.2;
    private const double _SLIDER_MAX_VALUE_ = 4.0;

    private Elledor.Tags.Company _Company;
    private ObservableCollection<CompanyViewModel> _CompanyViewModel;
    private string _SearchText;
    private double _SliderValue;
    private ObservableCollection<string> _ZoomValues;
    private string _SelectedZoomValue;

    #endregion
  }
}
