/*
 * Holds the card number and expiry year, month and day as observable inputs. It derives whether
 * the date is valid by combining the three parts and parsing them. Each BehaviorSubject starts
 * empty or null and replays its latest value to new subscribers.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.Model.ImportSuica;

public class ImportSuicaCardService: IImportSuicaCardService {

	public BehaviorSubject<string> SuicaNumber { get; } = new ("");
	public BehaviorSubject<int?> ExpiredYear { get; } = new (null);
	public BehaviorSubject<int?> ExpiredMonth { get; } = new (null);
	public BehaviorSubject<int?> ExpiredDay { get; } = new (null);

	/// <summary>
	/// Each BehaviorSubject emits at once, so subscribers get a result right away. Parsing
	/// "year/month/day" uses the current culture's rules, and an impossible date such as month 13
	/// yields false.
	/// </summary>
	public IObservable<bool> ValidExpiredDate => 
		ExpiredYear.CombineLatest(ExpiredMonth, ExpiredDay, (year, month, day) => {
			
			DateTime outValue;

			return DateTime.TryParse($"{year}/{month}/{day}", out outValue);
		});
		
}
