/*
 * Test double with the same subjects as the real service. It adds a card-number length check and
 * uses a looser expiry check.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Suica.Model.ImportSuica;

public class MockImportSuicaCardService: IImportSuicaCardService {

	/// <summary>
	/// Valid only for exactly 15 characters. Publish().RefCount() shares one upstream subscription
	/// while any subscriber remains.
	/// </summary>
	public IObservable<bool> ValidSuicaNumber => 
		SuicaNumber.Select(suicaId => suicaId.Length == 15).AsObservable().Publish().RefCount();

	/// <summary>
	/// Only checks that all three parts are set, so a date like 2023/2/31 passes. The first
	/// emission is false because the subjects start null.
	/// </summary>
	public IObservable<bool> ValidExpiredDate => 
		ExpiredYear.CombineLatest(ExpiredMonth, ExpiredDay, (year, month, day) => {
			return 
				year is not null &&
				month is not null &&
				day is not null;
		});
	public BehaviorSubject<string> SuicaNumber { get; } = new ("");
	public BehaviorSubject<int?> ExpiredYear { get; } = new (null);
	public BehaviorSubject<int?> ExpiredMonth { get; } = new (null);
	public BehaviorSubject<int?> ExpiredDay { get; } = new (null);
}
