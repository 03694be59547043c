/*
 * Dual COM interface for Z reduction data. It holds the reference date and issue date-time as
 * strings, the CRZ, COO and CRO counters, daily gross sales and GT as doubles, and partial
 * totalizers appended through addTotalizadorParcial.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BriraVan.XML
{
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface iFiscoDadosReducaoZ
    {
        string DataReferencia { get; set; }

        string DataHoraEmissao { get; set; }

        int CRZ { get; set; }

        int COO { get; set; }

        int CRO { get; set; }

        double VendaBrutaDiaria { get; set; }

        double GT { get; set; }

        List<TotalizadorParcial> TotalizadoresParciais { get; set; }

        void addTotalizadorParcial(TotalizadorParcial totParc);


    }
}
