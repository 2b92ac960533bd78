/*
 * Holds one mapped item's fixed id and its editable title, description, organisation type, triage
 * colour and location, and can copy itself through the copy constructor.
 */
using System;

namespace Elledor.UIControls.Map
{
    public class MapEntity : ICloneable
    {
        private readonly Int32 id;

        public Int32 ID
        {
            get
            {
                return this.id;
            }
        }

        public String Title
        {
            get;
            set;
        }
        public String Description
        {
            get;
            set;
        }
        public ResourceOrganizationType OrgType
        {
            get;
            set;
        }
        public ResourceTriageType Triage
        {
            get;
            set;
        }
        public VELatLong Location
        {
            get;
            set;
        }

        /// <summary>
        /// Copies every field but shares the same VELatLong instance; a null argument fails on
        /// entity.ID before any field is set.
        /// </summary>
        public MapEntity(MapEntity entity)
            : this(
                entity.ID,
                entity.Title,
                entity.Description,
                entity.Location
            )
        {
            this.OrgType = entity.OrgType;
            this.Triage = entity.Triage;
        }
        public MapEntity(Int32 id, String title, String description, VELatLong location)
        {
            this.id = id;

            this.Description = description;
            this.Location = location;
            // New entities default to organisation Other and triage white until the caller sets
            // them.
            this.OrgType = ResourceOrganizationType.Other;
            this.Title = title;
            this.Triage = ResourceTriageType.PatientWhite;
        }

        /// <summary>
        /// Implemented explicitly, so Clone is reachable only through an ICloneable reference.
        /// </summary>
        Object ICloneable.Clone()
        {
            return new MapEntity(this);
        }
    }
}
