/*
 * Holds an ordered list of station-and-line legs and exposes the journey's endpoints: the first
 * leg's departure and the last leg's arrival, both null when the list is empty.
 */
using Suica.Model.Entities.RealmObjects;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;

namespace Suica.Model.Entities;
public class StationAndLineEntity : INotifyPropertyChanged
{
    public ObservableCollection<StationAndLineModel> StationAndLines { get; private set; } = [];

    public string? DepartureStation => StationAndLines.FirstOrDefault()?.DepartureStation;

    public string? ArrivalStation => StationAndLines.LastOrDefault()?.ArrivalStation;

    public StationAndLineEntity()
    {
        // Any collection change raises a notification for StationAndLines only, not for
        // DepartureStation or ArrivalStation.
        StationAndLines.CollectionChanged += (s, e) => OnPropertyChanged(nameof(StationAndLines));
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
