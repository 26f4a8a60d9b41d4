/*
 * Holds a card ID and date parts, and turns the parts into a DateTime.
 */
using System;

namespace Suica.Model.ImportSuica;

public class ImportSuicaCardWhenNewIssueSuicaService: IImportSuicaCardWhenNewIssueSuicaService {
	public ImportSuicaCardWhenNewIssueSuicaService()
	{
	}
	public string SuicaID { get; set; }
	public int Year { get; set; }
	public int Month { get; set; }
	public int Day { get; set; }
	public DateTime GetTime() {
		DateTime outValue;
		// If parsing fails, outValue stays default(DateTime) and is returned as-is.
		DateTime.TryParse($"{Year}/{Month}/{Day}",out outValue);
		return outValue;
	}
}
