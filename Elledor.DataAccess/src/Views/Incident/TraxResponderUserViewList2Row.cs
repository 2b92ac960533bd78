/*
 * Typed reader over one row of a responder-user result, exposing each column through a read-only
 * property. Every property calls GetField with its column-name constant and a default:
 * int.MinValue for integer keys, string.Empty for text and false for flags. AllowUpdate and
 * AllowDelete instead read an integer and turn it into a bool by comparing it with 1. ToString
 * joins most of these values into one pipe-separated line.
 */
using System.Data;
using System.Data.SqlClient;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Interface;

namespace Elledor.DataAccess.Views.Incident
{
    public class TraxResponderUserViewList2Row :  Row
    {
        /// <summary>
        /// Passes the owning table and the DataRow to the base Row, which every GetField call below
        /// reads through.
        /// </summary>
        public  TraxResponderUserViewList2Row( Table view, DataRow row ) : base( view, row ){}

        /// <summary>
        /// Property getters look columns up by these names, so each must equal a column name in the
        /// source table.
        /// </summary>
        public static readonly string C_PK = "PK";
        public static readonly string C_UserName = "UserName";
        public static readonly string C_FullName = "FullName";
        public static readonly string C_Inactive = "Inactive";
        public static readonly string C_OrganizationPK = "OrganizationPK";
        public static readonly string C_OrganizationName = "OrganizationName";
        public static readonly string C_RowID = "RowID";
        public static readonly string C_RowCreated = "RowCreated";
        public static readonly string C_RowVersion = "RowVersion";
        public static readonly string C_RowStatus = "RowStatus";
        public static readonly string C_ResponderPK = "ResponderPK";
        public static readonly string C_ResponderFirstName = "ResponderFirstName";
        public static readonly string C_ResponderLastName = "ResponderLastName";
        public static readonly string C_ResponderIdentity = "ResponderIdentity";
        public static readonly string C_ResponderOrganizationPK = "ResponderOrganizationPK";
        public static readonly string C_ResponderOrganizationName = "ResponderOrganizationName";
        public static readonly string C_IssuerPK = "IssuerPK";
        public static readonly string C_IssuerName = "IssuerName";
        public static readonly string C_InviteToken = "InviteToken";
        public static readonly string C_TOKENNOTIFICATION = "TokenNotification";
        public static readonly string C_CanInvite = "CanInvite";
        public static readonly string C_CanDisable = "CanDisable";
        public static readonly string C_CanEnable = "CanEnable";
        public static readonly string C_AllowUpdate = "AllowUpdate";
        public static readonly string C_AllowDelete = "AllowDelete";
        public static readonly string C_AccountName = "AccountName";
        public static readonly string C_AccountRelationship = "AccountRelationship";
        public static readonly string C_TRACKAPP = "TrackApp";
        public static readonly string C_TAGAPP = "TagApp";
        

        /// <summary>
        /// int.MinValue is the default passed to GetField, so a 0 here is a real stored value.
        /// </summary>
        public int  PK  
        { 
            get{return(this.GetField<int>( C_PK, int.MinValue ));} 
        }
        
        public string UserName  
        { 
            get{return(this.GetField<string>( C_UserName, string.Empty ));} 
        }
        public string FullName  
        { 
            get{return(this.GetField<string>( C_FullName, string.Empty ));} 
        }
        /// <summary>
        /// Read directly as a bool with false as the default.
        /// </summary>
        public bool Inactive  
        { 
            get{return(this.GetField<bool>( C_Inactive, false ));} 
        }
        public int OrganizationPK  
        { 
            get{return(this.GetField<int>( C_OrganizationPK, int.MinValue ));} 
        }
        public string OrganizationName  
        { 
            get{return(this.GetField<string>( C_OrganizationName, string.Empty ));} 
        }
        /// <summary>
        /// The responder and issuer keys pass int.MinValue as their default, like PK and
        /// OrganizationPK.
        /// </summary>
        public int ResponderPK  
        { 
            get{return(this.GetField<int>( C_ResponderPK, int.MinValue ));} 
        }
        public string ResponderFirstName  
        { 
            get{return(this.GetField<string>( C_ResponderFirstName, string.Empty ));} 
        }
        public string ResponderLastName  
        { 
            get{return(this.GetField<string>( C_ResponderLastName, string.Empty ));} 
        }
        public string ResponderIdentity  
        { 
            get{return(this.GetField<string>( C_ResponderIdentity, string.Empty ));} 
        }
        public int ResponderOrganizationPK  
        { 
            get{return(this.GetField<int>( C_ResponderOrganizationPK, int.MinValue ));} 
        }
        public string ResponderOrganizationName  
        { 
            get{return(this.GetField<string>( C_ResponderOrganizationName, string.Empty ));} 
        }
        public int IssuerPK  
        { 
            get{return(this.GetField<int>( C_IssuerPK, int.MinValue ));} 
        }
        public string IssuerName  
        { 
            get{return(this.GetField<string>( C_IssuerName, string.Empty ));} 
        }
        /// <summary>
        /// Token text is returned as read, with string.Empty as the default.
        /// </summary>
        public string InviteToken  
        { 
            get{return(this.GetField<string>( C_InviteToken, string.Empty ));} 
        }
        
