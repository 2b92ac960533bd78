namespace Elledor.App.Common.Validate.Interfaces
{
    /// <summary>
    /// A message for the user. 021 only names it in using aliases (Message = IUIMessage); no
    /// member of it is called.
    /// </summary>
    public interface IUIMessage
    {
    }
}
