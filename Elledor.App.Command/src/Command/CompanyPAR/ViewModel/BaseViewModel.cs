/*
 * Base for the tree nodes of the company accountability view. It tracks selection, multi-selection
 * and expansion with change notification, and keeps a link to the parent node. Every instance gets
 * the same static Mediator for messaging. Expanding a node also expands each of its ancestors, so
 * opening a node opens its path to the root.
 */
using System.Windows;
using System.ComponentModel;
using MediatorLib;

namespace Elledor.App.Command.CompanyPAR.ViewModel
{
  public class BaseViewModel : INotifyPropertyChanged
  {
    #region public members

    public BaseViewModel()
    {
      IsSelected = false;
      IsMultiSelected = false;
      IsExpanded = false;
      Parent = null;
    }

    public BaseViewModel( BaseViewModel parent )
      : this()
    {
      Parent = parent;
    }

    // Check if we're in Blend's view editor
    static bool? _IsInDesignMode;
    /// <summary>
    /// Reads the default value of DesignerProperties.IsInDesignModeProperty's metadata for
    /// FrameworkElement once. It caches that value in the static field, so every later call on any
    /// instance returns the same answer.
    /// </summary>
    public static bool IsInDesignModeStatic
    {
      get
      {
        if( !_IsInDesignMode.HasValue )
        {
          DependencyProperty prop = DesignerProperties.IsInDesignModeProperty;
          _IsInDesignMode = ( bool )DependencyPropertyDescriptor
            .FromProperty( prop, typeof( FrameworkElement ) )
            .Metadata.DefaultValue;
        }
        return _IsInDesignMode.Value;
      }
    }

    public bool IsInDesignMode
    {
      get
      {
        return BaseViewModel.IsInDesignModeStatic;
      }
    }

    /// <summary>
    /// A single static instance is shared by all view models. Every registered node therefore
    /// receives every message sent, and handlers must check whether the sender is one of their own.
    /// </summary>
    public Mediator Mediator
    {
      get
      {
        return mediator;
      }
    }

    public BaseViewModel Parent { get; private set; }

    /// <summary>
    /// Unlike IsSelected and IsExpanded, this raises a notification even when the value is
    /// unchanged.
    /// </summary>
    public bool IsMultiSelected
    {
      get
      {
        return _IsMultiSelected;
      }
      set
      {
        _IsMultiSelected = value;
        OnPropertyChanged( "IsMultiSelected" );
      }
    }

    public bool IsSelected
    {
      get
      {
        return _IsSelected;
      }
      set
      {
        if( value != _IsSelected )
        {
          _IsSelected = value;
          OnPropertyChanged( "IsSelected" );
        }
      }

    }

    public bool IsExpanded
    {
      get
      {
        return _IsExpanded;
      }
      // The upward walk runs even when the value did not change, so setting true on an already
      // open child still reopens collapsed ancestors. The recursion stops at a node whose Parent
      // is null.
      set
      {
        if( value != _IsExpanded )
        {
          _IsExpanded = value;
          OnPropertyChanged( "IsExpanded" );
        }

        // Expand all the way up to the root.
        if( _IsExpanded && Parent != null )
        {
          Parent.IsExpanded = true;
        }
      }
    }

    #endregion

    #region private members

    // Mediator is just a messaging device
    private static readonly Mediator mediator = new Mediator();

    protected bool _IsMultiSelected;
    protected bool _IsSelected;
    protected bool _IsExpanded;

    #endregion

    #region INotifyPropertyChanged Members

    /// <summary>
    /// Virtual so that subclasses can redeclare the event. They also override OnPropertyChanged,
    /// and the two must stay paired so that raising reaches the subscribers of the most-derived
    /// event.
    /// </summary>
    public virtual event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged( string propertyName )
    {
      if( PropertyChanged != null )
      {
        PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
      }
    }

    #endregion
  }
}
