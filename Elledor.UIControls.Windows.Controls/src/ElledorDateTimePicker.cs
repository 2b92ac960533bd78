/*
 * Extends the WinForms DateTimePicker with stored model, table and field name strings, a dirty
 * flag, validation messages shown through an ErrorProvider, and a Value that reports
 * DateTime.MinValue when the date is empty. The constructor builds the ErrorProvider and turns on
 * the check box. It then hooks TextChanged, so each text change marks the control dirty unless the
 * private loading counter is above zero. Setting elledorValidateErrorMsg drives the error icon and
 * raises elledorValidationError. elledorClear resets the message, the value and the dirty flag in
 * that order. The date range and nullability properties are only stored; the Value clamp does not
 * read them.
 */
namespace Elledor.UIControls.Windows.Controls
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	public class ElledorDateTimePicker : DateTimePicker, IControlDateTimePicker, IControlErrorProvider, IControl, IControlDateRange
        {
            //Declarations
#region " Class "
#region   " Variables "
            private Guid _elledorGuid = new Guid();
            private string _elledorModel = string.Empty;
            private string _elledorTableName = string.Empty;
            private string _elledorTableFieldName = string.Empty;
		    private bool _elledorAutoCleanDirty = false;
            private bool _elledorIsDirty = false;
		    private bool _elledorReadOnly = false;
            private string _elledorTitle = string.Empty;
            private bool _elledorValidateActive = true;
            private string _elledorValidateErrorMsg = string.Empty;
            /// <summary>
            /// Nesting counter behind elledorIsLoading; zero means not loading, and while it is
            /// above zero TextChanged cannot mark the control dirty.
            /// </summary>
            private int _elledorIsLoading = 0;
            /// <summary>
            /// Starts as a bare Control with an empty Name, so the alignment-control getter falls
            /// back to this picker until a named control is assigned.
            /// </summary>
            private Control _elledorErrPrvdrIconAlignmentControl = new Control();
            private ErrorIconAlignment _elledorErrPrvdrIconAlignment = ErrorIconAlignment.MiddleRight;
            private int _elledorErrPrvdrIconPadding = 2;
            private System.Windows.Forms.ErrorProvider errorProvider1;
            private System.ComponentModel.IContainer components;

            /// <summary>
            /// Caller-facing range values, separate from the base MinDate/MaxDate that the Value
            /// setter clamps against.
            /// </summary>
            private DateTime _ElledorMinDate = DateTime.MinValue;
            private DateTime _ElledorMaxDate = DateTime.MaxValue;
            bool _elledorIsNullable = true;
#endregion

#region   " New "
		    /// <summary>
		    /// InitializeComponent must run first because it creates errorProvider1, which the
		    /// error properties use directly.
		    /// </summary>
		    public ElledorDateTimePicker()
		    {

			    InitializeComponent();
                // Wires the dirty tracking; every text change routes through the elledorIsDirty
                // setter and its loading check.
                this.TextChanged += new EventHandler(ElledorDateTimePicker_TextChanged);
			
		    }
#endregion
#endregion


#region " IControl Properties "

            [Category("IControl"),
               Description("Data Access Model Name.")]
            public string elledorModel
            {
                get { return _elledorModel; }
                set { _elledorModel = value; }
            }

            [Category("IControl"),
               Description("Data Access Model.Table Name.")]
            public string elledorTableName
            {
                get { return _elledorTableName; }
                set { _elledorTableName = value; }
            }

            [Category("IControl"),
               Description("Data Access Model.Table.Field Name.")]
            public string elledorTableFieldName
            {
                get { return _elledorTableFieldName; }
                set { _elledorTableFieldName = value; }
            }

            [Category("IControl"),
               Description("True: Will set IsDirty to false on setting.")]
            public bool elledorAutoCleanDirty
            {
                get { return _elledorAutoCleanDirty; }
                set { _elledorAutoCleanDirty = value; }
            }

            [Category("IControl"),
               Description("Flag indicating the contents have changed.")]
            public bool elledorIsDirty
            {
                get { return _elledorIsDirty; }
                // Clearing is always honoured, but setting true is ignored while elledorIsLoading
                // is true, so programmatic loads do not leave the control dirty.
                set
                {
                    if (value == false)
                    {
                        _elledorIsDirty = value;
                        return;
                    }
                        
                    if (elledorIsLoading == false)
                    {
                        _elledorIsDirty = value;
                        return;   
                    }
                }
            }

            [Category("IControl"),
               Description("Data is for viewing only.")]
            public bool elledorReadOnly
            {
                get { return _elledorReadOnly; }
                set { _elledorReadOnly = value; }
            }

            [Category("IControl"),
               Description("Title of contents.")]
            public string elledorTitle
            {
                get
                {
                    // An empty title falls back to the table name, so a control with only
                    // elledorTableName set still has a usable title.
                    if (_elledorTitle.Length > 0)
                        return _elledorTitle;
                    return elledorTableName;
                }
                set { _elledorTitle = value; }
            }

            [Category("IControl"),
               Description("Perform validation.")]
            public bool elledorValidateActive
            {
                get
                {
                    // A read-only control always reports validation as inactive, whatever value
                    // was stored.
                    if (_elledorReadOnly == true) return false;
                    return _elledorValidateActive;
                }
                set { _elledorValidateActive = value; }
            }

            [Category("IControl"),
               Description("Validation error message.")]
            public string elledorValidateErrorMsg
            {
                get { return _elledorValidateErrorMsg; }
                set
                {
                    // The message is stored before the design-mode check, so the designer keeps
                    // the value without touching the ErrorProvider.
                    _elledorValidateErrorMsg = value;

                    if (this.ThisDesignMode == true) return;

                    // A non-empty message sets alignment and padding before SetError so the icon
                    // appears in place; an empty string clears every error on the provider
                    // instead.
                    if (value.Length > 0)
                    {
                        errorProvider1.SetIconAlignment(elledorErrPrvdrIconAlignmentControl, elledorErrPrvdrIconAlignment);
                        errorProvider1.SetIconPadding(elledorErrPrvdrIconAlignmentControl, elledorErrPrvdrIconPadding);

                        errorProvider1.SetError(elledorErrPrvdrIconAlignmentControl, _elledorValidateErrorMsg);


                        // Subscribers receive an elledorControlError carrying the same message,
                        // after the icon has been set.
                        if (elledorValidationError != null)
                        {
                            elledorControlError myControlError = new elledorControlError();
                            myControlError.ErrorMsg = value;
                            elledorValidationError(this, myControlError);
                        }
                    }
                    else
                    {
                        this.elledorErrPrvdrClear();
                    }
                }
            }
#endregion            

            /// <summary>
            /// Assigning through the property setters clears the error icon and clamps the value to
            /// MinDate, which the Value getter then reports as DateTime.MinValue. The dirty field
            /// is reset last, directly, so that any dirty mark raised by TextChanged during the
            /// value change is undone.
            /// </summary>
            public void elledorClear()
            {
                this.elledorValidateErrorMsg = string.Empty;
                this.Value = MinDate;
                _elledorIsDirty = false;
            }

            
#region " IControlDateTimePicker properties "
            bool IControlDateTimePicker.ShowCheckBox
            {
                get { return this.ShowCheckBox; }
                set { this.ShowCheckBox = value; }
            }
            
            bool IControlDateTimePicker.Checked
            {
                get { return this.Checked; }
                set { this.Checked = value; }
            }

            DateTime IControlDateTimePicker.MinDate
            {
                get { return this.MinDate; }
                set { this.MinDate = value; }
            }

            /// <summary>
            /// Hides the base Value so that an empty date reads as DateTime.MinValue instead of a
            /// real date.
            /// </summary>
            public new DateTime Value
            {
                get
                {
                    // With the check box shown and unchecked, the date counts as empty regardless
                    // of what the base control holds.
                    if (this.ShowCheckBox == true)
                    {
                        if (this.Checked == false) return DateTime.MinValue;
                    }
                    // MinDate doubles as the empty marker. For example, with MinDate at 2020-01-01
                    // and the base value also 2020-01-01, the getter returns DateTime.MinValue.
                    if (base.MinDate.CompareTo(base.Value) == 0) return DateTime.MinValue;
                    
                    return base.Value;                    
                }
                set
                {
                    // Out-of-range values are clamped instead of rejected. DateTime.MinValue
                    // becomes MinDate, which the getter turns back into MinValue, so an empty
                    // value round-trips. A date past MaxDate is stored as MaxDate.
                    DateTime minDate = this.MinDate;
                    if (minDate.CompareTo(value) > 0)
                    {
                        base.Value = this.MinDate;
                        return;
                    }
                    else if (this.MaxDate.CompareTo(value) < 0)
                    {
                        base.Value = this.MaxDate;
                        return;
                    }
                    base.Value = value;
                    
                }

            }
                      
            DateTime IControlDateTimePicker.MaxDate
            {
                get { return this.MaxDate; }
                set { this.MaxDate = value; }
            }

            bool IControlDateTimePicker.Enabled
            {
                get { return this.Enabled; }
                set { this.Enabled = value; }
            }

#endregion

#region " Guid implementation "
            [Category("IControl"),
               Description("Control Guid.")]
            public Guid elledorGuid
            {
                get { return _elledorGuid; }
                set { _elledorGuid = value; }
            }
#endregion



#region "IControlError Properties"


        public void elledorErrPrvdrClear()
        {
            if (this.ThisDesignMode == true) return;

            errorProvider1.Clear();            
        }

        [Category("IControlErrorProvider"),
           Description("Error event Icon Alignment Control.")]
        public Control elledorErrPrvdrIconAlignmentControl
        {
            // A null control, or one whose Name is empty, resolves to this picker, so the error
            // icon always has a control to attach to.
            get { if (_elledorErrPrvdrIconAlignmentControl == null) return this; if (_elledorErrPrvdrIconAlignmentControl.Name.Length <= 0) return this; return _elledorErrPrvdrIconAlignmentControl; }
            set { _elledorErrPrvdrIconAlignmentControl = value; }
        }

        [Category("IControlErrorProvider"),
           Description("Error event Icon Alignment.")]
        public ErrorIconAlignment elledorErrPrvdrIconAlignment
        {
            get
            {
                return _elledorErrPrvdrIconAlignment;
            }
            set
            {
                _elledorErrPrvdrIconAlignment = value;
            }

        }

        [Category("IControlErrorProvider"),
           Description("Error event Icon Padding.")]
        public int elledorErrPrvdrIconPadding
        {
            get
            {
                return _elledorErrPrvdrIconPadding;
            }
            set
            {
                _elledorErrPrvdrIconPadding = value;
            }

        }          
        
        
        /// <summary>
        /// The blink style, blink rate and icon properties below store nothing of their own; they
        /// read and write the ErrorProvider directly.
        /// </summary>
        [Category("IControlErrorProvider"),
           Description("Error event Icon Blink Style.")]
        public ErrorBlinkStyle elledorErrPrvdrBlinkStyle 
        {
            get
            {
                return errorProvider1.BlinkStyle;
            }
            set
            {
                errorProvider1.BlinkStyle = value;
            }

        }

        [Category("IControlErrorProvider"),
           Description("Error event Icon Blink Rate.")]
        public int elledorErrPrvdrBlinkRate
        {
            get
            {
                return errorProvider1.BlinkRate;
            }
            set
            {
                errorProvider1.BlinkRate = value;
            }

        }       
        
        
        [Category("IControlErrorProvider"),
           Description("Error event Icon.")]
        public Icon elledorErrPrvdrIcon
        {
            get
            {
                return errorProvider1.Icon;
            }
            set
            {
                errorProvider1.Icon = value;
            }

        }

        /// <summary>
        /// Raised only from the elledorValidateErrorMsg setter, and only for a non-empty message
        /// outside design mode.
        /// </summary>
        [Category("IControlErrorProvider"),
           Description("Error event.")]
        public event EventHandler elledorValidationError;

#endregion

#region " IControlDateTimePicker implementation "
            [Category("IControlDateRange"),
              Description("Minimum entered date")]
            public DateTime ElledorMinDate
            {
                get { return _ElledorMinDate; }
                set { _ElledorMinDate = value; }

            }

            [Category("IControlDateRange"),
             Description("Maximum entered date")]
            public DateTime ElledorMaxDate
            {
                get { return _ElledorMaxDate; }
                set { _ElledorMaxDate = value; }
            }

            /// <summary>
            /// Stored for callers only. Emptiness in Value comes from the check box and MinDate,
            /// not from this flag.
            /// </summary>
            [Category("IControlDateRange"),
             Description("Allow a null entry")]
            public bool elledorIsNullable
            {
                get { return _elledorIsNullable; }
                set { _elledorIsNullable = value; }
            }
#endregion
#region " Class Functions "

            /// <summary>
            /// A counter, so loads can nest. Each true adds one and each false removes one, never
            /// going below zero, so two trues need two falses before dirty tracking resumes.
            /// </summary>
            private bool elledorIsLoading
            {
                get
                {
                    if (_elledorIsLoading == 0)
                    {
                        return false;
                    }
                    return true;
                }
                set
                {
                    if (value == true)
                    {
                        _elledorIsLoading++;
                        return;
                    }
                    if (_elledorIsLoading <= 0) return;
                    _elledorIsLoading--;
                }
            }


            /// <summary>
            /// Used to skip ErrorProvider calls while the control is hosted in the designer.
            /// </summary>
            private bool ThisDesignMode
            {
                get
                {
                    return this.DesignMode;
                }
            }

            /// <summary>
            /// A new balloon ToolTip is created on each call and shown 10 pixels right of and 40
            /// above the control's origin for 2000 ms.
            /// </summary>
            public void ShowErrorBalloon(string str)
            {
                ToolTip tt = new ToolTip();
                tt.IsBalloon = true;
                tt.Show(str, this, 10, -40, 2000);
            }


            /// <summary>
            /// Sets the property, not the field, so the loading check applies.
            /// </summary>
            private void ElledorDateTimePicker_TextChanged(object sender, EventArgs e)
            {
                elledorIsDirty = true;
            }

#endregion
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            this.ShowCheckBox = true;
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

      

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The components member variable was previously declared as Required.
            // Though the code won't break if the component member is null when Dispose is called (because Dispose is null tolerant),
            // checking for null is faster and avoids a method call.
            if (disposing && (components != null))
                components.Dispose();
            // components owns errorProvider1, since the provider was constructed with that
            // container, so disposing it also releases the provider.
            base.Dispose(disposing);
        }
	}
}
