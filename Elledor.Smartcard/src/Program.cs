/*
 * Console entry point that runs a read sequence against the first listed reader through
 * PIVConnection. It lists readers, opens one, verifies a PIN, reads the card-holder objects,
 * prints a one-line summary, runs each Verify check and closes. RunIClass is a second routine that
 * Main does not call. It goes through SmartcardManager instead: it casts the connection it opens
 * and sends hand-built command arrays through Transmit before closing.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;


namespace Elledor.Smartcard
{
    public class Program
    {
        static void Main(string[] args)
        {
            Run();
        }

        public static void Run()
        {
            PIVConnection pivConnection = new PIVConnection();
            string[] readers = pivConnection.GetReaders();
            // Uses the first listed reader.
            if (readers == null || readers.Length == 0)
            {
                Console.WriteLine("No smart card reader found.");
                return;
            }
            // Open must come before the PIN check and every property read below, and Close must
            // come at the end.
            pivConnection.Open(readers[0]);

            int pinRetries = -1;
            // pinRetries receives a count from VerifyPIN, and Run goes on to read data whatever
            // the outcome.
            pivConnection.VerifyPIN("123456", out pinRetries);

            PIVCardHolderUniqueId chuid = pivConnection.PIVCardHolderUniqueId;
            string data = chuid.FascnDecode;

            StringBuilder sb = new StringBuilder();
            sb.Append(" CHUID | ");
            sb.Append(chuid.FascnHex);
            sb.Append(" | ");
            sb.Append(chuid.GUIDHex);
            sb.Append(" | ");
            sb.Append(chuid.ExpireDate);

            PIVPrintedInformation pi = pivConnection.PrintedInformation;
            // A null PrintedInformation is reported as "Not Allowed" in place of the PIC fields.
            if (pi != null)
            {
                sb.Append(" | PIC | ");
                sb.Append(pi.Name);
                sb.Append(" | ");
                sb.Append(pi.EmpAffil1);
                sb.Append(" | ");
                sb.Append(pi.EmpAffil2);
                sb.Append(" | ");
                sb.Append(pi.ExpireDate);
                sb.Append(" | ");
                sb.Append(pi.AgencyCardSerialNumber);
                sb.Append(" | ");
                sb.Append(pi.IssureIdentity);
            }
            else
            {
                sb.Append("Not Allowed");
            }
            PIVCardCapabilities cardCap = pivConnection.PIVCardCapabilities;
            // The CCC fields are appended only when CardId is not empty.
            if (cardCap.CardId != string.Empty)
            {
                sb.Append(" | CCC | ");
                sb.Append(cardCap.CardId);
                sb.Append(" | ");
                sb.Append(cardCap.ContainerVersion);
                sb.Append(" | ");
                sb.Append(cardCap.GrammerVersion);
            }

            Console.WriteLine(sb.ToString());

            PIVCertForAuthentication certAuth = pivConnection.PIVCertForAuthentication;

            // Each Verify result overwrites bRes, so here only the calls themselves have an
            // effect.
            bool bRes = pivConnection.VerifyCardCapabilities();
            bRes = pivConnection.VerifyChuid();
            bRes = pivConnection.VerifyFacialImage();
            bRes = pivConnection.VerifyFingerprints();
            bRes = pivConnection.VerifyPrintedInfo();
            bRes = pivConnection.VerifySecurityObject();


            PIVFingerprints fp = pivConnection.PIVFingerprints;

            pivConnection.Close();
        }


        public static void RunIClass()
        {
            SmartcardManager iClassManager = new SmartcardManager();
            string[] readers = iClassManager.GetReaders();

            // readers must have at least three entries. OpenConnection returns null when no card
            // is present, which makes the Connect call fail. The cast throws when the connection
            // is another class, such as one of the DESFire ones.
            iClassConnection dc = (iClassConnection)iClassManager.OpenConnection(readers[2]);
            dc.Connect(readers[2]);

            Byte[] pbSendBuffer = new byte[7];
            Byte[] pbRecvBuffer = new byte[10];
            uint pbRecvLen = (uint)pbRecvBuffer.Length;


            // The three commands below differ only in byte 3 (0x04, 0x08, 0x0C). Each reply
            // overwrites pbRecvBuffer before it is formatted.
            pbSendBuffer[0] = 0x80;
            pbSendBuffer[1] = 0xA6;
            pbSendBuffer[2] = 0x01;
            pbSendBuffer[3] = 0x04;
            pbSendBuffer[4] = 0x01;
            pbSendBuffer[5] = 0x00;
            pbSendBuffer[6] = 0x08;
            
            dc.Transmit(pbSendBuffer, (uint)pbSendBuffer.Length, pbRecvBuffer, ref pbRecvLen);
            string res = PIVSmartCard.GetAsString(pbRecvBuffer);

            pbSendBuffer[3] = 0x08;
            dc.Transmit(pbSendBuffer, (uint)pbSendBuffer.Length, pbRecvBuffer, ref pbRecvLen);
            res = PIVSmartCard.GetAsString(pbRecvBuffer);

            pbSendBuffer[3] = 0x0C;
            dc.Transmit(pbSendBuffer, (uint)pbSendBuffer.Length, pbRecvBuffer, ref pbRecvLen);
            res = PIVSmartCard.GetAsString(pbRecvBuffer);

            pbSendBuffer = new byte[4];
            pbRecvBuffer = new byte[2];
            pbRecvLen = 2;
            int offset = 0;

            // Get Version
            pbSendBuffer[offset++] = 0x80;
            pbSendBuffer[offset++] = 0x88;
            pbSendBuffer[offset++] = 0x01;
            pbSendBuffer[offset++] = 0x20;
            dc.Transmit(pbSendBuffer, (uint)pbSendBuffer.Length, pbRecvBuffer, ref pbRecvLen);
            res = PIVSmartCard.GetAsString(pbRecvBuffer);


            pbSendBuffer = new byte[5];
            pbRecvBuffer = new byte[34];
            // The expected length is 32 data bytes plus two status bytes.
            pbRecvLen = 32 + 2;
            offset = 0;
            // Read block 0x13
            pbSendBuffer[offset++] = 0x80;
            pbSendBuffer[offset++] = 0xB0;     
            pbSendBuffer[offset++] = 0x00;
            pbSendBuffer[offset++] = 0x13;
            pbSendBuffer[offset++] = 0x20;
            dc.Transmit(pbSendBuffer, (uint)pbSendBuffer.Length, pbRecvBuffer, ref pbRecvLen);
            res = PIVSmartCard.GetAsString(pbRecvBuffer);

            pbSendBuffer = new byte[13];
            pbRecvBuffer = new byte[2];
            pbRecvLen = 2;
            offset = 0;
            // Write block 0x13
            pbSendBuffer[offset++] = 0x80;
            pbSendBuffer[offset++] = 0xD6;
            pbSendBuffer[offset++] = 0x00;
            pbSendBuffer[offset++] = 0x13;
            // Eight data bytes follow, the five ASCII letters and three 0xFF bytes, filling the
            // 13-byte array after its 5-byte header.
            pbSendBuffer[offset++] = 0x08;
            pbSendBuffer[offset++] = (byte)'H';
            pbSendBuffer[offset++] = (byte)'E';
            pbSendBuffer[offset++] = (byte)'L';
            pbSendBuffer[offset++] = (byte)'L';
            pbSendBuffer[offset++] = (byte)'O';
            pbSendBuffer[offset++] = 0xFF;
            pbSendBuffer[offset++] = 0xFF;
            pbSendBuffer[offset++] = 0xFF;

            dc.Transmit(pbSendBuffer, (uint)pbSendBuffer.Length, pbRecvBuffer, ref pbRecvLen);
            res = PIVSmartCard.GetAsString(pbRecvBuffer);

            // Closes through the manager that opened the connection, which disconnects the card
            // and then releases its context.
            iClassManager.CloseConnection();
        }

    }
}
