namespace Elledor.Tags
{
	/// <summary>
	/// Extension methods for the <see cref="NIMSType"/> type.
	/// </summary>
	public static class NIMSTypeExtensions
	{
		/// <summary>
		/// Gets the MO.NIMS.1.3 incident classification type reference code that corresponds
		/// to the value of the enumerated code.
		/// </summary>
		/// <returns>MO.NIMS.1.3 incident classification type reference code that corresponds
		/// to the value of the enumerated code.</returns>
		public static int GetReferenceCode(this NIMSType self)
		{
			switch(self)
			{
				case NIMSType.I:
				case NIMSType.II:
				case NIMSType.III:
				case NIMSType.IV:
				case NIMSType.V:
				case NIMSType.VI:
				case NIMSType.VII:
					return (int)self - 1;

				case NIMSType.VIII:
					return 9;

				case NIMSType.Other:
					return 8;

				default:
					return 7;
			}
		}
	}
}
