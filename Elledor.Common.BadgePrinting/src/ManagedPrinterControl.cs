/*
 * Wraps one Fargo card printer through Fargo.PrinterSDK so callers can read its activity, LCD
 * text, readiness, raw sensor string and contactless station state, and move a card to the
 * contactless station, card bay 1 or the top. Init must run first: until then _PrinterInfo is
 * null, so each instance query throws inside its own try block and returns its default (empty
 * string or false). Every instance method swallows exceptions this way, so a failure looks the
 * same as a negative answer. Sensor checks go through ParsedSensorStatus, which splits the
 * semicolon-separated key=value sensor string into flags and position enums.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing.Imaging;

using System.Runtime.InteropServices;
using Fargo.PrinterSDK;
using System.Drawing.Printing;

namespace Elledor.Common.BadgePrinting
{
    /// <summary>
    /// Each move builds a new Movement from the stored printer name, while status reads go through
    /// the one PrinterInfo made in Init; Dispose has an empty body and releases nothing.
    /// </summary>
    class FargoPrinterControl : IManagedPrinterControl, IDisposable
    {

        /// <summary>
        /// Null until Init runs; every status query goes through it, so calls made before Init end
        /// in a caught exception and a default result.
        /// </summary>
        PrinterInfo _PrinterInfo = null;
        /// <summary>
        /// Passed to each new Movement, so moves target the printer named in the last Init call.
        /// </summary>
        String _PrinterName = String.Empty;
        /// <summary>
        /// Holds the same value that SelectedEncoder gets and sets; no shown method reads it for
        /// any other purpose.
        /// </summary>
        string _SmartCardReaderName = string.Empty;


        public FargoPrinterControl() { }
        /// <summary>
        /// Calling Init again replaces the PrinterInfo and both names, so later calls act on the
        /// new printer.
        /// </summary>
        public void Init(string printerName, string SmartCardReaderName)
        {
            _PrinterInfo = new Fargo.PrinterSDK.PrinterInfo(printerName);
            _PrinterName = printerName;
            _SmartCardReaderName = SmartCardReaderName;


        }


        /// <summary>
        /// Writing this property changes only the stored reader name; it does not touch
        /// _PrinterInfo or the printer name.
        /// </summary>
        public string SelectedEncoder
        {
            get
            {
                return _SmartCardReaderName;
            }
            set
            {
                _SmartCardReaderName = value;
            }
        }

        /// <summary>
        /// Builds the list by probing every installed printer. A printer is kept only when its
        /// sensor string is non-null and its contactless station status is not eSence_null. Any
        /// exception for a printer, from the constructor, PrinterStatus, SensorStatus or
        /// StationStatus, skips that printer. An empty list means no printer passed, not that
        /// enumeration failed.
        /// </summary>
        public static List<string> FargoIClassPrinters()
        {
            List<string> printers = new List<string>();

            // Sizing the array from Count lets CopyTo fill it exactly from index 0.
            string[] printerNames = new string[System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count];
            System.Drawing.Printing.PrinterSettings.InstalledPrinters.CopyTo(printerNames, 0);

            foreach (string printerName in printerNames)
            {
                PrinterInfo _PrinterInfo;
                PrinterStatus pStatus;
                StationStatus sStatus;
                try
                {
                    _PrinterInfo = new Fargo.PrinterSDK.PrinterInfo(printerName);
                    pStatus = _PrinterInfo.PrinterStatus();

                    // A null sensor string ends the check for this printer before the station is
                    // queried, and the printer is left out.
                    if (_PrinterInfo.SensorStatus != null)
                    {
                        sStatus = _PrinterInfo.StationStatus(Station.eContactlessStation);
                        if (sStatus != StationStatus.eSence_null)
                            printers.Add(printerName);
                    }

                }
                catch { }

            }
            return printers;
        }


        /// <summary>
        /// True only when the current activity is eIdle or eMotorsHeating; any other activity, or
        /// an exception such as a missing Init, gives false.
        /// </summary>
        public bool PrinterReady()
        {
            bool ready = false;
            try
            {
                CurrentActivity status = _PrinterInfo.CurrentActivity();
                if (status == CurrentActivity.eIdle || status == CurrentActivity.eMotorsHeating)
                    ready = true;
            }
            catch { }
            return ready;

        }

        //Printer LCD Status
        public string PrinterLCDInfo()
        {
            // Falls back to the empty string when the LCD text cannot be read.
            string lcdinfo = string.Empty;
            try
            {
                lcdinfo = _PrinterInfo.LCDInfo;
            }
            catch { }
            return lcdinfo;
        }
        //Printer Readiness Status
        public string PrinterStatus()
        {
            // Returns the enum name of the printer status, or an empty string on any failure.
            string status = string.Empty;
            try
            {
                status = _PrinterInfo.PrinterStatus().ToString();
            }
            catch { }
            return status;
        }

        /// <summary>
        /// The raw string returned here is the input that ParsedSensorStatus splits; on failure it
        /// is empty, which parses to all-default values.
        /// </summary>
        public string PrinterSensorStatus()
        {
            string status = string.Empty;
            try
            {
                status = _PrinterInfo.SensorStatus;
            }
            catch { }
            return status;
        }

        /// <summary>
        /// An empty or unreadable sensor string leaves CIF unset, so this returns false; a parse
        /// exception is also caught and gives false.
        /// </summary>
        public bool PrinterCardInFeedSensor()
        {
            bool status = false;
            try
            {
                status = new ParsedSensorStatus(this.PrinterSensorStatus()).CardInFeedSensor;
            }
            catch { }
            return status;

        }

        /// <summary>
        /// Reports the contactless station status as its enum name, the same station query
        /// FargoIClassPrinters uses to keep a printer in its list.
        /// </summary>
        public string PrinteriCLASSStatus()
        {
            string status = string.Empty;
            try
            {
                status = _PrinterInfo.StationStatus(Station.eContactlessStation).ToString();
            }
            catch { }
            return status;

        }
        //Printer Activity Status
        public string PrinterCurrentActivity()
        {
            // Returns the enum name of the current activity, the same value PrinterReady tests, or
            // an empty string on failure.
            string status = string.Empty;
            try
            {
                status = _PrinterInfo.CurrentActivity().ToString();
            }
            catch { }
            return status;
        }

        //Move to encoder 
        public bool PrinterMoveCardToEncoder()
        {
            // Moves only when PrinterReady is true. True means MoveTo returned without throwing,
            // not that the card has arrived; PrinterCardInEncoder reads the sensor for that. False
            // means the printer was not ready or the move threw.
            bool status = false;
            try
            {
                if (this.PrinterReady())
                {
                    Movement movement = new Movement(_PrinterName);
                    movement.MoveTo(Station.eContactlessStation);
                    status = true;
                }
            }
            catch { }
            return status;
        }

        /// <summary>
        /// Unlike the move to the encoder, this skips the readiness check and calls MoveTo for card
        /// bay 1 at once.
        /// </summary>
        public bool PrinterMoveCardToReject()
        {
            bool status = false;
            try
            {
                Movement movement = new Movement(_PrinterName);
                movement.MoveTo(Station.eCardBay1);
                status = true;
            }
            catch { }
            return status;
        }


        //Card in in front of encoder
        public bool PrinterCardInEncoder()
        {
            // Reads the CSC flag from a fresh sensor string. Per the sensor notes below, CSC is
            // only valid during smart-card encoding, so at other times a false here may not mean
            // the card is absent.
            bool status = false;
            try
            {
                status = new ParsedSensorStatus(this.PrinterSensorStatus()).CSCCardSmartCardSensor;
            }
            catch { }
            return status;
        }

        /// <summary>
        /// Sends the card to the top station; failures are swallowed and no result is returned, so
        /// callers cannot tell whether the eject happened.
        /// </summary>
        public void PrinterEjectCard()
        {
            try
            {
                Movement movement = new Movement(_PrinterName);
                movement.MoveTo(Station.eTop);
            }
            catch { }

        }
        public void Dispose()
        {
        }
    }


    /// <summary>
    /// Holds one snapshot of the sensor string; every value is fixed in the constructor and exposed
    /// through read-only properties.
    /// </summary>
    public class ParsedSensorStatus
       {
           /// <summary>
           /// Members take the values 0 to 17 in declaration order, matching the 0 to 17 range the
           /// FLP case accepts; Undocumented (99) marks a missing or out-of-range value.
           /// </summary>
           public enum FlipperPositionValues
           {
	        eIDLESTATE          ,
	        eFLIP_HOMESTATE     ,
	        eLEVELSTATE         ,
	        eMAGSTATE           ,
	        eCONTACTSTATE       ,
	        eCONTACTLESSSTATE   ,                
	        eFLIPPEDSTATE       ,
	        eBACKFEEDSTATE      ,  
	        eVERTICAL_STATE     ,
	        eANGLESTATE         , 
	        eERROR_STATE        ,
	        eFLIP_IN_PROCESS    ,
	        eNULLSTATE          ,
	        eREJECT_HOPPER      ,
	        eBAY1_LEAD          ,
	        eBAY1_TRAIL         ,
	        eBAY2_LEAD          ,
	        eBAY2_TRAIL         ,
               Undocumented = 99
           }

           /// <summary>
           /// Values 0 to 5 in order, the range the PHP case accepts; Undocumented (99) means no
           /// valid value was parsed.
           /// </summary>
           public enum PrintHeadPositions
           {
               eUP,
               eGOING_UP,
               eDOWN,
               eGOING_DOWN,
               ePOS_UNDEF,
               eINITING,
               Undocumented = 99
           }

           /// <summary>
           /// Same layout as PrintHeadPositions; the TLP case accepts 0 to 5.
           /// </summary>
           public enum TransferRollerLiftPositions
           {
               eUP,
               eGOING_UP,
               eDOWN,
               eGOING_DOWN,
               ePOS_UNDEF,
               eINITING,
               Undocumented = 99
           }


           bool _CardInFeedSensor = false;
           bool _CardFlipSensor = false;
           bool _CardMagneticSensor = false;

           bool _SCOSensorCoverOpen = false;
           bool _CSCCardSmartCardSensor = false;

           bool _LaminateFilmMarkSensor = false;
           bool _FlipperInputSensor = false;
           bool _FlipperHomeSensor = false;

           bool _CardPrintPlatenSensor = false;
           bool _HopperFullSensor = false;

           bool _PrintHeadLatch = false;

           /// <summary>
           /// Starting at Undocumented lets ToString leave out the flipper line when FLP is missing
           /// or out of range.
           /// </summary>
           FlipperPositionValues _FlipperPositionValue = FlipperPositionValues.Undocumented;
           PrintHeadPositions _PrintHeadPosition = PrintHeadPositions.Undocumented;
           TransferRollerLiftPositions _TransferRollerLiftPosition = TransferRollerLiftPositions.Undocumented;

           /// <summary>
           /// Fields are split on ';' and each field on '='. Only fields with exactly two parts
           /// count, and keys and values are trimmed. A flag is true only when its value is exactly
           /// "1". Unknown keys are ignored, and a repeated key lets the last one win. Example:
           /// "CIF=1; CSC=0; FLP=5" sets CardInFeedSensor true, leaves CSCCardSmartCardSensor false
           /// and sets the flipper to eCONTACTLESSSTATE. A null input leaves every default in
           /// place.
           /// </summary>
           public ParsedSensorStatus(string sensorstatus)
           {
               if (sensorstatus != null)
               {
                  string[] SensorFields = sensorstatus.Split(new[] { ';' });
                  if (SensorFields != null)
                  {
                      foreach (string sField in SensorFields)
                      {
                          if (sField != null)
                          {
                              string[] KeyValuePair = sField.Split(new[] { '=' });
                              if (KeyValuePair != null)
                              {
                                  // A field with no '=' such as "CIF", or with two such as
                                  // "A=B=C", is skipped.
                                  if (KeyValuePair.Length == 2)
                                  {
                                      switch(KeyValuePair[0].Trim())
                                      {
                                          //This sensor is triggered when a card enters the transport.
                                          case "CIF" : _CardInFeedSensor = KeyValuePair[1].Trim().Equals("1"); break;
                                          //An index mark card is present and the printer uses this sensor to position the ribbon.
                                          case "RIB" : break;
                                          //This sensor is triggered by one laminate film index mark.
                                          case "FLM": _LaminateFilmMarkSensor = KeyValuePair[1].Trim().Equals("1"); break;
                                          //This sensor is triggered when a card in the transport reaches
                                          //the magnetic encoder/flipper.
                                          case "CFI": _FlipperInputSensor = KeyValuePair[1].Trim().Equals("1"); break;
                                          //This sensor is triggered when the flipper rotates 90 degrees counter-clockwise from the idle position.
                                          case "CFH": _FlipperHomeSensor = KeyValuePair[1].Trim().Equals("1"); break;
                                          //This sensor is triggered when an incoming card is fed
                                          //from the feeder into the transport (the area where the magnetic
                                          //encoder, print head and transfer roller are located).
                                          case "CFL": _CardFlipSensor = KeyValuePair[1].Trim().Equals("1"); break;
                                          //This sensor is triggered when a card was read with magnetic encoder.
                                          case "CMG": _CardMagneticSensor = KeyValuePair[1].Trim().Equals("1"); break;
                                          //This sensor is triggered when the printer’s top cover is opened.
                                          case "SCO": _SCOSensorCoverOpen = KeyValuePair[1].Trim().Equals("1"); break;
                                          //This sensor is triggered when the card was read with contact-smart-card reader(it’s only valid during smart-card encoding command processing).
                                          case "CSC": _CSCCardSmartCardSensor = KeyValuePair[1].Trim().Equals("1"); break;
                                          //This field indicates the position of the flipper.
                                          case "FLP": int flipperposition = int.Parse(KeyValuePair[1].Trim());
                                              // int.Parse throws on a non-numeric value, ending
                                              // construction with a FormatException that the
                                              // printer wrappers catch and turn into false; an
                                              // out-of-range number keeps the earlier value.
                                              if (flipperposition >=0 && flipperposition <= 17) 
                                                  _FlipperPositionValue = (FlipperPositionValues)flipperposition; break;
                                          //This field indicates the position of the print head.
                                          case "PHP":
                                              // Unlike FLP and TLP, TryParse is used here, so a
                                              // non-numeric value leaves the print head position
                                              // Undocumented instead of throwing.
                                              int printheadposition = -1;
                                              if (int.TryParse(KeyValuePair[1].Trim(), out printheadposition))
                                              {
                                                  if (printheadposition >= 0 && printheadposition <= 5)
                                                      _PrintHeadPosition = (PrintHeadPositions)printheadposition;
                                              }
                                              break;
                                          //This field indicates the position of the transfer roller lift.
                                          case "TLP":
                                              // As with FLP, a non-numeric value throws from
                                              // int.Parse, and a number outside 0 to 5 is ignored.
                                              int tlposition   = int.Parse(KeyValuePair[1].Trim());
                                              if (tlposition >= 0 && tlposition <= 5)
                                                  _TransferRollerLiftPosition = (TransferRollerLiftPositions)tlposition; break;
                                          //These sensors indicate the proper attachment of the external pod(s) (Product option) needed for Mag encoding. 
                                          case "L0CP"  : break;
                                          // Like RIB, these keys are matched only to be discarded;
                                          // no property exposes them.
                                          case "L0DS"  : break;
                                          case "L0BH"  : break;
                                          case "L0TH"  : break;
                                          case "L0BM"  : break;
                                          case "L0TM"  : break;
                                          //This sensor is triggered when the print platen moves to the down position. This sensor is typically used to set the card length during
                                          //the initialization routine.
                                          case "CPP"   : _CardPrintPlatenSensor = KeyValuePair[1].Trim().Equals("1"); break;
                                          //This sensor is triggered when the trailing edge of a card in the feeder has gone past the feeder’s hopper full sensor.
                                          case "HFS"   : _HopperFullSensor = KeyValuePair[1].Trim().Equals("1"); break;
                                          //This sensor indicates that the print head is correctly engaged (when the print head “catches”) and the print head motor has brought the Print platen motor to its print position.  This sensor will enter a tripped state from a open state when the print head is securely placed in the “catch” position. Printer goes to its initialized state (self-tests/initialization) after the sensor has entered this state.  When the printer is idle, the sensor can be monitored to indicate the Print Head has been shifted to an open state (i.e. the print head has been forced out of the “catch position” while in the idle state).
                                          case "PHL"   : _PrintHeadLatch = KeyValuePair[1].Trim().Equals("1"); break;
                                      }

                                  }

                              }
                          }
                          
                      }
                  }
               
               }


           }

           /// <summary>
           /// Each flag is false unless its key appeared with the value "1".
           /// </summary>
           public bool CardInFeedSensor { get { return _CardInFeedSensor; } }
           public bool CardFlipSensor { get { return _CardFlipSensor; } }
           public bool CardMagneticSensor { get { return _CardMagneticSensor; } }

           public bool SCOSensorCoverOpen { get { return _SCOSensorCoverOpen; } }
           public bool CSCCardSmartCardSensor { get { return _CSCCardSmartCardSensor; } }

           public bool LaminateFilmMarkSensor { get { return _LaminateFilmMarkSensor; } }
           public bool FlipperInputSensor { get { return _FlipperInputSensor; } }
           public bool FlipperHomeSensor { get { return _FlipperHomeSensor; } }

           public bool CardPrintPlatenSensor { get { return _CardPrintPlatenSensor; } }
           public bool HopperFullSensor { get { return _HopperFullSensor; } }

           public bool PrintHeadLatch { get { return _PrintHeadLatch; } }

           /// <summary>
           /// Undocumented unless a valid in-range value for its key was parsed.
           /// </summary>
           public FlipperPositionValues FlipperPositionValue { get { return _FlipperPositionValue; } }
           public PrintHeadPositions PrintHeadPosition { get { return _PrintHeadPosition; } }
           public TransferRollerLiftPositions TransferRollerLiftPosition { get { return _TransferRollerLiftPosition; } }


           /// <summary>
           /// Appends one CRLF-terminated line for each of eight flags that is true, in fixed
           /// order, then a flipper description unless the position is Undocumented. The laminate
           /// film, platen and latch flags and the print head and roller positions are never
           /// written. Example: "CIF=1;FLP=0" gives "Card In Feed Sensor\r\nFlipper Idle\r\n"; no
           /// set flags and no FLP give an empty string.
           /// </summary>
           public override string ToString()
           {
               System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

               if (this.SCOSensorCoverOpen)
                   strBuilder.Append(String.Format("SCOSensorCoverOpen{0}{1}",'\r','\n'));
               if (this.HopperFullSensor)
                   strBuilder.Append(String.Format("HopperFullSensor{0}{1}", '\r', '\n'));
               if (this.CardInFeedSensor)
                   strBuilder.Append(String.Format("Card In Feed Sensor{0}{1}", '\r', '\n'));
               if (this.CardMagneticSensor)
                   strBuilder.Append(String.Format("CardMagneticSensor{0}{1}", '\r', '\n'));
               if (this.CSCCardSmartCardSensor)
                   strBuilder.Append(String.Format("CSCCardSmartCardSensor{0}{1}", '\r', '\n'));
               if (this.CardFlipSensor)
                   strBuilder.Append(String.Format("CardFlipSensor{0}{1}", '\r', '\n'));
               if (this.FlipperInputSensor)
                   strBuilder.Append(String.Format("FlipperInputSensor{0}{1}", '\r', '\n'));
               if (this.FlipperHomeSensor)
                   strBuilder.Append(String.Format("FlipperHomeSensor{0}{1}", '\r', '\n'));
               
               // Every in-range value has a case below, so this check is what keeps a missing
               // position out of the text.
               if (this.FlipperPositionValue != FlipperPositionValues.Undocumented)
               {
                   switch (this.FlipperPositionValue)
                   {
                       case FlipperPositionValues.eIDLESTATE:
                           strBuilder.Append(String.Format("Flipper Idle{0}{1}", '\r', '\n'));
                           break;
                       case FlipperPositionValues.eFLIP_HOMESTATE:
                           strBuilder.Append(String.Format("Flipper Homed{0}{1}", '\r', '\n'));
                           break;
                       case FlipperPositionValues.eLEVELSTATE:
                           strBuilder.Append(String.Format("Flipper Level{0}{1}", '\r', '\n'));
                           break;
                       case FlipperPositionValues.eMAGSTATE:
                           strBuilder.Append(String.Format("Flipper Flipped to Magnetic Encoder{0}{1}", '\r', '\n'));
                           break;
                       case FlipperPositionValues.eCONTACTSTATE:
                           strBuilder.Append(String.Format("Flipper Flipped to Smart Card Contact Station{0}{1}", '\r', '\n'));
                           break;
                       case FlipperPositionValues.eCONTACTLESSSTATE:
                           strBuilder.Append(String.Format("Flipper Flipped to Contactless Station{0}{1}", '\r', '\n'));
                           break;
                       case FlipperPositionValues.eFLIPPEDSTATE:
                           strBuilder.Append(String.Format("Flipper Flipped over for 2nd side{0}{1}", '\r', '\n'));
                           break;
                        case FlipperPositionValues.eBACKFEEDSTATE:
                           strBuilder.Append(String.Format("Flipper Flipped to accept card from printer{0}{1}", '\r', '\n'));
                           break;
                        case FlipperPositionValues.eVERTICAL_STATE:
                           strBuilder.Append(String.Format("Flipper Verticle{0}{1}", '\r', '\n'));
                           break;
                        case FlipperPositionValues.eANGLESTATE:
                           strBuilder.Append(String.Format("Flipper at Custom Angle{0}{1}", '\r', '\n'));
                           break;
                        case FlipperPositionValues.eERROR_STATE:
                           strBuilder.Append(String.Format("Flipper in error condition{0}{1}", '\r', '\n'));
                           break;
                        case FlipperPositionValues.eFLIP_IN_PROCESS:
                           strBuilder.Append(String.Format("Flipper Flip in process{0}{1}", '\r', '\n'));
                           break;
                        case FlipperPositionValues.eNULLSTATE:
                           strBuilder.Append(String.Format("Flipper Invalid state{0}{1}", '\r', '\n'));
                           break;
                        case FlipperPositionValues.eREJECT_HOPPER:
                           strBuilder.Append(String.Format("Flipper Reject Hopper{0}{1}", '\r', '\n'));
                           break;
                        case FlipperPositionValues.eBAY1_LEAD:
                           strBuilder.Append(String.Format("Flipper Bay 1 Card Leading Edge first{0}{1}", '\r', '\n'));
                           break;
                        case FlipperPositionValues.eBAY1_TRAIL:
                           strBuilder.Append(String.Format("Flipper Bay 1 Card Trailing Edge first{0}{1}", '\r', '\n'));
                           break;
                        case FlipperPositionValues.eBAY2_LEAD:
                           strBuilder.Append(String.Format("Flipper Bay 2 Card Leading Edge first{0}{1}", '\r', '\n'));
                           break;
                        case FlipperPositionValues.eBAY2_TRAIL:
                           strBuilder.Append(String.Format("Flipper Bay 2 Card Trailing Edge first{0}{1}", '\r', '\n'));
                           break;
                   }

               }
               return strBuilder.ToString();
               
           }
       }

}
