/*
 * Exposes getter-only members describing a resource: team role, resource type, source item type,
 * text, triage and a string ID.
 */
using System.Windows;
using Northwoods.Go;
using System.Windows.Forms;
using Elledor.App.Command.Conduit;

namespace Elledor.UIControls.Diagram.WinGo
{
    public interface IGoCommandResource
    {
        CommandTeamRole Role { get; }
        CommandResourceType ResourceType { get; }
        ItemType SourceType { get; }
        string Text { get; }
        CommandPatientTriage Triage { get; }
        string ID { get; }
    }
}
