/*
 * Shows a full-screen flash on the manager's mask and picture images, then fades it out. Play
 * takes a delay (arg[0]) and a sprite name (arg[1]), sets both images to opaque white and reloads
 * the picture only when the name differs from the sprite already shown. While playing, Update
 * counts the delay down by frame time. When the delay runs out, Update starts a 0.4 second fade
 * that lowers the alpha of both images together and calls Stop once it reaches zero. Stop clears
 * the fade flag and hides both images through the base class.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace GameEffect
{
    class FlashMono : GameLogic.EffectMono
    {
        float m_delay;
        bool m_isFading = false;

        //色值
        float m_fadeSpeed = 0;
        Color m_color;

        public override void Play(params object[] arg)
        {
            base.Play(arg);
            // Base.Play has already shown both images and made this effect current, even if this
            // early return skips the rest of the setup.
            if (m_imgMask == null || m_imgPicture == null) return;

            m_isFading = false;

            // arg[0] must hold a boxed float; a boxed int or double would throw on this unboxing
            // cast.
            m_delay = (float)arg[0];

            ExtendFuncHelper.SetSprite(m_imgMask, null);
            m_imgMask.color = Color.white;
            m_imgPicture.color = Color.white;

            string spriteName = (string)arg[1];
            // Reusing the same sprite name keeps the loaded picture, so a repeated flash with the
            // same image does not reload it.
            if (m_imgPicture.sprite == null || m_imgPicture.sprite.name != spriteName)
            {
                ExtendFuncHelper.SetSprite(m_imgPicture, null);
                if (!ExtendFuncHelper.IsNullOrEmpty(spriteName))
                {
                    // The loaded sprite is applied through EffectMono_SetBigTex, which also
                    // resizes the picture to the sprite's native size.
                    ResourceManager.LoadSprite("Battle", spriteName, EffectMono_SetBigTex);       //遮罩大图
                }
            }
        }

        public override void Stop()
        {
            base.Stop();
            m_isFading = false;
        }


        protected override void FadeOut(float delay)
        {
            if (m_imgMask == null || m_imgPicture == null) return;
            m_isFading = true;

            // A delay of zero or less becomes 0.2 seconds. The speed is alpha per second, so alpha
            // goes from 1 to 0 in exactly delay seconds; for example, 0.4 gives 2.5 per second.
            delay = delay <= 0 ? 0.2f : delay;
            m_fadeSpeed = 1f / delay;
            m_color = Color.white;
        }

        public override void Update()
        {
            if (m_isPlaying == false) { return; }

            // -4399 marks the countdown as finished, so FadeOut is started only once per Play.
            if (m_delay != -4399)
            {
                m_delay -= Time.deltaTime;
                if (m_delay <= 0)
                {
                    m_delay = -4399;
                    FadeOut(0.4f);
                }
            }

            if (m_isFading)
            {
                // Mask and picture share one colour, so they fade in step; Stop runs on the first
                // frame where alpha drops to zero or below.
                m_color.a -= Time.deltaTime * m_fadeSpeed;
                m_imgMask.color = m_color;
                m_imgPicture.color = m_color;

                if (m_color.a <= 0) {this.Stop();}
            }
        }


        void EffectMono_SetBigTex(Sprite spr)
        {
            // The Unity null check also covers an Image destroyed before the sprite arrived.
            if (m_imgPicture)
            {
                ExtendFuncHelper.SetSprite(m_imgPicture, spr);
                m_imgPicture.SetNativeSize();
            }
        }
    }
}
