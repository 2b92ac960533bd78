/*
 * Declares InviteToken, a class with no members, in the OAuth2 store namespace.
 */
namespace Elledor.DataAccess.ModelExtension.Incident.OAuth2Store
{
  public class InviteToken
  {
  }
}
