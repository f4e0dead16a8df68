/*
 * Routes sixteen uGUI callbacks on one GameObject to separate handler chains: pointer, drag,
 * scroll, selection, navigation, submit and cancel. Each chain is called with the object this
 * component sits on and the event data. Handlers come in three delegate shapes that match the
 * event data type Unity passes: pointer, base and axis. Callers subscribe through the synchronized
 * events, and Get finds or adds the listener on an object. Every callback is a null-checked
 * forward except OnPointerClick, which shows a tip when nothing handles clicks, presses or
 * releases.
 */
namespace UIEvents
{
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// Because the error flag is true, any code outside this class that names EventListener fails
    /// to compile. The class's own Get methods still compile because they sit inside the obsolete
    /// type.
    /// </summary>
    [Obsolete("Please use more detailed event monitor", true)]
    internal class EventListener : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler, IScrollHandler, IUpdateSelectedHandler, IDeselectHandler, IMoveHandler, ISubmitHandler, ICancelHandler, ISelectHandler
    {
        /// <summary>
        /// Each field is a multicast chain that stays null until its event gets a subscriber. The
        /// matching On method tests it for null before invoking it.
        /// </summary>
        private PointerEventHandler pointerEnter;
        private PointerEventHandler pointerExit;
        private PointerEventHandler pointerDown;
        private PointerEventHandler pointerUp;
        private PointerEventHandler pointerClick;
        private PointerEventHandler beginDrag;
        private PointerEventHandler drag;
        private PointerEventHandler endDrag;
        private PointerEventHandler drop;
        private PointerEventHandler scroll;
        /// <summary>
        /// Selection, submit and cancel callbacks carry only BaseEventData, so these chains use the
        /// base delegate shape.
        /// </summary>
        private BaseEventHandler updateSelected;
        private BaseEventHandler deselect;
        /// <summary>
        /// Move is the only callback that receives AxisEventData, so it has a delegate type of its
        /// own.
        /// </summary>
        private AxisEventHandler move;
        private BaseEventHandler submit;
        private BaseEventHandler cancel;
        private BaseEventHandler select;

        /// <summary>
        /// Shape for the ten pointer-based callbacks, whose data includes pointer position and
        /// button.
        /// </summary>
        public delegate void PointerEventHandler(GameObject target, PointerEventData eventData);

        public delegate void BaseEventHandler(GameObject target, BaseEventData eventData);

        public delegate void AxisEventHandler(GameObject target, AxisEventData eventData);

        public event PointerEventHandler PointerEnter
        {
            // Like every accessor here, this one is synchronized on this instance, so adds and
            // removes on one listener run one at a time. The On methods read the fields without
            // that lock.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                pointerEnter += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                pointerEnter -= value;
            }
        }

