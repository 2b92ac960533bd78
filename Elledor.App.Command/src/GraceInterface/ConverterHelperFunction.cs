/*
 * Provides one-way WPF value converters that turn a GraceDeviceFlags value into a button
 * background brush, a status label or an enabled flag. Three status fields, RollCall, Par and
 * AutoPar, each get a normal, mouse-over and click brush converter that share the same four status
 * cases, and Par and AutoPar also get a label converter. Each Convert casts the bound value with
 * as, so null or any other type falls back to that converter's default. Each ConvertBack throws,
 * so bindings must not write back. The last three converters derive a bool from the Alarm and
 * Online fields.
 */
namespace Elledor.App.GraceInterface {
    using System;
    using System.Globalization;
	using System.Windows.Data;
	using System.Windows.Media;

    /// <summary>
    /// Converts RollCall to the resting background. Each of the four status values maps to the same
    /// hex string here as in FlagsPARToNormalBackground and FlagsAutoPARToNormalBackground.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(Brush))]
    public sealed class FlagsRollCallToNormalBackground : IValueConverter {
        /// <summary>
        /// Starts from a default brush and replaces it only when RollCall equals one of four exact
        /// values. Because == is used, a value with an extra or missing bit, such as Commanded with
        /// Received but without Sent, keeps the default.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var returnBrush = new SolidColorBrush{};
			var flags = value as GraceDeviceFlags;
			var converter = new BrushConverter();

			// BrushConverter parses the hex string into a new brush on every call. The cast to
			// SolidColorBrush holds because a plain color string yields a solid brush.
			returnBrush = (SolidColorBrush)converter.ConvertFrom("#33919191");
			// A null value, or a value that is not a GraceDeviceFlags, reaches this empty branch
			// and keeps the default brush.
			if (flags == null) {
			}
			else {
				if ((flags.RollCall == RollCallStatus.Acknowledged)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#009846");
				}
				else if (flags.RollCall == (RollCallStatus.Commanded | RollCallStatus.Sent | RollCallStatus.Received)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#4850D3");
				}
				else if (flags.RollCall == (RollCallStatus.Commanded | RollCallStatus.Sent)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#E60E16");
				}
				else if (flags.RollCall == (RollCallStatus.Commanded)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#FFE900");
				}
			}

			return returnBrush;
        }
        /// <summary>
        /// Throws on every call, so any binding using this converter must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Mouse-over variant with the same four RollCall cases and the same fallback rules as
    /// FlagsRollCallToNormalBackground. Only the hex string chosen for each case differs.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(Brush))]
    public sealed class FlagsRollCallToMouseOverBackground : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var returnBrush = new SolidColorBrush{};
			var flags = value as GraceDeviceFlags;
			var converter = new BrushConverter();

			returnBrush = (SolidColorBrush)converter.ConvertFrom("#E4E4E4");
			if (flags == null) {
			}
			else {
				if ((flags.RollCall == RollCallStatus.Acknowledged)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#00E56C");
				}
				else if (flags.RollCall == (RollCallStatus.Commanded | RollCallStatus.Sent | RollCallStatus.Received)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#9498E5");
				}
				else if (flags.RollCall == (RollCallStatus.Commanded | RollCallStatus.Sent)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#FF7579");
				}
				else if (flags.RollCall == (RollCallStatus.Commanded)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#FFF180");
				}
			}

			return returnBrush;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Click variant of the RollCall brush. Its cases match the normal and mouse-over converters,
    /// so a button's three visual states change at the same status values.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(Brush))]
    public sealed class FlagsRollCallToClickBackground : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var returnBrush = new SolidColorBrush{};
			var flags = value as GraceDeviceFlags;
			var converter = new BrushConverter();

			returnBrush = (SolidColorBrush)converter.ConvertFrom("#6C6C6C");
			if (flags == null) {
			}
			else {
				if ((flags.RollCall == RollCallStatus.Acknowledged)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#005624");
				}
				else if (flags.RollCall == (RollCallStatus.Commanded | RollCallStatus.Sent | RollCallStatus.Received)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#21266D");
				}
				else if (flags.RollCall == (RollCallStatus.Commanded | RollCallStatus.Sent)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#750306");
				}
				else if (flags.RollCall == (RollCallStatus.Commanded)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#817500");
				}
			}

			return returnBrush;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Turns Par into a button label. A null value, a non-flags value or any unlisted Par value
    /// shows "Start", and each of the four exact combinations shows an abbreviated stage.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(string))]
    public sealed class FlagsPARToString : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var returnString = "Start";
			var flags = value as GraceDeviceFlags;

