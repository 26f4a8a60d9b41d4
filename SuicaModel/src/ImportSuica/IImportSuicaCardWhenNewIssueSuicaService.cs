/*
 * Holds a Suica ID and separate year, month and day values, with GetTime returning a DateTime.
 */
using System;

namespace Suica.Model.ImportSuica
{
    public interface IImportSuicaCardWhenNewIssueSuicaService
    {
        string SuicaID { get; set; }

        int Year { get; set; }

        int Month { get; set; }

        int Day { get; set; }

        DateTime GetTime();
    }
}
