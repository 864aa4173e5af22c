// Replacement for the XML parser the game scripts use, handing the parsing on to System.Xml.
// A node is a Hashtable: "_name", "_text", and per child element name an XMLNodeList of nodes.
using System.Collections;
using System.Linq;
using System.Xml.Linq;

public class XMLNode : Hashtable
{
}

public class XMLNodeList : ArrayList
{
}

public class XMLParser
{
    public XMLNode Parse(string content)
    {
        var document = new XMLNode();
        Add(document, XDocument.Parse(content).Root);
        return document;
    }

    private static void Add(XMLNode parent, XElement element)
    {
        var node = new XMLNode();
        node["_name"] = element.Name.LocalName;
        node["_text"] = string.Concat(element.Nodes().OfType<XText>().Select(t => t.Value));
        foreach (XElement child in element.Elements())
        {
            Add(node, child);
        }
        string name = element.Name.LocalName;
        if (!parent.ContainsKey(name))
        {
            parent[name] = new XMLNodeList();
        }
        ((XMLNodeList)parent[name]).Add(node);
    }
}
