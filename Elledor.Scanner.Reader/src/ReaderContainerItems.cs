/*
 * Declares CardContainer, a flags enum whose values combine by OR (General | Medical is 0x06), and
 * three constant container item names.
 */
using System;

namespace Elledor.Scanner.Reader
{
  [Flags]
  public enum CardContainer
  {
    None = 0x01,
    General = 0x02,
    Medical = 0x04,
    Company = 0x08
  }

  public class ReaderContainerItems
  {
    public const string ReaderContainerPersonnelBC = "PersonnelBC";
    public const string ReaderContainerMedicalBC = "MedicalBC";
    public const string ReaderContainerCompanyBC = "CompanyBC";
  }
}
