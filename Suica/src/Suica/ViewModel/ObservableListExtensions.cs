/*
 * Builds DynamicData IObservableList instances that mirror an ObservableCollection, either one the
 * caller supplies or one created here and returned through an out parameter. Each method wraps the
 * collection in a ReadOnlyObservableCollection, turns its change notifications into a change set,
 * optionally maps each item through a selector, and turns the result into a read-only observable
 * list.
 */
using System;
using System.Collections.ObjectModel;
using DynamicData;
using DynamicData.Binding;

namespace Suica.ViewModel
{
    public static class ObservableListExtensions
    {
        public static IObservableList<T> CreateInstance<T>(ObservableCollection<T> observableSource)
        {
            if(observableSource == null)
            {
                throw new ArgumentException("observableSource is null");
            }

            // The wrapper still raises the source's change events, so the change set picks up
            // later edits made to observableSource.
            return (new ReadOnlyObservableCollection<T>(observableSource))
                .ToObservableChangeSet()
                .AsObservableList()
                ;
        }

        public static IObservableList<TOut> CreateInstance<TIn, TOut>(ObservableCollection<TIn> observableSource, Func<TIn,TOut> selector)
        {
            if(observableSource == null)
            {
                throw new ArgumentException("observableSource is null");
            }
            if(selector == null)
            {
                throw new ArgumentException("selector is null");
            }

            return (new ReadOnlyObservableCollection<TIn>(observableSource))
                .ToObservableChangeSet()
                .Transform(x => selector(x), transformOnRefresh:false)
                .AsObservableList()
                ;
        }

        public static IObservableList<T> CreateInstanceWithSource<T>(out ObservableCollection<T> observableSource)
        {
            // The new collection starts empty, so the returned list is empty until the caller adds
            // to the collection handed back.
            observableSource = new ObservableCollection<T>();
            
            return (new ReadOnlyObservableCollection<T>(observableSource))
                .ToObservableChangeSet()
                .AsObservableList()
                ;
        }

        public static IObservableList<TOut> CreateInstanceWithSource<TIn, TOut>(out ObservableCollection<TIn> observableSource, Func<TIn,TOut> selector)
        {
            observableSource = new ObservableCollection<TIn>();
            // No null check on the source is needed here, because the collection is created just
            // above.
            if(selector == null)
            {
                throw new ArgumentException("selector is null");
            }

            return (new ReadOnlyObservableCollection<TIn>(observableSource))
                .ToObservableChangeSet()
                .Transform(x => selector(x), transformOnRefresh:false)
                .AsObservableList()
                ;
        }

    }
}
