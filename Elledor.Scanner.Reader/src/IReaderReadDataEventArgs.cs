/*
 * Carries one read result from a reader as text, bytes or up to four tracks, together with a
 * source type, a container flag and a Handled flag. String and byte-array getters never return
 * null: they substitute empty values. Tracks live in a four-slot array that the first SetTrackData
 * creates.
 */
using System;

namespace Elledor.Scanner.Reader
{
	public class IReaderReadDataEventArgs: EventArgs
  {
    /// <summary>
    /// Stays null until SetTrackData runs; slot i holds track i+1.
    /// </summary>
    string[] tracks;
    CardContainer readerContainsItems;
    byte[] binary;
    string t1DData;
    string t2DData;
    string dataSourceType;
    string data;

    public IReaderReadDataEventArgs()
    {
    }

    /// <summary>
    /// Chains to the three-argument form with an empty source type, which then passes
    /// default(CardContainer), the value 0.
    /// </summary>
    public IReaderReadDataEventArgs(
      int bytesRead,
      string data)
      : this(bytesRead, data, String.Empty)
    { }

    public IReaderReadDataEventArgs(
      int bytesRead,
      string data,
      string dataSourceType)
      : this(bytesRead, data, dataSourceType, default(CardContainer))
    { }

    public IReaderReadDataEventArgs(
      int bytesRead,
      string data,
      string dataSourceType,
      CardContainer readerContainsItems)
    {
      // These assignments go through the property setters, so a null data or dataSourceType is
      // stored and later read back as an empty string.
      BytesRead = bytesRead;
      Data = data;
      DataSourceType = dataSourceType;
      ReaderContainsItems = readerContainsItems;
    }

    public IReaderReadDataEventArgs(
      int bytesRead,
      byte[] binary,
      string dataSourceType,
      CardContainer readerContainsItems)
    {
      BytesRead = bytesRead;
      Binary = binary;
      DataSourceType = dataSourceType;
      ReaderContainsItems = readerContainsItems;
    }

    public IReaderReadDataEventArgs(
      int bytesRead,
      byte[] binary)
      : this(bytesRead, binary, String.Empty)
    { }

    /// <summary>
    /// Unlike the four-argument binary form, this one leaves ReaderContainsItems at 0 and Data
    /// unset, so Data reads as empty.
    /// </summary>
    public IReaderReadDataEventArgs(
      int bytesRead,
      byte[] binary,
      string dataSourceType)
    {
      BytesRead = bytesRead;
      Binary = binary;
      DataSourceType = dataSourceType;
    }

    /// <summary>
    /// Reader should tell the system the number
    /// of bytes read ("read" includes skipping them)
    /// </summary>
    public int BytesRead { get; set; }

    public string Data
    {
      get { return GetString(data); }
      set { data = value; }
    }

    public byte[] Binary
    {
      // GetArray replaces a null field with a new empty array and keeps it, so repeated reads
      // return the same instance.
      get { return GetArray(ref binary); }
      set { binary = value; }
    }

    public string Track1
    {
      get { return GetTrackData(1); }
      set { SetTrackData(1, value); }
    }

    public string Track2
    {
      get { return GetTrackData(2); }
      set { SetTrackData(2, value); }
    }

    public string Track3
    {
      get { return GetTrackData(3); }
      set { SetTrackData(3, value); }
    }

    public string Track4
    {
      get { return GetTrackData(4); }
      set { SetTrackData(4, value); }
    }

    public string Track1DiscretionaryData
    {
      get { return GetString(t1DData); }
      set { t1DData = value; }
    }

    public string Track2DiscretionaryData
    {
      get { return GetString(t2DData); }
      set { t2DData = value; }
    }

    /// <summary>
    /// No constructor sets this, so it keeps its default, String, unless a caller assigns it.
    /// </summary>
    public Enum_ReaderDataReturnType ReaderDataReturnType { get; set; }

    public string DataSourceType
    {
      get { return GetString(dataSourceType); }
      set { dataSourceType = value; }
    }

    public CardContainer ReaderContainsItems
    {
      get { return readerContainsItems; }
      set { readerContainsItems = value; }
    }

    /// <summary>
    /// A settable flag that every handler receiving this same instance can see.
    /// </summary>
    public bool Handled { get; set; }

    public string GetTrackData(int index)
    {
      // Valid indexes are 1 through 4; 0 or 5 throw ArgumentOutOfRangeException even before any
      // track exists.
      if (index < 1 || index > 4)
        throw new ArgumentOutOfRangeException();

      // Once tracks exist, an unset slot still reads as empty: after SetTrackData(2, "abc"),
      // Track1 returns "" and Track2 returns "abc".
      if (tracks != null)
        return GetString(tracks[index-1]);

      return String.Empty;
    }

    public void SetTrackData(int index, string data)
    {
      if (index < 1 || index > 4)
        throw new ArgumentOutOfRangeException("index");

      // The first write allocates all four slots, and the slots not written stay null.
      if (tracks == null)
        tracks = new string[4];

      tracks[index - 1] = data;
    }

    static string GetString(string value)
    {
      return value ?? String.Empty;
    }

    static T[] GetArray<T>(ref T[] array)
    {
      if (array == null)
        array = new T[0];
      return array;
    }
  }
}
