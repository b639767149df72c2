using DevExpress.Data.Filtering;
using System.Windows;

namespace Raldero.Components.Helpers
{
    /// <summary>
    /// Kinds of token produced by the HTML reader, ending with EOF.
    /// </summary>
    internal enum HtmlTokenType
    {
      // Summary:
      //     Begin of a start tag, such as <body
      OpeningTagStart,
      //
      // Summary:
      //     Begin of an end tag, such as </p
      ClosingTagStart,
      //
      // Summary:
      //     End of any tag, such as the '>' in <p
      TagEnd,
      //
      // Summary:
      //     End of an empty tag, such as the '/>' in <a href='/' />
      EmptyTagEnd,
      //
      // Summary:
      //     The equal sign, '='
      EqualSign,
      //
      // Summary:
      //     A name, often attribute name like href in <a href='/'/>
      Name,
      //
      // Summary:
      //     A value in the XML sense, such as the 'bar' in <foo> bar </foo>
      Atom,
      //
      // Summary:
      //     A plain text between tags
      Text,
      //
      // Summary:
      //     An HTML comment
      Comment,
      //
      // Summary:
      //     End of the file
      EOF
    }
}
