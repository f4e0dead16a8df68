/*
 * Attaches click handling to a UI GameObject: Get finds or adds one listener per object. Callers
 * subscribe through the Click and DoubleClick events, the onClick property or the 졶/졟 wrappers,
 * and Unity's event system calls OnPointerClick. Each click plays a UI sound, which is resolved on
 * the first click from a per-transform config lookup or the object's name. It then runs a
 * before-hook that can cancel the rest, sends the click to the double-click or click chain, and
 * runs an after-hook. Release clears both chains and destroys the component.
 */
global using ClickListener = UIEvents.ClickListener;
namespace UIEvents
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    internal class ClickListener : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Set on the first click so that the config lookup and name rules run once; later clicks
        /// reuse whatever m_sound then holds.
        /// </summary>
        private bool soundResolved;
        private ClickEventHandler click;
        private ClickEventHandler doubleClick;
        /// <summary>
        /// Default sound. The Get overloads that take a sound overwrite it, but before the first
        /// click the config entry or the name rules can still replace that value.
        /// </summary>
        public string m_sound = "fps1/2D/btnClick";

        public delegate void ClickEventHandler(GameObject target, PointerEventData eventData);

        public event ClickEventHandler Click
        {
            // Synchronized accessors lock on this instance, so subscribe and unsubscribe calls on
            // one listener run one at a time. OnPointerClick reads the fields without that lock.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                click += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                click -= value;
            }
        }

        public event ClickEventHandler DoubleClick
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                doubleClick += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                doubleClick -= value;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (gameObject == null) {
                return;
            }
            // Example: with no config entry, an object named "BtnClose" lowers to "btnclose",
            // which contains "close", so m_sound becomes "WeakChoose". A name containing both
            // words also gets "WeakChoose" because "close" is checked first.
            if (!soundResolved)
            {
                soundResolved = true;
                var found = false;
                var music = ConfigManager.GetConfig<ConfigMusicBtnClick>().GetMusic(transform, out found);
                // A found entry replaces m_sound even when it is empty, and that leaves this
                // button silent on every later click.
                if (found)
                {
                    m_sound = music;
                    if (!string.IsNullOrEmpty(m_sound))
                    {
                        AudioManager.PlayUISound(music, false);
                    }
                } else
                {
                    // With no config entry and neither word in the name, m_sound keeps its default
                    // or caller-set value.
                    var lowerInvariant = gameObject.name.ToLower();
                    if (lowerInvariant.Contains("close"))
                    {
                        m_sound = "WeakChoose";
                    }
                    else if (lowerInvariant.Contains("back"))
                    {
                        m_sound = "fps1/2D/backBtnClick";
                    }
                    if (!string.IsNullOrEmpty(m_sound))
                    {
                        AudioManager.PlayUISound(m_sound, false);
                    }
                }
            }
            else if (!string.IsNullOrEmpty(m_sound))
            {
                AudioManager.PlayUISound(m_sound, false);
            }
            // The sound has already played by this point. A true result skips both dispatch and
            // the after-hook.
            if (HookManager.CallHook(HookType.UI_Click_Before, 0, new object[] { gameObject, eventData }))
            {
                return;
            }
            // A click with clickCount 2 goes only to the double-click chain when one exists.
            // Otherwise every count, 2 included, falls through to the click chain.
            if (doubleClick != null && eventData.clickCount == 2)
            {
                doubleClick(gameObject, eventData);
            }
            else if (click != null)
            {
                click(gameObject, eventData);
            } else {
                // Reached when there is no click chain, including a single click on an object that
                // has only a double-click handler.
                UITips.Get().Show("Not available yet", new Vector4(), new Vector2(), 3, 1f);
            }

            // Exceptions from the after-hook are caught and discarded, so they never propagate out
            // of OnPointerClick.
            try
            {
                if (HookManager.CallHook(HookType.UI_Click_After, 0, new object[] { gameObject, eventData }))
                {
                    return;
                }
            }
            catch (System.Exception) {
            }
        }

        /// <summary>
        /// Only the single-click chain is checked, so a listener with just a double-click handler
        /// still returns true.
        /// </summary>
        public bool HasNoClickHandler()
        {
            return click == null;
        }

        /// <summary>
        /// After this, Get on the same object adds a fresh component, and that component resolves
        /// its sound again on its first click.
        /// </summary>
        public void Release()
        {
            click = null;
            doubleClick = null;
            DestroyImmediate(this);
        }

        /// <summary>
        /// The click handlers as one value: setting it replaces them.
        /// </summary>
        public ClickEventHandler onClick
        {
            get { return click; }
            // Assigning null drops every click handler, including those added through Click or
            // AddClick.
            set { click = value; }
        }

        public void AddClick(ClickEventHandler handler)
        {
            Click += handler;
        }

        public void ClearClick()
        {
            click = null;
        }

        public delegate void ep(GameObject target, PointerEventData eventData);

        /// <summary>
        /// Rebuilds the handler as a ClickEventHandler from its target and method so it can join
        /// the click chain. 졟 can remove it later because a delegate built from the same target and
        /// method compares equal.
        /// </summary>
        public void 졶(ep handler)
        {
            Click += (ClickEventHandler)System.Delegate.CreateDelegate(typeof(ClickEventHandler), handler.Target, handler.Method);
        }

        public void 졟(ep handler)
        {
            Click -= (ClickEventHandler)System.Delegate.CreateDelegate(typeof(ClickEventHandler), handler.Target, handler.Method);
        }

        public bool 졶()
        {
            return HasNoClickHandler();
        }

        public void 졟()
        {
            Release();
        }

        /// <summary>
        /// Returns the existing listener with its handlers intact, or adds one, so these helpers
        /// keep at most one per GameObject.
        /// </summary>
        public static ClickListener Get(Component component)
        {
            var gameObject = component.gameObject;
            var listener = gameObject.GetComponent<ClickListener>();
            if (listener == null)
            {
                listener = gameObject.AddComponent<ClickListener>();
            }
            return listener;
        }

        public static ClickListener Get(GameObject go)
        {
            var listener = go.GetComponent<ClickListener>();
            if (listener == null)
            {
                listener = go.AddComponent<ClickListener>();
            }
            return listener;
        }

        public static ClickListener Get(GameObject go, string sound)
        {
            var component = Get(go);
            component.m_sound = sound;
            return component;
        }

        /// <summary>
        /// Resolves the listener through the Transform overload, then overwrites its sound.
        /// </summary>
        public static ClickListener Get(Transform tran, string sound)
        {
            var component = Get(tran);
            component.m_sound = sound;
            return component;
        }

        public static ClickListener Get(Transform tran)
        {
            return Get(tran.gameObject);
        }
        
    }
}
