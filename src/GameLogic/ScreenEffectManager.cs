/*
 * Owns the two UI images of the screen-effect layer and a cache of effect objects, and tracks
 * which effect is current. Init finds the "Background" and "Picture" children of the effect root,
 * activates them and takes their Image components. Effects read those images once, in their own
 * Init, which GetMono calls the first time a name is requested. Update forwards each frame only to
 * the current effect, and Play on an effect stops the previous one, so only one effect runs at a
 * time. Constructing a manager sets the static Instance, and Release clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace GameLogic
{
    public class ScreenEffectManager
    {

        public const string STR_FLASH = "flash";

        public static ScreenEffectManager Instance;
        Transform m_eftRoot;      //特效根节点
        Image m_imgMask;         //遮罩
        Image m_imgPicture;         //大图资源
        EffectMono m_curMono;     //当前mono

        Dictionary<string, EffectMono> m_dicMono = new Dictionary<string, EffectMono>();    //所有mono

        public ScreenEffectManager()
        {
            // The most recently constructed manager becomes Instance.
            Instance = this;
        }

        public void Init(Transform eftRoot)
        {
            m_eftRoot = eftRoot;

            Transform backgroundTran = eftRoot.Find("Background");      //遮罩节点
            // A missing child leaves the matching image null; effects check for null before using
            // it.
            if (backgroundTran != null)
            {
                ExtendFuncHelper.TrySetActive(backgroundTran.gameObject, true);
                m_imgMask = backgroundTran.gameObject.GetComponent<Image>();
            }

            Transform pictureTran = eftRoot.Find("Picture");    //大图节点
            if (pictureTran != null)
            {
                ExtendFuncHelper.TrySetActive(pictureTran.gameObject, true);
                m_imgPicture = pictureTran.gameObject.GetComponent<Image>();
            }
        }

        public void Release()
        {
            Instance = null;
            m_imgMask = null;
            m_curMono = null;

            // Each cached effect drops its image references before the cache is emptied.
            foreach (var item in m_dicMono) { item.Value.Release(); }

            m_dicMono.Clear();
        }

        internal EffectMono GetMono(string name)
        {
            EffectMono mono = null;
            // Names with no case in the switch return null and are not cached, so an unknown name
            // is rebuilt and fails again on every call.
            if (!m_dicMono.TryGetValue(name, out mono))
            {
                if (mono == null)
                {
                    switch (name)
                    {
                        case STR_FLASH: mono = new GameEffect.FlashMono(); break;
                    }

                    if (mono != null)
                    {
                        mono.Init(this);
                        m_dicMono.Add(name, mono);
                    }
                }

            }

            return mono;
        }

        public void StopCurrent()
        {
            // The current effect is stopped and forgotten, so Update does nothing until another
            // effect calls SetCurrent.
            if (m_curMono != null) { m_curMono.Stop(); m_curMono = null; }
        }

        internal void SetCurrent(EffectMono mono)
        {
            m_curMono = mono;
        }

        public Image GetMaskImage()
        {
            return m_imgMask;
        }

        public Image GetPictureImage()
        {
            return m_imgPicture;
        }

        public void Update()
        {
            if (m_curMono != null) { m_curMono.Update(); }
        }
    }
}
