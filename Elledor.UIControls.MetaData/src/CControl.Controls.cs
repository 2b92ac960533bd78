using System;
using System.Windows.Forms;

#region Required Interfaces
using Elledor.DataAccess.Common;
#endregion

namespace Elledor.UIControls
{
    // The per-control half of CControl: InitControls(Control, ...), over the helpers MetaIControlText and
    // MetaDisplayValueMember(s).
    public static partial class CControl
    {
        /// <summary>
        /// Applies the column metadata of the given tables to ctl and to every control nested in it: a text control
        /// bound to a column of one of the tables gets its maximum length, nullability and content type; list, combo
        /// and list view controls get their display and value members. Controls bound to no given table keep their settings.
        /// </summary>
        static public void InitControls(Control ctl, params Table[] _Tables)
        {
            if (ctl == null)
            {
                return;
            }
            if (_Tables == null)
            {
                _Tables = new Table[0];
            }

            if (ctl is UIControls.IControlText)
            {
                UIControls.IControlText txt = (UIControls.IControlText)ctl;
                if (HasColumn(_Tables, txt.elledorModel, txt.elledorTableName, txt.elledorTableFieldName))
                {
                    UIControls.MetaData.MetaIControlText meta =
                        new UIControls.MetaData.MetaIControlText(txt.elledorModel, txt.elledorTableName, txt.elledorTableFieldName, _Tables);

                    txt.elledorIsNullable = meta.IsNullable;
                    if (meta.MaxLength > 0)
                    {
                        txt.MaxLength = meta.MaxLength;
                    }
                    if (meta.TextContentType != Elledor.App.Common.Validate.ContentValidationType.None)
                    {
                        txt.elledorTextContentType = meta.TextContentType;
                    }
                    if (meta.TextRegularExpression.Length > 0)
                    {
                        txt.elledorTextRegularExpression = meta.TextRegularExpression;
                    }
                }
            }

            if (ctl is UIControls.IControlListView || ctl is UIControls.IControlListBox || ctl is UIControls.IControlComboBox)
            {
                Init_DisplayValueMembers(ctl);
            }

            // User controls (incident, responder, assignment editors) fill their lists and bindings here.
            if (ctl is UIControls.IUserControl)
            {
                ((UIControls.IUserControl)ctl).elledorInit_Control();
            }

            foreach (Control child in ctl.Controls)
            {
                InitControls(child, _Tables);
            }
        }

        static private bool HasColumn(Table[] _Tables, string Model, string TableName, string TableFieldName)
        {
            if (string.IsNullOrEmpty(Model) || string.IsNullOrEmpty(TableName) || string.IsNullOrEmpty(TableFieldName))
            {
                return false;
            }
            foreach (Table oT in _Tables)
            {
                if (oT != null && oT.Model == Model && oT.TableName == TableName && oT.Columns.ContainsKey(TableFieldName))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