        public string TokenNotification
        {
            get { return (this.GetField<string>(C_TOKENNOTIFICATION, string.Empty)); } 
        }
        /// <summary>
        /// CanInvite, CanDisable and CanEnable are read directly as bools, unlike AllowUpdate and
        /// AllowDelete.
        /// </summary>
        public bool CanInvite  
        { 
            get{return(this.GetField<bool>( C_CanInvite, false ));} 
        }
        public bool CanDisable  
        { 
            get{return(this.GetField<bool>( C_CanDisable, false ));} 
        }
        public bool CanEnable  
        { 
            get{return(this.GetField<bool>( C_CanEnable, false ));} 
        }
        public string AccountName  
        { 
            get{return(this.GetField<string>( C_AccountName, string.Empty ));} 
        }
        public string AccountRelationship  
        { 
            get{return(this.GetField<string>( C_AccountRelationship, string.Empty ));} 
        }
        /// <summary>
        /// Read as an int and true only when it equals exactly 1: a value of 1 gives true, while 0,
        /// 2 or -1 all give false.
        /// </summary>
        public bool AllowUpdate  
        { 
            get{return((this.GetField<int>( C_AllowUpdate, 0 ) == 1));} 
        }
        /// <summary>
        /// Same rule as AllowUpdate: only a stored 1 gives true.
        /// </summary>
        public bool AllowDelete  
        { 
            get{return((this.GetField<int>( C_AllowDelete, 0 ) == 1));} 
        }
        /// <summary>
        /// Read straight as a bool with false as the default, with no integer comparison.
        /// </summary>
        public bool TrackApp
        {
            get { return(this.GetField<bool>(C_TRACKAPP, false )); } 
        }
        public bool TagApp
        {
            get { return (this.GetField<bool>(C_TAGAPP, false)); } 
        }
        /// <summary>
        /// Appends every property except CanInvite, CanDisable and CanEnable; bools are written as
        /// True or False, e.g. "TraxResponderUserViewList2Row Row | PK=12 | UserName=... |
        /// Inactive=False | ... | AllowUpdate=True | AllowDelete=False | TrackApp=False |
        /// TagApp=True".
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            s.Append("TraxResponderUserViewList2Row Row");  
            s.Append(" | "+C_PK+"=");
            s.Append(PK);
            s.Append(" | "+C_UserName+"=");
            s.Append(UserName);
            s.Append(" | "+C_FullName+"=");
            s.Append(FullName);
            s.Append(" | "+C_Inactive+"=");
            s.Append(Inactive);
            s.Append(" | "+C_OrganizationPK+"=");
            s.Append(OrganizationPK);
            s.Append(" | "+C_OrganizationName+"=");
            s.Append(OrganizationName);
            s.Append(" | " + C_ResponderPK + "=");
            s.Append(ResponderPK);
            s.Append(" | " + C_ResponderFirstName + "=");
            s.Append(ResponderFirstName);
            s.Append(" | " + C_ResponderLastName + "=");
            s.Append(ResponderLastName);
            s.Append(" | " + C_ResponderIdentity + "=");
            s.Append(ResponderIdentity);
            s.Append(" | " + C_ResponderOrganizationPK + "=");
            s.Append(ResponderOrganizationPK);
            s.Append(" | " + C_ResponderOrganizationName + "=");
            s.Append(ResponderOrganizationName);
            s.Append(" | " + C_IssuerPK + "=");
            s.Append(IssuerPK);
            s.Append(" | " + C_IssuerName + "=");
            s.Append(IssuerName);
            s.Append(" | " + C_InviteToken + "=");
            s.Append(InviteToken);
            s.Append(" | " + C_TOKENNOTIFICATION + "=");
            s.Append(TokenNotification);
            s.Append(" | " + C_AccountName + "=");
            s.Append(AccountName);
            s.Append(" | " + C_AccountRelationship + "=");
            s.Append(AccountRelationship);
            s.Append(" | " + C_AllowUpdate + "=");
            s.Append(AllowUpdate);
            s.Append(" | " + C_AllowDelete + "=");
            s.Append(AllowDelete);
            s.Append(" | " + C_TRACKAPP + "=");
            s.Append(TrackApp);
            s.Append(" | " + C_TAGAPP + "=");
            s.Append(TagApp);
            return( s.ToString() );
        }
    }
}
