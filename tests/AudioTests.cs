/*
 * Builds the AudioMaster prefab through Master and waits for it to initialize. The tests then
 * check the order of the music list, the music and sound switches, that asking for the current
 * track again keeps it playing, and that CYBEVIK_AudioManager moves the AudioListener between the
 * master and a camera.
 */
using System.Linq;
using CYBEVIK.Audio;
using Pro.Masters;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AudioTests : TUiTest
    {
        AudioSource m_music, m_ui;

        /// <summary>The Audio/AudioMaster prefab under TopRoot: music source, one UI source, three tracks in masters/audio.</summary>
        AudioMaster Master(bool listener = false)
        {
            foreach (var track in new[] { "garage", "desert", "city" }) Asset<AudioClip>("masters/audio/" + track, ".wav");
            var top = Node("TopRoot", null).transform;
            var master = Make<AudioMaster>("AudioMaster", Node("Audio", top).transform, m =>
            {
                m_music = Node("Music", m.transform, typeof(AudioSource)).GetComponent<AudioSource>();
                m_ui = Node("UI", m.transform, typeof(AudioSource)).GetComponent<AudioSource>();
                Set(m, "m_bgMusicSource", m_music);
                Set(m, "m_uiAudioSource", new[] { m_ui });
                Set(m, "m_bgMusicNames", new[] { "garage", "desert", "city" });
                if (listener) m.gameObject.AddComponent<AudioListener>();
            });
            Assert.True(EngineHost.RunUntil(() => master.IsAllInited, 10));
            return master;
        }

        [Fact]
        public void AudioMaster_PlaysTheMusicListInTurnAndFollowsTheSwitches()
        {
            var master = Master();
            Assert.Same(master, AudioMaster.Inst);
            master.ToogleMusic = master.ToogleAudio = true;
            // Four calls over three tracks wrap back to the first.
            var played = Enumerable.Range(0, 4).Select(i => { master.playNextBgMusic(); return m_music.clip.name; }).ToArray();
            Assert.Equal(new[] { "garage", "desert", "city", "garage" }, played);
            Assert.True(master.isPlayingBgMusic());
            master.pauseBgMusic();
            Assert.False(master.isPlayingBgMusic());
            master.ToogleMusic = false;
            // Turning music off both disables the source and zeroes its volume.
            Assert.Equal((false, 0f), (m_music.enabled, m_music.volume));
            master.playBgMusic(1);
            // With music off, playBgMusic still switches the clip and enables the source, but at
            // volume 0.
            Assert.Equal((true, 0f, "desert"), (m_music.enabled, m_music.volume, m_music.clip.name));
            master.ToogleAudio = false;
            Assert.Equal(0f, m_ui.volume);
            m_ui.enabled = false;
            master.playUIAudio(master.coinClip);
            // Playing a UI sound re-enables a disabled UI source even while sound is off.
            Assert.True(m_ui.enabled);
        }

        /// <summary>
        /// Ids 1 and 4 both reach "desert" (4 wraps past the three tracks to 1). The second request
        /// must not restart it, so time stays at 30.
        /// </summary>
        [Theory]
        [InlineData(1)]
        [InlineData(4)]
        public void AudioMaster_AskingForThePlayingTrackAgainKeepsItGoing(int id)
        {
            var master = Master();
            master.playBgMusic(id);
            m_music.time = 30f;
            master.playBgMusic(id);
            Assert.Equal(("desert", 30f), (m_music.clip.name, m_music.time));
            Assert.True(master.isPlayingBgMusic());
        }

        [Fact]
        public void AudioUtil_HandsTheListenerToACameraAndBack()
        {
            // Clears the manager's static AU field so state from another test is not carried over.
            Set(typeof(CYBEVIK_AudioManager), "AU", null);
            var own = Master(listener: true).GetComponent<AudioListener>();
            var cam = Node("RenderCamera", null, typeof(Camera), typeof(AudioListener)).GetComponent<AudioListener>();
            cam.enabled = false;
            CYBEVIK_AudioManager.setAudioListenerUpdateMode(AudioVelocityUpdateMode.Dynamic);
            CYBEVIK_AudioManager.registCameraAudioListener(cam.GetComponent<Camera>());
            // Registering turns the master's listener off and the camera's on with the mode set
            // just before. Unregistering reverses this.
            Assert.Equal((false, true, AudioVelocityUpdateMode.Dynamic), (own.enabled, cam.enabled, cam.velocityUpdateMode));
            CYBEVIK_AudioManager.unregistCameraAudioListener(cam.GetComponent<Camera>());
            Assert.Equal((true, false, AudioVelocityUpdateMode.Dynamic), (own.enabled, cam.enabled, own.velocityUpdateMode));
        }
    }
}
