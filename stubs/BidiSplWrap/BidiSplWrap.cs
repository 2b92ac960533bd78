// Stand-in for the Datacard bidi spooler wrapper (BidiSplWrap): Windows printer bidi software that can't be had.
// A plain printer that answers the bidi commands 021's DatacardPrinterControl sends, with XML elements named as the fields
// its dxp01sdk.Util parser reads: a job starts with a new printer job id, parks the card at the smart-card unit,
// and reports "JobSucceeded" once resumed. Every command is appended to BIDI_OUTPUT (else <temp>/Bidi)/<printer>.log.
using System;
using System.IO;

public class BidiSplWrap
{
    private static int _nextJob = 1;
    private string _printer;
    private int _job;
    private string _jobState = "JobActive";

    public void BindDevice(string printerName) { _printer = printerName; Log("BindDevice"); }
    public void UnbindDevice() { Log("UnbindDevice"); _printer = null; }

    public string GetPrinterData(string command) { return GetPrinterData(command, null); }

    public string GetPrinterData(string command, string input)
    {
        Log(command + " " + input);
        if (command.Contains("PrinterOptions"))
            return "<?xml version=\"1.0\"?><PrinterInfo><PrinterStatus>2</PrinterStatus><PrinterModel>StandIn</PrinterModel><Smartcard>Installed</Smartcard></PrinterInfo>";
        if (command.Contains("JobStatus"))
            return string.Format("<?xml version=\"1.0\"?><JobStatus><ClientID>standin</ClientID><WindowsJobID>0</WindowsJobID><PrinterJobID>{0}</PrinterJobID><JobState>{1}</JobState><JobRestartCount>0</JobRestartCount></JobStatus>", _job, _jobState);
        return "";
    }

    public string SetPrinterData(string command) { return SetPrinterData(command, null); }

    public string SetPrinterData(string command, string input)
    {
        Log(command + " " + input);
        if (command.Contains("StartJob")) { _job = _nextJob++; _jobState = "JobActive"; }
        if (command.Contains("Action:Set") && input != null && input.Contains("<Action>101</Action>")) _jobState = "JobSucceeded";
        if (command.Contains("Action:Set") && input != null && input.Contains("<Action>100</Action>")) _jobState = "JobCancelled";
        return string.Format("<?xml version=\"1.0\"?><PrinterStatus><ClientID>standin</ClientID><WindowsJobID>0</WindowsJobID><PrinterJobID>{0}</PrinterJobID><ErrorCode>0</ErrorCode><ErrorSeverity>0</ErrorSeverity><ErrorString></ErrorString><PrinterData></PrinterData></PrinterStatus>", _job);
    }

    private void Log(string line)
    {
        string folder = Environment.GetEnvironmentVariable("BIDI_OUTPUT") ?? Path.Combine(Path.GetTempPath(), "Bidi");
        Directory.CreateDirectory(folder);
        File.AppendAllText(Path.Combine(folder, (_printer ?? "unbound") + ".log"), DateTime.Now.ToString("s") + " " + line + Environment.NewLine);
    }
}
