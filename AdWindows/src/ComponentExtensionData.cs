/*
 * Attaches extra data objects to IComponent instances, keyed by the component, creates them on
 * first request and drops them when the component raises Disposed.
 * ComponentExtensionDataDictionary holds the map and subscribes to each stored component's
 * Disposed event. ComponentExtensionDataCollection adds get-or-create on top of it. The child
 * collection also links each child's data to the data of a parent component in a separate parent
 * collection, creating that parent data if needed. On disposal the removal callback runs before
 * Detach, so the data still knows its component while the callback runs.
 */
using System;
using System.ComponentModel;

namespace Autodesk.Windows
{
		class ComponentExtensionData<TComponent>
		{
            public TComponent Component { get; private set; }

			protected internal virtual void Attach( TComponent component ) {
                Component = component;
            }

			/// <summary>
			/// Runs during Disposed handling, after the removal callback, and resets Component to
			/// its default.
			/// </summary>
			protected internal virtual void Detach( TComponent component ) {
                Component = default(TComponent);
            }
		}

        class ChildComponentExtensionData<TComponent, TParentData> : ComponentExtensionData<TComponent>
        {
            /// <summary>
            /// ChildComponentExtensionDataCollection.OnAdding sets this to the parent's data before
            /// the child data is stored.
            /// </summary>
            public TParentData ParentData { get; internal set; }
        }

		sealed class ComponentExtensionDataDictionary<TComponent, TData>
            where TComponent : IComponent 
            where TData : ComponentExtensionData<TComponent>, new()
        {
			public ComponentExtensionDataDictionary(Action<TComponent, TData> removed)
			{
				_removed = removed;
			}

			/// <summary>
			/// If the component already has an entry, Dictionary.Add throws. The Disposed handler
			/// is subscribed only after a successful insert, so each stored component gets one
			/// subscription.
			/// </summary>
			public void Add( TComponent component, TData data ) {
				if (data == null)
					throw new ArgumentNullException( nameof(data) );

				data.Attach( component );
				_dictionary.Add( component, data );

				component.Disposed += Component_Disposed;
            }

			private void Component_Disposed( object sender, EventArgs e )
            {
                TComponent component = (TComponent)sender;
                // Unsubscribes before the lookup, so the component stops referencing this
                // dictionary whether or not an entry is found.
                component.Disposed -= Component_Disposed;

                TData data;
				if (!_dictionary.TryGetValue(component, out data))
					return;

				_dictionary.Remove( component );

                // The callback sees the data with Component still set; Detach clears it
                // afterwards.
                _removed( component, data );
                
                data.Detach( component );
            }

			public TData Get( TComponent component ) {
                // With no entry this returns default, which is null because TData is a class.
                // GetCreateData treats that null as "missing".
                _dictionary.TryGetValue( component, out TData result );

                return result;
            }
            readonly Action<TComponent, TData> _removed;
            readonly System.Collections.Generic.Dictionary<TComponent, TData> _dictionary = new System.Collections.Generic.Dictionary<TComponent, TData>();
        }

        class ComponentExtensionDataCollection<TComponent, TData>
            where TComponent : IComponent
            where TData : ComponentExtensionData<TComponent>, new()
        {
            readonly ComponentExtensionDataDictionary<TComponent, TData> _dictionary;

            public ComponentExtensionDataCollection()
            {
                // OnRemoved is handed to the dictionary as its removal callback, so subclass
                // overrides run when a component is disposed.
                _dictionary = new ComponentExtensionDataDictionary<TComponent, TData>(OnRemoved);
            }
            /// <summary>
            /// Get-or-create. The first call for a component builds data through OnAdding, attaches
            /// it and stores it. Later calls return the same instance until the component is
            /// disposed.
            /// </summary>
            public TData GetCreateData( TComponent component ) {
                TData data = _dictionary.Get( component );
                if(data == null) {
                    data = OnAdding(component);
                    _dictionary.Add( component, data );
                }
                return data;
            }

            public TData GetData( TComponent component )
            {
                return _dictionary.Get( component );
            }

            protected virtual TData OnAdding( TComponent component ) {
                return new TData();
            }

            protected virtual void OnRemoved( TComponent component, TData data ) { }
        }

        class ChildComponentExtensionDataCollection<TComponent, TData, TParentComponent, TParentData>
            where TComponent : IComponent
            where TData : ChildComponentExtensionData<TComponent, TParentData>, new()
            where TParentComponent : IComponent
            where TParentData : ComponentExtensionData<TParentComponent>, new()
        {
            readonly ComponentExtensionDataDictionary<TComponent, TData> _dictionary;
            readonly ComponentExtensionDataCollection<TParentComponent, TParentData> _parentDataCollection;

            public ChildComponentExtensionDataCollection( ComponentExtensionDataCollection<TParentComponent, TParentData> parentDataCollection )
            {
                _dictionary = new ComponentExtensionDataDictionary<TComponent, TData>( OnRemoved );
                _parentDataCollection = parentDataCollection;
            }

            public TData GetCreateData( TComponent component, TParentComponent parentComponent )
            {
                TData data = _dictionary.Get( component );
                if( data == null )
                {
                    data = OnAdding( component, parentComponent );
                    _dictionary.Add( component, data );
                }
                return data;
            }

            public TData GetData( TComponent component )
            {
                return _dictionary.Get( component );
            }

            protected virtual TData OnAdding( TComponent component, TParentComponent parentComponent )
            {
                TData data = new TData();
                // Gets or creates the parent's data in the shared parent collection. The parent
                // component therefore also gets its own entry and Disposed subscription.
                data.ParentData = _parentDataCollection.GetCreateData( parentComponent );
                return data;
            }

            protected virtual void OnRemoved( TComponent component, TData data ) { }
        }
}
