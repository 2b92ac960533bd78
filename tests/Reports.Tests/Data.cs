using System;
using Elledor.Common.Pii;

namespace Reports.Tests
{
    /// <summary>
    /// One incident put in the database row by row: an organization, an assignment ("Staging") with a device, two
    /// pieces of equipment (Pump: quals A and B; Hose: A), a responder (Jane Doe, EMT) with identity checks, a company
    /// (Engine 1, HAZ), two patients with triage, a patient on the device incident with personal data, a destination and a
    /// transport, a PIV card with a check, and Grace device rows.
    /// </summary>
    internal static class Data
    {
        /// <summary>
        /// Filled once by the static constructor; tests use them to find the rows it inserted.
        /// </summary>
        internal static readonly int IncidentID, OrgID, AssignmentID, IncidentAssignmentID, DeviceID, PumpID, HoseID, ResponderID, TeamID, PatientID, CardID, LinkedPatientID;
        internal static readonly DateTime Start = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc);

        static Data()
        {
            IncidentID = Database.Insert("Incident", "Name", "Report incident", "StartDate", Start, "InProgress", true, "IsObsolete", false, "OrgTraxID", 0);
            // Each typed row (organization, assignment, person, team, card) reuses the ID of its
            // Trax row as its TraxID, so the Trax row is inserted first.
            OrgID = Trax(1);
            Database.Insert("TraxOrganization", "TraxID", OrgID, "Name", "Org One", "IdentityCode", "ORG1", "StateTerritoryCode", "VA", "TypeCode", "F");
            DeviceID = Database.Insert("IncidentDevice", "DeviceUID", "dev-1", "DeviceName", "Device 1", "IncidentID", IncidentID);

            AssignmentID = Trax(12);
            Database.Insert("TraxAssignment", "TraxID", AssignmentID, "IdentityCode", "STG", "Description", "Staging", "Level", 1, "OrgTraxID", OrgID);
            // Every OnIncident item is moved into this incident assignment.
            IncidentAssignmentID = Database.Insert("IncidentAssignment", "IncidentID", IncidentID, "AssignmentTraxID", AssignmentID, "IsObsolete", false);

            PumpID = Equipment("Pump", "E1", "A", "B");
            HoseID = Equipment("Hose", "E2", "A");

            ResponderID = Trax(4);
            Database.Insert("TraxPerson", "TraxID", ResponderID, "IdentityCode", "R1", "FirstName", "Jane", "LastName", "Doe", "OrgTraxID", OrgID, "Class", "R");
            Database.Insert("TraxQualification", "TraxID", ResponderID, "IdentityCode", "EMT");
            OnIncident(ResponderID);
            // The checks come in on a device's own incident, linked under this one.
            int deviceIncident = Database.Insert("Incident", "Name", "Device incident", "StartDate", Start, "InProgress", true, "IsObsolete", false, "OrgTraxID", 0);
            Database.Insert("IncidentLink", "IncidentID", deviceIncident, "ParentIncidentID", IncidentID, "IsActive", true);
            int responderIT = Database.Insert("IncidentTrax", "IncidentID", deviceIncident, "TraxID", ResponderID, "IncidentDeviceID", DeviceID);
            // Two checks a minute apart with different results and reasons, so the earlier and the
            // latest check can be told apart.
            Database.Insert("IncidentTraxVerifyHistory", "IncidentTraxID", responderIT, "ActivityDate", Start.AddMinutes(1), "VerifyResult", 0, "VerifyReason", "expired", "IncidentDeviceID", DeviceID);
            Database.Insert("IncidentTraxVerifyHistory", "IncidentTraxID", responderIT, "ActivityDate", Start.AddMinutes(2), "VerifyResult", 2, "VerifyReason", "ok", "IncidentDeviceID", DeviceID);

            // A patient that came in on the device incident, with personal data, a destination and a transport (the Pump).
            LinkedPatientID = Trax(5);
            Database.Insert("TraxPerson", "TraxID", LinkedPatientID, "IdentityCode", "P-Green", "FirstName", "Ann", "LastName", "Green", "Class", "V");
            var pii = new PersonPii { BirthDate = new DateTime(1980, 3, 15) };
            pii.Address.City = "Springfield";
            // The personal data is stored only as the string PiiHelper makes from it.
            Database.Insert("TraxPII", "TraxID", LinkedPatientID, "EncryptedData", PiiHelper.GetPiiString(pii));
            int patientIT = Database.Insert("IncidentTrax", "IncidentID", deviceIncident, "TraxID", LinkedPatientID, "IncidentDeviceID", DeviceID);
            int hospital = Database.Insert("Location", "TypeCode", "HOSPITAL", "Name", "General Hospital");
            // The linked patient is placed through the device incident rather than OnIncident, so
            // it has no IncidentTrax row on the report incident itself.
            Database.Insert("IncidentTraxHistory", "TypeCode", "MOVE", "ActivityDate", Start, "IncidentTraxID", patientIT, "ToIncidentAssignmentID", IncidentAssignmentID, "IncidentDeviceID", DeviceID);
            Database.Insert("IncidentTraxHistory", "TypeCode", "DEST", "ActivityDate", Start.AddMinutes(2), "IncidentTraxID", patientIT, "AssignedLocationID", hospital, "IncidentDeviceID", DeviceID);
            // Triage falls a minute after the move and a minute before the destination, giving the
            // order MOVE, TRIAGE, DEST.
            Database.Insert("IncidentTraxMedicalHistory", "TypeCode", "TRIAGE", "ActivityDate", Start.AddMinutes(1), "TriagePriorityCode", "2", "TriagePriority", "Yellow", "TransportEquipmentTraxID", PumpID, "IncidentTraxID", patientIT, "IncidentDeviceID", DeviceID);

            TeamID = Trax(10);
            Database.Insert("TraxTeam", "TraxID", TeamID, "IdentityCode", "ENG1", "Name", "Engine 1", "OrgTraxID", OrgID, "IsActive", true);
            Database.Insert("TraxQualification", "TraxID", TeamID, "IdentityCode", "HAZ");
            OnIncident(TeamID);

            // Only the first patient's ID is kept for the tests.
            PatientID = Patient("Smith", "1", "Red", "General Hospital");
            Patient("Brown", "3", "Green", null);

            CardID = Trax(14);
            Database.Insert("TraxCard", "TraxID", CardID, "Name", "Card Holder", "Issuer", "Agency", "SerialNumber", "S1", "CardType", "PIV");
            int cardIT = OnIncident(CardID);
            Database.Insert("IncidentTraxCardHistory", "IncidentTraxID", cardIT, "ActivityDate", Start.AddMinutes(3), "CardResult", 1, "CardReason", "warn", "IncidentDeviceID", DeviceID);

            Database.Insert("GraceLog", "IncidentID", IncidentID, "TraxID", ResponderID, "Name", "Jane Doe", "GroupID", "01", "UserID", "07", "LastUpdate", Start.AddMinutes(4), "AlarmStatus", 1);
            // TraxID 0 ties this row to no tracked item; its LastUpdate is the latest of the two
            // rows.
            Database.Insert("GraceLog", "IncidentID", IncidentID, "TraxID", 0, "Name", "Other", "GroupID", "01", "UserID", "08", "LastUpdate", Start.AddMinutes(5), "AlarmStatus", 0);
        }

