/*
 * Defines numeric result codes as short constants and turns a code into display text. Zero means
 * success, and every other declared code is negative. ReturnCodeDescription is a plain switch over
 * those constants, so a caller can pass any short and get back either the matching text or an
 * empty string. A new code is described only once it also gets a case in that switch.
 */
using System.Text;

namespace Elledor.Common.BadgePrinting
{
    /// <summary>
    /// Has only constants and one static method, so it carries no state and needs no instance.
    /// </summary>
    public class CErrorCodes
    {
        /// <summary>
        /// The single non-negative code; every other constant is below zero, so comparing with this
        /// value separates success from failure.
        /// </summary>
        public const short ITSuccess = 0;
        /// <summary>
        /// The codes fall in four ranges: -10000 to -10010, -10100 to -10110, -10200 to -10207 and
        /// -20104 to -20111. All of them fit in a short, whose minimum is -32768.
        /// </summary>
        public const short ITDeviceNotOpened = -10000;
        public const short ITDeviceInProcess = -10001;
        public const short ITNoFileName = -10002;
        public const short ITImageFileProcessFailed = -10003;
        public const short ITNoImage = -10004;
        public const short ITImageTooSmall = -10005;
        public const short ITNothingToClip = -10006;
        public const short ITNotSupported = -10007;
        public const short ITFileNotFound = -10008;
        public const short ITDesignSpoolerNotFound = -10010;
        public const short ITNoDataFiles = -10100;
        public const short ITNoBadgeFiles = -10102;
        public const short ITBadgeDataFileNotFound = -10103;
        public const short ITBadgeFileNotSelected = -10104;
        public const short ITErrorGeneratingFileName = -10105;
        public const short ITErrorProcessingSpoolFile = -10106;
        public const short ITSpoolFileNotOpened = -10107;
        public const short ITFieldNotFound = -10108;
        public const short ITDesignPathNotFound = -10109;
        public const short ITDataFileNotSelected = -10110;
        public const short ITNoLinkedBadgeDesigns = -10200;
        public const short ITNoLinkedBadgeFiles = -10201;
        public const short ITLinkedBadgeFileDataFileNotFound = -10202;
        public const short ITFileExists = -10203;
        public const short ITFileWriteFailed = -10204;
        public const short ITBadgeFileSelected = -10205;
        public const short ITLinkedBadgeDesignNotFound = -10206;
        public const short ITLinkedBadgeFileNotFound = -10207;
        public const short ITProjectNotFound = -20104;
        public const short ITBadgeNotFound = -20105;
        public const short ITEncoderNotSelected = -20106;
        public const short ITEncodingNotSelected = -20107;
        public const short ITInvalidPrinterName = -20108;
        public const short ITNoData = -20109;
        public const short ITDeviceNotReady = -20110;
        /// <summary>
        /// Declared, but no case in ReturnCodeDescription matches it, so describing -20111 yields
        /// an empty string.
        /// </summary>
        public const short ITCardIdentityCheckFailed = -20111;

        /// <summary>
        /// Maps a code to fixed English text. For example, -10002 hits the ITNoFileName case and
        /// returns "No File Name", while -20111 or an undeclared value such as 5 matches nothing
        /// and returns string.Empty. The result is never null.
        /// </summary>
        public static string ReturnCodeDescription(short error)
        {
            // The switch has no default branch, so codes without a case return this starting
            // value.
            var returnValue = string.Empty;

            // Switching directly on the constants works because they are const. If two constants
            // shared a value and both were used as case labels, the switch would not compile, so
            // every new code needs a distinct value.
            switch (error)
            {
                case ITSuccess:
                    returnValue = "Success";
                    break;
                case ITDeviceNotOpened:
                    returnValue = "Device Not Opened";
                    break;
                case ITDeviceInProcess:
                    returnValue = "Device In Process";
                    break;
                case ITNoFileName:
                    returnValue = "No File Name";
                    break;
                case ITImageFileProcessFailed:
                    returnValue = "ImageFile Process Failed";
                    break;
                case ITNoImage:
                    returnValue = "No Image";
                    break;
                case ITImageTooSmall:
                    returnValue = "Image Too Small";
                    break;
                case ITNothingToClip:
                    returnValue = "Nothing To Clip";
                    break;
                case ITNotSupported:
                    returnValue = "Not Supported";
                    break;
                case ITFileNotFound:
                    returnValue = "File Not Found";
                    break;
                case ITDesignSpoolerNotFound:
                    returnValue = "DesignSpooler Not Found";
                    break;
                case ITNoDataFiles:
                    returnValue = "No Data Files";
                    break;
                case ITNoBadgeFiles:
                    returnValue = "No Badge Files";
                    break;
                case ITBadgeDataFileNotFound:
                    returnValue = "Badge DataFile Not Found";
                    break;
                case ITBadgeFileNotSelected:
                    returnValue = "Badge File Not Selected";
                    break;
                case ITErrorGeneratingFileName:
                    returnValue = "Error Generating File Name";
                    break;
                case ITErrorProcessingSpoolFile:
                    returnValue = "Error Processing SpoolFile";
                    break;
                case ITSpoolFileNotOpened:
                    returnValue = "SpoolFile Not Opened";
                    break;
                case ITFieldNotFound:
                    returnValue = "Field Not Found";
                    break;
                case ITDesignPathNotFound:
                    returnValue = "Design Path Not Found";
                    break;
                case ITDataFileNotSelected:
                    returnValue = "DataFile Not Selected";
                    break;
                case ITNoLinkedBadgeDesigns:
                    returnValue = "No Linked Badge Designs";
                    break;
                case ITNoLinkedBadgeFiles:
                    returnValue = "No Linked Badge Files";
                    break;
                case ITLinkedBadgeFileDataFileNotFound:
                    returnValue = "Linked Badge File DataFile Not Found";
                    break;
                case ITFileExists:
                    returnValue = "File Exists";
                    break;
                case ITFileWriteFailed:
                    returnValue = "File Write Failed";
                    break;
                case ITBadgeFileSelected:
                    returnValue = "Badge File Selected";
                    break;
                case ITLinkedBadgeDesignNotFound:
                    returnValue = "Linked Badge Design Not Found";
                    break;
                case ITLinkedBadgeFileNotFound:
                    returnValue = "Linked Badge File Not Found";
                    break;
                case ITProjectNotFound:
                    returnValue = "Project Not Found";
                    break;
                case ITBadgeNotFound:
                    returnValue = "Badge Not Found";
                    break;
                case ITEncoderNotSelected:
                    returnValue = "Encoder Not Selected";
                    break;
                case ITEncodingNotSelected:
                    returnValue = "Encoding Not Selected";
                    break;
                case ITInvalidPrinterName:
                    returnValue = "Invalid Printer Name";
                    break;
                case ITNoData:
                    // Unlike most cases, which spell out the constant name with spaces, this text
                    // is phrased differently from its name.
                    returnValue = "No data to output";
                    break;
                case ITDeviceNotReady:
                    returnValue = "Device not ready";
                    break;
            }

            // Single exit point: every case only assigns and breaks, so all paths reach this
            // return.
            return returnValue;
        }
    }
}
