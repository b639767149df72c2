/*
 * Holds the Protobuf reflection data for the AppService schema. On first use, a static constructor
 * decodes an embedded serialized file descriptor into a FileDescriptor. It then binds each enum
 * and message in that schema to its C# type and parser. Every descriptor lookup for these model
 * types goes through Descriptor, and the runtime guarantees the constructor has finished before
 * that getter returns. Nothing here is written by hand; changing the schema means regenerating the
 * whole file, because the byte data and the type table must stay in step.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Priletra.Service.Model {

  /// <summary>Holder for reflection information generated from Protos/AppService.proto</summary>
  public static class AppServiceReflection {

    #region Descriptor
    /// <summary>File descriptor for Protos/AppService.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the field filled by the static constructor; the CLR runs that constructor before
      // any static member is first read, so callers never see null here.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned exactly once, inside the static constructor, and never changed afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once per application domain, and the CLR makes it thread-safe. If decoding or building
    /// the descriptor throws, the first access raises a TypeInitializationException, and the type
    /// stays unusable for the rest of the process.
    /// </summary>
    static AppServiceReflection() {
      // The chunks are joined and Base64-decoded into the serialized descriptor bytes. The split
      // into many short strings only limits line length; the content is one continuous value.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChdQcm90b3MvQXBwU2VydmljZS5wcm90bxILUXVhbGxpLmxpZmUaH2dvb2ds",
            "ZS9wcm90b2J1Zi90aW1lc3RhbXAucHJvdG8iQQoNUmVxdWVzdE9yaWdpbhIM",
            "CgROYW1lGAEgASgJEg8KB1ZlcnNpb24YAiABKAkSEQoJUHJvY2Vzc0lkGAMg",
            "ASgFIpgBCghSZWNlaXZlchIoCgRUeXBlGAEgASgOMhouUXVhbGxpLmxpZmUu",
            "UmVjZWl2ZXJUeXBlcxIRCgROYW1lGAIgASgJSACIAQESFAoHVmVyc2lvbhgD",
            "IAEoCUgBiAEBEhYKCVByb2Nlc3NJZBgEIAEoBUgCiAEBQgcKBV9OYW1lQgoK",
            "CF9WZXJzaW9uQgwKCl9Qcm9jZXNzSWQiPgoQU3Vic2NyaWJlUmVxdWVzdBIq",
            "CgZPcmlnaW4YASABKAsyGi5RdWFsbGkubGlmZS5SZXF1ZXN0T3JpZ2luIkwK",
            "EVRva2VuTGlzdFJlc3BvbnNlEg8KB3N1Y2Nlc3MYASABKAgSJgoGVG9rZW5z",
            "GAIgAygLMhYuUXVhbGxpLmxpZmUuVG9rZW5JbmZvImoKEFRva2VuTGlzdFJl",
            "cXVlc3QSKgoGT3JpZ2luGAEgASgLMhouUXVhbGxpLmxpZmUuUmVxdWVzdE9y",
            "aWdpbhISCgppbmNsdWRlT3duGAIgASgIEhYKDldpbmRvd3NVc2VyU0lEGAMg",
            "ASgJImUKEFRva2VuSW5mb1JlcXVlc3QSKgoGT3JpZ2luGAEgASgLMhouUXVh",
            "bGxpLmxpZmUuUmVxdWVzdE9yaWdpbhIlCgVUb2tlbhgCIAEoCzIWLlF1YWxs",
            "aS5saWZlLlRva2VuSW5mbyLJAQoJVG9rZW5JbmZvEioKBk9yaWdpbhgBIAEo",
            "CzIaLlF1YWxsaS5saWZlLlJlcXVlc3RPcmlnaW4SDAoETmFtZRgCIAEoCRIW",
            "Cg5BZGRpdGlvbmFsSW5mbxgDIAEoCRINCgVUb2tlbhgEIAEoCRIrCgdWYWxp",
            "ZFRvGAUgASgLMhouZ29vZ2xlLnByb3RvYnVmLlRpbWVzdGFtcBIPCgJJZBgG",
            "IAEoCUgAiAEBEhYKDldpbmRvd3NVc2VyU0lEGAcgASgJQgUKA19JZCJLCgxU",
            "b2tlblJlcXVlc3QSKgoGT3JpZ2luGAEgASgLMhouUXVhbGxpLmxpZmUuUmVx",
            "dWVzdE9yaWdpbhIPCgd0b2tlbklkGAIgASgJIjkKFVJlZ2lzdGVyVG9rZW5S",
            "ZXNwb25zZRIPCgdzdWNjZXNzGAEgASgIEg8KB3Rva2VuSWQYAiABKAkiVgoN",
            "VG9rZW5SZXNwb25zZRIPCgdzdWNjZXNzGAEgASgIEioKBXRva2VuGAIgASgL",
            "MhYuUXVhbGxpLmxpZmUuVG9rZW5JbmZvSACIAQFCCAoGX3Rva2VuIo4BCgdD",
            "b21tYW5kEiEKAklkGAEgASgOMhUuUXVhbGxpLmxpZmUuQ29tbWFuZHMSGgoN",
            "Y3VzdG9tQ29tbWFuZBgCIAEoCUgAiAEBEh0KEGNvbW1hbmRQYXJhbWV0ZXIY",
            "AyABKAlIAYgBAUIQCg5fY3VzdG9tQ29tbWFuZEITChFfY29tbWFuZFBhcmFt",
            "ZXRlciKMAQoOQ29tbWFuZFJlcXVlc3QSKgoGT3JpZ2luGAEgASgLMhouUXVh",
            "bGxpLmxpZmUuUmVxdWVzdE9yaWdpbhInCghSZWNlaXZlchgCIAEoCzIVLlF1",
            "YWxsaS5saWZlLlJlY2VpdmVyEiUKB0NvbW1hbmQYAyABKAsyFC5RdWFsbGku",
            "bGlmZS5Db21tYW5kIkkKD0NvbW1hbmRSZXNwb25zZRIPCgdzdWNjZXNzGAEg",
            "ASgIEiUKB0NvbW1hbmQYAiABKAsyFC5RdWFsbGkubGlmZS5Db21tYW5kKpAB",
            "CghDb21tYW5kcxIRCg1DdXN0b21Db21tYW5kEAASCQoFSGVsbG8QARIHCgNC",
            "dXkQAhIQCgxUb2tlblJlZnJlc2gQAxIUChBUb2tlbkxpc3RSZWZyZXNoEAQS",
            "DAoITmF2aWdhdGUQBRIJCgVDbG9zZRAGEgoKBkxvZ291dBAHEhAKDFRleHRU",
            "cmFuc2ZlchAIKtEBCg1SZWNlaXZlclR5cGVzEhIKDkN1c3RvbVJlY2VpdmVy",
            "EAASBwoDQWxsEAESDgoKUXVhbGxpTGlmZRACEhIKDlF1YWxsaU5vbmVMaWZl",
            "EAMSDgoKUXVhbGxpVGV4dBAEEg4KClF1YWxsaUNsaXAQBRIPCgtRdWFsbGlE",
            "cml2ZRAGEg8KC1F1YWxsaVNoZWxsEAcSDwoLT3V0bG9va1N5bmMQCBIQCgxV",
            "cGRhdGVDbGllbnQQCRILCgdUb2tlbklkEAoSDQoJUHJvY2Vzc0lkEAsyugQK",
            "CkFwcFNlcnZpY2USUgoNUmVnaXN0ZXJUb2tlbhIdLlF1YWxsaS5saWZlLlRv",
            "a2VuSW5mb1JlcXVlc3QaIi5RdWFsbGkubGlmZS5SZWdpc3RlclRva2VuUmVz",
            "cG9uc2USVAoPVW5yZWdpc3RlclRva2VuEh0uUXVhbGxpLmxpZmUuVG9rZW5J",
            "bmZvUmVxdWVzdBoiLlF1YWxsaS5saWZlLlJlZ2lzdGVyVG9rZW5SZXNwb25z",
            "ZRJQCgtVcGRhdGVUb2tlbhIdLlF1YWxsaS5saWZlLlRva2VuSW5mb1JlcXVl",
            "c3QaIi5RdWFsbGkubGlmZS5SZWdpc3RlclRva2VuUmVzcG9uc2USTgoNUmVx",
            "dWVzdFRva2VucxIdLlF1YWxsaS5saWZlLlRva2VuTGlzdFJlcXVlc3QaHi5R",
            "dWFsbGkubGlmZS5Ub2tlbkxpc3RSZXNwb25zZRJFCgxSZXF1ZXN0VG9rZW4S",
            "GS5RdWFsbGkubGlmZS5Ub2tlblJlcXVlc3QaGi5RdWFsbGkubGlmZS5Ub2tl",
            "blJlc3BvbnNlEksKDlJlcXVlc3RDb21tYW5kEhsuUXVhbGxpLmxpZmUuQ29t",
            "bWFuZFJlcXVlc3QaHC5RdWFsbGkubGlmZS5Db21tYW5kUmVzcG9uc2USTAoJ",
            "U3Vic2NyaWJlEh0uUXVhbGxpLmxpZmUuU3Vic2NyaWJlUmVxdWVzdBocLlF1",
            "YWxsaS5saWZlLkNvbW1hbmRSZXNwb25zZSgBMAFCF6oCFFF1YWxsaS5TZXJ2",
            "aWNlLk1vZGVsYgZwcm90bzM="));
      // FromGeneratedCode parses the bytes and resolves imports against the dependency array,
      // which here holds only the well-known Timestamp descriptor, so every imported file must
      // appear there. The GeneratedClrTypeInfo tree then maps the schema onto C# types. The first
      // array holds the top-level enums, Commands and ReceiverTypes. Each nested entry gives a
      // message type, its static parser and its property names in field order. Each name must
      // match a real property, or initialization fails. The second name array lists oneof names,
      // for example Name, Version and ProcessId for Receiver, and Id for TokenInfo. The trailing
      // nulls mean no extensions, nested enums or nested messages.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Priletra.Service.Model.Commands), typeof(global::Priletra.Service.Model.ReceiverTypes), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Priletra.Service.Model.RequestOrigin), global::Priletra.Service.Model.RequestOrigin.Parser, new[]{ "Name", "Version", "ProcessId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Priletra.Service.Model.Receiver), global::Priletra.Service.Model.Receiver.Parser, new[]{ "Type", "Name", "Version", "ProcessId" }, new[]{ "Name", "Version", "ProcessId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Priletra.Service.Model.SubscribeRequest), global::Priletra.Service.Model.SubscribeRequest.Parser, new[]{ "Origin" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Priletra.Service.Model.TokenListResponse), global::Priletra.Service.Model.TokenListResponse.Parser, new[]{ "Success", "Tokens" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Priletra.Service.Model.TokenListRequest), global::Priletra.Service.Model.TokenListRequest.Parser, new[]{ "Origin", "IncludeOwn", "WindowsUserSID" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Priletra.Service.Model.TokenInfoRequest), global::Priletra.Service.Model.TokenInfoRequest.Parser, new[]{ "Origin", "Token" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Priletra.Service.Model.TokenInfo), global::Priletra.Service.Model.TokenInfo.Parser, new[]{ "Origin", "Name", "AdditionalInfo", "Token", "ValidTo", "Id", "WindowsUserSID" }, new[]{ "Id" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Priletra.Service.Model.TokenRequest), global::Priletra.Service.Model.TokenRequest.Parser, new[]{ "Origin", "TokenId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Priletra.Service.Model.RegisterTokenResponse), global::Priletra.Service.Model.RegisterTokenResponse.Parser, new[]{ "Success", "TokenId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Priletra.Service.Model.TokenResponse), global::Priletra.Service.Model.TokenResponse.Parser, new[]{ "Success", "Token" }, new[]{ "Token" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Priletra.Service.Model.Command), global::Priletra.Service.Model.Command.Parser, new[]{ "Id", "CustomCommand", "CommandParameter" }, new[]{ "CustomCommand", "CommandParameter" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Priletra.Service.Model.CommandRequest), global::Priletra.Service.Model.CommandRequest.Parser, new[]{ "Origin", "Receiver", "Command" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Priletra.Service.Model.CommandResponse), global::Priletra.Service.Model.CommandResponse.Parser, new[]{ "Success", "Command" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
