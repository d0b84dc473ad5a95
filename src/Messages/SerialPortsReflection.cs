/*
 * Builds the protobuf file descriptor for three serial-port messages, ListSerialPortsResponse,
 * SerialCommandRequest and SerialCommandResponse. The static constructor decodes embedded Base64
 * descriptor bytes once, before Descriptor is first read, and passes an empty dependency list. It
 * then binds each declared message, in declaration order, to its CLR type, parser and property
 * names, so that order and those names must match the descriptor bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace DalleRex.Messages {

  public static class SerialPortsReflection {

    #region Descriptor
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static SerialPortsReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChJzZXJpYWwtcG9ydHMucHJvdG8SEG9yZy5sZW5hLm1lc3NhZ2UiKAoXTGlz",
            "dFNlcmlhbFBvcnRzUmVzcG9uc2USDQoFcG9ydHMYASADKAkiiQEKFFNlcmlh",
            "bENvbW1hbmRSZXF1ZXN0EhQKDHBoeXNpY2FsUGF0aBgBIAEoCRIPCgdjb21t",
            "YW5kGAIgASgMEhkKEXJlc3BvbnNlRGVsaW1pdGVyGAMgASgJEhYKDmV4cGVj",
            "dGVkUHJlZml4GAQgASgJEhcKD21heFJlc3BvbnNlU2l6ZRgFIAEoBSI7ChVT",
            "ZXJpYWxDb21tYW5kUmVzcG9uc2USFAoMcGh5c2ljYWxQYXRoGAEgASgJEgwK",
            "BGRhdGEYAiABKAxCHaoCGkxFTkFEZXZpY2VTZXJ2aWNlLk1lc3NhZ2VzYgZw",
            "cm90bzM="));
      // The outer nulls mean the file declares no top-level enums and no extensions. In each
      // per-message entry, the nulls mean no oneofs, nested enums, extensions or nested messages.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::DalleRex.Messages.ListSerialPortsResponse), global::DalleRex.Messages.ListSerialPortsResponse.Parser, new[]{ "Ports" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DalleRex.Messages.SerialCommandRequest), global::DalleRex.Messages.SerialCommandRequest.Parser, new[]{ "PhysicalPath", "Command", "ResponseDelimiter", "ExpectedPrefix", "MaxResponseSize" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::DalleRex.Messages.SerialCommandResponse), global::DalleRex.Messages.SerialCommandResponse.Parser, new[]{ "PhysicalPath", "Data" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
