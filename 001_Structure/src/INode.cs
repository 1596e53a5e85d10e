/*
 * Internal interface exposing a settable list of BasicObject parents.
 */
using System.Collections.Generic;

namespace Structure
{
    interface INode
    {
        List<BasicObject> Parents { get; set; }
    }
}
