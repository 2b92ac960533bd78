/*
 * Declares a callback type that takes a field name and a value and returns an object.
 */
#region Using Statements

using System;

#endregion

namespace Elledor.App.Common.Barcode
{
    #region FDIC2007 Barcode Element Delegate

    public delegate object ExternalDataProvider(string sFieldName, object oValue);

    #endregion
}
