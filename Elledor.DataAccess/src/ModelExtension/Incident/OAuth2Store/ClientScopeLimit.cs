/*
 * Holds the login and token limits that apply to one scope, and ranks them against each other. A
 * limit is copied either from an OAuthClientTypeScope or from another limit onto a different
 * Scope. ConstraintCompare orders limits field by field and reads negative numbers as unlimited.
 * Both the IComparer and IEquatable members go through it, so equality looks only at the limit
 * fields and never at the Scope data.
 */
using System;
using System.Collections.Generic;
using Elledor.DataAccess.Model.Incident;

namespace Elledor.DataAccess.ModelExtension.Incident.OAuth2Store
{
    public class ClientScopeLimit : Scope, IComparer<ClientScopeLimit>, IEquatable<ClientScopeLimit>
    {
        /// <summary>
        /// Pairs an existing limit's values with another scope. clientScopeLimit must not be null,
        /// because its properties are read directly.
        /// </summary>
        public ClientScopeLimit(Scope scope, ClientScopeLimit clientScopeLimit)
            : base(scope)
        {
            RequiresLogin = clientScopeLimit.RequiresLogin;
            RefreshTokenExpiresSeconds = clientScopeLimit.RefreshTokenExpiresSeconds;
            RefreshTokenMaxUse = clientScopeLimit.RefreshTokenMaxUse;
            AccessTokenExpiresSeconds = clientScopeLimit.AccessTokenExpiresSeconds;
            AccessTokenMaxUse = clientScopeLimit.AccessTokenMaxUse;
            AccessKeepAliveSeconds = clientScopeLimit.AccessKeepAliveSeconds;
        }

        /// <summary>
        /// Takes both the scope and its limits from one OAuthClientTypeScope.
        /// </summary>
        public ClientScopeLimit(OAuthClientTypeScope oAuthClientTypeScope)
            : base(oAuthClientTypeScope.Scope)
        {
            RequiresLogin = oAuthClientTypeScope.RequiresLogin;
            RefreshTokenExpiresSeconds = oAuthClientTypeScope.RefreshTokenExpiresSeconds;
            RefreshTokenMaxUse = oAuthClientTypeScope.RefreshTokenMaxUse;
            AccessTokenExpiresSeconds = oAuthClientTypeScope.AccessTokenExpiresSeconds;
            AccessTokenMaxUse = oAuthClientTypeScope.AccessTokenMaxUse;
            AccessKeepAliveSeconds = oAuthClientTypeScope.AccessKeepAliveSeconds;
        }

        private bool requiresLogin = false;
        public bool RequiresLogin
        {
            get { return requiresLogin; }
            set { requiresLogin = value; }
        }

        private int refreshTokenExpiresSeconds = 0;
        public int RefreshTokenExpiresSeconds
        {
            get { return refreshTokenExpiresSeconds; }
            set { refreshTokenExpiresSeconds = value; }
        }

        private int refreshTokenMaxUse = 0;
        public int RefreshTokenMaxUse
        {
            get { return refreshTokenMaxUse; }
            set { refreshTokenMaxUse = value; }
        }

        private int accessTokenExpiresSeconds = 0;
        public int AccessTokenExpiresSeconds
        {
            get { return accessTokenExpiresSeconds; }
            set { accessTokenExpiresSeconds = value; }
        }

        private int accessTokenMaxUse = 0;
        public int AccessTokenMaxUse
        {
            get { return accessTokenMaxUse; }
            set { accessTokenMaxUse = value; }
        }

        private int accessKeepAliveSeconds = 0;
        public int AccessKeepAliveSeconds
        {
            get { return accessKeepAliveSeconds; }
            set { accessKeepAliveSeconds = value; }
        }

        /// <summary>
        /// Equal when every limit field compares as 0. For example, a RefreshTokenMaxUse of -1 and
        /// one of -5 count as equal, since both are unlimited.
        /// </summary>
        public static bool ConstraintEquals(ClientScopeLimit x, ClientScopeLimit y)
        {
            if (x == null && y == null) // both are null, so they're equal
                return true;
            if (x == null || y == null) // they're not both null, but one of them is, so they're not equal
                return false;
            return (ConstraintCompare(x, y) == 0);
        }

        /// <summary>
        /// Swaps the arguments so that sorting with it gives descending order.
        /// </summary>
        public static int ConstraintCompareDesc(ClientScopeLimit x, ClientScopeLimit y)
        {
            return ConstraintCompare(y, x);
        }

        /// <summary>
        /// Checks RequiresLogin first, comparing y to x, so a limit that requires login sorts
        /// before one that does not. Then it checks refresh-token use and lifetime, then
        /// access-token use, lifetime and keep-alive. The first nonzero result decides the order.
        /// </summary>
        public static int ConstraintCompare(ClientScopeLimit x, ClientScopeLimit y)
        {
            int ret = 0;
            if (x == null && y == null) // both are null, so they're equal
                return 0;
            if (x == null) // x is null, but y isn't, so x < y
                return -1;
            if (y == null) // x is not null, but y is, so x > y
                return 1;
            // Both are not null
            ret = y.RequiresLogin.CompareTo(x.RequiresLogin);
            if (ret == 0)
            {
                ret = IntCompare(x.RefreshTokenMaxUse, y.RefreshTokenMaxUse);
            }
            if (ret == 0)
            {
                ret = IntCompare(x.RefreshTokenExpiresSeconds, y.RefreshTokenExpiresSeconds);
            }
            if (ret == 0)
            {
                ret = IntCompare(x.AccessTokenMaxUse, y.AccessTokenMaxUse);
            }
            if (ret == 0)
            {
                ret = IntCompare(x.AccessTokenExpiresSeconds, y.AccessTokenExpiresSeconds);
            }
            if (ret == 0)
            {
                ret = IntCompare(x.AccessKeepAliveSeconds, y.AccessKeepAliveSeconds);
            }
            return ret;
        }

        /// <summary>
        /// Reads any negative value as unlimited and ranks it below every non-negative value. For
        /// example, IntCompare(-1, 0) is -1, IntCompare(-1, -3) is 0, and IntCompare(5, 3) is 1.
        /// </summary>
        public static int IntCompare(int x, int y)
        {
            if (x < 0) // x is less than 0 - unlimited
            {
                if (y < 0) // y is also - unlimited
                {
                    return 0;
                }
                else return -1;
            }
            if (y < 0) // y is -1, x is not - unlimited, y is smaller
            {
                return 1; // x is greater than y
            }
            return x.CompareTo(y);
        }

        #region IComparer<ClientScopeLimit> Members

        /// <summary>
        /// Ignores this instance and compares only the two arguments, so any ClientScopeLimit can
        /// serve as a comparer when sorting.
        /// </summary>
        public int Compare(ClientScopeLimit x, ClientScopeLimit y)
        {
            return ConstraintCompare(x, y);
        }

        #endregion

        #region IEquatable<ClientScopeLimit> Members

        /// <summary>
        /// Matches on limit values only, so two limits on different scopes with the same numbers
        /// are equal. A null other gives false.
        /// </summary>
        public bool Equals(ClientScopeLimit other)
        {
            return ConstraintEquals(this, other);
        }

        #endregion
    }
}
