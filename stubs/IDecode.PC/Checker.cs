// Stand-in for the third-party IDecode.PC SDK (ID-card decoder; cannot be had here). It keeps the
// calls 002 (Elledor.Common.IDecode) and 030 make, and does the decoding itself:
//  - AAMVA driver licence magnetic stripes (track 1 state/city/name/address, track 2 licence
//    number/expiry/birth date, track 3 postal code/sex/height/weight/hair/eyes),
//  - ISO/IEC 7813 payment cards (track 1 format B, or track 2),
//  - the 18-character Code 39 barcode of the DoD Common Access Card.
// INS employee authorisation cards are not decoded (no layout known). The licence answers
// "unregistered" (3) and no key registers, so the product's IDecode licence check stays in force.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;

namespace IDecode.PC
{
    public class Checker
    {
        const int LICENSE_UNREGISTERED = 3;
        const int REGISTRATION_ERROR = -1;
        const int ERR_NOT_SETUP = -1;
        const int ERR_NOT_IDENTIFIED = -2;

        class TrackDef { public int Number; public List<string> Starts = new List<string>(); public string End = "?"; }

        List<TrackDef> _tracks;
        List<string> _cardTypes;

        public stAllData AllData { get; private set; }
        public stCCItems CreditCardItems { get; private set; }
        public stDODItems MilitaryCardItems { get; private set; }
        public stINSEmpAuthItems INSEmployeeAuthItems { get; private set; }

        public Checker()
        {
            Clear();
        }

        public int LicenseStatus() { return LICENSE_UNREGISTERED; }

        public int RegistrationKey(out string key)
        {
            key = null;
            return REGISTRATION_ERROR;
        }

        public int RegisterIDecode(string key) { return REGISTRATION_ERROR; }

        /// <summary>
        /// Reads the track layout (e.g. 1,T1,S"%",D,E"?",T2,...) and the card kinds (e.g. DL,CC,DOD,INS).
        /// Returns 0, or 1 for a bad layout, 2 for an unknown card kind.
        /// </summary>
        public int Setup(string trackFormat, string cardTypes)
        {
            if (trackFormat == null || cardTypes == null) return 1;
            var tracks = new List<TrackDef>();
            TrackDef current = null;
            foreach (Match m in Regex.Matches(trackFormat, "(?<tok>[^,\"]*(\"[^\"]*\")?)(,|$)"))
            {
                string tok = m.Groups["tok"].Value.Trim();
                if (tok.Length == 0) continue;
                if (Regex.IsMatch(tok, "^T[1-3]$")) { current = new TrackDef { Number = tok[1] - '0' }; tracks.Add(current); }
                else if (current == null) continue;
                else if (tok.StartsWith("S\"") && tok.EndsWith("\"") && tok.Length > 3) current.Starts.Add(tok.Substring(2, tok.Length - 3));
                else if (tok.StartsWith("E\"") && tok.EndsWith("\"") && tok.Length > 3) current.End = tok.Substring(2, tok.Length - 3);
                else if (tok != "D") return 1;
            }
            if (tracks.Count == 0 || tracks.Exists(t => t.Starts.Count == 0)) return 1;
            var types = new List<string>();
            foreach (var t in cardTypes.Split(','))
            {
                string k = t.Trim().ToUpperInvariant();
                if (k != "DL" && k != "CC" && k != "DOD" && k != "INS") return 2;
                types.Add(k);
            }
            _tracks = tracks;
            _cardTypes = types;
            return 0;
        }