        public event PointerEventHandler PointerExit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                pointerExit += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                pointerExit -= value;
            }
        }

        public event PointerEventHandler PointerDown
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                pointerDown += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                pointerDown -= value;
            }
        }

        /// <summary>
        /// Subscribing to PointerDown or PointerUp also suppresses the click tip, even when no
        /// click handler exists.
        /// </summary>
        public event PointerEventHandler PointerUp
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                pointerUp += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                pointerUp -= value;
            }
        }

        /// <summary>
        /// Any subscriber here suppresses the fallback tip in OnPointerClick.
        /// </summary>
        public event PointerEventHandler PointerClick
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                pointerClick += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                pointerClick -= value;
            }
        }

        public event PointerEventHandler BeginDrag
        {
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

        public event PointerEventHandler Drag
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

        public event PointerEventHandler EndDrag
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

        public event PointerEventHandler Drop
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

        public event PointerEventHandler Scroll
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                scroll += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                scroll -= value;
            }
        }

        /// <summary>
        /// Unity sends UpdateSelected to the currently selected object every frame, so these
        /// handlers run once per frame for as long as the object stays selected.
        /// </summary>
        public event BaseEventHandler UpdateSelected
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                updateSelected += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                updateSelected -= value;
            }
        }

        public event BaseEventHandler Deselect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                deselect += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                deselect -= value;
            }
        }

        /// <summary>
        /// Move fires for navigation input, such as arrow keys or a gamepad stick, while this
        /// object is selected.
        /// </summary>
        public event AxisEventHandler Move
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                move += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                move -= value;
            }
        }

        public event BaseEventHandler Submit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                submit += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                submit -= value;
            }
        }

        public event BaseEventHandler Cancel
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                cancel += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                cancel -= value;
            }
        }

        public event BaseEventHandler Select
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                select += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                select -= value;
            }
        }

        /// <summary>
        /// Pointer enter and exit have no fallback, so with no subscriber the call does nothing.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (pointerEnter != null)
            {
                pointerEnter(gameObject, eventData);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (pointerExit != null)
            {
                pointerExit(gameObject, eventData);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (pointerDown != null)
            {
                pointerDown(gameObject, eventData);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (pointerUp != null)
            {
                pointerUp(gameObject, eventData);
            }
        }

        /// <summary>
        /// Example: with only a PointerDown handler, the click is silent. With none of click, down
        /// or up set, the tip appears. With a click handler, only that handler runs, whatever down
        /// and up hold.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (pointerClick != null)
            {
                pointerClick(gameObject, eventData);
            } else if (pointerDown == null && pointerUp == null) {
                ShowUnavailableTip();
            }
        }

        /// <summary>
        /// Drag callbacks forward without fallback. Unity sends begin-drag only to objects that
        /// implement IDragHandler, which this class does.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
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
        /// Unity calls this on the object under the pointer at release, not necessarily the one
        /// that began the drag.
        /// </summary>
        public void OnDrop(PointerEventData eventData)
        {
            if (drop != null)
            {
                drop(gameObject, eventData);
            }
        }

        /// <summary>
        /// The wheel movement arrives in the event data's scrollDelta. With no subscriber,
        /// scrolling over this object does nothing here.
        /// </summary>
        public void OnScroll(PointerEventData eventData)
        {
            if (scroll != null)
            {
                scroll(gameObject, eventData);
            }
        }

        /// <summary>
        /// Called every frame while the object is selected. With no subscriber each call is a
        /// no-op.
        /// </summary>
        public void OnUpdateSelected(BaseEventData eventData)
        {
            if (updateSelected != null)
            {
                updateSelected(gameObject, eventData);
            }
        }

        public void OnDeselect(BaseEventData eventData)
        {
            if (deselect != null)
            {
                deselect(gameObject, eventData);
            }
        }

        /// <summary>
        /// The handler reads the direction from the axis data, for example its moveDir.
        /// </summary>
        public void OnMove(AxisEventData eventData)
        {
            if (move != null)
            {
                move(gameObject, eventData);
            }
        }

        /// <summary>
        /// Submit and cancel forward without the tip fallback that the click path has.
        /// </summary>
        public void OnSubmit(BaseEventData eventData)
        {
            if (submit != null)
            {
                submit(gameObject, eventData);
            }
        }

        public void OnCancel(BaseEventData eventData)
        {
            if (cancel != null)
            {
                cancel(gameObject, eventData);
            }
        }

        public void OnSelect(BaseEventData eventData)
        {
            if (select != null)
            {
                select(gameObject, eventData);
            }
        }

        /// <summary>
        /// Returns the existing listener or adds one, so Get keeps at most one per object and
        /// subscriptions accumulate on it.
        /// </summary>
        public static EventListener Get(GameObject go)
        {
            var listener = go.GetComponent<EventListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventListener>();
            }
            return listener;
        }

        /// <summary>
        /// Delegates to the GameObject overload so both lookups reach the same component.
        /// </summary>
        public static EventListener Get(Transform tran)
        {
            return Get(tran.gameObject);
        }
        
        /// <summary>
        /// Uses the same text, duration arguments and zero vectors as the tip in ClickListener's
        /// no-handler case.
        /// </summary>
        private void ShowUnavailableTip()
        {
            UITips.Get().Show("Not available yet", new Vector4(), new Vector2(), 3, 1f);
        }

    }
}
