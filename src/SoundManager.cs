/*
 * Loads sound effects and music into static arrays and plays them by index. Every instance it
 * starts is kept in the playing list, so StopSound can silence and forget all of them at once, as
 * Game does when a level ends. The Load methods must run before any Play call, because the arrays
 * stay null until then.
 */
using Microsoft.Xna.Framework.Audio;
using System.Collections.Generic;
namespace LeapOfFaith
{
    class SoundManager
    {
        private static SoundEffect[] soundEffects;
        private static SoundEffect[] music;
        private static List<SoundEffectInstance> playing = new List<SoundEffectInstance>();

        public static void LoadSoundEffects()
        {
            // Effect indexes follow load order, from 0 for checkpoint to 4 for running; an index
            // outside 0 to 4 throws.
            soundEffects = new SoundEffect[5];

            soundEffects[0] = Game.content.Load<SoundEffect>("content\\sound\\effects\\checkpoint");
            soundEffects[1] = Game.content.Load<SoundEffect>("content\\sound\\effects\\death_tone");
            soundEffects[2] = Game.content.Load<SoundEffect>("content\\sound\\effects\\drop_power");
            soundEffects[3] = Game.content.Load<SoundEffect>("content\\sound\\effects\\raining");
            soundEffects[4] = Game.content.Load<SoundEffect>("content\\sound\\effects\\running");
        }

        public static void LoadMusic()
        {
            music = new SoundEffect[5];

            music[0] = Game.content.Load<SoundEffect>("content\\sound\\music\\leap_1");
            music[1] = Game.content.Load<SoundEffect>("content\\sound\\music\\leap_2_loop");
            music[2] = Game.content.Load<SoundEffect>("content\\sound\\music\\leap_3_loop");
            music[3] = Game.content.Load<SoundEffect>("content\\sound\\music\\leap_4_full");
            music[4] = Game.content.Load<SoundEffect>("content\\sound\\music\\leap_5_loop");
        }

        public static void PlaySoundEffect(int index)
        {
            // A fresh instance per call lets the same effect overlap itself; finished instances
            // stay in playing until StopSound clears the list.
            SoundEffectInstance soundInstance = soundEffects[index].CreateInstance();
            soundInstance.Play();
            playing.Add(soundInstance);
        }

        public static void PlayMusic(int index, bool loop)
        {
            SoundEffectInstance musicInstance = music[index].CreateInstance();

            // Looping is set on the instance before it starts; otherwise it plays once.
            musicInstance.IsLooped = loop;
            musicInstance.Play();

            playing.Add(musicInstance);
        }

        public static void StopSound()
        {
            foreach (SoundEffectInstance song in playing)
            {
                song.Stop();
            }
            // Clearing drops the stopped instances, so the next level starts with an empty list.
            playing.Clear();
        }
    }
}
