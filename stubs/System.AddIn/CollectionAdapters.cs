// Stand-in for System.AddIn.Pipeline.CollectionAdapters of the .NET Framework's System.AddIn, which
// Mono lacks: turns lists into list contracts and back, converting items on the way.
using System.AddIn.Contract;
using System.Collections;
using System.Collections.Generic;

namespace System.AddIn.Pipeline
{
    public static class CollectionAdapters
    {
        public static IList<T> ToIList<T>(IListContract<T> collection)
        {
            return ToIList(collection, x => x, x => x);
        }

        public static IList<TView> ToIList<TContract, TView>(IListContract<TContract> collection, Converter<TContract, TView> contractViewAdapter, Converter<TView, TContract> viewContractAdapter)
        {
            if (collection == null)
                return null;
            if (collection is ListContract<TView, TContract> own)
                return own.Source;
            return new ContractList<TContract, TView>(collection, contractViewAdapter, viewContractAdapter);
        }

        public static IListContract<T> ToIListContract<T>(IList<T> collection)
        {
            return ToIListContract(collection, x => x, x => x);
        }

        public static IListContract<TContract> ToIListContract<TView, TContract>(IList<TView> collection, Converter<TView, TContract> viewContractAdapter, Converter<TContract, TView> contractViewAdapter)
        {
            if (collection == null)
                return null;
            if (collection is ContractList<TContract, TView> own)
                return own.Source;
            return new ListContract<TView, TContract>(collection, viewContractAdapter, contractViewAdapter);
        }

        /// <summary>A list contract over a view list.</summary>
        private sealed class ListContract<TView, TContract> : ContractBase, IListContract<TContract>
        {
            private readonly Converter<TView, TContract> _toContract;
            private readonly Converter<TContract, TView> _toView;

            public ListContract(IList<TView> source, Converter<TView, TContract> toContract, Converter<TContract, TView> toView)
            {
                Source = source;
                _toContract = toContract;
                _toView = toView;
            }

            public IList<TView> Source { get; }
            public void Add(TContract item) => Source.Add(_toView(item));
            public void Clear() => Source.Clear();
            public bool Contains(TContract item) => Source.Contains(_toView(item));
            public int IndexOf(TContract item) => Source.IndexOf(_toView(item));
            public void Insert(int index, TContract item) => Source.Insert(index, _toView(item));
            public bool Remove(TContract item) => Source.Remove(_toView(item));
            public int GetCount() => Source.Count;
            public bool GetIsReadOnly() => Source.IsReadOnly;
            public TContract GetItem(int index) => _toContract(Source[index]);
            public void SetItem(int index, TContract value) => Source[index] = _toView(value);
            public void RemoveAt(int index) => Source.RemoveAt(index);
        }

        /// <summary>A view list over a list contract; it holds the contract alive while it lives.</summary>
        [Serializable]
        private sealed class ContractList<TContract, TView> : IList<TView>
        {
            private readonly Converter<TContract, TView> _toView;
            private readonly Converter<TView, TContract> _toContract;
            [NonSerialized]
            private readonly ContractHandle _handle;

            public ContractList(IListContract<TContract> source, Converter<TContract, TView> toView, Converter<TView, TContract> toContract)
            {
                Source = source;
                _toView = toView;
                _toContract = toContract;
                _handle = new ContractHandle(source);
            }

            public IListContract<TContract> Source { get; }
            public TView this[int index] { get => _toView(Source.GetItem(index)); set => Source.SetItem(index, _toContract(value)); }
            public int Count => Source.GetCount();
            public bool IsReadOnly => Source.GetIsReadOnly();
            public void Add(TView item) => Source.Add(_toContract(item));
            public void Clear() => Source.Clear();
            public bool Contains(TView item) => Source.Contains(_toContract(item));
            public int IndexOf(TView item) => Source.IndexOf(_toContract(item));
            public void Insert(int index, TView item) => Source.Insert(index, _toContract(item));
            public bool Remove(TView item) => Source.Remove(_toContract(item));
            public void RemoveAt(int index) => Source.RemoveAt(index);

            public void CopyTo(TView[] array, int arrayIndex)
            {
                for (int i = 0; i < Count; i++)
                    array[arrayIndex + i] = this[i];
            }

            public IEnumerator<TView> GetEnumerator()
            {
                int count = Count;
                for (int i = 0; i < count; i++)
                    yield return this[i];
            }

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}
