/*
 * Wraps one Equipment object as a crew row entity. Every property reads through to that object and
 * falls back to a default when it is null, and every setter writes into the same object or is
 * dropped. GetDescription returns the composed Description text, which the row uses for sorting.
 * IsLeader always returns false, so equipment is never the leader row.
 */
using System;
using System.Windows;
using System.ComponentModel;

using Elledor.Tags;

namespace Elledor.App.Command.CompanyPAR.ViewModel
{
    /// <summary>
    /// Description has no setter, because it is built from the Equipment's Description and
    /// IdentityCode.
    /// </summary>
    public class EquipmentViewModel : EntityBaseViewModel
    {
        public EquipmentViewModel()
        {
            _Equipment = null;

            // Designer-only setup, as in PersonnelViewModel; at run time without equipment all
            // getters return defaults.
            if (IsInDesignMode)
            {
                _Equipment = new Equipment();
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri(@"C:\STITFS\Main\Application\MobileExpress\Ux\Themes\Icons.xaml")
                });
            }
        }

        /// <summary>
        /// The Equipment is held by reference, so property setters change the caller's object, and
        /// a null e gives a row with empty text and default values.
        /// </summary>
        public EquipmentViewModel(BaseViewModel parent, Equipment e)
            : base(parent)
        {
            _Equipment = e;
        }

        public override string GetDescription()
        {
            return this.Description;
        }

        /// <summary>
        /// This always returns false, so in a leader-first sort an equipment row is never placed
        /// ahead as the leader.
        /// </summary>
        public override bool IsLeader()
        {
            return false;
        }

        public ResourceCategory Category
        {
            // Without equipment the category reads as None, and a write is dropped.
            get { return (_Equipment != null) ? _Equipment.Category : ResourceCategory.None; }
            set { if (_Equipment != null) _Equipment.Category = value; }
        }

        public DateTime? DateInService
        {
            get { return (_Equipment != null) ? _Equipment.DateInService : (DateTime?)null; }
            set { if (_Equipment != null) _Equipment.DateInService = value; }
        }

        public DateTime? DateOfManufacture
        {
            get { return (_Equipment != null) ? _Equipment.DateOfManufacture : (DateTime?)null; }
            set { if (_Equipment != null) _Equipment.DateOfManufacture = value; }
        }

        public string Description
        {
            get
            {
                if (_Equipment != null)
                {
                    // Ordinal comparison, so description and code that differ only in case both
                    // appear, e.g. "Pump" with code "PUMP" gives "Pump  [PUMP]".
                    return 
                        string.Equals(_Equipment.Description, _Equipment.IdentityCode, StringComparison.Ordinal) 
                            ? _Equipment.Description 
                            : _Equipment.Description + "  [" + _Equipment.IdentityCode + "]";
                }

                // With no equipment the description is empty, which sorts before any non-empty
                // description in ascending order.
                return string.Empty;
            }
        }

        public NIMSKind Kind
        {
            get { return (_Equipment != null) ? _Equipment.Kind : NIMSKind.None; }
            set { if (_Equipment != null) _Equipment.Kind = value; }
        }

        public string Make
        {
            get { return (_Equipment != null) ? _Equipment.Make : string.Empty; }
            set { if (_Equipment != null) _Equipment.Make = value; }
        }

        public string Model
        {
            get { return (_Equipment != null) ? _Equipment.Model : string.Empty; }
            set { if (_Equipment != null) _Equipment.Model = value; }
        }

        /// <summary>
        /// This is a public field, so assigning it directly swaps the object that every property
        /// reads without raising any property change notification.
        /// </summary>
        public Equipment _Equipment;
    }
}
