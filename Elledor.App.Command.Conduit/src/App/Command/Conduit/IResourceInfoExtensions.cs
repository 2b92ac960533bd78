/*
 * GetDBEntity turns one resource item into its database row: it picks the row type from the item's
 * interface, gets or creates the row and attaches the organization. It writes the row's TraxID
 * back onto the item and, for the types listed in the caller's dictionary, resolves qualifications
 * and adds their codes to that type's collection. QualCollection is the collection DBRowMaker
 * supplies. It is a case-insensitive set of trimmed, upper-cased codes that drops empty entries.
 */
using Elledor.App.Command.Remoting;
using Elledor.Common.Pii;
using Elledor.DataAccess.Common;
using Elledor.DataAccess.Model.Incident;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elledor.App.Command.Conduit
{
	internal static class IResourceInfoExtensions
	{
		/// <summary>
		/// Branches are tested in order team, person, equipment, card, so an item implementing
		/// several of these interfaces takes the first match. Any other item throws before
		/// qualifications are touched.
		/// </summary>
		public static Row GetDBEntity(this IResourceInfo self, IDictionary<TraxType, ICollection<string>> incidentQuals, TableCache tc)
		{
			var organization = self.GetDBOrganization(tc);
			TraxType traxType;
			Row result;

			if(self is ITeamInfo)
			{
				var team = (ITeamInfo) self;
				traxType = TraxType.Team;
				var trax = TraxTeamTable.GetOrCreateTeam(team.IdentityCode, team.Name, team.NIMSType, team.Designation, team.SubKind, team.Organization.OrgID, (byte) 8, team.IsItemMachineRead, true, tc);
				trax.TraxOrganization = organization;
				self.TraxID = trax.TraxID;
				result = trax;
			}
			else if(self is IPersonInfo)
			{
				var p = (IPersonInfo) self;
				// Any person type other than Responder is stored as a Victim.
				traxType = (p.PersonType == ItemType.Responder) ? TraxType.Responder : TraxType.Victim;
				// A Class of 0 is passed as null rather than "0".
				var trax = TraxPersonTable.GetOrCreatePerson(traxType, p.IdentityCode, p.LastName, p.FirstName, p.MiddleName, p.NameTitle, p.NameSuffix, organization != null ? (int?) organization.TraxID : null, p.Rank, p.Class != 0 ? p.Class.ToString() : null, true, null, tc);
				trax.TraxOrganization = organization;
				PersonPii pii;

				trax.InitializePii(tc, out pii);
				string piiString = PiiHelper.GetPiiString(p.Pii);

				// The PII row is updated only when the encoded string differs from the stored one,
				// so re-adding an unchanged person writes nothing here.
				if(piiString != trax.TraxPII.EncryptedData)
				{
					trax.TraxPII.EncryptedData = piiString;
					trax.TraxPII.Table.Update();
				}

				self.TraxID = trax.TraxID;
				result = trax;
			}
			else if(self is IEquipmentInfo)
			{
				traxType = TraxType.Equipment;
				var e = (IEquipmentInfo) self;
				// As in the person branch, equipment without an organization record is stored with
				// none (Int32.MinValue is written as null).
				var trax = TraxEquipmentTable.GetOrCreateEquipment(organization != null ? organization.TraxID : int.MinValue, e.IdentityCode, e.Description, e.Make, e.Model, e.Type, e.MfgDateInt, e.InServiceDate, e.IsItemMachineRead, null, tc);
				trax.TraxOrganization = organization;
				self.TraxID = trax.TraxID;
				result = trax;
			}
			else if(self is ICardInfo)
			{
				traxType = TraxType.Card;
				var c = (ICardInfo) self;
				var trax = TraxCardTable.GetOrCreateCard(c.IssuerName, c.SerialNumber, c.CardholderName, c.CardType, c.ExpireDate, c.IsItemMachineRead, tc);
				self.TraxID = trax.TraxID;
				result = trax;
			}
			else
				throw new NotSupportedException("The item type is not supported.");

			ICollection<string> quals;

			// When the type has no entry, ResolveTraxQualifications is skipped as well, not just
			// the gathering.
			if(incidentQuals.TryGetValue(traxType, out quals))
			{
				var itemQuals = self.Qualifications;
				TraxQualificationTable.ResolveTraxQualifications(self.TraxID, itemQuals, tc);
				foreach(var q in itemQuals)
					quals.Add(q);
			}
			return result;
		}
	}

	/// <summary>
	/// Members are implemented explicitly, so the set is usable only through
	/// ICollection&lt;string&gt; or IEnumerable&lt;string&gt;.
	/// </summary>
	internal sealed class QualCollection : ICollection<string>
	{
		private readonly Dictionary<string,string> quals = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);


		/// <summary>
		/// For example, " cpr " is stored as "CPR", a later "Cpr" overwrites the same entry, and
		/// null or whitespace-only codes are ignored.
		/// </summary>
		void ICollection<string>.Add(string qualCode)
		{
			qualCode = GetCode(qualCode);
			if(qualCode != null)
				quals[qualCode] = qualCode;
		}

		void ICollection<string>.Clear() { quals.Clear(); }

		bool ICollection<string>.Contains(string qualCode) {
			qualCode = GetCode(qualCode);
			return (qualCode != null) && quals.ContainsKey(qualCode);
		}

		void ICollection<string>.CopyTo(string[] array, int arrayIndex) { quals.Values.CopyTo(array, arrayIndex); }

		int ICollection<string>.Count { get { return quals.Count; } }

		IEnumerator<string> IEnumerable<string>.GetEnumerator() { return quals.Values.GetEnumerator(); }

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return quals.Values.GetEnumerator(); }

		bool ICollection<string>.IsReadOnly { get { return false; } }

		bool ICollection<string>.Remove(string qualCode) {
			qualCode = GetCode(qualCode);
			return (qualCode != null) && quals.Remove(qualCode);
		}


		/// <summary>
		/// Upper-casing uses the current culture; null or blank input yields null, which each
		/// caller treats as "no code".
		/// </summary>
		private static string GetCode(string qualCode)
		{
			if(qualCode != null)
			{
				qualCode = qualCode.Trim().ToUpper();
				if(qualCode.Length > 0)
					return qualCode;
			}
			return null;
		}
	}
}
