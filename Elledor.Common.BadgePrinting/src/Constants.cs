/*
 * Holds switches that say which output kinds (IDDesigner, IDCentre, smart-card, Fargo and Datacard
 * encoding) and which content categories (assignments, teams, equipment, evacuees, people) are
 * enabled, and turns them into a nested dictionary that lists the project names each combination
 * uses. Each switch has a settable Support property and a read-only Supports property, and here
 * both read the same field. By default only IDDesigner output is on while all five content
 * categories are on. Content is the small class pairing a display label with its project names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elledor.App.Common.Validate;
using Elledor.App.Common.Validate.Interfaces;

namespace Elledor.Common.BadgePrinting
{
    public class Constants : ISupportedOutput, ISupportedContent
    {
        private Boolean _SupportIDDesigner = true;
        private Boolean _SupportIDCentre = false;
        private Boolean _SupportSmartCardEncoding = false;
        private Boolean _SupportFargoEncoding = false;
        private Boolean _SupportDatacardEncoding = false;

        private Boolean _SupportAssignments = true;
        private Boolean _SupportTeams = true;
        private Boolean _SupportEquipment = true;
        private Boolean _SupportEvacuees = true;
        private Boolean _SupportPeople = true;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Constants() : base()
        { }

        /// <summary>
        /// Copy Constructor, used to copy from an ISupportedOutput
        /// </summary>
        /// <param name="iSupportedOutput">The interface object to be copied.</param>
        public Constants(ISupportedOutput iSupportedOutput) : this()
        {
            this.SupportDatacardEncoding = iSupportedOutput.SupportsDatacardEncoding;
            this.SupportFargoEncoding = iSupportedOutput.SupportsFargoEncoding;
            this.SupportIDCentre = iSupportedOutput.SupportsIDCentre;
            this.SupportSmartCardEncoding = iSupportedOutput.SupportsSmartCardEncoding;
            this.SupportIDDesigner = iSupportedOutput.SupportsIDDesigner;

            this.SupportAssignments = ((ISupportedContent)iSupportedOutput).SupportAssignments;
            this.SupportTeams = ((ISupportedContent)iSupportedOutput).SupportTeams;
            this.SupportEquipment = ((ISupportedContent)iSupportedOutput).SupportEquipment;
            this.SupportEvacuees = ((ISupportedContent)iSupportedOutput).SupportEvacuees;
            this.SupportPeople = ((ISupportedContent)iSupportedOutput).SupportPeople;
        }

        /// <summary>
        /// Builds one inner dictionary per enabled output kind, keyed by content category
        /// ("Assignments", "Company" for teams, "Equipment", "Evacuees", "People"), each holding a
        /// Content with a label and its project names. An output kind is added only when at least
        /// one of its categories is enabled. With the defaults the result has the single key
        /// "IDDesigner" with five entries; with all content switched off it is empty.
        /// </summary>
        public Dictionary<String, Dictionary<String, Content>> Configurations()
        {
            Dictionary<string, Dictionary<string, Content>> configurations = new Dictionary<string, Dictionary<string, Content>>();
            Dictionary<string, Content> configuration;

            // Outputs are tested through the Supports getters and content through the Support
            // getters; in this class both read the same fields.
            if (this.SupportsFargoEncoding)
            {
                configuration = new Dictionary<string, Content>();

                if (SupportAssignments)
                    configuration.Add("Assignments", new Content("Fargo Encoding Assignments", new string[] { "Fargo-IncidentATag" }));
                if (SupportTeams)
                    configuration.Add("Company", new Content("Fargo Encoding Company", new string[] { "Fargo-IncidentTTag" }));
                if (SupportEquipment)
                    configuration.Add("Equipment", new Content("Fargo Encoding Equipment", new string[] { "Fargo-IncidentETag" }));
                if (SupportEvacuees)
                    configuration.Add("Evacuees", new Content("Fargo Encoding Evacuees", new string[] { "Fargo-IncidentPTag" }));
                if (SupportPeople)
                    configuration.Add("People", new Content("Fargo Encoding People", new string[] { "Fargo-IncidentRTag" }));

                if (configuration.Count > 0)
                    configurations.Add("FargoSmartCardEncoder", configuration);
            }

            if (this.SupportsDatacardEncoding)
            {
                configuration = new Dictionary<string, Content>();

                if (SupportAssignments)
                    configuration.Add("Assignments", new Content("Datacard Encoding Assignments", new string[] { "Datacard-IncidentATag" }));
                if (SupportTeams)
                    configuration.Add("Company", new Content("Datacard Encoding Company", new string[] { "Datacard-IncidentTTag" }));
                if (SupportEquipment)
                    configuration.Add("Equipment", new Content("Datacard Encoding Equipment", new string[] { "Datacard-IncidentETag" }));
                if (SupportEvacuees)
                    configuration.Add("Evacuees", new Content("Datacard Encoding Evacuees", new string[] { "Datacard-IncidentPTag" }));
                if (SupportPeople)
                    configuration.Add("People", new Content("Datacard Encoding People", new string[] { "Datacard-IncidentRTag" }));

                if (configuration.Count > 0)
                    configurations.Add("DatacardSmartCardEncoder", configuration);
            }

            // IDCentre offers only people content, so with SupportPeople false the IDCentre entry
            // is left out even when IDCentre is enabled.
            if (this.SupportsIDCentre)
            {
                configuration = new Dictionary<string, Content>();

                if (SupportPeople)
                    configuration.Add("People", new Content("IDCentre People", new string[] { "TraxPersonnel" }));

                if (configuration.Count > 0)
                    configurations.Add("IDCentre", configuration);
            }

            // These project names are the same strings that CIDsPlus filters in Projects and maps
            // in shortLoadMappedFields.
            if (this.SupportsIDDesigner)
            {
                configuration = new Dictionary<string, Content>();

                if (SupportAssignments)
                    configuration.Add("Assignments", new Content("Assignments", new string[] { "IncidentATag" }));
                if (SupportTeams)
                    configuration.Add("Company", new Content("Company", new string[] { "IncidentTTag" }));
                if (SupportEquipment)
                    configuration.Add("Equipment", new Content("Equipment", new string[] { "IncidentETag" }));
                if (SupportEvacuees)
                    configuration.Add("Evacuees", new Content("Evacuees", new string[] { "IncidentPTag" }));
                if (SupportPeople)
                    configuration.Add("People", new Content("People", new string[] { "IncidentRTag" }));

                if (configuration.Count > 0)
                    configurations.Add("IDDesigner", configuration);
            }

            // Smart-card entries use the "Encoding" project names instead of the tag names used
            // for IDDesigner.
            if (this.SupportsSmartCardEncoding)
            {
                configuration = new Dictionary<string, Content>();

                if (SupportAssignments)
                    configuration.Add("Assignments", new Content("SmartCard Assignments", new string[] { "Assignment Encoding" }));
                if (SupportTeams)
                    configuration.Add("Company", new Content("SmartCard Company", new string[] { "Company Encoding" }));
                if (SupportEquipment)
                    configuration.Add("Equipment", new Content("SmartCard Equipment", new string[] { "Equipment Encoding" }));
                if (SupportEvacuees)
                    configuration.Add("Evacuees", new Content("SmartCard Evacuee", new string[] { "Evacuee Encoding" }));
                if (SupportPeople)
                    configuration.Add("People", new Content("SmartCard People", new string[] { "Person Encoding" }));

                if (configuration.Count > 0)
                    configurations.Add("SmartCardEncoder", configuration);
            }

            return configurations;
        }

        /// <summary>
        /// Settable switch; Configurations reads it through SupportsIDDesigner.
        /// </summary>
        public Boolean SupportIDDesigner
        {
            get
            {
                return _SupportIDDesigner;
            }
            set
            {
                _SupportIDDesigner = value;
            }
        }

        public Boolean SupportIDCentre
        {
            get
            {
                return _SupportIDCentre;
            }
            set
            {
                _SupportIDCentre = value;
            }
        }

        public Boolean SupportSmartCardEncoding
        {
            get
            {
                return _SupportSmartCardEncoding;
            }
            set
            {
                _SupportSmartCardEncoding = value;
            }
        }

        public Boolean SupportFargoEncoding
        {
            get
            {
                return _SupportFargoEncoding;
            }
            set
            {
                _SupportFargoEncoding = value;
            }
        }

        public Boolean SupportDatacardEncoding
        {
            get
            {
                return _SupportDatacardEncoding;
            }
            set
            {
                _SupportDatacardEncoding = value;
            }
        }

        /// <summary>
        /// Read-only view of the field set through SupportIDDesigner; the copy constructor reads
        /// these Supports values from its source.
        /// </summary>
        public Boolean SupportsIDDesigner
        {
            get
            {
                return _SupportIDDesigner;
            }
        }

        public Boolean SupportsIDCentre
        {
            get
            {
                return _SupportIDCentre;
            }
        }

        public Boolean SupportsSmartCardEncoding
        {
            get
            {
                return _SupportSmartCardEncoding;
            }
        }

        public Boolean SupportsFargoEncoding
        {
            get
            {
                return _SupportFargoEncoding;
            }
        }

        public Boolean SupportsDatacardEncoding
        {
            get
            {
                return _SupportDatacardEncoding;
            }
        }

        /// <summary>
        /// Content switches; Configurations checks each one separately for every enabled output
        /// kind.
        /// </summary>
        public Boolean SupportAssignments
        {
            get
            {
                return _SupportAssignments;
            }
            set
            {
                _SupportAssignments = value;
            }
        }

        public Boolean SupportTeams
        {
            get
            {
                return _SupportTeams;
            }
            set
            {
                _SupportTeams = value;
            }
        }

        public Boolean SupportEquipment
        {
            get
            {
                return _SupportEquipment;
            }
            set
            {
                _SupportEquipment = value;
            }
        }

        public Boolean SupportEvacuees
        {
            get
            {
                return _SupportEvacuees;
            }
            set
            {
                _SupportEvacuees = value;
            }
        }

        public Boolean SupportPeople
        {
            get
            {
                return _SupportPeople;
            }
            set
            {
                _SupportPeople = value;
            }
        }

        /// <summary>
        /// Returns the switch exactly as set, with no availability check, unlike the CIDsPlus
        /// properties of the same name that also ask the form for a matching project.
        /// </summary>
        public Boolean SupportsAssignments
        {
            get
            {
                return _SupportAssignments;
            }
        }

        public Boolean SupportsTeams
        {
            get
            {
                return _SupportTeams;
            }
        }

        public Boolean SupportsEquipment
        {
            get
            {
                return _SupportEquipment;
            }
        }

        public Boolean SupportsEvacuees
        {
            get
            {
                return _SupportEvacuees;
            }
        }

        public Boolean SupportsPeople
        {
            get
            {
                return _SupportPeople;
            }
        }
    }

    /// <summary>
    /// ContentType starts as an empty string and ProjectNames as an empty list, so neither is null
    /// after the default constructor.
    /// </summary>
    public class Content
    {
        private String _ContentType = String.Empty;
        private List<string> _ProjectNames = new List<string>();

        public Content()
            : base()
        { }

        /// <summary>
        /// Copies the array into a new list, so later changes to the passed array don't affect it;
        /// a null array makes the List constructor throw ArgumentNullException.
        /// </summary>
        public Content(String contentType, String[] projectNames)
            : this()
        {
            this.ContentType = contentType;
            this.ProjectNames = new List<string>(projectNames);
        }

        public String ContentType
        {
            get { return _ContentType; }
            set { _ContentType = value; }
        }

        public List<String> ProjectNames
        {
            get { return _ProjectNames; }
            // Stores the given list reference as it is, without copying it.
            set { _ProjectNames = value; }
        }
    }
}
