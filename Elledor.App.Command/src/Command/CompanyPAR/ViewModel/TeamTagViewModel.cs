/*
 * Base node for a tagged team in the tree. It holds the wrapped TeamTag, the collection of child
 * containers and a direct entity count, and keeps the EntityString label derived from that count.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Elledor.Tags;

namespace Elledor.App.Command.CompanyPAR.ViewModel
{
  public abstract class TeamTagViewModel : BaseViewModel, INotifyPropertyChanged
  {
    #region CTOR

    /// <summary>
    /// Parent stays null through the base constructor; the Items collection created here may be
    /// replaced by derived constructors.
    /// </summary>
    public TeamTagViewModel()
    {
      _TeamTag = null;
      Items = new ObservableCollection<ContainerBaseViewModel>();
    }

    public TeamTagViewModel( BaseViewModel parent, TeamTag tt )
      : base( parent )
    {
      Items = new ObservableCollection<ContainerBaseViewModel>();
      _TeamTag = tt;
    }

    #endregion

    #region public members

    public TeamTag TeamTag
    {
      get
      {
        return _TeamTag;
      }
    }

    public string EntityString
    {
      get
      {
        return _EntityString;
      }
      set
      {
        _EntityString = value;
        OnPropertyChanged( "EntityString" );
      }
    }

    /// <summary>
    /// The setter runs UpdateTotalCount before notifying, so EntityString is already current when
    /// listeners see EntityCount change. Subclasses override UpdateTotalCount to add nested totals;
    /// here a count of 5 gives "Entities (5)".
    /// </summary>
    public int EntityCount
    {
      get
      {
        return _EntityCount;
      }
      set
      {
        _EntityCount = value;
        UpdateTotalCount();
        OnPropertyChanged( "EntityCount" );
      }
    }

    public ObservableCollection<ContainerBaseViewModel> Items
    {
      get
      {
        return _Items;
      }
      set
      {
        _Items = value;
        OnPropertyChanged( "Items" );
      }
    }

    #endregion

    #region public virtual methods

    protected virtual void UpdateTotalCount()
    {
      EntityString = "Entities (" + _EntityCount + ")";
    }

    #endregion

    #region INotifyPropertyChanged Members

    public override event PropertyChangedEventHandler PropertyChanged;

    protected override void OnPropertyChanged( string propertyName )
    {
      if( PropertyChanged != null )
      {
        PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
      }
    }

    #endregion

    #region private variables

    protected TeamTag _TeamTag;
    protected string _EntityString;
    protected int _EntityCount;
    protected ObservableCollection<ContainerBaseViewModel> _Items;

    #endregion
  }
}
