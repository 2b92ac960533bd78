/*
 * Wraps a Company or Crew as a node of the accountability tree. Its Items hold containers for its
 * people, its equipment and, for a company, its crews; a crew container's items are themselves
 * CompanyViewModel nodes. The ItemPresent toggle and the entity total are kept in step through
 * messages on the shared Mediator rather than direct calls. Each instance registers for the
 * message sinks below and receives every message sent by any node. It acts only when the sender,
 * matched by reference, is one of its own children or its own toggle.
 */
using System;
using Elledor.Tags;
using System.ComponentModel;
using MediatorLib;

namespace Elledor.App.Command.CompanyPAR.ViewModel
{
  public class CompanyViewModel : TeamTagViewModel, INotifyPropertyChanged
  {
    #region CTOR

    /// <summary>
    /// Items is created by the base constructor but set to null here. As a result, UpdateTotalCount
    /// does nothing when EntityCount is assigned, and both EntityString and ItemPresent stay null.
    /// </summary>
    public CompanyViewModel()
    {
      _TeamTag = null;
      Items = null;
      ItemPresent = null;
      EntityCount = 0;
      Mediator.Register( this );
    }

    /// <summary>
    /// Containers are added only for non-empty lists, so a company with no crews has no crew
    /// container. EntityCount is set twice: first to 0 while Items is empty, then to the direct
    /// head count once Items is filled. The second assignment lets the setter's UpdateTotalCount
    /// add the crews' people. For example, 3 people plus crews of 2 and 4 gives "Entities (9)".
    /// </summary>
    public CompanyViewModel( BaseViewModel parent, Company c )
      : base( parent, ( TeamTag )c )
    {
      _TeamTag = c;

      EntityCount = 0;

      if( c != null )
      {
        if( c.People != null && c.People.Count > 0 )
        {
          Items.Add( new PersonnelContainerViewModel( this, c.People ) );
        }

        if( c.Equipment != null && c.Equipment.Count > 0 )
        {
          Items.Add( new EquipmentContainerViewModel( this, c.Equipment ) );
        }

        if( c.Crews != null && c.Crews.Count > 0 )
        {
          Items.Add( new CrewContainerViewModel( this, c.Crews ) );
        }
      }

      if( c != null && c.People != null )
      {
        EntityCount = c.People.Count;
      }

      ItemPresent = new ToggleButtonViewModel();
      Mediator.Register( this );
    }

    /// <summary>
    /// Same as the company constructor, but a crew gets no crew container, so its label shows only
    /// its own people count.
    /// </summary>
    public CompanyViewModel( BaseViewModel parent, Crew c )
      : base( parent, ( TeamTag )c )
    {
      _TeamTag = c;

      EntityCount = 0;

      if( c != null )
      {
        if( c.People != null && c.People.Count > 0 )
        {
          Items.Add( new PersonnelContainerViewModel( this, c.People ) );
        }

        if( c.Equipment != null && c.Equipment.Count > 0 )
        {
          Items.Add( new EquipmentContainerViewModel( this, c.Equipment ) );
        }
      }

      if( c != null && c.People != null )
      {
        EntityCount = c.People.Count;
      }

      ItemPresent = new ToggleButtonViewModel();
      Mediator.Register( this );
    }

    #endregion

    #region Mediator events

    // THIS IS A CATCH-ALL TO MAKE SURE THAT THINGS ARE INSYNC

