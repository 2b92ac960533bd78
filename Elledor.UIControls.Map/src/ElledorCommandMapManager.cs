/*
 * Keeps an in-memory registry of map entities, keyed by kind and numeric id, along with the
 * current incident centre and radius. It replays all of them onto the owning command map. Callers
 * add or refresh entries through the two-key indexer and move them with UpdateLocation. A later
 * ReloadMap pushes each stored entity to the matching AddNew method and then sets the incident
 * region. Entities are stored and passed on by reference, not copied.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Elledor.UIControls.Map
{
    internal class ElledorCommandMapManager
    {
        private readonly ElledorCommandMap _commandMap;

        private readonly Dictionary<EntityKey, MapEntity> entities = new Dictionary<EntityKey, MapEntity>();

        public ElledorCommandMapManager(ElledorCommandMap map)
        {
            if (map == null)
                throw new ArgumentNullException("map");

            // Starts with an incident at a default zero coordinate and a radius of 1, so ReloadMap
            // has a region to send even if none was set.
            this.IncidentLocation = new VELatLong();
            this.IncidentRadius = 1;

            this._commandMap = map;
        }

        public VELatLong IncidentLocation
        {
            get;
            set;
        }
        public Double IncidentRadius
        {
            get;
            set;
        }

        /// <summary>
        /// Only changes entities already registered; an unknown kind and id returns false and adds
        /// nothing.
        /// </summary>
        public Boolean UpdateLocation(MapEntityType entityType, Int32 id, VELatLong location)
        {
            var e = this[entityType, id];

            if (e != null)
            {
                e.Location = location;
                return true;
            }

            return false;
        }

        public Boolean Contains(MapEntityType entityType, Int32 id)
        {
            return entities.ContainsKey(new EntityKey(entityType, id));
        }

        /// <summary>
        /// The getter returns null for an unknown key rather than throwing. The setter rejects null
        /// and rejects a value whose ID differs from the index id. For an existing key it copies
        /// the new fields into the stored object, so references already handed out see the change;
        /// for a new key it stores the given object itself.
        /// </summary>
        public MapEntity this[MapEntityType entityType, Int32 id]
        {
            get
            {
                var key = new EntityKey(entityType, id);

                if (entities.ContainsKey(key))
                    return entities[key];

                return null;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                if (value.ID != id)
                    throw new ArgumentException();

                var key = new EntityKey(entityType, id);

                if (entities.ContainsKey(key))
                {
                    var e = entities[key];

                    if (!Object.ReferenceEquals(e, value))
                    {
                        e.Description = value.Description;
                        e.Location = value.Location;
                        e.OrgType = value.OrgType;
                        e.Title = value.Title;
                        e.Triage = value.Triage;
                    }
                }
                else
                {
                    entities[key] = value;
                }
            }
        }

        public void ReloadMap()
        {
            foreach (var entity in entities)
            {
                var key = entity.Key;

                var e = entity.Value;

                // Values outside the four handled kinds fall through the switch and are skipped.
                switch (key.entityType)
                {
                    case MapEntityType.Company:
                        {
                            _commandMap.AddNewCompany(e);
                            break;
                        }
                    case MapEntityType.Equipment:
                        {
                            _commandMap.AddNewEquipment(e);
                            break;
                        }
                    case MapEntityType.Patient:
                        {
                            _commandMap.AddNewPatient(e);
                            break;
                        }
                    case MapEntityType.Responder:
                        {
                            _commandMap.AddNewResponder(e);
                            break;
                        }
                }
            }

            // Runs after the entity loop, so the region is sent once per reload with the manager's
            // current values.
            _commandMap.SetIncidentRegion(this.IncidentLocation, this.IncidentRadius);
        }

        private struct EntityKey
        {
            public MapEntityType entityType;
            public Int32 entityID;

            public EntityKey(MapEntityType type, Int32 id)
            {
                this.entityType = type;
                this.entityID = id;
            }

            /// <summary>
            /// The hash packs the type into bits 32 to 39 and keeps only the low 8 bits of the id.
            /// For example, Patient (2) with id 300 gives (2 &lt;&lt; 32) | 44, the same hash as id
            /// 44. The default field-by-field struct equality still tells the two keys apart.
            /// </summary>
            public override Int32 GetHashCode()
            {
                return ((Int64)this).GetHashCode();
            }

            public static explicit operator Int64(EntityKey key)
            {
                return ((((Int64)key.entityType) & 0xFF) << 32) | (((Int64)key.entityID) & 0xFF);
            }
        }
    }


}
