// Namespaces that files of the documents, finance and import folders import but that hold nothing
// of their own (as in Namespaces.cs beside this file).
namespace Priletra.Ql.Adapter.MvvmSupport { }