    [MediatorMessageSink( "CompanyEntityCountUpdate",
      ParameterType = typeof( CompanyParEventArgs<PersonnelContainerViewModel, bool> ) )]
    public void CompanyEntityCountUpdate( CompanyParEventArgs<PersonnelContainerViewModel, bool> data )
    {
      // Acts only when the changed personnel container is a direct child or sits inside a crew one
      // level down. It then recomputes both parts: _CrewEntityCount sums the personnel containers
      // inside each crew. _EntityCount is written straight to the field, so the EntityCount
      // setter, its notification and UpdateTotalCount are bypassed, and the label is set here
      // instead.
      if( data != null )
      {
        bool found = false;

        foreach( ContainerBaseViewModel cbvm in this.Items )
        {
          if( ReferenceEquals( cbvm, data.Data ) )
          {
            found = true;
          }
          CrewContainerViewModel ccvm = cbvm as CrewContainerViewModel;
          if( ccvm != null )
          {
            foreach( CompanyViewModel cvm in ccvm.Items )
            {
              foreach( ContainerBaseViewModel cbvm2 in cvm.Items )
              {
                if( ReferenceEquals( cbvm2, data.Data ) )
                {
                  found = true;
                }
              }
            }
          }
        }

        if( found )
        {
          foreach( ContainerBaseViewModel cbvm in this.Items )
          {
            CrewContainerViewModel ccvm = cbvm as CrewContainerViewModel;
            if( ccvm != null )
            {
              this._CrewEntityCount = 0;
              foreach( CompanyViewModel cvm in ccvm.Items )
              {
                foreach( ContainerBaseViewModel cbvm2 in cvm.Items )
                {
                  PersonnelContainerViewModel pcvm2 = cbvm2 as PersonnelContainerViewModel;
                  if( pcvm2 != null )
                  {
                    this._CrewEntityCount += pcvm2.EntityCount;
                  }
                }
              }
            }

            PersonnelContainerViewModel pcvm = cbvm as PersonnelContainerViewModel;
            if( pcvm != null )
            {
              _EntityCount = pcvm.EntityCount;
            }
          }
          int count = _EntityCount + _CrewEntityCount;
          this.EntityString = "Entities (" + count + ")";
        }
      }
    }

    #endregion

    #region Mediator events

    [MediatorMessageSink( "ToggleButtonViewModelBubbleUpdate",
      ParameterType = typeof( CompanyParEventArgs<ToggleButtonViewModel, bool> ) )]
    public void ToggleButtonViewModelBubbleUpdate( CompanyParEventArgs<ToggleButtonViewModel, bool> data )
    {
      if( data != null )
      {
        // Every CompanyViewModel receives this message, so only this node's own toggle counts. The
        // change is sent both down to the children and up to the parents, with the same old and
        // new values.
        if( ReferenceEquals( data.Data, ItemPresent ) )
        {
          // Tunnel any changes to children
          Mediator.NotifyColleagues<CompanyParEventArgs<CompanyViewModel, bool>>(
            "CompanyViewModelTunnelUpdate", new CompanyParEventArgs<CompanyViewModel, bool>( this, data.OldValue, data.NewValue ) );

          // Tell parents I got changed
          Mediator.NotifyColleagues<CompanyParEventArgs<CompanyViewModel, bool>>(
            "CompanyViewModelBubbleUpdate", new CompanyParEventArgs<CompanyViewModel, bool>( this, data.OldValue, data.NewValue ) );
        }
      }
    }

    [MediatorMessageSink( "ContainerBaseViewModelBubbleUpdate",
      ParameterType = typeof( CompanyParEventArgs<ContainerBaseViewModel, bool> ) )]
    public void ContainerBaseViewModelBubbleUpdate( CompanyParEventArgs<ContainerBaseViewModel, bool> data )
    {
      if( data != null )
      {
        // Only direct containers match here; crew nodes report through
        // CompanyViewModelBubbleUpdate. Only a tick is passed on: clearing a container leaves this
        // node's toggle as it is and sends nothing.
        bool found = false;

        foreach( ContainerBaseViewModel cbvm in this.Items )
        {
          if( ReferenceEquals( data.Data, cbvm ) )
          {
            found = true;
          }
        }

        if( found )
        {
          // Only if setting to TRUE
          if( data.NewValue )
          {
            // Set through IsCheckedNoBroadcast, and the bubble message is then sent explicitly
            // with this node as its sender.
            this.ItemPresent.IsCheckedNoBroadcast = data.NewValue;

            // Tell parents I got changed
            Mediator.NotifyColleagues<CompanyParEventArgs<CompanyViewModel, bool>>(
              "CompanyViewModelBubbleUpdate", new CompanyParEventArgs<CompanyViewModel, bool>( this, data.OldValue, data.NewValue ) );
          }
        }
      }
    }

