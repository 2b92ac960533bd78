/*
 * Builds EvacueeInfo records from three kinds of input: decoded card scans, a patient barcode, and
 * person rows already stored in the Incident database. The card overloads copy fields through
 * IDecodeManager's text, date and color converters and make no database calls. The barcode
 * overload first asks CreateEvacueeInfo for a stored person with the same identity code. Only when
 * none is found does it map the barcode's codes through reference tables. The database path loads
 * the person, follows family links within the incident, and fills PII, location and latest triage
 * for each member. It then returns the scanned person, attached to the family head.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using PC = IDecode.PC;
using Elledor.Tags;
using Elledor.Common.Configuration;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using Elledor.DataAccess.Views.Incident;
using Elledor.Common.Pii;
using Elledor.Common.IDecode;
using Elledor.App.evacTRAX.Scanning;

namespace Elledor.App.evacTRAX.Data
{
    /// <summary>
    /// Holds no state. The public CreateEvacueeInfo overloads and the barcode overload each open
    /// their own "Incident" connection and transaction, while the private CreateEvacueeInfo runs
    /// inside the transaction of the table its row came from.
    /// </summary>
    static class DataHelper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EvacueeInfo"/> class from the specified <see paramref="source"/>.
        /// </summary>
        /// <param name="source">The source ID card from which to obtain values.</param>
        public static EvacueeInfo GetEvacueeInfo(IdTypeWrapper<PC.stCCItems> source)
        {
            // Maps a decoded credit card scan without any database access; only the name and card
            // fields are filled, and everything else stays as the constructor and InitializePii
            // leave it.
            EvacueeInfo retVal = new EvacueeInfo();

            // Every builder in this class calls InitializePii before its first access to
            // PersonPii; the stored-person path passes a PII row here instead of null.
            retVal.InitializePii(null);

            // Name.Set takes the decoded name structure directly rather than text converted
            // through IDecodeManager.
            retVal.Name.Set(source.WrappedValue.Name);

            // Source is tagged IDecode, so card data taken from a scan can be told apart from
            // values loaded out of stored PII rows.
            retVal.PersonPii.CreditCard.Source = IdSource.IDecode;
            retVal.PersonPii.CreditCard.Account = IDecodeManager.GetTextFromStInfo(source.WrappedValue.Account);
            retVal.PersonPii.CreditCard.Issuer = IDecodeManager.GetTextFromStInfo(source.WrappedValue.Issuer);
            // The expiration uses its own converter for the card expiration structure, not the
            // generic date converter used for the other dates.
            retVal.PersonPii.CreditCard.Expires = IDecodeManager.GetDateFromStCCExpiration(source.WrappedValue.Expiration);

            return retVal;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EvacueeInfo"/> class from the specified <see paramref="source"/>.
        /// </summary>
        /// <param name="source">The source military ID card from which to obtain values.</param>
        public static EvacueeInfo GetEvacueeInfo(IdTypeWrapper<PC.stDODItems> source)
        {
            // Maps a decoded military ID scan without database access; the personal, service and
            // card sections of the scan feed separate parts of PersonPii.
            EvacueeInfo retVal = new EvacueeInfo();

            retVal.InitializePii(null);

            retVal.Name.Set(source.WrappedValue.PersonalInfo.Name);

            // Rank is set on the record itself rather than inside PersonPii, the same place the
            // stored-person path fills it from the person row's OrgRank.
            retVal.Rank = IDecodeManager.GetTextFromStInfo(source.WrappedValue.ServiceInfo.Rank);

            retVal.PersonPii.BirthDate = IDecodeManager.GetDateFromStInfo(source.WrappedValue.PersonalInfo.DOB);
            retVal.PersonPii.SocialSecurityNumber = IDecodeManager.GetTextFromStInfo(source.WrappedValue.PersonalInfo.SSN);
            retVal.PersonPii.EyeColor = IDecodeManager.GetTextFromStColor(source.WrappedValue.PersonalInfo.Eye);
            retVal.PersonPii.HairColor = IDecodeManager.GetTextFromStColor(source.WrappedValue.PersonalInfo.Hair);
            // A null or empty blood type string is skipped entirely, so the parser is only reached
            // with actual text.
            string bloodTypeStr = IDecodeManager.GetTextFromStInfo(source.WrappedValue.PersonalInfo.BloodType);
            if (!String.IsNullOrEmpty(bloodTypeStr))
            {
                // Text the parser rejects with FormatException is ignored and the blood type stays
                // unset; any other exception type still propagates to the caller.
                try
                {
                    retVal.PersonPii.MedicalInformation.BloodType = PiiHelper.ParseBloodType(bloodTypeStr);
                }
                catch (FormatException)
                { }
            }
            // GetHeight and GetWeight return an empty Measurement when conversion fails, so a bad
            // height or weight never stops the rest of the mapping.
            retVal.PersonPii.Height = GetHeight(source.WrappedValue.PersonalInfo.Height);
            retVal.PersonPii.Weight = GetWeight(source.WrappedValue.PersonalInfo.Weight);

            retVal.PersonPii.MilitaryId.Source = IdSource.IDecode;
            retVal.PersonPii.MilitaryId.Branch = IDecodeManager.GetTextFromStInfo(source.WrappedValue.ServiceInfo.Branch);
            retVal.PersonPii.MilitaryId.Category = IDecodeManager.GetTextFromStInfo(source.WrappedValue.ServiceInfo.Category);
            retVal.PersonPii.MilitaryId.DdsDdsc = IDecodeManager.GetTextFromStInfo(source.WrappedValue.PersonalInfo.DDS_DDSC);
            retVal.PersonPii.MilitaryId.Edipi = IDecodeManager.GetTextFromStInfo(source.WrappedValue.PersonalInfo.EDIPI);
            retVal.PersonPii.MilitaryId.Entitlement = IDecodeManager.GetTextFromStInfo(source.WrappedValue.ServiceInfo.Entitlement);
            // The two extra arguments go to the date converter exactly as in the driver license
            // expiry mapping; the issue date below uses the plain overload.
            retVal.PersonPii.MilitaryId.Expires = IDecodeManager.GetDateFromStInfo(source.WrappedValue.CardInfo.ExpirationDate, "01319999", "unknown");
            retVal.PersonPii.MilitaryId.FamilySeqNum = IDecodeManager.GetTextFromStInfo(source.WrappedValue.PersonalInfo.FamilySeqNum);
            retVal.PersonPii.MilitaryId.FormNumber = IDecodeManager.GetTextFromStInfo(source.WrappedValue.CardInfo.FormNumber);
            retVal.PersonPii.MilitaryId.GenevaConvCode = IDecodeManager.GetTextFromStInfo(source.WrappedValue.ServiceInfo.GenevaConvCode);
            retVal.PersonPii.MilitaryId.Issued = IDecodeManager.GetDateFromStInfo(source.WrappedValue.CardInfo.IssueDate);
            retVal.PersonPii.MilitaryId.Organization = IDecodeManager.GetTextFromStInfo(source.WrappedValue.ServiceInfo.Organization);
            retVal.PersonPii.MilitaryId.PayGrade = IDecodeManager.GetTextFromStInfo(source.WrappedValue.ServiceInfo.PayGrade);
            retVal.PersonPii.MilitaryId.PayPlan = IDecodeManager.GetTextFromStInfo(source.WrappedValue.ServiceInfo.PayPlan);
            retVal.PersonPii.MilitaryId.SecurityCode = IDecodeManager.GetTextFromStInfo(source.WrappedValue.CardInfo.SecurityCode);
            retVal.PersonPii.MilitaryId.StatusCode = IDecodeManager.GetTextFromStInfo(source.WrappedValue.ServiceInfo.StatusCode);
            retVal.PersonPii.MilitaryId.Version = IDecodeManager.GetTextFromStInfo(source.WrappedValue.CardInfo.Version);

            retVal.PersonPii.MilitaryId.Pdi.PdiType = IDecodeManager.GetTextFromStInfo(source.WrappedValue.PersonalInfo.PDIType);
            retVal.PersonPii.MilitaryId.Pdi.Value = IDecodeManager.GetTextFromStInfo(source.WrappedValue.PersonalInfo.PDI);

            retVal.PersonPii.MilitaryId.Service.CompCode = IDecodeManager.GetTextFromStInfo(source.WrappedValue.ServiceInfo.Service_CompCode);
            retVal.PersonPii.MilitaryId.Service.Value = IDecodeManager.GetTextFromStInfo(source.WrappedValue.ServiceInfo.Service);

            // Benefit fields are copied only when the benefits section's Status is 0; any other
            // status leaves the benefits block as InitializePii created it. Flags are copied as
            // they are, and dates go through the date converter.
            if (source.WrappedValue.ServiceInfo.Benefits.Status == 0)
            {
                retVal.PersonPii.MilitaryId.Benefits.Champus.Flag = source.WrappedValue.ServiceInfo.Benefits.Champus.Flag;
                retVal.PersonPii.MilitaryId.Benefits.Champus.EffectiveDate = IDecodeManager.GetDateFromStInfo(source.WrappedValue.ServiceInfo.Benefits.Champus.EffectiveDate);
                retVal.PersonPii.MilitaryId.Benefits.Champus.ExpirationDate = IDecodeManager.GetDateFromStInfo(source.WrappedValue.ServiceInfo.Benefits.Champus.ExpirationDate);
                retVal.PersonPii.MilitaryId.Benefits.Commissary = source.WrappedValue.ServiceInfo.Benefits.Commissary;
                retVal.PersonPii.MilitaryId.Benefits.DirectCare = source.WrappedValue.ServiceInfo.Benefits.DircetCare;
                retVal.PersonPii.MilitaryId.Benefits.Exchange = source.WrappedValue.ServiceInfo.Benefits.Exchange;
                retVal.PersonPii.MilitaryId.Benefits.Mwr = source.WrappedValue.ServiceInfo.Benefits.MWR;
            }

            return retVal;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EvacueeInfo"/> class from the specified <see paramref="barcode"/>.
        /// </summary>
        /// <param name="barcode">The source patient barcode from which to obtain values.</param>
        public static EvacueeInfo GetEvacueeInfo(int incidentID, PatientWrapper barcode, GenericSettings settings)
        {
            // Looks up the identity code in the database first. When a stored person is found,
            // that record (with family, PII and triage) is used, and none of the barcode fields
            // below are applied.
            EvacueeInfo retVal = CreateEvacueeInfo(incidentID, barcode.IdentityCode, settings);
            if (retVal == null)
            {
                // Fallback path: the record is built from the barcode alone, keyed by its identity
                // code.
                retVal = new EvacueeInfo(barcode.IdentityCode);

                retVal.InitializePii(null);

                // A missing address is replaced by an empty PostalAddress, so the later reads of
                // territory, city, postal code and lines need no null checks.
                PostalAddress barcAddr = barcode.Address ?? new PostalAddress();

                // One connection and transaction cover every reference lookup below. The finally
                // block disposes the transaction and returns the connection even when a lookup
                // throws. Commit is never called because nothing is written.
                ConnectionFactory cf = new ConnectionFactory("Incident");
                DbConnection conn = cf.Open();
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    // Both tables are created once and reused; each later lookup calls Clear first
                    // so rows from the previous fill cannot be mistaken for a match.
                    ReferenceTable refTable = new ReferenceTable()
                    {
                        Transaction = trans
                    };

                    ExternalReferenceTable extRefTable = new ExternalReferenceTable()
                    {
                        Transaction = trans,
                    };

                    // Resolves the gender code. With ExternalGender set, the code is matched in
                    // the organization's external reference table, scoped by OrgID; otherwise it
                    // is matched in the shared reference table. Only the first matching row is
                    // used, and no match leaves GenderCode untouched.
                    string genderCode = barcode.GenderCode;
                    if (!String.IsNullOrEmpty(genderCode))
                    {
                        if (settings.ExternalGender)
                        {
                            extRefTable.FillByCategoryCode((int)Enum_ReferenceCategory.Gender, genderCode, settings.OrgID);
                            if (extRefTable.DataTable.Rows.Count > 0)
                            {
                                retVal.PersonPii.GenderCode = PiiHelper.ParseGenderCode(extRefTable[0].Code);
                            }
                        }
                        else
                        {
                            refTable.FillByCode((int)Enum_ReferenceCategory.Gender, genderCode);
                            if (refTable.DataTable.Rows.Count > 0)
                            {
                                retVal.PersonPii.GenderCode = PiiHelper.ParseGenderCode(refTable[0].Code);
                            }
                        }
                    }

                    // The triage code becomes the Priority's code, ID and name from whichever
                    // table ExternalTriagePriority selects. The ID comes from ExternalReferenceID
                    // or ReferenceID respectively, so the two sources give IDs from different key
                    // spaces.
                    CodedTriageValue triage = barcode.Triage;
                    if ((triage != null) && (!String.IsNullOrEmpty(triage.Code)))
                    {
                        string priorityCode = triage.Code;
                        if (settings.ExternalTriagePriority)
                        {
                            // Clear is needed because the gender lookup may already have filled
                            // this table; the same holds for refTable in the other branch.
                            extRefTable.Clear();
                            extRefTable.FillByCategoryCode((int)Enum_ReferenceCategory.Triage_Priority, priorityCode, settings.OrgID);
                            if (extRefTable.DataTable.Rows.Count > 0)
                            {
                                ExternalReference extRef = extRefTable[0];
                                retVal.Priority.Code = extRef.Code;
                                retVal.Priority.ID = extRef.ExternalReferenceID;
                                retVal.Priority.Name = extRef.Description;
                            }
                        }
                        else
                        {
                            refTable.Clear();
                            refTable.FillByCode((int)Enum_ReferenceCategory.Triage_Priority, priorityCode);
                            if (refTable.DataTable.Rows.Count > 0)
                            {
                                Reference priorityRef = refTable[0];
                                retVal.Priority.Code = priorityRef.Code;
                                retVal.Priority.ID = priorityRef.ReferenceID;
                                retVal.Priority.Name = priorityRef.Description;
                            }
                        }
                    }

                    // Patient class is always resolved against the shared reference table under
                    // the Trax_Victims category; this lookup has no external variant.
                    if (!String.IsNullOrEmpty(barcode.Class))
                    {
                        refTable.Clear();
                        refTable.FillByCode((int)Enum_ReferenceCategory.Trax_Victims, barcode.Class);
                        if (refTable.DataTable.Rows.Count > 0)
                        {
                            Reference classRef = refTable[0];
                            retVal.Class.ID = classRef.ReferenceID;
                            retVal.Class.Code = classRef.Code;
                            retVal.Class.Name = classRef.Description;
                        }
                    }

                    // Only the first special needs code on the barcode is mapped and any further
                    // codes are dropped. FirstOrDefault yields null for an empty sequence, which
                    // the next check skips.
                    string specialNeedsCode = barcode.SpecialNeeds.FirstOrDefault();
                    if (!String.IsNullOrEmpty(specialNeedsCode))
                    {
                        if (settings.ExternalTriagePriority)
                        {
                            extRefTable.Clear();
                            extRefTable.FillByCategoryCode((int)Enum_ReferenceCategory.SpecialNeedsCodes, specialNeedsCode, settings.OrgID);
                            if (extRefTable.DataTable.Rows.Count > 0)
                            {
                                ExternalReference extRef = extRefTable[0];
                                retVal.SpecialNeeds.Code = extRef.Code;
                                retVal.SpecialNeeds.ID = extRef.ExternalReferenceID;
                                retVal.SpecialNeeds.Name = extRef.Description;
                            }
                        }
                        else
                        {
                            refTable.Clear();
                            refTable.FillByCode((int)Enum_ReferenceCategory.SpecialNeedsCodes, specialNeedsCode);
                            if (refTable.DataTable.Rows.Count > 0)
                            {
                                Reference needsRef = refTable[0];
                                retVal.SpecialNeeds.Code = needsRef.Code;
                                retVal.SpecialNeeds.ID = needsRef.ReferenceID;
                                retVal.SpecialNeeds.Name = needsRef.Description;
                            }
                        }
                    }

                    // The territory code is resolved to a state row, then the state's
                    // ParentReferenceID is fetched by primary key to fill the country. For
                    // example, a code matching a state row whose parent ID is 12 leads to
                    // FillByPk(12), and that row's code and description become the country.
                    if (!String.IsNullOrEmpty(barcAddr.TerritoryCode))
                    {
                        refTable.Clear();
                        refTable.FillByCode((int)Enum_ReferenceCategory.State, barcAddr.TerritoryCode);
                        if (refTable.DataTable.Rows.Count > 0)
                        {
                            Reference stateRef = refTable[0];
                            retVal.PersonPii.Address.StateTerritoryCode = stateRef.Code;
                            retVal.PersonPii.Address.StateTerritoryName = stateRef.Description;

                            // The parent ID is copied out before Clear, because the table is
                            // refilled with the country row right after.
                            int countryRefID = stateRef.ParentReferenceID;
                            stateRef = null;

                            refTable.Clear();
                            refTable.FillByPk(countryRefID);
                            if (refTable.DataTable.Rows.Count > 0)
                            {
                                Reference countryRef = refTable[0];
                                retVal.PersonPii.Address.CountryCode = countryRef.Code;
                                retVal.PersonPii.Address.CountryName = countryRef.Description;
                            }
                        }
                    }
                }
                finally
                {
                    // Cleanup runs whether or not a lookup threw; the transaction is disposed
                    // before the connection goes back to the factory.
                    trans.Dispose();
                    trans = null;

                    cf.ReturnConnection(conn);
                    conn = null;
                }

                // Plain text fields are copied after the connection is released, since they need
                // no lookup. First and last names overwrite whatever the constructor set; the
                // barcode supplies no middle name here.
                retVal.Name.First = barcode.FirstName;
                retVal.Name.Last = barcode.LastName;
                retVal.PersonPii.Address.City = barcAddr.City;
                retVal.PersonPii.Address.PostalCode = barcAddr.PostalCode;

                // Address lines are appended in order after any lines already in the collection.
                foreach (string line in barcAddr.Lines)
                {
                    retVal.PersonPii.Address.Lines.Add(line);
                }

                // BirthDate is nullable here; a missing date leaves the PII birth date at its
                // initialized value.
                if (barcode.BirthDate != null)
                {
                    retVal.PersonPii.BirthDate = barcode.BirthDate.Value;
                }
            }

            // Runs on both the stored-person and the barcode paths, after every triage field is
            // final.
            retVal.SaveSourceTriageValues();

            return retVal;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EvacueeInfo"/> class from the specified barcode <see paramref="source"/>.
        /// </summary>
        /// <param name="source">The barcode from which to obtain values.</param>
        public static EvacueeInfo GetEvacueeInfo(IdTypeWrapper<PC.stAllData> source, ReferenceTable states, ReferenceTable countries, IDictionary<string, NamedID> genders)
        {
            // Maps a decoded driver license style scan. Unlike the barcode overload, it receives
            // preloaded states, countries and genders instead of querying, so it makes no database
            // calls itself.
            EvacueeInfo retVal = new EvacueeInfo();

            retVal.InitializePii(null);

            #region Mapping...

            // Mailing address fields are copied only when the address Status is 0; otherwise the
            // address stays empty, and the license-state fallback further down can apply.
            if (source.WrappedValue.MailAddress.Status == 0)
            {
                retVal.PersonPii.Address.Lines.Add(source.WrappedValue.MailAddress.Line1);
                retVal.PersonPii.Address.Lines.Add(source.WrappedValue.MailAddress.Line2);
                retVal.PersonPii.Address.City = IDecodeManager.GetTextFromStInfo(source.WrappedValue.MailAddress.City);
                retVal.PersonPii.Address.PostalCode = IDecodeManager.GetTextFromStInfo(source.WrappedValue.MailAddress.Zip);

                // The raw state code is stored without checking it against the states table.
                retVal.PersonPii.Address.StateTerritoryCode = IDecodeManager.GetTextFromStInfo(source.WrappedValue.MailAddress.State);
            }

            retVal.PersonPii.DriverLicense.Source = IdSource.IDecode;
            retVal.PersonPii.DriverLicense.Number = IDecodeManager.GetTextFromStInfo(source.WrappedValue.Id);
            retVal.PersonPii.DriverLicense.Issued = IDecodeManager.GetDateFromStInfo(source.WrappedValue.IssueDate);
            retVal.PersonPii.DriverLicense.Expires = IDecodeManager.GetDateFromStInfo(source.WrappedValue.ExpiryDate, "01319999", "unknown");
            // Only an issuer of at most two characters is treated as a state code. For example,
            // "TX" is kept, while a longer issuer such as "ABCD" becomes an empty string and no
            // state name is looked up.
            retVal.PersonPii.DriverLicense.StateCode = (source.WrappedValue.Issuer.Length > 2 ? String.Empty : source.WrappedValue.Issuer);
            // When states is null the code is kept and StateName stays unset. An unknown code
            // likewise keeps the code and leaves StateName unset, whereas the stored-person path
            // clears it.
            if (!String.IsNullOrEmpty(retVal.PersonPii.DriverLicense.StateCode) && (states != null))
            {
                Reference licState = states.SelectByCode(retVal.PersonPii.DriverLicense.StateCode);
                if (licState != null)
                {
                    retVal.PersonPii.DriverLicense.StateName = licState.Description;
                }
            }

            retVal.Name.Set(source.WrappedValue.Name);

            retVal.PersonPii.BirthDate = IDecodeManager.GetDateFromStInfo(source.WrappedValue.BirthDate);
            retVal.PersonPii.SocialSecurityNumber = IDecodeManager.GetTextFromStInfo(source.WrappedValue.SocialSecurity);
            retVal.PersonPii.EyeColor = IDecodeManager.GetTextFromStColor(source.WrappedValue.Eye);
            retVal.PersonPii.HairColor = IDecodeManager.GetTextFromStColor(source.WrappedValue.Hair);
            retVal.PersonPii.Height = GetHeight(source.WrappedValue.Height);
            retVal.PersonPii.Weight = GetWeight(source.WrappedValue.Weight);

            // When the mailing address gave no state but the license did, the license code is
            // written into the address's StateTerritoryName while StateTerritoryCode stays empty.
            // VerifyStateAndCountry then runs on that address.
            if (String.IsNullOrEmpty(retVal.PersonPii.Address.StateTerritoryCode) && !String.IsNullOrEmpty(retVal.PersonPii.DriverLicense.StateCode))
            {
                retVal.PersonPii.Address.StateTerritoryName = retVal.PersonPii.DriverLicense.StateCode;

                VerifyStateAndCountry(retVal.PersonPii.Address, states, countries);
            }

            // Gender is taken only when the sex field's Status is 0 and its text is a key in
            // genders. The code is parsed from that same text and the display name comes from the
            // dictionary entry; in any other case both are reset to defaults.
            if ((source.WrappedValue.Sex.Status == 0) && genders.ContainsKey(source.WrappedValue.Sex.Text))
            {
                NamedID gender = genders[source.WrappedValue.Sex.Text];
                retVal.PersonPii.GenderCode = PiiHelper.ParseGenderCode(source.WrappedValue.Sex.Text);
                retVal.PersonPii.Gender = gender.Name;
            }
            else
            {
                retVal.PersonPii.GenderCode = default(GenderCode);
                retVal.PersonPii.Gender = null;
            }
            #endregion

            return retVal;
        }

        /// <summary>
        /// Retrieve the evacuee information result object from the database using the specified incident ID and the ID card number.
        /// </summary>
        /// <param name="incidentID">The incident to which to scope the search.</param>
        /// <param name="identityCode">The ID card number to search for.</param>
        /// <returns>The instantiated EvacueeInfo object, or null if the database search did not return a result.</returns>
        public static EvacueeInfo CreateEvacueeInfo(int incidentID, string identityCode, GenericSettings settings)
        {
            // Returns null unless exactly one person row matches. Zero or several matches both
            // yield null, which the barcode overload treats as no stored person.
            EvacueeInfo evacInfo = null;

            ConnectionFactory cn = new ConnectionFactory("Incident");
            DbConnection conn = cn.Open();

            DbTransaction trans = conn.BeginTransaction();
            try
            {
                TraxPersonTable trTable = new TraxPersonTable();
                trTable.Transaction = trans;

                // The first key argument is int.MinValue, passed as a nullable int; the identity
                // code is the second key.
                trTable.FillByUniqueID((int?)int.MinValue, identityCode);
                if (trTable.DataTable.Rows.Count == 1)
                {
                    // The private overload reuses this table's transaction through the row, so it
                    // must run here, before the finally block disposes the transaction.
                    evacInfo = CreateEvacueeInfo(incidentID, trTable[0], settings);
                }
            }
            finally
            {
                // Commit is never called; the transaction only groups the reads and is disposed,
                // and the connection returned, even on exceptions.
                trans.Dispose();

                cn.ReturnConnection(conn);
            }

            return evacInfo;
        }

        /// <summary>
        /// Retrieve the evacuee information result object from the database using the specified incident ID and the TRAX ID.
        /// </summary>
        /// <param name="traxID">The TRAX ID to look up.</param>
        /// <returns>The instantiated EvacueeInfo object, or null if the database search did not return a result.</returns>
        public static EvacueeInfo CreateEvacueeInfo(int incidentID, int traxID, GenericSettings settings)
        {
            // Same flow as the identity code overload, but keyed by primary key. The TRAX ID is
            // looked up regardless of incident; incidentID only scopes the family, location and
            // triage data gathered afterward.
            EvacueeInfo evacInfo = null;

            ConnectionFactory cn = new ConnectionFactory("Incident");
            DbConnection conn = cn.Open();

            DbTransaction trans = conn.BeginTransaction();
            try
            {
                TraxPersonTable trTable = new TraxPersonTable();
                trTable.Transaction = trans;

                trTable.FillByPk(traxID);
                if (trTable.DataTable.Rows.Count == 1)
                {
                    evacInfo = CreateEvacueeInfo(incidentID, trTable[0], settings);
                }
            }
            finally
            {
                trans.Dispose();

                cn.ReturnConnection(conn);
            }

            return evacInfo;
        }

        /// <summary>
        /// Retrieve the evacuee information result object from the database using the specified incident ID and the person record.
        /// </summary>
        /// <param name="incidentID">The incident to which to scope the search.</param>
        /// <param name="lookupPerson">The person record to search for.</param>
        /// <returns>The instantiated EvacueeInfo object, or null if the database search did not return a result.</returns>
        private static EvacueeInfo CreateEvacueeInfo(int incidentID, TraxPerson lookupPerson, GenericSettings settings)
        {
            // Builds the scanned person and their family within one incident. traxID and orgID are
            // read up front because lookupPerson belongs to trTable, which is cleared and refilled
            // in the loop below.
            int orgID = settings.OrgID;
            int traxID = lookupPerson.TraxID;
            int linkTraxID = traxID;

            EvacueeInfo[] evacInfoArr = null;

            TraxPersonTable trTable = (TraxPersonTable)lookupPerson.Table;
            TraxPerson tr = null;

            // Every table below shares the caller's transaction, so the caller must keep it open
            // until this method returns.
            DbTransaction trans = trTable.Transaction;

            // All state and country rows are loaded once, then searched in memory for each family
            // member through VerifyStateAndCountry and SelectByCode.
            ReferenceTable statesTable = new ReferenceTable()
            {
                Transaction = trans,
            };
            statesTable.FillByCategory((int)Enum_ReferenceCategory.State);

            ReferenceTable countriesTable = new ReferenceTable()
            {
                Transaction = trans,
            };
            countriesTable.FillByCategory((int)Enum_ReferenceCategory.Country);

            // The lookup dictionaries are keyed by code. The external flags choose
            // organization-specific lists scoped by orgID, while patient classes always come from
            // the same source.
            IDictionary<string, NamedID> genders = NamedID.GetGenders(settings.ExternalGender, orgID, trans);
            IDictionary<string, NamedID> priorities = NamedID.GetPriorities(settings.ExternalTriagePriority, orgID, trans);
            IDictionary<string, NamedID> specNeeds = NamedID.GetSpecialNeeds(settings.ExternalSpecialNeeds, orgID, trans);
            IDictionary<string, NamedID> classes = NamedID.GetPatientClasses(trans);

            // Order matters: the entry at the front of this list becomes the family head that all
            // the others are attached to. The list starts with the scanned person.
            LinkedList<int> traxIDList = new LinkedList<int>();
            traxIDList.AddLast(traxID);

            IncidentTraxTable incTrTable = new IncidentTraxTable()
            {
                Transaction = trans,
            };

            TraxLinkTable linkTable = new TraxLinkTable()
            {
                Transaction = trans
            };
            // If the person has a family link whose parent has exactly one IncidentTrax row in
            // this incident, the parent becomes the head and moves to the front. A parent outside
            // this incident is ignored, and the scanned person stays the head.
            linkTable.FillByTraxID(traxID, TraxLinkType.Family, true, false);
            if (linkTable.DataTable.Rows.Count > 0)
            {
                TraxLink link = linkTable[0];
                incTrTable.FillByUniqueID(link.ParentTraxID, incidentID);
                if (incTrTable.DataTable.Rows.Count == 1)
                {
                    linkTraxID = link.ParentTraxID;
                    traxIDList.AddFirst(linkTraxID);
                }
            }

            TraxLinkByIncidentView linkView = new TraxLinkByIncidentView()
            {
                Transaction = trans
            };

            // Adds the head's family children in this incident, skipping the scanned person, who
            // is already listed. Example: scanned 7 with parent 3, whose children are 5, 7 and 9,
            // gives the order 3, 7, 5, 9. With no parent and children 8 and 9, it gives 7, 8, 9.
            linkView.FillByParent(incidentID, linkTraxID, TraxLinkType.Family);
            foreach (TraxLink l in linkView.Where<TraxLink>(x => x.TraxID != traxID))
            {
                traxIDList.AddLast(l.TraxID);
            }

            TraxPIITable trPIITable = new TraxPIITable()
            {
                Transaction = trans,
            };

            LocationTable locTable = new LocationTable()
            {
                Transaction = trans,
            };
            IncidentTraxMedicalHistoryTable medHistTable = new IncidentTraxMedicalHistoryTable()
            {
                Transaction = trans,
            };

            // The array mirrors the list order. idx advances for every ID, including IDs with no
            // person row, so a missing row leaves a null slot rather than shifting later members.
            evacInfoArr = new EvacueeInfo[traxIDList.Count];
            int idx = -1;
            foreach (int id in traxIDList)
            {
                idx++;

                // trTable is reused for every ID, so Clear runs before each fill.
                trTable.Clear();
                trTable.FillByPk(id);
                if (trTable.DataTable.Rows.Count >= 1)
                {
                    tr = trTable[0];

                    // Every record built from stored rows gets a read-only identity code.
                    EvacueeInfo item = evacInfoArr[idx] = new EvacueeInfo()
                    {
                        TraxID = id,
                    };
                    item.Name.First = tr.FirstName;
                    item.Name.Middle = tr.MiddleName;
                    item.Name.Last = tr.LastName;
                    item.IdentityCode = tr.IdentityCode;
                    item.Rank = tr.OrgRank;
                    item.IsIdentityCodeReadOnly = true;
                    // A class code missing from the dictionary leaves Class unset rather than
                    // failing.
                    if (classes.ContainsKey(tr.Class))
                    {
                        item.Class.Set(classes[tr.Class]);
                    }

                    trPIITable.Clear();
                    trPIITable.FillByPk(item.TraxID);
                    // With a stored PII row, the address state and country are normalized against
                    // the reference tables, and the license state code is kept only if it is a
                    // known state. Without a row, the PII starts empty.
                    if (trPIITable.DataTable.Rows.Count > 0)
                    {
                        item.InitializePii(trPIITable[0]);

                        VerifyStateAndCountry(item.PersonPii.Address, statesTable, countriesTable);
                        if (!String.IsNullOrEmpty(item.PersonPii.DriverLicense.StateCode))
                        {
                            Reference licState = statesTable.SelectByCode(item.PersonPii.DriverLicense.StateCode);
                            if (licState != null)
                            {
                                item.PersonPii.DriverLicense.StateName = licState.Description;
                            }
                            else
                            {
                                // Unlike the scan path, an unrecognized license state code is
                                // cleared here.
                                item.PersonPii.DriverLicense.StateCode = null;
                            }
                        }

                        // The gender code is formatted back to text to find its display name; a
                        // code missing from the dictionary leaves Gender unset.
                        string genderStr = PiiHelper.FormatGenderCode(item.PersonPii.GenderCode);
                        if (genders.ContainsKey(genderStr))
                        {
                            item.PersonPii.Gender = genders[genderStr].Name;
                        }
                    }
                    else
                    {
                        item.InitializePii(null);
                    }

                    evacInfoArr[idx] = item;

                    incTrTable.Clear();
                    // Incident-specific data (location, assignment, triage) is filled only when
                    // the person has an IncidentTrax row for this incident; otherwise the record
                    // holds only person and PII data.
                    incTrTable.FillByUniqueID(item.TraxID, incidentID);
                    if (incTrTable.DataTable.Rows.Count > 0)
                    {
                        IncidentTrax incident = incTrTable[0];

                        // A location ID of 0 or less skips the location lookup.
                        if (incident.AssignedLocationID > 0)
                        {
                            locTable.Clear();
                            locTable.FillByPk(incident.AssignedLocationID);
                            if (locTable.DataTable.Rows.Count > 0)
                            {
                                Location location = locTable[0];
                                item.Location.ID = location.LocationID;
                                item.Location.Name = location.Name;
                                item.Location.Code = location.Name;
                            }
                        }

                        // Created inside the loop, still on the shared transaction;
                        // IncidentAssignmentID is set only when the referenced assignment row
                        // exists.
                        IncidentAssignmentTable assignTable = new IncidentAssignmentTable()
                        {
                            Transaction = trans
                        };
                        assignTable.FillByPk(incident.IncidentAssignmentID);
                        if (assignTable.DataTable.Rows.Count > 0)
                        {
                            item.IncidentAssignmentID = assignTable[0].IncidentAssignmentID;
                        }

                        medHistTable.Clear();
                        // Only the first medical history row returned is used, and its
                        // ActivityDate becomes the last triage time; which row comes first depends
                        // on how FillByIncidentTraxID orders them.
                        medHistTable.FillByIncidentTraxID(incident.IncidentTraxID);
                        if (medHistTable.DataTable.Rows.Count > 0)
                        {
                            IncidentTraxMedicalHistory medHistory = medHistTable[0];
                            item.LastTriageTime = medHistory.ActivityDate;

                            string priorityCode = medHistory.TriagePriorityCode;
                            // A priority code not found among the loaded priorities leaves
                            // Priority unset.
                            if (!String.IsNullOrEmpty(priorityCode) && priorities.ContainsKey(priorityCode))
                            {
                                item.Priority.Set(priorities[priorityCode]);
                            }

                            // Special needs are matched against the loaded list by reference ID
                            // first, then by code, then by name. The first test that finds a match
                            // wins, and no match leaves SpecialNeeds unset. Example: a history row
                            // with reference ID 0 and a non-empty code skips the ID test and is
                            // tried by code.
                            if ((medHistory.TriageSpecialNeedsRefID > 0) &&
                                specNeeds.Any(x => x.Value.ID == medHistory.TriageSpecialNeedsRefID))
                            {
                                item.SpecialNeeds.Set(specNeeds
                                    .Where(x => x.Value.ID == medHistory.TriageSpecialNeedsRefID)
                                    .Select(x => x.Value)
                                    .FirstOrDefault());
                            }
                            else if (!String.IsNullOrEmpty(medHistory.TriageSpecialNeedsCode) &&
                                specNeeds.Any(x => x.Value.Code == medHistory.TriageSpecialNeedsCode))
                            {
                                item.SpecialNeeds.Set(specNeeds
                                    .Where(x => x.Value.Code == medHistory.TriageSpecialNeedsCode)
                                    .Select(x => x.Value)
                                    .FirstOrDefault());
                            }
                            else if (!String.IsNullOrEmpty(medHistory.TriageSpecialNeeds) &&
                                specNeeds.Any(x => x.Value.Name == medHistory.TriageSpecialNeeds))
                            {
                                item.SpecialNeeds.Set(specNeeds
                                    .Where(x => x.Value.Name == medHistory.TriageSpecialNeeds)
                                    .Select(x => x.Value)
                                    .FirstOrDefault());
                            }

                            // Age unit and age are applied separately; an empty unit or an age of
                            // 0 or less keeps the current value.
                            if (!String.IsNullOrEmpty(medHistory.TriageAgeUnit))
                            {
                                item.AgeUnits = medHistory.TriageAgeUnit;
                            }
                            if (medHistory.TriageAge > 0)
                            {
                                item.Age = medHistory.TriageAge;
                            }
                        }
                    }
                }
            }

            // The head at index 0 is the default result, which covers a scanned person who is the
            // head. If the head's row was missing, that slot is null, and null is returned even
            // when other members loaded.
            EvacueeInfo retVal = evacInfoArr[0];
            if (evacInfoArr[0] != null)
            {
                // IsInitializingFamily is set on the head, and on each member around its
                // AddFamilyMember call, then cleared, so it is true only during this assembly.
                evacInfoArr[0].IsInitializingFamily = true;
                for (int iFam = 1; iFam < evacInfoArr.Length; iFam++)
                {
                    if (evacInfoArr[iFam] != null)
                    {
                        evacInfoArr[iFam].IsInitializingFamily = true;
                        evacInfoArr[0].AddFamilyMember(evacInfoArr[iFam]);
                        // The scanned person's own record is returned, already attached to the
                        // head's family.
                        if (evacInfoArr[iFam].TraxID == traxID)
                        {
                            retVal = evacInfoArr[iFam];
                        }
                        evacInfoArr[iFam].IsInitializingFamily = false;
                    }
                }
                evacInfoArr[0].IsInitializingFamily = false;
            }

            return retVal;
        }

        /// <summary>
        /// Converts a decoded weight to kilograms; when IDecodeManager reports failure, an empty
        /// Measurement is returned instead.
        /// </summary>
        private static Measurement GetWeight(PC.stWeight iWeight)
        {
            double weight;
            if (IDecodeManager.GetWeightInKg(iWeight, out weight))
            {
                return new Measurement(weight, UnitOfMeasure.Kilograms);
            }

            return new Measurement();
        }

        /// <summary>
        /// Same pattern as GetWeight, in centimeters.
        /// </summary>
        private static Measurement GetHeight(PC.stHeight iHeight)
        {
            double height;
            if (IDecodeManager.GetHeightInCm(iHeight, out height))
            {
                return new Measurement(height, UnitOfMeasure.Centimeters);
            }

            return new Measurement();
        }

        /// <summary>
        /// Normalizes an address in place against preloaded states and countries. A known state
        /// code is replaced by the table's code and description; an unknown code clears both.
        /// </summary>
        private static void VerifyStateAndCountry(IAddress address, ReferenceTable states, ReferenceTable countries)
        {
            Reference stateRef = null;

            if (!String.IsNullOrEmpty(address.StateTerritoryCode))
            {
                stateRef = states.SelectByCode(address.StateTerritoryCode);
                if (stateRef != null)
                {
                    address.StateTerritoryCode = stateRef.Code;
                    address.StateTerritoryName = stateRef.Description;
                }
                else
                {
                    address.StateTerritoryCode = null;
                    address.StateTerritoryName = null;
                }
            }

            Reference countryRef = null;

            // With no country code, the country comes from the state's parent. With a country
            // code, that code is looked up, and if a known state points to a different parent, the
            // state's parent wins. Example: a code for country row 4 with a state whose parent is
            // 9 resolves to row 9.
            if (String.IsNullOrEmpty(address.CountryCode) && (stateRef != null))
            {
                countryRef = countries.SelectByPk(stateRef.ParentReferenceID);
            }
            else
            {
                countryRef = countries.SelectByCode(address.CountryCode);
                if ((countryRef != null) && (stateRef != null))
                {
                    if (stateRef.ParentReferenceID != countryRef.ReferenceID)
                    {
                        countryRef = countries.SelectByPk(stateRef.ParentReferenceID);
                    }
                }
            }

            // An unresolved country clears both code and name, so a country code not found in the
            // table is dropped.
            if (countryRef != null)
            {
                address.CountryCode = countryRef.Code;
                address.CountryName = countryRef.Description;
            }
            else
            {
                address.CountryCode = null;
                address.CountryName = null;
            }
        }
    }
}
