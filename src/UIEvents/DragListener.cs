/*
 * Forwards uGUI drag-and-drop callbacks on a GameObject to four handler chains. Each chain is
 * called with the object this component sits on and the event data. Get finds or adds the single
 * listener on an object. Callers subscribe through the events or replace a whole chain through the
 * onBeginDrag, onDrag and onEndDrag properties. Each Unity callback invokes its chain only when it
 * is non-null, so an unused callback does nothing. Both global aliases name the same class.
 */
global using DragListener = UIEvents.DragListener;
global using UGUIDragHandler = UIEvents.DragListener;
namespace UIEvents
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// Implementing IDropHandler also makes this object a drop target. Unity calls OnDrop on the
    /// object under the pointer when a drag is released, which may be a different listener from the
    /// one that received the drag.
    /// </summary>
    internal class DragListener : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler {
        private DragEventHandler beginDrag;
        private DragEventHandler drag;
        private DragEventHandler endDrag;
        private DragEventHandler drop;

        public delegate void DragEventHandler(GameObject target, PointerEventData eventData);

        public event DragEventHandler BeginDrag
        {
            // Synchronized accessors lock on this instance, so adds and removes run one at a time.
            // The On methods invoke the fields without that lock.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                beginDrag += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                beginDrag -= value;
            }
        }

        public event DragEventHandler Drag
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                drag += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                drag -= value;
            }
        }

        public event DragEventHandler EndDrag
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                endDrag += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                endDrag -= value;
            }
        }

        public event DragEventHandler Drop
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                drop += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                drop -= value;
            }
        }

        /// <summary>
        /// Unity sends begin-drag only to objects that also implement IDragHandler, which this
        /// class does, so subscribing to BeginDrag alone is enough.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            // With no subscriber the callback does nothing. The same null check guards each of the
            // four callbacks.
            if (beginDrag != null)
            {
                beginDrag(gameObject, eventData);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (drag != null)
            {
                drag(gameObject, eventData);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (endDrag != null)
            {
                endDrag(gameObject, eventData);
            }
        }

        /// <summary>
        /// Drop has no property counterpart, so its chain can only be changed through the Drop
        /// event.
        /// </summary>
        public void OnDrop(PointerEventData eventData)
        {
            if (drop != null)
            {
                drop(gameObject, eventData);
            }
        }

        /// <summary>
        /// The handler chains as values: setting one replaces its handlers.
        /// </summary>
        public DragEventHandler onBeginDrag
        {
            get { return beginDrag; }
            // Assigning null removes every begin-drag handler, including those added through the
            // event.
            set { beginDrag = value; }
        }

        public DragEventHandler onDrag
        {
            get { return drag; }
            set { drag = value; }
        }

        public DragEventHandler onEndDrag
        {
            get { return endDrag; }
            set { endDrag = value; }
        }

        /// <summary>
        /// Returns the existing listener with its handlers intact, or adds one when the object has
        /// none.
        /// </summary>
        public static DragListener Get(GameObject go)
        {
            var listener = go.GetComponent<DragListener>();
            if (listener == null)
            {
                listener = go.AddComponent<DragListener>();
            }
            return listener;
        }

        public static DragListener Get(Transform tran)
        {
            return Get(tran.gameObject);
        }
    }
}