    [MediatorMessageSink( "CompanyViewModelBubbleUpdate",
      ParameterType = typeof( CompanyParEventArgs<CompanyViewModel, bool> ) )]
    public void CompanyViewModelBubbleUpdate( CompanyParEventArgs<CompanyViewModel, bool> data )
    {
      // Does the passed in CompanyViewModel exist with in our children.
      // If so, we want to let our ItemPresent UI update too.
      if( data != null )
      {
        bool found = false;
        CrewContainerViewModel ccvm = null;

        foreach( ContainerBaseViewModel cbvm in this.Items )
        {
          ccvm = cbvm as CrewContainerViewModel;

          if( ccvm != null )
          {
            foreach( CompanyViewModel cvm in ccvm.Items )
            {
              if( ReferenceEquals( data.Data, cvm ) )
              {
                found = true;
              }
            }
          }
        }

        if( found )
        {
          // Only if setting to TRUE
          if( data.NewValue )
          {
            // ccvm is the last crew container the loop visited. The constructors add at most one
            // per node, so it is the container that holds the matched crew.
            if( ccvm != null )
            {
              ccvm.ItemPresent.IsCheckedNoBroadcast = data.NewValue;
            }
            // No further bubble message is sent from here, unlike in the container handler.
            ItemPresent.IsCheckedNoBroadcast = data.NewValue;
          }
        }
      }
    }

    #endregion

    #region private methods

    /// <summary>
    /// Adds the EntityCount of each crew node, which is only that crew's direct people, to this
    /// node's own count. The setter of EntityCount calls this method, so the label follows every
    /// assignment to EntityCount.
    /// </summary>
    protected override void UpdateTotalCount()
    {
      // This is a Recursive call as Crew's may contain Crew's
      if( Items != null )
      {
        foreach( ContainerBaseViewModel cbvm in Items )
        {
          CrewContainerViewModel ccvm = cbvm as CrewContainerViewModel;
          if( ccvm != null )
          {
            _CrewEntityCount = 0;
            foreach( CompanyViewModel cvm in ccvm.Items )
            {
              _CrewEntityCount += cvm.EntityCount;
            }
          }
        }

        int count = _EntityCount + _CrewEntityCount;
        this.EntityString = "Entities (" + count + ")";
      }
    }

    #endregion

    #region private variables

    private int _CrewEntityCount;

    private ToggleButtonViewModel _ItemPresent;

    #endregion

    #region Presentation Members

    public ToggleButtonViewModel ItemPresent
    {
      get
      {
        return _ItemPresent;
      }
      set
      {
        _ItemPresent = value;
        OnPropertyChanged( "ItemPresent" );
      }
    }

    /// <summary>
    /// Shows Name alone when it equals IdentityCode, otherwise appends the code in brackets after
    /// two spaces. For example, Name "Engine 5" with code "E5" gives "Engine 5  [E5]".
    /// </summary>
    public string Description
    {
      get
      {
        if( _TeamTag != null )
        {
          if( string.Equals( _TeamTag.Name, _TeamTag.IdentityCode ) )
          {
            return _TeamTag.Name;
          }
          else
          {
            return _TeamTag.Name + "  [" + _TeamTag.IdentityCode + "]";
          }
        }
        return string.Empty;
      }
    }

    /// <summary>
    /// This and the properties below return null, None or an empty string when no tag is wrapped,
    /// as happens after the parameterless constructor.
    /// </summary>
    public byte[] UID
    {
      get
      {
        if( _TeamTag != null )
        {
          return ( byte[] )_TeamTag.UID;
        }
        return null;
      }
    }

    public Organization Organization
    {
      get
      {
        if( _TeamTag != null )
        {
          return _TeamTag.Organization;
        }
        return null;
      }
    }

    public NIMSType ResourceType
    {
      get
      {
        if( _TeamTag != null )
        {
          return _TeamTag.ResourceType;
        }
        return NIMSType.None;
      }
    }

    public ResourceCategory Category
    {
      get
      {
        if( _TeamTag != null )
        {
          return _TeamTag.Category;
        }
        return ResourceCategory.None;
      }
    }

    public string Name
    {
      get
      {
        if( _TeamTag != null )
        {
          return _TeamTag.Name;
        }
        return string.Empty;
      }
    }

    #endregion

    #region INotifyPropertyChanged Members

    /// <summary>
    /// Redeclared so that the OnPropertyChanged override raises this class's subscribers.
    /// </summary>
    public override event PropertyChangedEventHandler PropertyChanged;

    protected override void OnPropertyChanged( string propertyName )
    {
      if( PropertyChanged != null )
      {
        PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
      }
    }

    #endregion
  }
}
