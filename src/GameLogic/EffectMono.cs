/*
 * Base class for screen effects that draw on the manager's shared mask and picture images. Init
 * must run before Play, because Play calls through m_mgr. Play stops whatever effect the manager
 * holds as current, shows both images and registers itself as the new current effect. Stop hides
 * the images again. FadeOut and Update are empty hooks for subclasses.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameLogic
{
    class EffectMono
    {
        protected ScreenEffectManager m_mgr;
        protected Image m_imgMask;
        protected Image m_imgPicture;

        protected bool m_isPlaying = false;

        public void Init(ScreenEffectManager seMgr)
        {
            m_mgr = seMgr;

            m_imgMask = seMgr.GetMaskImage();     //背景
            m_imgPicture = seMgr.GetPictureImage();    //大图
        }

        public virtual void Play(params object[] arg)
        {
            // If this effect is already current, it is stopped here and then re-enabled by the
            // lines below, so replaying restarts it.
            m_mgr.StopCurrent();

            m_isPlaying = true;
            if (m_imgMask != null) { m_imgMask.enabled = true; }
            if (m_imgPicture != null) { m_imgPicture.enabled = true; }

            m_mgr.SetCurrent(this);
        }

        public virtual void Stop()
        {
            m_isPlaying = false;
            if (m_imgMask != null) { m_imgMask.enabled = false; }
            if (m_imgPicture != null) { m_imgPicture.enabled = false; }
        }

        protected virtual void FadeOut(float delay)
        {
        }

        /// <summary>
        /// Only the image references are dropped; m_mgr is kept.
        /// </summary>
        public virtual void Release()
        {
            m_imgMask = null;
            m_imgPicture = null;
        }

        public virtual void Update()
        {
        }
    }
}
