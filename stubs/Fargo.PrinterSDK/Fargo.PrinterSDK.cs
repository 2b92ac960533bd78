// Stand-in for the Fargo printer SDK (Fargo.PrinterSDK): device software that can't be had. A plain card printer
// with a contactless encoder: Movement.MoveTo puts the (one) card at a station; the sensor string reports a card
// in the feed and at the smart-card station while it sits at the encoder. Every move is appended to
// FARGO_OUTPUT (else <temp>/Fargo)/<printer>.log. Only the members 021's ManagedPrinterControl calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace Fargo.PrinterSDK
{
    public enum Station { eCardBay1, eContactlessStation, eTop }
    public enum StationStatus { eSence_null, eSence_cardNotPresent, eSence_cardPresent }
    public enum CurrentActivity { eIdle, eMotorsHeating, ePrinting, eMovingCard }
    public enum PrinterStatus { eReady, eBusy, eError }

    public class PrinterInfo
    {
        internal static readonly Dictionary<string, Station?> CardAt = new Dictionary<string, Station?>();
        private readonly string _name;

        public PrinterInfo(string printerName) { _name = printerName; }

        private Station? Card { get { Station? s; return CardAt.TryGetValue(_name, out s) ? s : null; } }

        public PrinterStatus PrinterStatus() { return Fargo.PrinterSDK.PrinterStatus.eReady; }
        public CurrentActivity CurrentActivity() { return Fargo.PrinterSDK.CurrentActivity.eIdle; }
        public string LCDInfo { get { return Card == null ? "READY" : "CARD AT " + Card; } }

        public string SensorStatus
        {
            get
            {
                bool atEncoder = Card == Station.eContactlessStation;
                return string.Format("CIF={0};CSC={0};FLP={1}", atEncoder ? 1 : 0, atEncoder ? 5 : 0);
            }
        }

        public StationStatus StationStatus(Station station)
        {
            return Card == station ? Fargo.PrinterSDK.StationStatus.eSence_cardPresent : Fargo.PrinterSDK.StationStatus.eSence_cardNotPresent;
        }
    }

    public class Movement
    {
        private readonly string _name;

        public Movement(string printerName) { _name = printerName; }

        public void MoveTo(Station station)
        {
            // A card that reaches the output or the reject bay leaves the printer.
            PrinterInfo.CardAt[_name] = station == Station.eContactlessStation ? (Station?)station : null;
            string folder = Environment.GetEnvironmentVariable("FARGO_OUTPUT") ?? Path.Combine(Path.GetTempPath(), "Fargo");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, _name + ".log"), DateTime.Now.ToString("s") + " MoveTo " + station + Environment.NewLine);
        }
    }
}
