/*
 * Holds the encoding names SmartCardPersonWPF switches on to choose which card containers to
 * size-check and write; Team's text is "Company".
 */
using System.Management;
using Elledor.App.Common.Validate;
using Message = Elledor.App.Common.Validate.Interfaces.IUIMessage;

namespace Elledor.Common.BadgePrinting {
	public class Strings {
		public const string PersonnelandMedical = "Personnel and Medical";
		public const string Personnel = "Personnel";
		public const string Evacuees = "Evacuees";
		public const string Medical = "Medical";
		public const string Equipment = "Equipment";
		public const string Assignment = "Assignment";
		public const string Team = "Company";
	}
}