        /// <summary>
        /// Decodes one read. Returns 0 when a card of a configured kind was found (the results are
        /// then in AllData and the per-kind items), -1 before Setup, -2 when nothing is identified.
        /// </summary>
        public int ProcessData(string data)
        {
            Clear();
            if (_tracks == null) return ERR_NOT_SETUP;
            if (string.IsNullOrEmpty(data)) return ERR_NOT_IDENTIFIED;

            var t = SplitTracks(data);
            string t1, t2, t3;
            t.TryGetValue(1, out t1); t.TryGetValue(2, out t2); t.TryGetValue(3, out t3);

            if (t1 != null && t1.StartsWith("B") && t1.IndexOf('^') > 0 && Enabled("CC"))
                return DecodeCreditCard(t1, t2);
            if (t1 == null && t2 != null && Regex.IsMatch(t2, @"^\d{12,19}=\d{4}") && !t2.StartsWith("636") && Enabled("CC"))
                return DecodeCreditCard(null, t2);
            if ((t1 != null || t2 != null) && Enabled("DL"))
                return DecodeDriverLicense(t1, t2, t3);
            string bc = data.Trim();
            if (t.Count == 0 && Regex.IsMatch(bc, "^[0-9A-Z]{18}$") && Enabled("DOD"))
                return DecodeCac(bc);
            return ERR_NOT_IDENTIFIED;
        }

        bool Enabled(string kind) { return _cardTypes.Contains(kind); }

        Dictionary<int, string> SplitTracks(string data)
        {
            var found = new Dictionary<int, string>();
            int pos = 0;
            foreach (var td in _tracks)
            {
                while (pos < data.Length && char.IsWhiteSpace(data[pos])) pos++;
                string start = td.Starts.Find(s => string.CompareOrdinal(data, pos, s, 0, s.Length) == 0);
                if (start == null) continue;
                int end = data.IndexOf(td.End, pos + start.Length, StringComparison.Ordinal);
                if (end < 0) end = data.Length;
                found[td.Number] = data.Substring(pos + start.Length, end - pos - start.Length);
                pos = Math.Min(data.Length, end + td.End.Length);
            }
            return found;
        }

        int DecodeDriverLicense(string t1, string t2, string t3)
        {
            var d = Blank<stAllData>();
            d.CardType = _cardTypes.IndexOf("DL");
            d.Issuer = string.Empty;
            if (t1 != null && t1.Length > 2)
            {
                d.Issuer = t1.Substring(0, 2);
                string[] f = t1.Substring(2).Split('^');
                string city = f[0], name = f.Length > 1 ? f[1] : string.Empty, addr = f.Length > 2 ? f[2] : string.Empty;
                // Fixed widths when a field fills its length and has no '^': city 13, name 35.
                if (f.Length == 1 && city.Length > 13) { name = city.Substring(13); city = city.Substring(0, 13); if (name.Length > 35) { addr = name.Substring(35); name = name.Substring(0, 35); } }
                string[] n = name.Split('$');
                d.Name.Last = Info(n.Length > 0 ? n[0] : null);
                d.Name.First = Info(n.Length > 1 ? n[1] : null);
                d.Name.Middle = Info(n.Length > 2 ? n[2] : null);
                d.Name.Suffix = Info(n.Length > 3 ? n[3] : null);
                string[] a = addr.Split('$');
                d.MailAddress.Line1 = a[0].Trim();
                d.MailAddress.Line2 = a.Length > 1 ? a[1].Trim() : string.Empty;
                d.MailAddress.City = Info(city);
                d.MailAddress.State = Info(d.Issuer);
                d.MailAddress.Status = d.MailAddress.Line1.Length > 0 ? 0 : 1;
            }
            if (t2 != null)
            {
                var m = Regex.Match(t2, @"^(?<iin>\d{6})(?<id>\d{1,13})=(?<exp>\d{4})(?<dob>\d{8})?(?<over>\d{0,5})");
                if (m.Success)
                {
                    d.Id = Info(m.Groups["id"].Value + m.Groups["over"].Value);
                    DateTime dob;
                    bool hasDob = DateTime.TryParseExact(m.Groups["dob"].Value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dob);
                    if (hasDob) d.BirthDate = Info(dob.ToString("MMddyyyy", CultureInfo.InvariantCulture));
                    d.ExpiryDate = Info(AamvaExpiry(m.Groups["exp"].Value, hasDob ? dob : (DateTime?)null));
                }
            }
            if (t3 != null && t3.Length >= 29)
            {
                // version, security version, postal code(11), class(2), restrictions(10), endorsements(4), sex, height, weight, hair, eyes
                d.MailAddress.Zip = Info(t3.Substring(2, 11).Trim());
                string rest = t3.Substring(29);
                if (rest.Length >= 1) d.Sex = Info(rest[0] == '1' ? "M" : rest[0] == '2' ? "F" : null);
                int ftin, lbs;
                if (rest.Length >= 4 && int.TryParse(rest.Substring(1, 3), out ftin))
                    d.Height = new stHeight { Status = 0, Centimeters = Math.Round((ftin / 100 * 12 + ftin % 100) * 2.54, 1).ToString(CultureInfo.CurrentCulture) };
                if (rest.Length >= 7 && int.TryParse(rest.Substring(4, 3), out lbs))
                    d.Weight = new stWeight { Status = 0, Kilos = Math.Round(lbs * 0.45359237, 1).ToString(CultureInfo.CurrentCulture) };
                if (rest.Length >= 10) d.Hair = Color(rest.Substring(7, 3));
                if (rest.Length >= 13) d.Eye = Color(rest.Substring(10, 3));
            }
            if (d.Id.Status != 0 && d.Name.Last.Status != 0) return ERR_NOT_IDENTIFIED;
            AllData = d;
            return 0;
        }

