/*
 * Pairs a length with a count. The + operator builds a new result from the left operand's cloned
 * length and then adds the right operand's metres and count.
 */
namespace DalvaNex
{
    public class XMLResult
    {
        public Length length { get; set; }
        public int Count { get; set; }

        public static XMLResult operator +(XMLResult lhs, XMLResult rhs)
        {
            XMLResult res = new XMLResult { Count = lhs.Count, length = lhs.length.Clone() };
            res.length.m += rhs.length.m;
            res.Count += rhs.Count;
            return res;
        }
    }
}
