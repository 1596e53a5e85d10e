// Stand-in for the document model (ModelText.ModelDom) of the outside "ModelText" HTML control: the node and event
// types that the catalogue uses to hook its links.
using System.Collections.Generic;

namespace ModelText.ModelDom.Nodes
{
    public interface IDomNode
    {
        string nodeName { get; }

        IDomNodeList childNodes { get; }
    }

    public interface IDomNodeList
    {
        int count { get; }

        IEnumerable<IDomNode> elements { get; }
    }

    public interface IDomElement : IDomNode
    {
        string getAttribute(string name);
    }
}

namespace ModelText.ModelDom.Events
{
    public enum DomEventType
    {
        Click
    }

    public interface IDomEvent
    {
    }

    public delegate void DomEventListener(IDomEvent domEvent);

    public interface IDomEventTarget
    {
        void addEventListener(DomEventType type, DomEventListener listener, bool useCapture);
    }
}