        static string AamvaExpiry(string yymm, DateTime? dob)
        {
            int yy = int.Parse(yymm.Substring(0, 2)), mm = int.Parse(yymm.Substring(2, 2));
            int year = 2000 + yy;
            if (mm == 77) return "01319999";                       // does not expire
            if (mm == 99 && dob.HasValue) mm = dob.Value.Month;      // on the birthday
            else if (mm == 88 && dob.HasValue) mm = dob.Value.Month; // end of the birth month
            if (mm < 1 || mm > 12) return null;
            int day = (yymm.EndsWith("99") && dob.HasValue) ? Math.Min(dob.Value.Day, DateTime.DaysInMonth(year, mm)) : DateTime.DaysInMonth(year, mm);
            return new DateTime(year, mm, day).ToString("MMddyyyy", CultureInfo.InvariantCulture);
        }

        int DecodeCreditCard(string t1, string t2)
        {
            var c = Blank<stCCItems>();
            string pan = null, exp = null;
            if (t1 != null)
            {
                string[] f = t1.Substring(1).Split('^');
                pan = f[0].Replace(" ", "");
                if (f.Length > 1)
                {
                    string[] nm = f[1].Trim().Split('/');
                    string last = nm[0].Trim(), rest = nm.Length > 1 ? nm[1].Trim() : string.Empty;
                    int dot = rest.IndexOf('.');
                    if (dot >= 0) rest = rest.Substring(0, dot);
                    string[] fm = rest.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    c.Name = new stCCName { Status = last.Length > 0 ? 0 : 1, Last = last, First = fm.Length > 0 ? fm[0] : string.Empty, Middle = fm.Length > 1 ? fm[1] : string.Empty };
                }
                if (f.Length > 2 && f[2].Length >= 4) exp = f[2].Substring(0, 4);
            }
            else
            {
                int eq = t2.IndexOf('=');
                pan = t2.Substring(0, eq);
                exp = t2.Substring(eq + 1, 4);
            }
            if (!Luhn(pan)) return ERR_NOT_IDENTIFIED;
            c.Account = Info(pan);
            c.Issuer = Info(CardIssuer(pan));
            int yy, mm;
            if (exp != null && int.TryParse(exp.Substring(0, 2), out yy) && int.TryParse(exp.Substring(2, 2), out mm) && mm >= 1 && mm <= 12)
                c.Expiration = new stCCExpiration { Status = 0, Date = new DateTime(2000 + yy, mm, DateTime.DaysInMonth(2000 + yy, mm)).ToString("MMddyyyy", CultureInfo.InvariantCulture) };
            CreditCardItems = c;
            var all = Blank<stAllData>();
            all.CardType = _cardTypes.IndexOf("CC");
            all.Issuer = c.Issuer.Text;
            all.Id = c.Account;
            all.Name.First = Info(c.Name.First); all.Name.Middle = Info(c.Name.Middle); all.Name.Last = Info(c.Name.Last);
            AllData = all;
            return 0;
        }

