/*
 * Enumerates internal SGML parser states, from Initial through tags, attributes and text to Eof.
 */
namespace Sgml {
    internal enum State {
        Initial,
        Markup,
        EndTag,
        Attr,
        AttrValue,
        Text,
        PartialTag,
        AutoClose,
        CData,
        PartialText,
        PseudoStartTag,
        Eof
    }
}
