/*
 * StringWriter whose Encoding reports UTF-8, so XML written through it declares utf-8 instead of
 * utf-16.
 */
using System.Text;

namespace System.IO
{
    internal class StringWriterUTF8 : StringWriter
    {
        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }
    }
}