        static bool Luhn(string pan)
        {
            if (pan == null || !Regex.IsMatch(pan, @"^\d{12,19}$")) return false;
            int sum = 0;
            for (int i = 0; i < pan.Length; i++)
            {
                int dgt = pan[pan.Length - 1 - i] - '0';
                if (i % 2 == 1) { dgt *= 2; if (dgt > 9) dgt -= 9; }
                sum += dgt;
            }
            return sum % 10 == 0;
        }

        static string CardIssuer(string pan)
        {
            if (pan.StartsWith("4")) return "VISA";
            if (Regex.IsMatch(pan, "^(5[1-5]|2[2-7])")) return "MASTERCARD";
            if (Regex.IsMatch(pan, "^3[47]")) return "AMERICAN EXPRESS";
            if (Regex.IsMatch(pan, "^(6011|65)")) return "DISCOVER";
            return "UNKNOWN";
        }

        int DecodeCac(string bc)
        {
            // version(1), person designator (6, base 32), designator type(1), EDIPI (7, base 32),
            // personnel category(1), branch(1), card instance(1)
            var d = Blank<stDODItems>();
            long pdi, edipi;
            if (!Base32(bc.Substring(1, 6), out pdi) || !Base32(bc.Substring(8, 7), out edipi)) return ERR_NOT_IDENTIFIED;
            d.CardInfo.Version = Info(bc.Substring(0, 1));
            d.PersonalInfo.PDI = Info(pdi.ToString(CultureInfo.InvariantCulture));
            d.PersonalInfo.PDIType = Info(bc.Substring(7, 1));
            d.PersonalInfo.EDIPI = Info(edipi.ToString(CultureInfo.InvariantCulture));
            d.ServiceInfo.Category = Info(bc.Substring(15, 1));
            d.ServiceInfo.Branch = Info(bc.Substring(16, 1));
            d.ServiceInfo.Benefits.Status = 1;
            MilitaryCardItems = d;
            var all = Blank<stAllData>();
            all.CardType = _cardTypes.IndexOf("DOD");
            all.Issuer = "DOD";
            all.Id = d.PersonalInfo.EDIPI;
            AllData = all;
            return 0;
        }

        static bool Base32(string s, out long value)
        {
            value = 0;
            foreach (char ch in s)
            {
                int v = ch >= '0' && ch <= '9' ? ch - '0' : ch >= 'A' && ch <= 'V' ? ch - 'A' + 10 : -1;
                if (v < 0) return false;
                value = value * 32 + v;
            }
            return true;
        }

        static stInfo Info(string text)
        {
            text = text == null ? null : text.Trim();
            return string.IsNullOrEmpty(text) ? new stInfo { Status = 1 } : new stInfo { Status = 0, Text = text };
        }

        static stColor Color(string code)
        {
            code = code.Trim();
            return code.Length == 0 ? new stColor { Status = 1 } : new stColor { Status = 0, Color = code };
        }

        void Clear()
        {
            var all = Blank<stAllData>();
            all.CardType = -1;
            all.Issuer = string.Empty;
            AllData = all;
            CreditCardItems = Blank<stCCItems>();
            MilitaryCardItems = Blank<stDODItems>();
            INSEmployeeAuthItems = Blank<stINSEmpAuthItems>();
        }

        /// <summary>A structure whose every Status field (at any depth) reads "absent" (1).</summary>
        static T Blank<T>() where T : struct
        {
            return (T)Blank(typeof(T));
        }

        static object Blank(Type t)
        {
            object o = Activator.CreateInstance(t);
            foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.Name == "Status" && f.FieldType == typeof(int)) f.SetValue(o, 1);
                else if (f.FieldType.IsValueType && !f.FieldType.IsPrimitive && f.FieldType.Namespace == typeof(Checker).Namespace)
                    f.SetValue(o, Blank(f.FieldType));
            }
            return o;
        }
    }
}
