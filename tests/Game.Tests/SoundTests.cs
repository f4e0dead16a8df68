using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Sound: the hall's background music and the music volume setting.
    [Collection("game")]
    public class SoundTests
    {
        readonly Session m_session;

        public SoundTests(Session session) { m_session = session; }

        static AudioSource[] Sources() { return GameObject.Find("AudioManager").GetComponents<AudioSource>(); }

        [Fact]
        public void HallMusicPlaysAndFollowsTheMusicSlider()
        {
            m_session.LogIn();
            // The looping source that is playing is the background music among AudioManager's
            // sources.
            AudioSource music = Sources().FirstOrDefault(a => a.isPlaying && a.loop);
            Assert.NotNull(music);
            // Either clip is accepted, as the hall may still be playing the login music.
            Assert.Contains(music.clip.name, new[] { "login_bgm", "MainScene" });
            Assert.False(music.mute);
            UIManager.PopPanel<PanelParamSetting>(new object[] { true }, false);
            m_session.Frames(5);
            // Saved so the slider can be set back afterwards.
            float before = AudioManager.MusicVolume;
            const string slider = "PanelParamSetting/frame/ScrollDataGrid/content/offen/Music/MusicSlider";
            // When Slide fails, the session output is shown as the failure message.
            Assert.True(Player.Host.Slide(slider, 0.25f, m_session.Output), m_session.Output.ToString());
            Assert.Equal(0.25f, music.volume);
            // The label shows the volume as a percentage, so 0.25 reads "25".
            Assert.Contains("Text \"25\"", m_session.Screen());
            Player.Host.Slide(slider, before, m_session.Output);
            UIManager.HidePanel<PanelParamSetting>();
            m_session.Frames(2);
        }
    }
}