			if (flags == null) {
			}
			else if (flags.Par == ParStatus.Acknowledged) {
				returnString = "PAR ACK";
			}
			else if (flags.Par == (ParStatus.Commanded | ParStatus.Sent | ParStatus.Received)) {
				returnString = "PAR RCV";
			}
			else if (flags.Par == (ParStatus.Commanded | ParStatus.Sent)) {
				returnString = "PAR SNT";
			}
			else if (flags.Par == ParStatus.Commanded) {
				returnString = "PAR CMD";
			}

			return returnString;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Par copy of FlagsRollCallToNormalBackground with identical hex strings per case. Only the
    /// tested field differs.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(Brush))]
    public sealed class FlagsPARToNormalBackground : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var returnBrush = new SolidColorBrush{};
			var flags = value as GraceDeviceFlags;
			var converter = new BrushConverter();

			returnBrush = (SolidColorBrush)converter.ConvertFrom("#33919191");
			if (flags == null) {
			}
			else {
				if ((flags.Par == ParStatus.Acknowledged)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#009846");
				}
				else if (flags.Par == (ParStatus.Commanded | ParStatus.Sent | ParStatus.Received)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#4850D3");
				}
				else if (flags.Par == (ParStatus.Commanded | ParStatus.Sent)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#E60E16");
				}
				else if (flags.Par == (ParStatus.Commanded)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#FFE900");
				}
			}

