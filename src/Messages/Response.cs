/*
 * Holds one response as a protobuf message: an int Id, a ResponseType Type, and at most one of ten
 * payload messages kept in a single shared slot whose active member is tracked by contentCase_.
 * Writing runs WriteTo, then WriteRawMessage, then InternalWriteTo. Parsing runs
 * MergeFrom(CodedInputStream), then ReadRawMessage, then InternalMergeFrom. CalculateSize must
 * apply the same field conditions as InternalWriteTo so that the size prefixes match the bytes
 * written. Type and ContentCase are set separately, and nothing here keeps them consistent with
 * each other.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace DalleRex.Messages {

  public sealed class Response : pb::IMessage<Response>, pb::IBufferMessage {
    /// <summary>
    /// One shared parser whose factory returns an empty Response, which parsing then fills through
    /// InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<Response> _parser = new pb::MessageParser<Response>(() => new Response());
    /// <summary>
    /// Collects fields whose tag InternalMergeFrom does not recognise so they are written back out
    /// unchanged; it stays null until such a field is read.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Response> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Takes index 0 of the message types in ResponsesReflection's file descriptor, so this
      // relies on Response being the first message declared there.
      get { return global::DalleRex.Messages.ResponsesReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Response() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Response(Response other) : this() {
      // Id and Type are plain values and are copied directly, but the active payload is cloned
      // below so the copy shares no sub-message with other.
      id_ = other.id_;
      type_ = other.type_;
      // Only the active case is cloned; when ContentCase is None no case matches and the copy's
      // content stays empty.
      switch (other.ContentCase) {
        case ContentOneofCase.Hello:
          Hello = other.Hello.Clone();
          break;
        case ContentOneofCase.ErrorResponse:
          ErrorResponse = other.ErrorResponse.Clone();
          break;
        case ContentOneofCase.DeviceArrived:
          DeviceArrived = other.DeviceArrived.Clone();
          break;
        case ContentOneofCase.DeviceDeparted:
          DeviceDeparted = other.DeviceDeparted.Clone();
          break;
        case ContentOneofCase.ReadResponse:
          ReadResponse = other.ReadResponse.Clone();
          break;
        case ContentOneofCase.TransferCompleteResponse:
          TransferCompleteResponse = other.TransferCompleteResponse.Clone();
          break;
        case ContentOneofCase.TransferProgressResponse:
          TransferProgressResponse = other.TransferProgressResponse.Clone();
          break;
        case ContentOneofCase.WriteResponse:
          WriteResponse = other.WriteResponse.Clone();
          break;
        case ContentOneofCase.SerialPortsResponse:
          SerialPortsResponse = other.SerialPortsResponse.Clone();
          break;
        case ContentOneofCase.SerialCommandResponse:
          SerialCommandResponse = other.SerialCommandResponse.Clone();
          break;
      }

      // Unknown fields are cloned as well, so the copy writes the same unrecognised fields as the
      // original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Response Clone() {
      // Deep copy through the copy constructor: later changes to either message's payload do not
      // affect the other.
      return new Response(this);
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    /// <summary>
    /// Zero is the default and InternalWriteTo skips it, so after a round trip an Id of 0 cannot be
    /// told apart from an Id that was never set.
    /// </summary>
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 2;
    /// <summary>
    /// Defaults to Hello, whose value is 0, so a Type of Hello is never written and reads back only
    /// as the default.
    /// </summary>
    private global::DalleRex.Messages.Response.Types.ResponseType type_ = global::DalleRex.Messages.Response.Types.ResponseType.Hello;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.Response.Types.ResponseType Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "hello" field.</summary>
    public const int HelloFieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.Hello Hello {
      // Returns null whenever another case is active, so reading a payload that is not active
      // never yields the object stored for a different case.
      get { return contentCase_ == ContentOneofCase.Hello ? (global::DalleRex.Messages.Hello) content_ : null; }
      set {
        // Each payload setter replaces whatever payload is active, and assigning null clears the
        // whole slot to None, even when a different case was active. For example, Hello = null
        // while ErrorResponse is active drops the ErrorResponse.
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.Hello;
      }
    }

    /// <summary>Field number for the "error_response" field.</summary>
    public const int ErrorResponseFieldNumber = 4;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.ErrorResponse ErrorResponse {
      get { return contentCase_ == ContentOneofCase.ErrorResponse ? (global::DalleRex.Messages.ErrorResponse) content_ : null; }
      set {
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.ErrorResponse;
      }
    }

    /// <summary>Field number for the "device_arrived" field.</summary>
    public const int DeviceArrivedFieldNumber = 5;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.DeviceArrived DeviceArrived {
      get { return contentCase_ == ContentOneofCase.DeviceArrived ? (global::DalleRex.Messages.DeviceArrived) content_ : null; }
      set {
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.DeviceArrived;
      }
    }

    /// <summary>Field number for the "device_departed" field.</summary>
    public const int DeviceDepartedFieldNumber = 6;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.DeviceDeparted DeviceDeparted {
      get { return contentCase_ == ContentOneofCase.DeviceDeparted ? (global::DalleRex.Messages.DeviceDeparted) content_ : null; }
      set {
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.DeviceDeparted;
      }
    }

    /// <summary>Field number for the "read_response" field.</summary>
    public const int ReadResponseFieldNumber = 7;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.ReadResponse ReadResponse {
      get { return contentCase_ == ContentOneofCase.ReadResponse ? (global::DalleRex.Messages.ReadResponse) content_ : null; }
      set {
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.ReadResponse;
      }
    }

    /// <summary>Field number for the "transfer_complete_response" field.</summary>
    public const int TransferCompleteResponseFieldNumber = 8;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.TransferCompleteResponse TransferCompleteResponse {
      get { return contentCase_ == ContentOneofCase.TransferCompleteResponse ? (global::DalleRex.Messages.TransferCompleteResponse) content_ : null; }
      set {
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.TransferCompleteResponse;
      }
    }

    /// <summary>Field number for the "transfer_progress_response" field.</summary>
    public const int TransferProgressResponseFieldNumber = 9;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.TransferProgressResponse TransferProgressResponse {
      get { return contentCase_ == ContentOneofCase.TransferProgressResponse ? (global::DalleRex.Messages.TransferProgressResponse) content_ : null; }
      set {
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.TransferProgressResponse;
      }
    }

    /// <summary>Field number for the "write_response" field.</summary>
    public const int WriteResponseFieldNumber = 10;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.WriteResponse WriteResponse {
      get { return contentCase_ == ContentOneofCase.WriteResponse ? (global::DalleRex.Messages.WriteResponse) content_ : null; }
      set {
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.WriteResponse;
      }
    }

    /// <summary>Field number for the "serial_ports_response" field.</summary>
    public const int SerialPortsResponseFieldNumber = 11;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.ListSerialPortsResponse SerialPortsResponse {
      get { return contentCase_ == ContentOneofCase.SerialPortsResponse ? (global::DalleRex.Messages.ListSerialPortsResponse) content_ : null; }
      set {
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.SerialPortsResponse;
      }
    }

    /// <summary>Field number for the "serial_command_response" field.</summary>
    public const int SerialCommandResponseFieldNumber = 12;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::DalleRex.Messages.SerialCommandResponse SerialCommandResponse {
      get { return contentCase_ == ContentOneofCase.SerialCommandResponse ? (global::DalleRex.Messages.SerialCommandResponse) content_ : null; }
      set {
        content_ = value;
        contentCase_ = value == null ? ContentOneofCase.None : ContentOneofCase.SerialCommandResponse;
      }
    }

    /// <summary>
    /// Single storage shared by all ten payload properties; its runtime type always matches
    /// contentCase_ because only those setters and ClearContent write it.
    /// </summary>
    private object content_;
    /// <summary>Enum of possible cases for the "content" oneof.</summary>
    public enum ContentOneofCase {
      /// <summary>
      /// Apart from None, each value equals its payload's field number, 3 through 12, so
      /// (int)ContentCase gives the active field's number.
      /// </summary>
      None = 0,
      Hello = 3,
      ErrorResponse = 4,
      DeviceArrived = 5,
      DeviceDeparted = 6,
      ReadResponse = 7,
      TransferCompleteResponse = 8,
      TransferProgressResponse = 9,
      WriteResponse = 10,
      SerialPortsResponse = 11,
      SerialCommandResponse = 12,
    }
    private ContentOneofCase contentCase_ = ContentOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ContentOneofCase ContentCase {
      get { return contentCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void ClearContent() {
      // Resets both the case and the stored object together, so the getters return null and
      // serialization writes no payload.
      contentCase_ = ContentOneofCase.None;
      content_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns any non-Response argument into null, and the typed overload returns
      // false for it.
      return Equals(other as Response);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Response other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares each field in turn and stops at the first difference; payload accessors that are
      // not active return null on both sides, and those pairs compare equal.
      if (Id != other.Id) return false;
      if (Type != other.Type) return false;
      if (!object.Equals(Hello, other.Hello)) return false;
      if (!object.Equals(ErrorResponse, other.ErrorResponse)) return false;
      if (!object.Equals(DeviceArrived, other.DeviceArrived)) return false;
      if (!object.Equals(DeviceDeparted, other.DeviceDeparted)) return false;
      if (!object.Equals(ReadResponse, other.ReadResponse)) return false;
      if (!object.Equals(TransferCompleteResponse, other.TransferCompleteResponse)) return false;
      if (!object.Equals(TransferProgressResponse, other.TransferProgressResponse)) return false;
      if (!object.Equals(WriteResponse, other.WriteResponse)) return false;
      if (!object.Equals(SerialPortsResponse, other.SerialPortsResponse)) return false;
      if (!object.Equals(SerialCommandResponse, other.SerialCommandResponse)) return false;
      // Needed beyond the payload checks: two messages with no active payload and with the same
      // case compare equal only when the case values also match.
      if (ContentCase != other.ContentCase) return false;
      // This two-argument Equals is the static object.Equals, so it handles either unknown-field
      // set being null.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Hashes are combined by XOR starting from 1, and default-valued fields are skipped, so an
      // empty message hashes to 1. Equal messages hash alike because the same fields feed both
      // methods.
      int hash = 1;
      if (Id != 0) hash ^= Id.GetHashCode();
      if (Type != 0) hash ^= Type.GetHashCode();
      if (contentCase_ == ContentOneofCase.Hello) hash ^= Hello.GetHashCode();
      if (contentCase_ == ContentOneofCase.ErrorResponse) hash ^= ErrorResponse.GetHashCode();
      if (contentCase_ == ContentOneofCase.DeviceArrived) hash ^= DeviceArrived.GetHashCode();
      if (contentCase_ == ContentOneofCase.DeviceDeparted) hash ^= DeviceDeparted.GetHashCode();
      if (contentCase_ == ContentOneofCase.ReadResponse) hash ^= ReadResponse.GetHashCode();
      if (contentCase_ == ContentOneofCase.TransferCompleteResponse) hash ^= TransferCompleteResponse.GetHashCode();
      if (contentCase_ == ContentOneofCase.TransferProgressResponse) hash ^= TransferProgressResponse.GetHashCode();
      if (contentCase_ == ContentOneofCase.WriteResponse) hash ^= WriteResponse.GetHashCode();
      if (contentCase_ == ContentOneofCase.SerialPortsResponse) hash ^= SerialPortsResponse.GetHashCode();
      if (contentCase_ == ContentOneofCase.SerialCommandResponse) hash ^= SerialCommandResponse.GetHashCode();
      // Mixing in the case number separates messages whose payloads happen to hash to the same
      // value under different cases.
      hash ^= (int) contentCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON for diagnostics, using the formatter's diagnostic mode rather than the
      // output format used on the wire.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage calls back into InternalWriteTo through IBufferMessage, so that method
      // holds the actual field layout.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is (field number << 3) | wire type. Id is field 1 with varint type 0, giving 8,
      // and Type is field 2, giving 16. Payloads use length-delimited type 2, so Hello is 3 << 3 |
      // 2 = 26 and SerialCommandResponse is 12 << 3 | 2 = 98.
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Type != 0) {
        output.WriteRawTag(16);
        output.WriteEnum((int) Type);
      }
      // contentCase_ holds a single value, so at most one of the following payload blocks writes
      // anything.
      if (contentCase_ == ContentOneofCase.Hello) {
        output.WriteRawTag(26);
        output.WriteMessage(Hello);
      }
      if (contentCase_ == ContentOneofCase.ErrorResponse) {
        output.WriteRawTag(34);
        output.WriteMessage(ErrorResponse);
      }
      if (contentCase_ == ContentOneofCase.DeviceArrived) {
        output.WriteRawTag(42);
        output.WriteMessage(DeviceArrived);
      }
      if (contentCase_ == ContentOneofCase.DeviceDeparted) {
        output.WriteRawTag(50);
        output.WriteMessage(DeviceDeparted);
      }
      if (contentCase_ == ContentOneofCase.ReadResponse) {
        output.WriteRawTag(58);
        output.WriteMessage(ReadResponse);
      }
      if (contentCase_ == ContentOneofCase.TransferCompleteResponse) {
        output.WriteRawTag(66);
        output.WriteMessage(TransferCompleteResponse);
      }
      if (contentCase_ == ContentOneofCase.TransferProgressResponse) {
        output.WriteRawTag(74);
        output.WriteMessage(TransferProgressResponse);
      }
      if (contentCase_ == ContentOneofCase.WriteResponse) {
        output.WriteRawTag(82);
        output.WriteMessage(WriteResponse);
      }
      if (contentCase_ == ContentOneofCase.SerialPortsResponse) {
        output.WriteRawTag(90);
        output.WriteMessage(SerialPortsResponse);
      }
      if (contentCase_ == ContentOneofCase.SerialCommandResponse) {
        output.WriteRawTag(98);
        output.WriteMessage(SerialCommandResponse);
      }
      // Unknown fields are written last, after all known fields, so they are kept but not in their
      // original position.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each 1 added below is the tag byte; every tag here is at most 98, under 128, so each fits
      // in one varint byte.
      int size = 0;
      if (Id != 0) {
        // A negative Id is sign-extended to a 10-byte varint by the int32 encoding, so small
        // negative values are costly on the wire.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (contentCase_ == ContentOneofCase.Hello) {
        // ComputeMessageSize counts the length prefix plus the sub-message's own size, which
        // matches what WriteMessage emits.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Hello);
      }
      if (contentCase_ == ContentOneofCase.ErrorResponse) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ErrorResponse);
      }
      if (contentCase_ == ContentOneofCase.DeviceArrived) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DeviceArrived);
      }
      if (contentCase_ == ContentOneofCase.DeviceDeparted) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DeviceDeparted);
      }
      if (contentCase_ == ContentOneofCase.ReadResponse) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ReadResponse);
      }
      if (contentCase_ == ContentOneofCase.TransferCompleteResponse) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TransferCompleteResponse);
      }
      if (contentCase_ == ContentOneofCase.TransferProgressResponse) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TransferProgressResponse);
      }
      if (contentCase_ == ContentOneofCase.WriteResponse) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WriteResponse);
      }
      if (contentCase_ == ContentOneofCase.SerialPortsResponse) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerialPortsResponse);
      }
      if (contentCase_ == ContentOneofCase.SerialCommandResponse) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SerialCommandResponse);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Response other) {
      // Merging null leaves this message unchanged instead of throwing.
      if (other == null) {
        return;
      }
      // Only non-default scalars overwrite, so a merge can never reset Id to 0 or Type back to
      // Hello.
      if (other.Id != 0) {
        Id = other.Id;
      }
      if (other.Type != 0) {
        Type = other.Type;
      }
      // If this message has a different case active, the getter below returns null, so a fresh
      // payload replaces the old one and the old one is discarded. If the same case is active, the
      // two payloads are merged field by field.
      switch (other.ContentCase) {
        case ContentOneofCase.Hello:
          if (Hello == null) {
            Hello = new global::DalleRex.Messages.Hello();
          }
          Hello.MergeFrom(other.Hello);
          break;
        case ContentOneofCase.ErrorResponse:
          if (ErrorResponse == null) {
            ErrorResponse = new global::DalleRex.Messages.ErrorResponse();
          }
          ErrorResponse.MergeFrom(other.ErrorResponse);
          break;
        case ContentOneofCase.DeviceArrived:
          if (DeviceArrived == null) {
            DeviceArrived = new global::DalleRex.Messages.DeviceArrived();
          }
          DeviceArrived.MergeFrom(other.DeviceArrived);
          break;
        case ContentOneofCase.DeviceDeparted:
          if (DeviceDeparted == null) {
            DeviceDeparted = new global::DalleRex.Messages.DeviceDeparted();
          }
          DeviceDeparted.MergeFrom(other.DeviceDeparted);
          break;
        case ContentOneofCase.ReadResponse:
          if (ReadResponse == null) {
            ReadResponse = new global::DalleRex.Messages.ReadResponse();
          }
          ReadResponse.MergeFrom(other.ReadResponse);
          break;
        case ContentOneofCase.TransferCompleteResponse:
          if (TransferCompleteResponse == null) {
            TransferCompleteResponse = new global::DalleRex.Messages.TransferCompleteResponse();
          }
          TransferCompleteResponse.MergeFrom(other.TransferCompleteResponse);
          break;
        case ContentOneofCase.TransferProgressResponse:
          if (TransferProgressResponse == null) {
            TransferProgressResponse = new global::DalleRex.Messages.TransferProgressResponse();
          }
          TransferProgressResponse.MergeFrom(other.TransferProgressResponse);
          break;
        case ContentOneofCase.WriteResponse:
          if (WriteResponse == null) {
            WriteResponse = new global::DalleRex.Messages.WriteResponse();
          }
          WriteResponse.MergeFrom(other.WriteResponse);
          break;
        case ContentOneofCase.SerialPortsResponse:
          if (SerialPortsResponse == null) {
            SerialPortsResponse = new global::DalleRex.Messages.ListSerialPortsResponse();
          }
          SerialPortsResponse.MergeFrom(other.SerialPortsResponse);
          break;
        case ContentOneofCase.SerialCommandResponse:
          if (SerialCommandResponse == null) {
            SerialCommandResponse = new global::DalleRex.Messages.SerialCommandResponse();
          }
          SerialCommandResponse.MergeFrom(other.SerialCommandResponse);
          break;
      }

      // Unknown fields from both messages are combined, and a null set on either side is allowed.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives InternalMergeFrom, so parsing into an existing message merges into
      // it rather than clearing it first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // A tag of 0 means the input or the current length limit is exhausted, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Unrecognised tags are kept, and so are known field numbers with an unexpected wire
          // type. For example, Id sent length-delimited has tag 1 << 3 | 2 = 10, which matches no
          // case and is stored as an unknown field.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // When a field appears more than once, the later value overwrites the earlier one.
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            // The cast does not validate, so numbers outside the declared ResponseType members are
            // kept as raw integers.
            Type = (global::DalleRex.Messages.Response.Types.ResponseType) input.ReadEnum();
            break;
          }
          case 26: {
            // A new sub-message is built for every occurrence; when the same payload is already
            // active, its current content is merged in first, so repeated occurrences of one field
            // accumulate.
            global::DalleRex.Messages.Hello subBuilder = new global::DalleRex.Messages.Hello();
            // If a different payload was active, this check fails and the new payload starts
            // empty; assigning it below then replaces the earlier payload, so the last oneof
            // member read wins.
            if (contentCase_ == ContentOneofCase.Hello) {
              subBuilder.MergeFrom(Hello);
            }
            input.ReadMessage(subBuilder);
            // Assigning through the property also sets contentCase_ to match.
            Hello = subBuilder;
            break;
          }
          case 34: {
            global::DalleRex.Messages.ErrorResponse subBuilder = new global::DalleRex.Messages.ErrorResponse();
            if (contentCase_ == ContentOneofCase.ErrorResponse) {
              subBuilder.MergeFrom(ErrorResponse);
            }
            input.ReadMessage(subBuilder);
            ErrorResponse = subBuilder;
            break;
          }
          case 42: {
            global::DalleRex.Messages.DeviceArrived subBuilder = new global::DalleRex.Messages.DeviceArrived();
            if (contentCase_ == ContentOneofCase.DeviceArrived) {
              subBuilder.MergeFrom(DeviceArrived);
            }
            input.ReadMessage(subBuilder);
            DeviceArrived = subBuilder;
            break;
          }
          case 50: {
            global::DalleRex.Messages.DeviceDeparted subBuilder = new global::DalleRex.Messages.DeviceDeparted();
            if (contentCase_ == ContentOneofCase.DeviceDeparted) {
              subBuilder.MergeFrom(DeviceDeparted);
            }
            input.ReadMessage(subBuilder);
            DeviceDeparted = subBuilder;
            break;
          }
          case 58: {
            global::DalleRex.Messages.ReadResponse subBuilder = new global::DalleRex.Messages.ReadResponse();
            if (contentCase_ == ContentOneofCase.ReadResponse) {
              subBuilder.MergeFrom(ReadResponse);
            }
            input.ReadMessage(subBuilder);
            ReadResponse = subBuilder;
            break;
          }
          case 66: {
            global::DalleRex.Messages.TransferCompleteResponse subBuilder = new global::DalleRex.Messages.TransferCompleteResponse();
            if (contentCase_ == ContentOneofCase.TransferCompleteResponse) {
              subBuilder.MergeFrom(TransferCompleteResponse);
            }
            input.ReadMessage(subBuilder);
            TransferCompleteResponse = subBuilder;
            break;
          }
          case 74: {
            global::DalleRex.Messages.TransferProgressResponse subBuilder = new global::DalleRex.Messages.TransferProgressResponse();
            if (contentCase_ == ContentOneofCase.TransferProgressResponse) {
              subBuilder.MergeFrom(TransferProgressResponse);
            }
            input.ReadMessage(subBuilder);
            TransferProgressResponse = subBuilder;
            break;
          }
          case 82: {
            global::DalleRex.Messages.WriteResponse subBuilder = new global::DalleRex.Messages.WriteResponse();
            if (contentCase_ == ContentOneofCase.WriteResponse) {
              subBuilder.MergeFrom(WriteResponse);
            }
            input.ReadMessage(subBuilder);
            WriteResponse = subBuilder;
            break;
          }
          case 90: {
            global::DalleRex.Messages.ListSerialPortsResponse subBuilder = new global::DalleRex.Messages.ListSerialPortsResponse();
            if (contentCase_ == ContentOneofCase.SerialPortsResponse) {
              subBuilder.MergeFrom(SerialPortsResponse);
            }
            input.ReadMessage(subBuilder);
            SerialPortsResponse = subBuilder;
            break;
          }
          case 98: {
            global::DalleRex.Messages.SerialCommandResponse subBuilder = new global::DalleRex.Messages.SerialCommandResponse();
            if (contentCase_ == ContentOneofCase.SerialCommandResponse) {
              subBuilder.MergeFrom(SerialCommandResponse);
            }
            input.ReadMessage(subBuilder);
            SerialCommandResponse = subBuilder;
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the Response message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// These numbers differ from ContentOneofCase: ReadResponse is 5 here but 7 there, so the two
      /// enums must not be cast into each other. OriginalName supplies the names used for JSON
      /// text.
      /// </summary>
      public enum ResponseType {
        [pbr::OriginalName("HELLO")] Hello = 0,
        [pbr::OriginalName("ERROR_RESPONSE")] ErrorResponse = 1,
        [pbr::OriginalName("QUERY_FOR_EXISTING_DEVICES")] QueryForExistingDevices = 2,
        [pbr::OriginalName("DEVICE_ARRIVED")] DeviceArrived = 3,
        [pbr::OriginalName("DEVICE_DEPARTED")] DeviceDeparted = 4,
        [pbr::OriginalName("READ_RESPONSE")] ReadResponse = 5,
        [pbr::OriginalName("TRANSFER_RESPONSE")] TransferResponse = 6,
        [pbr::OriginalName("TRANSFER_PROGRESS")] TransferProgress = 7,
        [pbr::OriginalName("WRITE_RESPONSE")] WriteResponse = 8,
        [pbr::OriginalName("QUERY_FOR_SERIAL_PORTS")] QueryForSerialPorts = 9,
        [pbr::OriginalName("SERIAL_COMMAND_RESPONSE")] SerialCommandResponse = 10,
      }
    }
    #endregion

  }

}

#endregion Designer generated code
