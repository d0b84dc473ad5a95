/*
 * Holds the reflection descriptor for the Response message. The static constructor decodes an
 * embedded base64 descriptor and links it to six imported message files, registering the Response
 * type with its parser, twelve properties, a Content oneof and a nested ResponseType enum.
 * Descriptor returns that result to anything that needs Response's schema.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace DalleRex.Messages {

  /// <summary>Holder for reflection information generated from responses.proto</summary>
  public static partial class ResponsesReflection {
    #region Descriptor
    /// <summary>
    /// Assigned once by the static constructor; the first read of Descriptor triggers that
    /// constructor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Runs once; a malformed descriptor string throws here, after which every access to this class
    /// fails with a type initializer error.
    /// </summary>
    static ResponsesReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg9yZXNwb25zZXMucHJvdG8SEG9yZy5sZW5hLm1lc3NhZ2UaC2hlbGxvLnBy",
            "b3RvGg1kZXZpY2VzLnByb3RvGhNyZWFkLXJlcXVlc3RzLnByb3RvGhR3cml0",
            "ZS1yZXF1ZXN0cy5wcm90bxoUZXJyb3ItcmVzcG9uc2UucHJvdG8aEnNlcmlh",
            "bC1wb3J0cy5wcm90byLfBwoIUmVzcG9uc2USCgoCaWQYASABKAUSNQoEdHlw",
            "ZRgCIAEoDjInLm9yZy5sZW5hLm1lc3NhZ2UuUmVzcG9uc2UuUmVzcG9uc2VU",
            "eXBlEigKBWhlbGxvGAMgASgLMhcub3JnLmxlbmEubWVzc2FnZS5IZWxsb0gA",
            "EjgKDWVycm9yUmVzcG9uc2UYBCABKAsyHy5vcmcubGVuYS5tZXNzYWdlLkVy",
            "cm9yUmVzcG9uc2VIABI4Cg1kZXZpY2VBcnJpdmVkGAUgASgLMh8ub3JnLmxl",
            "bmEubWVzc2FnZS5EZXZpY2VBcnJpdmVkSAASOgoOZGV2aWNlRGVwYXJ0ZWQY",
            "BiABKAsyIC5vcmcubGVuYS5tZXNzYWdlLkRldmljZURlcGFydGVkSAASNgoM",
            "cmVhZFJlc3BvbnNlGAcgASgLMh4ub3JnLmxlbmEubWVzc2FnZS5SZWFkUmVz",
            "cG9uc2VIABJOChh0cmFuc2ZlckNvbXBsZXRlUmVzcG9uc2UYCCABKAsyKi5v",
            "cmcubGVuYS5tZXNzYWdlLlRyYW5zZmVyQ29tcGxldGVSZXNwb25zZUgAEk4K",
            "GHRyYW5zZmVyUHJvZ3Jlc3NSZXNwb25zZRgJIAEoCzIqLm9yZy5sZW5hLm1l",
            "c3NhZ2UuVHJhbnNmZXJQcm9ncmVzc1Jlc3BvbnNlSAASOAoNd3JpdGVSZXNw",
            "b25zZRgKIAEoCzIfLm9yZy5sZW5hLm1lc3NhZ2UuV3JpdGVSZXNwb25zZUgA",
            "EkgKE3NlcmlhbFBvcnRzUmVzcG9uc2UYCyABKAsyKS5vcmcubGVuYS5tZXNz",
            "YWdlLkxpc3RTZXJpYWxQb3J0c1Jlc3BvbnNlSAASSAoVc2VyaWFsQ29tbWFu",
            "ZFJlc3BvbnNlGAwgASgLMicub3JnLmxlbmEubWVzc2FnZS5TZXJpYWxDb21t",
            "YW5kUmVzcG9uc2VIACKEAgoMUmVzcG9uc2VUeXBlEgkKBUhFTExPEAASEgoO",
            "RVJST1JfUkVTUE9OU0UQARIeChpRVUVSWV9GT1JfRVhJU1RJTkdfREVWSUNF",
            "UxACEhIKDkRFVklDRV9BUlJJVkVEEAMSEwoPREVWSUNFX0RFUEFSVEVEEAQS",
            "EQoNUkVBRF9SRVNQT05TRRAFEhUKEVRSQU5TRkVSX1JFU1BPTlNFEAYSFQoR",
            "VFJBTlNGRVJfUFJPR1JFU1MQBxISCg5XUklURV9SRVNQT05TRRAIEhoKFlFV",
            "RVJZX0ZPUl9TRVJJQUxfUE9SVFMQCRIbChdTRVJJQUxfQ09NTUFORF9SRVNQ",
            "T05TRRAKQgkKB2NvbnRlbnRCHaoCGkxFTkFEZXZpY2VTZXJ2aWNlLk1lc3Nh",
            "Z2VzYgZwcm90bzM="));
      // Reading each dependency's Descriptor runs that class's static constructor first, so the
      // imported message types exist before Response's fields are resolved; the property name
      // array must line up with the message's fields, and the parser, the Content oneof name and
      // ResponseType are bound to the Response CLR type here.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::DalleRex.Messages.HelloReflection.Descriptor, global::DalleRex.Messages.DevicesReflection.Descriptor, global::DalleRex.Messages.ReadRequestsReflection.Descriptor, global::DalleRex.Messages.WriteRequestsReflection.Descriptor, global::DalleRex.Messages.ErrorResponseReflection.Descriptor, global::DalleRex.Messages.SerialPortsReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::DalleRex.Messages.Response), global::DalleRex.Messages.Response.Parser, new[]{ "Id", "Type", "Hello", "ErrorResponse", "DeviceArrived", "DeviceDeparted", "ReadResponse", "TransferCompleteResponse", "TransferProgressResponse", "WriteResponse", "SerialPortsResponse", "SerialCommandResponse" }, new[]{ "Content" }, new[]{ typeof(global::DalleRex.Messages.Response.Types.ResponseType) }, null, null)
          }));
    }
    #endregion
  }
}
#endregion Designer generated code
