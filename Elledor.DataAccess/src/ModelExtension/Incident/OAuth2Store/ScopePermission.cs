/*
 * Carries an application name, its list of contexts and a permission string; the constructor
 * starts the context list empty rather than null.
 */
using System.Collections.Generic;

namespace Elledor.DataAccess.ModelExtension.Incident.OAuth2Store
{
    public class ScopePermission
    {
        public ScopePermission()
        {
            ApplicationContexts = new List<string>();
        }
        public string Application;
        public List<string> ApplicationContexts;
        public string Permission;
    }
}
