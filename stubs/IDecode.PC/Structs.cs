// Stand-in for the third-party IDecode.PC SDK (ID-card decoder; cannot be had): the result
// structures 002 (Elledor.Common.IDecode) and 030 (evacTRAX) read. Status 0 means "present and
// valid"; any other value means absent. Dates are MMddyyyy text, as IDecodeManager expects.
namespace IDecode.PC
{
    public struct stInfo { public int Status; public string Text; }
    public struct stColor { public int Status; public string Color; }
    public struct stHeight { public int Status; public string Centimeters; }
    public struct stWeight { public int Status; public string Kilos; }
    public struct stName { public stInfo First, Middle, Last, Prefix, Suffix; }
    public struct stCCName { public int Status; public string First, Middle, Last; }
    public struct stCCExpiration { public int Status; public string Date; }

    public struct stAddress
    {
        public int Status;
        public string Line1, Line2;
        public stInfo City, State, Zip;
    }

    /// <summary>Everything decoded from the last card; CardType is the index in Setup's card types (-1: none).</summary>
    public struct stAllData
    {
        public int CardType;
        public string Issuer;
        public stInfo Id, IssueDate, ExpiryDate, BirthDate, SocialSecurity, Sex;
        public stName Name;
        public stColor Eye, Hair;
        public stHeight Height;
        public stWeight Weight;
        public stAddress MailAddress;
    }

    public struct stCCItems
    {
        public stCCName Name;
        public stInfo Account, Issuer;
        public stCCExpiration Expiration;
    }

    public struct stDODPersonalInfo
    {
        public stName Name;
        public stInfo DOB, SSN, BloodType, DDS_DDSC, EDIPI, FamilySeqNum, PDI, PDIType;
        public stColor Eye, Hair;
        public stHeight Height;
        public stWeight Weight;
    }

    public struct stDODChampus { public string Flag; public stInfo EffectiveDate, ExpirationDate; }

    public struct stDODBenefits
    {
        public int Status;
        public stDODChampus Champus;
        public string Commissary, DircetCare, Exchange, MWR;
    }

    public struct stDODServiceInfo
    {
        public stInfo Rank, Branch, Category, Entitlement, GenevaConvCode, Organization, PayGrade, PayPlan,
            StatusCode, Service, Service_CompCode;
        public stDODBenefits Benefits;
    }

    public struct stDODCardInfo { public stInfo ExpirationDate, FormNumber, IssueDate, SecurityCode, Version; }

    public struct stDODItems
    {
        public stDODPersonalInfo PersonalInfo;
        public stDODServiceInfo ServiceInfo;
        public stDODCardInfo CardInfo;
    }

    public struct stINSEmpAuthItems
    {
        public stName Name;
        public stInfo Id, ExpiryDate;
    }
}
