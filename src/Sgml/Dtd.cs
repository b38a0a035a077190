/*
 * Internal enumerations for the SGML DTD model: attribute presence and types, case folding of
 * names, declared element content, content-group connectors, literal kinds and occurrence counts.
 */
namespace Sgml {
    internal enum AttributePresence {
        Default,
        Fixed,
        Required,
        Implied
    }

    internal enum AttributeType {
        Default,
        CDATA,
        ENTITY,
        ENTITIES,
        ID,
        IDREF,
        IDREFS,
        NAME,
        NAMES,
        NMTOKEN,
        NMTOKENS,
        NUMBER,
        NUMBERS,
        NUTOKEN,
        NUTOKENS,
        NOTATION,
        ENUMERATION
    }
    internal enum CaseFolding {
        None,
        ToUpper,
        ToLower
    }
    internal enum DeclaredContent {
        Default,
        CDATA,
        RCDATA,
        EMPTY
    }
    internal enum GroupType {
        None,
        And,
        Or,
        Sequence
    }
    internal enum LiteralType {
        CDATA,
        SDATA, 
        PI
    }
    /// <summary>
    /// Required is listed first, so it is the default value of any unset Occurrence field.
    /// </summary>
    internal enum Occurrence {
        Required,
        Optional,
        ZeroOrMore,
        OneOrMore
    }
}