        /// <summary>
        /// Calling this only makes the static constructor run, which inserts every row once per
        /// process before a test reads the database.
        /// </summary>
        internal static void Init()
        {
        }

        /// <summary>
        /// Inserts the base Trax row of the given type and returns its ID, which the typed row then
        /// uses as its TraxID.
        /// </summary>
        private static int Trax(int type)
        {
            return Database.Insert("Trax", "ReferenceTraxTypeID", type, "IsMachineRead", false);
        }

        /// <summary>Puts a tracked item on the incident, in Staging, with its history row; returns the IncidentTraxID.</summary>
        private static int OnIncident(int traxID)
        {
            // Each item is placed on the report incident in the assignment, with the device, and
            // not as leader.
            int it = Database.Insert("IncidentTrax", "IncidentID", IncidentID, "TraxID", traxID, "IncidentAssignmentID", IncidentAssignmentID, "IncidentDeviceID", DeviceID, "IsLeader", false);
            int h = Database.Insert("IncidentTraxHistory", "TypeCode", "MOVE", "ActivityDate", Start, "IncidentTraxID", it, "ToIncidentAssignmentID", IncidentAssignmentID, "IncidentDeviceID", DeviceID, "IsMachineRead", true, "IsLeader", false);
            // Links the history row back to the IncidentTrax row it belongs to.
            Database.Insert("IncidentTraxHistoryLink", "IncidentTraxHistoryID", h, "IncidentTraxID", it);
            return it;
        }

        private static int Equipment(string description, string code, params string[] quals)
        {
            int id = Trax(6);
            Database.Insert("TraxEquipment", "TraxID", id, "IdentityCode", code, "Description", description, "OrgTraxID", OrgID);
            // One qualification row per code; with no codes, the equipment has none.
            foreach (string q in quals)
                Database.Insert("TraxQualification", "TraxID", id, "IdentityCode", q);
            OnIncident(id);
            return id;
        }

        private static int Patient(string lastName, string triageCode, string triage, string destination)
        {
            int id = Trax(5);
            Database.Insert("TraxPerson", "TraxID", id, "IdentityCode", "P-" + lastName, "FirstName", "Pat", "LastName", lastName, "Class", "V");
            int it = OnIncident(id);
            // Triage is dated a minute after Start, the same as the linked patient's.
            Database.Insert("IncidentTraxMedicalHistory", "TypeCode", "TRIAGE", "ActivityDate", Start.AddMinutes(1), "TriagePriorityCode", triageCode, "TriagePriority", triage, "IncidentTraxID", it, "IncidentDeviceID", DeviceID);
            return id;
        }
    }
}
