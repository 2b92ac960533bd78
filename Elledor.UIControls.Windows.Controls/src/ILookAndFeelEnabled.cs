namespace Elledor.UIControls.Windows.Controls
{
    ///<summary>
    ///Defines how an inheritor applies LookAndFeel to itself
    ///</summary>
    public interface ILookAndFeelEnabled
    {
        ///<summary>
        ///The style with which the control is drawn
        ///</summary>
        LookAndFeel LookAndFeel { get; set; }
    }
}
