/*
 * Static conversions between NIMS types and their text or integer codes, between NIMS kinds and
 * text, and between resource categories and text. ToNIMSType(int) and FromNIMSType are inverses
 * over the codes 0 to 9. The category methods only delegate to extension methods on the enum and
 * on string.
 */
using System;
using Elledor.Tags;

namespace Elledor.Tags
{
	public class Conversion
	{
		#region NIMS Type

		public static NIMSType ToNIMSType(String nimsTypeDescription)
		{
			NIMSType ret = NIMSType.None;

			// Matching is exact and case-sensitive. Any unlisted text, null included, falls to the
			// default and gives Other rather than None; for example "type ii" yields Other.
			switch (nimsTypeDescription)
			{
				case "None":
					ret = NIMSType.None;
					break;

				case "Other":
					ret = NIMSType.Other;
					break;

				case "Type I":
					ret = NIMSType.I;
					break;

				case "Type II":
					ret = NIMSType.II;
					break;

				case "Type III":
					ret = NIMSType.III;
					break;

				case "Type IV":
					ret = NIMSType.IV;
					break;

				case "Type V":
					ret = NIMSType.V;
					break;

				case "Type VI":
					ret = NIMSType.VI;
					break;

				case "Type VII":
					ret = NIMSType.VII;
					break;

				case "Type VIII":
					ret = NIMSType.VIII;
					break;

				default:
					ret = NIMSType.Other;
					break;

			}

			return ret;
		}

		public static NIMSType ToNIMSType(int NIMStype)
		{
			NIMSType ret = NIMSType.None;

			switch (NIMStype)
			{
				case 0:
					ret = NIMSType.I;
					break;

				case 1:
					ret = NIMSType.II;
					break;

				case 2:
					ret = NIMSType.III;
					break;

				case 3:
					ret = NIMSType.IV;
					break;

				case 4:
					ret = NIMSType.V;
					break;

				case 5:
					ret = NIMSType.VI;
					break;

				case 6:
					ret = NIMSType.VII;
					break;

				case 7:
					ret = NIMSType.None;
					break;

				case 8:
					ret = NIMSType.Other;
					break;

				case 9:
					ret = NIMSType.VIII;
					break;

				default:
					ret = NIMSType.None;
					break;

			}

			return ret;

		}

		public static int FromNIMSType(NIMSType nimstype)
		{
			// Starts at 7, the code for None, so an unlisted enum value encodes as None. Round
			// trip: VIII gives 9, and ToNIMSType(9) gives VIII again.
			int ret = 7;

			switch(nimstype)
			{
				case NIMSType.I:
					ret = 0;
					break;

				case NIMSType.II:
					ret = 1;
					break;

				case NIMSType.III:
					ret = 2;
					break;

				case NIMSType.IV:
					ret = 3;
					break;

				case NIMSType.V:
					ret = 4;
					break;

				case NIMSType.VI:
					ret = 5;
					break;

				case NIMSType.VII:
					ret = 6;
					break;

				case NIMSType.None:
					ret = 7;
					break;

				case NIMSType.Other:
					ret = 8;
					break;

				case NIMSType.VIII:
					ret = 9;
					break;

				default:
					ret = 7;
					break;
			}

			return ret;

		}

		#endregion

		#region ResourceCategory

		public static String ToAlternateCode(ResourceCategory resourceCategory)
		{

			return resourceCategory.GetAltCode();

		}

		public static ResourceCategory ToResourceCategory(String resourceCategory)

		{
			return resourceCategory.GetResourceCategory();
		}

		#endregion

		#region NIMSKind

		public static NIMSKind ToNIMSKind(String kind)
		{

			NIMSKind ret = NIMSKind.None;

			// Only these exact strings, including their length, map to a kind; anything else, null
			// included, gives None.
			switch (kind)
			{
				case " ":
					ret = NIMSKind.Aircraft;
					break;

				case "  ":
					ret = NIMSKind.Equipment;
					break;

				case "   ":
					ret = NIMSKind.Supplies;
					break;

				case "    ":
					ret = NIMSKind.Vehicles;
					break;

				default:
					ret = Elledor.Tags.NIMSKind.None;
					break;
			}

			return ret;
		}

		#endregion

	}
}
