/*
 * Each instance is one text row: a StringID key plus one translation per language code. Every
 * field is read from the attribute of the same name on a StringItem element, and an attribute that
 * is missing leaves its field null.
 */
using System.Xml.Serialization;

public class LanguageXMLColumns
{
    [XmlAttribute("StringID")]
    public string StringID;

    [XmlAttribute("EN")]
    public string EN;

    [XmlAttribute("FR")]
    public string FR;

    [XmlAttribute("ES")]
    public string ES;

    [XmlAttribute("DE")]
    public string DE;

    [XmlAttribute("IT")]
    public string IT;

    [XmlAttribute("RU")]
    public string RU;

    [XmlAttribute("JA")]
    public string JA;

    [XmlAttribute("KO")]
    public string KO;

    [XmlAttribute("ZH")]
    public string ZH;

    [XmlAttribute("SV")]
    public string SV;

    [XmlAttribute("TH")]
    public string TH;

    [XmlAttribute("PL")]
    public string PL;

    [XmlAttribute("PT")]
    public string PT;

    [XmlAttribute("AR")]
    public string AR;
}
