namespace Elledor.Web.Common
{
}
