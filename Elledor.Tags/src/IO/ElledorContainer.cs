/*
 * Protobuf-net envelope pairing a payload type with serialized payload bytes and a signature; the
 * TAG constants are the wire field numbers and must stay stable to read existing data.
 */
using ProtoBuf;
namespace Elledor.Tags.IO {

  [ProtoContract]
  sealed class ElledorContainer {
    
    private const int TAG_PAYLOADTYPE = 1;
    private const int TAG_PAYLOAD = 2;
    private const int TAG_SIGNATURE = 3;

    [ProtoMember( TAG_PAYLOADTYPE )]
    public PayloadType PayloadType {
      get;
      set;
    }

    [ProtoMember( TAG_PAYLOAD )]
    public byte[] Payload {
      get;
      set;
    }

    [ProtoMember( TAG_SIGNATURE )]
    public ElledorSignature Signature {
      get;
      set;
    }

  }

}