			return returnBrush;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Par copy of the RollCall mouse-over converter, with the same cases and hex strings.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(Brush))]
    public sealed class FlagsPARToMouseOverBackground : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var returnBrush = new SolidColorBrush{};
			var flags = value as GraceDeviceFlags;
			var converter = new BrushConverter();

			returnBrush = (SolidColorBrush)converter.ConvertFrom("#E4E4E4");
			if (flags == null) {
			}
			else {
				if ((flags.Par == ParStatus.Acknowledged)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#00E56C");
				}
				else if (flags.Par == (ParStatus.Commanded | ParStatus.Sent | ParStatus.Received)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#9498E5");
				}
				else if (flags.Par == (ParStatus.Commanded | ParStatus.Sent)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#FF7579");
				}
				else if (flags.Par == (ParStatus.Commanded)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#FFF180");
				}
			}

			return returnBrush;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Par copy of the RollCall click converter, with the same cases and hex strings.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(Brush))]
    public sealed class FlagsPARToClickBackground : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var returnBrush = new SolidColorBrush{};
			var flags = value as GraceDeviceFlags;
			var converter = new BrushConverter();

			returnBrush = (SolidColorBrush)converter.ConvertFrom("#6C6C6C");
			if (flags == null) {
			}
			else {
				if ((flags.Par == ParStatus.Acknowledged)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#005624");
				}
				else if (flags.Par == (ParStatus.Commanded | ParStatus.Sent | ParStatus.Received)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#21266D");
				}
				else if (flags.Par == (ParStatus.Commanded | ParStatus.Sent)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#750306");
				}
				else if (flags.Par == (ParStatus.Commanded)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#817500");
				}
			}

			return returnBrush;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// AutoPar label converter. Unlike FlagsPARToString, its fallback is an empty label, so null,
    /// non-flags and unlisted values show no text.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(string))]
    public sealed class FlagsAutoPARToString : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var returnString = "";
			var flags = value as GraceDeviceFlags;

			if (flags == null) {
			}
			else if (flags.AutoPar == AutoParStatus.Acknowledged) {
				returnString = "APAR ACK";
			}
			else if (flags.AutoPar == (AutoParStatus.Commanded | AutoParStatus.Sent | AutoParStatus.Received)) {
				returnString = "APAR RCV";
			}
			else if (flags.AutoPar == (AutoParStatus.Commanded | AutoParStatus.Sent)) {
				returnString = "APAR SNT";
			}
			else if (flags.AutoPar == (AutoParStatus.Commanded)) {
				returnString = "APAR CMD";
			}

			return returnString;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The AutoPar brush converters differ from the RollCall and Par ones only in their default.
    /// The default is the freshly created brush with its Color set to Colors.Transparent, not a
    /// parsed hex string.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(Brush))]
    public sealed class FlagsAutoPARToNormalBackground : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var returnBrush = new SolidColorBrush{};
			var flags = value as GraceDeviceFlags;
			var converter = new BrushConverter();

			// The initial brush is kept and made transparent here. An unmatched or null value
			// therefore yields a transparent background rather than a parsed color.
			returnBrush.Color = Colors.Transparent;
			if (flags == null) {
			}
			else {
				if ((flags.AutoPar == AutoParStatus.Acknowledged)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#009846");
				}
				else if (flags.AutoPar == (AutoParStatus.Commanded | AutoParStatus.Sent | AutoParStatus.Received)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#4850D3");
				}
				else if (flags.AutoPar == (AutoParStatus.Commanded | AutoParStatus.Sent)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#E60E16");
				}
				else if (flags.AutoPar == (AutoParStatus.Commanded)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#FFE900");
				}
			}

			return returnBrush;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Mouse-over AutoPar brush. It uses the same transparent default as the normal variant and the
    /// same hex strings as the other mouse-over converters.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(Brush))]
    public sealed class FlagsAutoPARToMouseOverBackground : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var returnBrush = new SolidColorBrush{};
			var flags = value as GraceDeviceFlags;
			var converter = new BrushConverter();

			returnBrush.Color = Colors.Transparent;
			if (flags == null) {
			}
			else {
				if ((flags.AutoPar == AutoParStatus.Acknowledged)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#00E56C");
				}
				else if (flags.AutoPar == (AutoParStatus.Commanded | AutoParStatus.Sent | AutoParStatus.Received)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#9498E5");
				}
				else if (flags.AutoPar == (AutoParStatus.Commanded | AutoParStatus.Sent)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#FF7579");
				}
				else if (flags.AutoPar == (AutoParStatus.Commanded)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#FFF180");
				}
			}

			return returnBrush;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Click AutoPar brush. It uses the same transparent default and the same hex strings as the
    /// other click converters.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(Brush))]
    public sealed class FlagsAutoPARToClickBackground : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var returnBrush = new SolidColorBrush{};
			var flags = value as GraceDeviceFlags;
			var converter = new BrushConverter();

			returnBrush.Color = Colors.Transparent;
			if (flags == null) {
			}
			else {
				if ((flags.AutoPar == AutoParStatus.Acknowledged)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#005624");
				}
				else if (flags.AutoPar == (AutoParStatus.Commanded | AutoParStatus.Sent | AutoParStatus.Received)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#21266D");
				}
				else if (flags.AutoPar == (AutoParStatus.Commanded | AutoParStatus.Sent)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#750306");
				}
				else if (flags.AutoPar == (AutoParStatus.Commanded)) {
					returnBrush = (SolidColorBrush)converter.ConvertFrom("#817500");
				}
			}

			return returnBrush;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Enables a button only while Alarm equals Alarm, HeatAlarm, NoMotion or Panic. Each test uses
    /// ==, so any other value, including a bitwise combination of these, leaves the button
    /// disabled.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(bool))]
    public sealed class FlagsAlarmToButtonEnabled : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var returnBool = false;
			var flags = value as GraceDeviceFlags;

			if (flags != null) {
				if ((flags.Alarm == AlarmStatus.Alarm) || (flags.Alarm == AlarmStatus.HeatAlarm) || (flags.Alarm == AlarmStatus.NoMotion) || (flags.Alarm == AlarmStatus.Panic)) {
					returnBool = true;
				}
			}

			return returnBool;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Unlike the alarm converter, this one tests single bits. The button is enabled when
    /// LowBattery or NoSignal is set in Online, whatever other bits are also set.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(bool))]
    public sealed class FlagsWarningToButtonEnabled : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var returnBool = false;
			var flags = value as GraceDeviceFlags;

			if (flags != null) {
				// Masks Online with each flag and compares the result as a byte. For example,
				// Online | LowBattery masked with LowBattery gives LowBattery, so the result is
				// true.
				if (((byte)(flags.Online & OnlineStatus.LowBattery) == (byte)OnlineStatus.LowBattery) || ((byte)(flags.Online & OnlineStatus.NoSignal) == (byte)OnlineStatus.NoSignal)) {
					returnBool = true;
				}
			}

			return returnBool;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Enables a button when the Online bit is set in the Online field. The &amp;&amp;
    /// short-circuits, so a null or non-flags value returns false without reading Online.
    /// </summary>
    [ValueConversion(typeof(GraceDeviceFlags), typeof(bool))]
    public sealed class ButtonEnabled : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var returnBool = false;
			var flags = value as GraceDeviceFlags;

			if (flags != null && (byte)(flags.Online & OnlineStatus.Online) == (byte)OnlineStatus.Online) {
				returnBool = true;
			}

			return returnBool;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
