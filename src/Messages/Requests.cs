/*
 * Defines the Request protocol-buffers message and the reflection holder that describes it.
 * RequestsReflection decodes an embedded base64 descriptor once, in its static constructor, and
 * links it to the descriptors of four other message files; Request.Descriptor then reads its
 * message type from that result. A Request carries an int Id, a RequestType Type and at most one
 * payload in the content oneof, which is tracked by contentCase_ so that only the active payload
 * accessor returns non-null. Parser builds instances from wire data through InternalMergeFrom, and
 * InternalWriteTo writes them back using the sizes CalculateSize reports.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace DalleRex.Messages {

  /// <summary>Holder for reflection information generated from requests.proto</summary>
  public static partial class RequestsReflection {
    #region Descriptor
    /// <summary>
    /// Set only by the static constructor below, so the first touch of Descriptor or
    /// Request.Descriptor runs the decode and link step before returning.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Runs once per app domain; a malformed base64 string or descriptor would throw here, and then
    /// every later use of this class or of Request's descriptor fails with a type initializer
    /// error.
    /// </summary>
    static RequestsReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg5yZXF1ZXN0cy5wcm90bxIQb3JnLmxlbmEubWVzc2FnZRoLaGVsbG8ucHJv",
            "dG8aE3JlYWQtcmVxdWVzdHMucHJvdG8aFHdyaXRlLXJlcXVlc3RzLnByb3Rv",
            "GhJzZXJpYWwtcG9ydHMucHJvdG8ihgUKB1JlcXVlc3QSCgoCaWQYASABKAUS",
            "MwoEdHlwZRgCIAEoDjIlLm9yZy5sZW5hLm1lc3NhZ2UuUmVxdWVzdC5SZXF1",
            "ZXN0VHlwZRIoCgVoZWxsbxgDIAEoCzIXLm9yZy5sZW5hLm1lc3NhZ2UuSGVs",
            "bG9IABI0CgtyZWFkUmVxdWVzdBgEIAEoCzIdLm9yZy5sZW5hLm1lc3NhZ2Uu",
            "UmVhZFJlcXVlc3RIABI8Cg90cmFuc2ZlclJlcXVlc3QYBSABKAsyIS5vcmcu",
            "bGVuYS5tZXNzYWdlLlRyYW5zZmVyUmVxdWVzdEgAEjYKDHdyaXRlUmVxdWVz",
            "dBgGIAEoCzIeLm9yZy5sZW5hLm1lc3NhZ2UuV3JpdGVSZXF1ZXN0SAASRgoU",
            "c2VyaWFsQ29tbWFuZFJlcXVlc3QYByABKAsyJi5vcmcubGVuYS5tZXNzYWdl",
            "LlNlcmlhbENvbW1hbmRSZXF1ZXN0SAASRgoQd3JpdGVGaWxlUmVxdWVzdBgI",
            "IAEoCzIqLm9yZy5sZW5hLm1lc3NhZ2UuV3JpdGVGaWxlVG9EZXZpY2VSZXF1",
            "ZXN0SAAiyAEKC1JlcXVlc3RUeXBlEgkKBUhFTExPEAASHgoaUVVFUllfRk9S",
            "X0VYSVNUSU5HX0RFVklDRVMQARIQCgxSRUFEX1JFUVVFU1QQAhIUChBUUkFO",
            "U0ZFUl9SRVFVRVNUEAMSEQoNV1JJVEVfUkVRVUVTVBAEEhsKF1dSSVRFX0ZS",
            "T01fRklMRV9SRVFVRVNUEAUSGgoWUVVFUllfRk9SX1NFUklBTF9QT1JUUxAG",
            "EhoKFlNFUklBTF9DT01NQU5EX1JFUVVFU1QQB0IJCgdjb250ZW50Qh2qAhpM",
            "RU5BRGV2aWNlU2VydmljZS5NZXNzYWdlc2IGcHJvdG8z"));
      // The dependency array reads the other files' Descriptor properties, which runs their static
      // constructors first, so imported message types resolve before this file is built; the
      // single GeneratedClrTypeInfo ties the Request CLR type, its parser, its eight property
      // names, the Content oneof and the nested RequestType enum to the descriptor.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::DalleRex.Messages.HelloReflection.Descriptor, global::DalleRex.Messages.ReadRequestsReflection.Descriptor, global::DalleRex.Messages.WriteRequestsReflection.Descriptor, global::DalleRex.Messages.SerialPortsReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::DalleRex.Messages.Request), global::DalleRex.Messages.Request.Parser, new[]{ "Id", "Type", "Hello", "ReadRequest", "TransferRequest", "WriteRequest", "SerialCommandRequest", "WriteFileRequest" }, new[]{ "Content" }, new[]{ typeof(global::DalleRex.Messages.Request.Types.RequestType) }, null, null)
          }));
    }
    #endregion
  }
  #region Messages
  public sealed partial class Request : pb::IMessage<Request>, pb::IBufferMessage {
    /// <summary>
    /// Holds tags the parser did not recognise, so they survive a parse, clone, merge and
    /// re-serialize round trip; it stays null until the first unknown field is read.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    private int id_;
    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 2;
    /// <summary>
    /// Zero is the proto3 default, and RequestType value 0 is Hello, so a Request whose type was
    /// never set reads back as Type == Hello and is not written to the wire.
    /// </summary>
    private global::DalleRex.Messages.Request.Types.RequestType type_ = 0;
    /// <summary>Field number for the "hello" field.</summary>
    public const int HelloFieldNumber = 3;

    /// <summary>Field number for the "readRequest" field.</summary>
    public const int ReadRequestFieldNumber = 4;

    /// <summary>Field number for the "transferRequest" field.</summary>
    public const int TransferRequestFieldNumber = 5;

    /// <summary>Field number for the "writeRequest" field.</summary>
    public const int WriteRequestFieldNumber = 6;

    /// <summary>Field number for the "serialCommandRequest" field.</summary>
    public const int SerialCommandRequestFieldNumber = 7;

    /// <summary>Field number for the "writeFileRequest" field.</summary>
    public const int WriteFileRequestFieldNumber = 8;

    /// <summary>
    /// Shared storage for whichever payload is active; the typed getters cast it only after
    /// checking contentCase_, so a stale object left here is never returned under the wrong type.
    /// </summary>
    private object content_;
    /// <summary>Enum of possible cases for the "content" oneof.</summary>
    public enum ContentOneofCase {
      None = 0,
      Hello = 3,
      ReadRequest = 4,
      TransferRequest = 5,
      WriteRequest = 6,
      SerialCommandRequest = 7,
      WriteFileRequest = 8,
    }
    /// <summary>
    /// Records which payload content_ holds; each payload setter and ClearContent update it
    /// together with content_, and equality, hashing, sizing and writing all branch on it.
    /// </summary>
    private ContentOneofCase contentCase_ = ContentOneofCase.None;

    /// <summary>
    /// Each parse starts from a fresh Request from this factory and then merges the input into it.
    /// </summary>
    private static readonly pb::MessageParser<Request> _parser = new pb::MessageParser<Request>(() => new Request());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Request> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 is correct because Request is the only message registered with this file
      // descriptor.
      get { return global::DalleRex.Messages.RequestsReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Request() {
    }

    /// <summary>
    /// Copy constructor: scalars are copied by value, and the active payload is deep-copied through
    /// its own Clone so the copy and the source share no mutable sub-message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Request(Request other) : this() {
      id_ = other.id_;
      type_ = other.type_;
      // Only the case that is set is cloned; with ContentOneofCase.None no branch runs and the
      // copy's content stays empty.
      switch (other.ContentCase) {
        case ContentOneofCase.Hello:
          Hello = other.Hello.Clone();
          break;
        case ContentOneofCase.ReadRequest:
          ReadRequest = other.ReadRequest.Clone();
          break;
        case ContentOneofCase.TransferRequest:
          TransferRequest = other.TransferRequest.Clone();
          break;
        case ContentOneofCase.WriteRequest:
          WriteRequest = other.WriteRequest.Clone();
          break;
        case ContentOneofCase.SerialCommandRequest:
          SerialCommandRequest = other.SerialCommandRequest.Clone();
          break;
        case ContentOneofCase.WriteFileRequest:
          WriteFileRequest = other.WriteFileRequest.Clone();
          break;
      }

      // Copies the preserved unknown fields as well, so the clone serializes to the same bytes as
      // the source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Request Clone() {
      return new Request(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.Request.Types.RequestType Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.Hello Hello {
      // Returns null whenever a different payload is active, so checking a getter for null is a
      // valid way to test the case.
      get { return contentCase_ == ContentOneofCase.Hello ? (global::DalleRex.Messages.Hello) content_ : null; }
      set {
        content_ = value;
        // Assigning any payload replaces the previous one; assigning null clears the oneof
        // entirely, even if another payload was active, because case becomes None.
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.Hello;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.ReadRequest ReadRequest {
      get { return contentCase_ == ContentOneofCase.ReadRequest ? (global::DalleRex.Messages.ReadRequest) content_ : null; }
      set {
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.ReadRequest;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.TransferRequest TransferRequest {
      get { return contentCase_ == ContentOneofCase.TransferRequest ? (global::DalleRex.Messages.TransferRequest) content_ : null; }
      set {
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.TransferRequest;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.WriteRequest WriteRequest {
      get { return contentCase_ == ContentOneofCase.WriteRequest ? (global::DalleRex.Messages.WriteRequest) content_ : null; }
      set {
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.WriteRequest;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.SerialCommandRequest SerialCommandRequest {
      get { return contentCase_ == ContentOneofCase.SerialCommandRequest ? (global::DalleRex.Messages.SerialCommandRequest) content_ : null; }
      set {
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.SerialCommandRequest;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.WriteFileToDeviceRequest WriteFileRequest {
      get { return contentCase_ == ContentOneofCase.WriteFileRequest ? (global::DalleRex.Messages.WriteFileToDeviceRequest) content_ : null; }
      set {
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.WriteFileRequest;
      }
    }

    /// <summary>
    /// Read-only: the case changes only through the payload setters, ClearContent and parsing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ContentOneofCase ContentCase {
      get { return contentCase_; }
    }

    /// <summary>
    /// Resets both fields together; leaving either set would let the getters disagree with
    /// ContentCase.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearContent() {
      contentCase_ = ContentOneofCase.None;
      content_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Request);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Request other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Scalars are compared first as a cheap exit; each payload getter returns null unless its
      // case is active, so the six object.Equals calls compare only the active payloads, and two
      // nulls count as equal.
      if (Id != other.Id) return false;
      if (Type != other.Type) return false;
      if (!object.Equals(Hello, other.Hello)) return false;
      if (!object.Equals(ReadRequest, other.ReadRequest)) return false;
      if (!object.Equals(TransferRequest, other.TransferRequest)) return false;
      if (!object.Equals(WriteRequest, other.WriteRequest)) return false;
      if (!object.Equals(SerialCommandRequest, other.SerialCommandRequest)) return false;
      if (!object.Equals(WriteFileRequest, other.WriteFileRequest)) return false;
      // Needed because an inactive case reads as null on both sides; this check catches two
      // requests that differ only in which case is active.
      if (ContentCase != other.ContentCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs the hash of each non-default scalar, the active payload and the case number, matching
      // the fields Equals compares, so equal requests hash alike; for example Id 5 with no payload
      // and no unknown fields gives 1 ^ 5.GetHashCode() ^ 0.
      int hash = 1;
      if (Id != 0) hash ^= Id.GetHashCode();
      if (Type != 0) hash ^= Type.GetHashCode();
      if (contentCase_ == ContentOneofCase.Hello) hash ^= Hello.GetHashCode();
      if (contentCase_ == ContentOneofCase.ReadRequest) hash ^= ReadRequest.GetHashCode();
      if (contentCase_ == ContentOneofCase.TransferRequest) hash ^= TransferRequest.GetHashCode();
      if (contentCase_ == ContentOneofCase.WriteRequest) hash ^= WriteRequest.GetHashCode();
      if (contentCase_ == ContentOneofCase.SerialCommandRequest) hash ^= SerialCommandRequest.GetHashCode();
      if (contentCase_ == ContentOneofCase.WriteFileRequest) hash ^= WriteFileRequest.GetHashCode();
      // Mixing in the case number keeps requests whose active payloads hash alike but sit in
      // different cases from colliding.
      hash ^= (int) contentCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Routes through the buffer-based writer, which calls InternalWriteTo below.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Default values are skipped, as proto3 requires, so an Id of 0 produces no bytes at all.
      if (Id != 0) {
        // Tag 8 is field 1 shifted left three bits with wire type 0 (varint): (1 << 3) | 0.
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Type != 0) {
        // Tag 16 is (2 << 3) | 0, a varint holding the enum's integer value.
        output.WriteRawTag(16);
        output.WriteEnum((int) Type);
      }
      if (contentCase_ == ContentOneofCase.Hello) {
        // Tag 26 is (3 << 3) | 2, wire type 2 (length-delimited); WriteMessage writes the payload
        // length and then its bytes.
        output.WriteRawTag(26);
        output.WriteMessage(Hello);
      }
      if (contentCase_ == ContentOneofCase.ReadRequest) {
        output.WriteRawTag(34);
        output.WriteMessage(ReadRequest);
      }
      if (contentCase_ == ContentOneofCase.TransferRequest) {
        // Same pattern for the remaining payloads: 42, 50, 58 and 66 are fields 5 through 8 with
        // wire type 2, and only the active case is written.
        output.WriteRawTag(42);
        output.WriteMessage(TransferRequest);
      }
      if (contentCase_ == ContentOneofCase.WriteRequest) {
        output.WriteRawTag(50);
        output.WriteMessage(WriteRequest);
      }
      if (contentCase_ == ContentOneofCase.SerialCommandRequest) {
        output.WriteRawTag(58);
        output.WriteMessage(SerialCommandRequest);
      }
      if (contentCase_ == ContentOneofCase.WriteFileRequest) {
        output.WriteRawTag(66);
        output.WriteMessage(WriteFileRequest);
      }
      // Unknown fields go out last, after the known fields in field-number order.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        // Every tag here takes one byte because field numbers 1 through 8 all fit in a single
        // varint byte; for example Id 300 costs 1 + 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (contentCase_ == ContentOneofCase.Hello) {
        // ComputeMessageSize counts the length prefix as well as the payload bytes, so the added 1
        // is only for the tag.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Hello);
      }
      if (contentCase_ == ContentOneofCase.ReadRequest) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ReadRequest);
      }
      if (contentCase_ == ContentOneofCase.TransferRequest) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TransferRequest);
      }
      if (contentCase_ == ContentOneofCase.WriteRequest) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WriteRequest);
      }
      if (contentCase_ == ContentOneofCase.SerialCommandRequest) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerialCommandRequest);
      }
      if (contentCase_ == ContentOneofCase.WriteFileRequest) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WriteFileRequest);
      }
      if (_unknownFields != null) {
        // Matches the unknown-field bytes appended at the end of InternalWriteTo.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Request other) {
      // A null source is ignored rather than rejected.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging can set Id or Type but can never reset them
      // to 0 or Hello.
      if (other.Id != 0) {
        Id = other.Id;
      }
      if (other.Type != 0) {
        Type = other.Type;
      }
      // When other's case differs from this one, the getter returns null, a new payload is created
      // and the previous payload is dropped; when the cases match, other's payload is merged into
      // the existing one.
      switch (other.ContentCase) {
        case ContentOneofCase.Hello:
          if (Hello == null) {
            Hello = new global::DalleRex.Messages.Hello();
          }
          Hello.MergeFrom(other.Hello);
          break;
        case ContentOneofCase.ReadRequest:
          if (ReadRequest == null) {
            ReadRequest = new global::DalleRex.Messages.ReadRequest();
          }
          ReadRequest.MergeFrom(other.ReadRequest);
          break;
        case ContentOneofCase.TransferRequest:
          if (TransferRequest == null) {
            TransferRequest = new global::DalleRex.Messages.TransferRequest();
          }
          TransferRequest.MergeFrom(other.TransferRequest);
          break;
        case ContentOneofCase.WriteRequest:
          if (WriteRequest == null) {
            WriteRequest = new global::DalleRex.Messages.WriteRequest();
          }
          WriteRequest.MergeFrom(other.WriteRequest);
          break;
        case ContentOneofCase.SerialCommandRequest:
          if (SerialCommandRequest == null) {
            SerialCommandRequest = new global::DalleRex.Messages.SerialCommandRequest();
          }
          SerialCommandRequest.MergeFrom(other.SerialCommandRequest);
          break;
        case ContentOneofCase.WriteFileRequest:
          if (WriteFileRequest == null) {
            WriteFileRequest = new global::DalleRex.Messages.WriteFileToDeviceRequest();
          }
          WriteFileRequest.MergeFrom(other.WriteFileRequest);
          break;
      }

      // Combines both unknown-field sets so neither side's unrecognised data is lost.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Parses from a stream by way of the buffer-based InternalMergeFrom below.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; a nonzero tag that no case
      // matches goes to the default branch.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags, including known field numbers arriving with an unexpected wire
            // type, are kept verbatim rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // A field repeated in the input overwrites the earlier value, so the last occurrence
            // wins.
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            // The raw integer is cast without a range check, so a value outside the declared
            // members is kept as an unnamed RequestType number.
            Type = (global::DalleRex.Messages.Request.Types.RequestType) input.ReadEnum();
            break;
          }
          case 26: {
            // Builds into a fresh object: if the same payload is already active its contents are
            // merged in first, so repeated occurrences of a field combine; otherwise the earlier
            // payload of another case is replaced.
            global::DalleRex.Messages.Hello subBuilder = new global::DalleRex.Messages.Hello();
            if (contentCase_ == ContentOneofCase.Hello) {
              subBuilder.MergeFrom(Hello);
            }
            input.ReadMessage(subBuilder);
            // The setter also switches contentCase_, making this payload the active one.
            Hello = subBuilder;
            break;
          }
          case 34: {
            global::DalleRex.Messages.ReadRequest subBuilder = new global::DalleRex.Messages.ReadRequest();
            if (contentCase_ == ContentOneofCase.ReadRequest) {
              subBuilder.MergeFrom(ReadRequest);
            }
            input.ReadMessage(subBuilder);
            ReadRequest = subBuilder;
            break;
          }
          case 42: {
            global::DalleRex.Messages.TransferRequest subBuilder = new global::DalleRex.Messages.TransferRequest();
            if (contentCase_ == ContentOneofCase.TransferRequest) {
              subBuilder.MergeFrom(TransferRequest);
            }
            input.ReadMessage(subBuilder);
            TransferRequest = subBuilder;
            break;
          }
          case 50: {
            global::DalleRex.Messages.WriteRequest subBuilder = new global::DalleRex.Messages.WriteRequest();
            if (contentCase_ == ContentOneofCase.WriteRequest) {
              subBuilder.MergeFrom(WriteRequest);
            }
            input.ReadMessage(subBuilder);
            WriteRequest = subBuilder;
            break;
          }
          case 58: {
            global::DalleRex.Messages.SerialCommandRequest subBuilder = new global::DalleRex.Messages.SerialCommandRequest();
            if (contentCase_ == ContentOneofCase.SerialCommandRequest) {
              subBuilder.MergeFrom(SerialCommandRequest);
            }
            input.ReadMessage(subBuilder);
            SerialCommandRequest = subBuilder;
            break;
          }
          case 66: {
            global::DalleRex.Messages.WriteFileToDeviceRequest subBuilder = new global::DalleRex.Messages.WriteFileToDeviceRequest();
            if (contentCase_ == ContentOneofCase.WriteFileRequest) {
              subBuilder.MergeFrom(WriteFileRequest);
            }
            input.ReadMessage(subBuilder);
            WriteFileRequest = subBuilder;
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the Request message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// Wire values of the type field; nothing in Request ties Type to ContentCase, and the query
      /// values 1 and 6 have no matching payload case, so callers decide how the two relate.
      /// </summary>
      public enum RequestType {
        [pbr::OriginalName("HELLO")] Hello = 0,
        [pbr::OriginalName("QUERY_FOR_EXISTING_DEVICES")] QueryForExistingDevices = 1,
        [pbr::OriginalName("READ_REQUEST")] ReadRequest = 2,
        [pbr::OriginalName("TRANSFER_REQUEST")] TransferRequest = 3,
        [pbr::OriginalName("WRITE_REQUEST")] WriteRequest = 4,
        [pbr::OriginalName("WRITE_FROM_FILE_REQUEST")] WriteFromFileRequest = 5,
        [pbr::OriginalName("QUERY_FOR_SERIAL_PORTS")] QueryForSerialPorts = 6,
        [pbr::OriginalName("SERIAL_COMMAND_REQUEST")] SerialCommandRequest = 7,
      }

    }
    #endregion
  }

  #endregion

}

#endregion Designer generated code
