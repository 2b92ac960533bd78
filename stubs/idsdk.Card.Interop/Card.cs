// Stand-in for the Datacard ID Works card SDK (idsdk.Card.Interop): device software that can't be had.
// A card design read from IDWORKS_CARDS/<project>/<card>.fields (one "NAME,x1,y1,x2,y2" line per field); a
// card with no such file has no fields.
using System;
using System.Collections.Generic;
using System.IO;

namespace idsdk.Card.Interop
{
    public enum CardIfc : short { CARD_FLD_NAME = 1, FLD_FLDTYPE = 2, FLD_X1 = 3, FLD_Y1 = 4, FLD_X2 = 5, FLD_Y2 = 6 }

    public interface ICard2
    {
        void Initialize();
        void SetCardByName(string project, string card);
        short GetFieldCount();
        short GetFieldID(short index);
        object GetFieldInfo(short fieldID, short info);
    }

    public class CardClass : ICard2
    {
        private readonly List<string[]> _fields = new List<string[]>();

        public void Initialize() { _fields.Clear(); }

        public void SetCardByName(string project, string card)
        {
            _fields.Clear();
            string root = Environment.GetEnvironmentVariable("IDWORKS_CARDS") ?? Path.Combine(Path.GetTempPath(), "IDWorks");
            string file = Path.Combine(Path.Combine(root, project), card + ".fields");
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                    if (line.Trim().Length > 0) _fields.Add(line.Split(','));
        }

        public short GetFieldCount() { return (short)_fields.Count; }
        public short GetFieldID(short index) { return index; }

        public object GetFieldInfo(short fieldID, short info)
        {
            string[] f = _fields[fieldID];
            switch ((CardIfc)info)
            {
                case CardIfc.CARD_FLD_NAME: return f[0];
                case CardIfc.FLD_FLDTYPE: return (short)0;
                default: return short.Parse(f[info - 2]);
            }
        }
    }
}
