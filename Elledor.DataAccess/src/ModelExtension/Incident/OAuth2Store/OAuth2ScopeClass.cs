/*
 * Parses, compares and rebuilds space-separated scope strings whose items have the form
 * application-context1,context2-permission. Scope keeps parsed items in a dictionary keyed by item
 * text. HasPermission is the single check that IsInScope, HasAnyPermission and ResolvedScope build
 * on, while Add and Remove change the context lists inside the items. ClientScope adds limits: its
 * ScopeString resolves each limit against the client's own scope, groups and orders the results,
 * and writes the base scope followed by each group, joined with '.'. getTokenScope splits that
 * string again and picks the part that covers a requested scope, or else the last part.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elledor.DataAccess.ModelExtension.Incident.OAuth2Store {
    public class Scope {

        /// <summary>
        /// Null when the scope text was null, empty or only spaces; otherwise keyed by each item's
        /// text as parsed, or by ScopePermissionString for items added later.
        /// </summary>
        internal Dictionary<string, ScopePermission> _ScopeItems;

        /// <summary>
        /// Shares the other scope's dictionary rather than copying it, so Add and Remove on either
        /// object change both.
        /// </summary>
        public Scope(Scope scope) {

            _ScopeItems = scope._ScopeItems;
        }

        /// <summary>
        /// Parses 'app-c1,c2-read' into Application 'app', contexts c1 and c2, and Permission
        /// 'read'. Items are split on spaces and their parts on '-'. An item without exactly three
        /// non-empty parts, such as 'app--read', is still added but keeps what the ScopePermission
        /// constructor gives. A repeated item makes Dictionary.Add throw.
        /// </summary>
        public Scope(string scope) {
            if (!string.IsNullOrEmpty(scope)) {
                var scopeitems = scope.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (scopeitems != null && scopeitems.Length > 0) {
                    _ScopeItems = new Dictionary<string, ScopePermission>();
                    foreach (string item in scopeitems) {

                        _ScopeItems.Add(item, new ScopePermission());
                        string[] scopeelements = item.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                        if (scopeelements != null && scopeelements.Length == 3) {

                            _ScopeItems[item].Application = scopeelements[0];
                            _ScopeItems[item].ApplicationContexts = new List<string>(scopeelements[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                            _ScopeItems[item].Permission = scopeelements[2];
                        }

                    }
                }
            }
        }

        /// <summary>
        /// True only when both scopes have items and every context of every argument item passes
        /// HasPermission here; the loops stop at the first failure. With this scope
        /// 'app-c1,c2-read', 'app-c1-read' is in scope and 'app-c3-read' is not.
        /// </summary>
        public bool IsInScope(Scope scope) {
            bool isinscope = false;

            if (_ScopeItems != null && _ScopeItems.Count > 0 && scope != null && scope._ScopeItems != null && scope._ScopeItems.Count > 0) {
                isinscope = true;

                foreach (string key in scope._ScopeItems.Keys) {
                    foreach (string value in scope._ScopeItems[key].ApplicationContexts) {
                        isinscope = HasPermission(scope._ScopeItems[key].Application, value, scope._ScopeItems[key].Permission);
                        if (!isinscope) {
                            break;
                        }
                    }
                    if (!isinscope) {
                        break;
                    }
                }
            }

            return isinscope;
        }

        /// <summary>
        /// True at the first item with at least one context; items emptied by Remove stay in the
        /// dictionary, so a non-empty dictionary can still give false.
        /// </summary>
        public bool HasAnyScope() {
            bool hasanyscope = false;
            if (_ScopeItems != null && _ScopeItems.Count > 0) {
                foreach (string key in _ScopeItems.Keys) {
                    if (_ScopeItems[key].ApplicationContexts.Count > 0) {
                        hasanyscope = true;
                        break;
                    }
                }
            }
            return hasanyscope;
        }

        /// <summary>
        /// Like IsInScope, but true at the first argument triple this scope grants; false when
        /// either scope is empty.
        /// </summary>
        public bool HasAnyPermission(Scope scope) {
            bool hasanypermission = false;
            if (_ScopeItems != null && _ScopeItems.Count > 0 && scope != null && scope._ScopeItems != null && scope._ScopeItems.Count > 0) {
                foreach (string key in scope._ScopeItems.Keys) {
                    foreach (string value in scope._ScopeItems[key].ApplicationContexts) {
                        if (HasPermission(scope._ScopeItems[key].Application, value, scope._ScopeItems[key].Permission)) {
                            hasanypermission = true;
                            break;
                        }
                    }
                    if (hasanypermission) {
                        break;
                    }
                }
            }
            return hasanypermission;
        }

        /// <summary>
        /// Compares application and permission by exact, case-sensitive equality and the context by
        /// List.Contains, across all items, so a grant may come from any item.
        /// </summary>
        public bool HasPermission(string application, string applicationcontext, string permission) {
            bool haspermission = false;

            if (_ScopeItems != null) {

                foreach (string key in _ScopeItems.Keys) {
                    if (_ScopeItems[key].Application.Equals(application)) {

                        if (_ScopeItems[key].ApplicationContexts.Contains(applicationcontext)) {
                            if (_ScopeItems[key].Permission.Equals(permission)) {
                                haspermission = true;
                                break;
                            }
                        }
                    }
                }
            }

            return haspermission;
        }

        public void Remove(Scope scope) {
            foreach (string appname in scope._ScopeItems.Keys) {
                foreach (string appcontext in scope._ScopeItems[appname].ApplicationContexts) {
                    Remove(scope._ScopeItems[appname].Application, appcontext, scope._ScopeItems[appname].Permission);
                }
            }
        }

        /// <summary>
        /// Takes the context out of every item with the same application and permission. The item
        /// stays even when its list becomes empty; ScopePermissionString then returns null for it,
        /// so it drops out of ScopeString.
        /// </summary>
        public void Remove(string application, string applicationcontext, string permission) {
            if (_ScopeItems != null && _ScopeItems.Count > 0) {
                foreach (string key in _ScopeItems.Keys) {
                    if (_ScopeItems[key].Application == application
                        && _ScopeItems[key].Permission == permission
                        && _ScopeItems[key].ApplicationContexts.Contains(applicationcontext)) {
                        _ScopeItems[key].ApplicationContexts.Remove(applicationcontext);
                    }
                }
            }
        }

        /// <summary>
        /// Calls the string overload for every context of every argument item, so argument items
        /// with no contexts add nothing.
        /// </summary>
        public void Add(Scope scope) {
            foreach (string appname in scope._ScopeItems.Keys) {
                foreach (string appcontext in scope._ScopeItems[appname].ApplicationContexts) {
                    Add(scope._ScopeItems[appname].Application, appcontext, scope._ScopeItems[appname].Permission);
                }
            }
        }

        /// <summary>
        /// Merges into the first item with the same application and permission and keeps that
        /// item's key. With 'app-c1-read', Add('app','c2','read') gives contexts c1 and c2 under
        /// key 'app-c1-read', while Add('app','c2','write') adds an item keyed 'app-c2-write'. A
        /// scope with no items stays empty.
        /// </summary>
        public void Add(string application, string applicationcontext, string permission) {
            if (_ScopeItems != null && _ScopeItems.Count > 0) {
                foreach (string key in _ScopeItems.Keys) {
                    if (_ScopeItems[key].Application == application
                        && _ScopeItems[key].Permission == permission) {
                        if (!_ScopeItems[key].ApplicationContexts.Contains(applicationcontext)) {
                            _ScopeItems[key].ApplicationContexts.Add(applicationcontext);
                        }
                        return;
                    }
                }

                // New items are keyed by the full item string, as items read from a scope string
                // are.
                var newitem = new ScopePermission() {
                    Application = application,
                    Permission = permission,
                    ApplicationContexts = new List<string>() { applicationcontext }
                };
                _ScopeItems.Add(ScopePermissionString(newitem), newitem);
            }

        }

        /// <summary>
        /// Keeps, for each argument item, the contexts this scope grants, without duplicates, and
        /// only items with at least one context left. With this scope 'app-c1,c2-read' and argument
        /// 'app-c2,c3-read other-x-read' the result is 'app-c2-read'. Returns null when either side
        /// is empty, and an empty dictionary when nothing is granted.
        /// </summary>
        public Scope ResolvedScope(Scope scope) {
            Scope resolvedscope = null;

            if (_ScopeItems != null && _ScopeItems.Count > 0 && scope != null && scope._ScopeItems != null && scope._ScopeItems.Count > 0) {
                // new Scope(string.Empty) leaves _ScopeItems null, so the dictionary is set on the
                // next line.
                resolvedscope = new Scope(string.Empty);
                resolvedscope._ScopeItems = new Dictionary<string, ScopePermission>();

                ScopePermission resolvedscopepermission;
                foreach (string key in scope._ScopeItems.Keys) {
                    resolvedscopepermission = new ScopePermission();
                    resolvedscopepermission.Application = scope._ScopeItems[key].Application;
                    resolvedscopepermission.Permission = scope._ScopeItems[key].Permission;
                    foreach (string value in scope._ScopeItems[key].ApplicationContexts) {
                        if (HasPermission(scope._ScopeItems[key].Application, value, scope._ScopeItems[key].Permission)) {
                            if (!resolvedscopepermission.ApplicationContexts.Contains(value)) {
                                resolvedscopepermission.ApplicationContexts.Add(value);
                            }
                        }
                    }
                    if (resolvedscopepermission.ApplicationContexts != null && resolvedscopepermission.ApplicationContexts.Count > 0) {
                        resolvedscope._ScopeItems.Add(ScopePermissionString(resolvedscopepermission), resolvedscopepermission);
                    }

                }
            }

            return resolvedscope;
        }

        public string ScopeString() {
            return ScopeString(null);
        }

        /// <summary>
        /// Joins item strings with single spaces and skips items that give null, so 'a-c1-read', an
        /// emptied item and 'b-c2-write' give 'a-c1-read b-c2-write'. Returns null when nothing is
        /// written.
        /// </summary>
        public string ScopeString(string permissionlimit) {
            string scopestring = null;
            if (_ScopeItems != null && _ScopeItems.Count > 0) {
                string scopepermissionstring;
                foreach (string key in _ScopeItems.Keys) {
                    scopepermissionstring = ScopePermissionString(_ScopeItems[key], permissionlimit);
                    if (!string.IsNullOrEmpty(scopestring) && !string.IsNullOrEmpty(scopepermissionstring)) {
                        scopestring += " ";
                    }
                    scopestring += scopepermissionstring;
                }
            }
            return scopestring;
        }

        public string ScopePermissionString(ScopePermission scopeitem) {
            return ScopePermissionString(scopeitem, null);
        }

        /// <summary>
        /// Writes the application, '-', the contexts joined by ',', '-', then the permission.
        /// Returns null when the item has no contexts or its permission is outside a non-empty
        /// limit list.
        /// </summary>
        public string ScopePermissionString(ScopePermission scopeitem, string permissionlimit) {
            string scopeitemstring = null;
            List<string> permissionlimitlist = new List<string>();

            if(!string.IsNullOrEmpty(permissionlimit)) {
                var permissionlimits = permissionlimit.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (permissionlimits != null && permissionlimits.Length > 0) {
                    foreach (string plitem in permissionlimits) {
                        permissionlimitlist.Add(plitem);
                    }
                }
            }

            // An empty limit keeps every item that has contexts. With limit "read,write", an item
            // with permission "admin" gives null.
            if (scopeitem.ApplicationContexts.Count > 0 && (permissionlimitlist.Count == 0 || permissionlimitlist.Contains(scopeitem.Permission))) {

                scopeitemstring += scopeitem.Application;
                scopeitemstring += "-";

                for (int iterator = 0; iterator < scopeitem.ApplicationContexts.Count; iterator++) {
                    if (iterator > 0) {
                        scopeitemstring += ",";
                    }
                    scopeitemstring += scopeitem.ApplicationContexts[iterator];
                }
                scopeitemstring += "-";
                scopeitemstring += scopeitem.Permission;
            }
            return scopeitemstring;
        }
    }

    public class ClientScope : Scope {

        /// <summary>
        /// Created on the first AddLimitation call and null until then, which ScopeString treats as
        /// no limits. Duplicates are kept, and order matters: the first limit of each constraint
        /// that resolves to any context creates its group.
        /// </summary>
        private List<ClientScopeLimit> _ClientScopeLimits;

        public ClientScope(string baseclientscope) : base(baseclientscope) {

        }

        public void AddLimitation(ClientScopeLimit scopelimit) {
            if (_ClientScopeLimits == null) {
                _ClientScopeLimits = new List<ClientScopeLimit>();
            }

            _ClientScopeLimits.Add(scopelimit);
        }

        /// <summary>
        /// This hides Scope.ScopeString rather than overriding it, so a call through a Scope-typed
        /// reference writes the plain base string.
        /// </summary>
        public string ScopeString() {
            return ScopeString(null);
        }

        /// <summary>
        /// Contexts are moved out of a copy of the base scope into the groups, so this object and
        /// the stored limits stay as they are and a second call gives the same string.
        /// </summary>
        public string ScopeString(string permissionlimit) {
            string scopestring = null;

            if (_ClientScopeLimits != null && _ClientScopeLimits.Count > 0) {

                // Rebuilds the base scope from its string into a new dictionary, so the Remove
                // calls below change only this copy; a base with no items gives a copy with null
                // items.
                Scope basescope = new Scope(base.ScopeString());

                List<ClientScopeLimit> clientscopelimits = new List<ClientScopeLimit>();
                ClientScopeLimit clientscopelimit;
                Scope resolvedclientscope;
                ClientScopeLimit testgroup;

                // Each limit is resolved against this client's scope. A result with any context
                // joins the group whose constraint ClientScopeLimit.ConstraintEquals finds equal,
                // or starts a new group.
                for (int index = 0; index < _ClientScopeLimits.Count; index++) {
                    // ResolvedScope returns null when either scope is empty, so that is checked
                    // before HasAnyScope.
                    resolvedclientscope = this.ResolvedScope(_ClientScopeLimits[index]);
                    if (resolvedclientscope != null && resolvedclientscope.HasAnyScope()) {
                        testgroup = clientscopelimits.Find(testGroup => ClientScopeLimit.ConstraintEquals(testGroup, _ClientScopeLimits[index]));
                        if (testgroup != null) {
                            testgroup.Add(resolvedclientscope);
                        }
                        else {
                            clientscopelimits.Add(new ClientScopeLimit(resolvedclientscope, _ClientScopeLimits[index]));
                        }
                    }
                }

                if (clientscopelimits.Count > 0) {
                    // In ascending constraint order, each group takes its contexts away from the
                    // groups after it and from the base scope. The line after that adds the whole
                    // of the base copy to the group, including contexts that were not in it before.
                    clientscopelimits.Sort(new Comparison<ClientScopeLimit>(ClientScopeLimit.ConstraintCompare));
                    for (int index = 0; index < clientscopelimits.Count; index++) {

                        // A group emptied by an earlier group's Remove is skipped, so it neither
                        // removes contexts from later groups nor takes the base contexts.
                        if (clientscopelimits[index].HasAnyScope()) {
                            for (int clsindex1 = index + 1; clsindex1 < clientscopelimits.Count; clsindex1++) {
                                clientscopelimits[clsindex1].Remove(clientscopelimits[index]);
                            }
                            basescope.Remove(clientscopelimits[index]);
                            clientscopelimits[index].Add(basescope);
                        }
                    }
                }

                // Reversed for output, so groups are written in descending constraint order after
                // the base part.
                clientscopelimits.Sort(new Comparison<ClientScopeLimit>(ClientScopeLimit.ConstraintCompareDesc));

                // Only the base part gets the permission limit; groups are written by
                // ScopeString() with no limit. A null base part makes the result start with '.'.
                scopestring = basescope.ScopeString(permissionlimit);

                for (int index = 0; index < clientscopelimits.Count; index++) {
                    // Groups left with no contexts are not written, so no empty part appears
                    // between dots.
                    if (clientscopelimits[index].HasAnyScope()) {
                        scopestring += ".";
                        scopestring += clientscopelimits[index].ScopeString();
                    }
                }
            }
            else {
                scopestring = base.ScopeString(permissionlimit);
            }
            return scopestring;
        }

        /// <summary>
        /// Splits the ScopeString() result at '.' into parts, with the base part first when
        /// present. A null or empty string, or one with a single part, is returned unchanged.
        /// </summary>
        public string getTokenScope(string requestedscope) {
            string scopestring = this.ScopeString();

            if (!string.IsNullOrEmpty(scopestring)) {
                // RemoveEmptyEntries drops the empty part that a null base part leaves before the
                // first '.', and in that case the first part is a group.
                var clientscopes = scopestring.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

                if (clientscopes.Length > 1) {
                    scopestring = null;

                    List<Scope> tokenscopes = new List<Scope>();
                    foreach (string item in clientscopes) {
                        tokenscopes.Add(new Scope(item));
                    }

                    Scope requestscope = new Scope(requestedscope);

                    // Each part covering the whole request overwrites the choice, so the last
                    // matching part wins; a request with no contexts skips the search.
                    if (requestscope.HasAnyScope()) {
                        foreach (Scope item in tokenscopes) {
                            if (item.IsInScope(requestscope)) {
                                scopestring = item.ScopeString();
                            }
                        }
                    }

                    // No part covered the request, so the last part is used.
                    if (scopestring == null) {
                        scopestring = tokenscopes.Last<Scope>().ScopeString();
                    }
                }
            }

            return scopestring;
        }

    }

}
