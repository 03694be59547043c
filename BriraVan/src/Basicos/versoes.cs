/*
 * Version strings for the Z reduction and stock XML layouts, both "1.0" and mutable.
 */
using System.Runtime.InteropServices;

namespace BriraVan.Basicos
{
    [ComVisible(false)]
    public static class Versoes
    {
        public static string VersaoXMLReducaoZ = "1.0";
        public static string VersaoXMLEstoque = "1.0";
    }
}
