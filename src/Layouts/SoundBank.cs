using System;
using System.Collections.Generic;
using System.IO;
using App.Packing;
using Microsoft.Xna.Framework.Audio;

namespace Layouts
{
    /// <summary>
    /// A set of sounds loaded from files (WAV), shared by the mixers that play them. A file that is
    /// missing or can't be played gives silence. Every bank is released by DeviceProfile.Shutdown.
    /// </summary>
    public class SoundBank
    {
        /// <summary>The volume setting the bank follows.</summary>
        public enum cwj { Effects, Music, bCQ = Effects }

        static readonly List<SoundBank> banks = new List<SoundBank>();

        public readonly cwj Channel;
        public readonly bool Looped;
        public readonly bool Exclusive;
        public float Volume;
        readonly string folder;
        readonly Dictionary<string, SoundEffect> sounds = new Dictionary<string, SoundEffect>();

        /// <param name="looped">Cues of this bank repeat until stopped.</param>
        /// <param name="exclusive">Starting a cue stops the bank's others.</param>
        /// <param name="folder">Where the files are (null: the content folder).</param>
        public SoundBank(DeviceProfile device, cwj channel, bool muted, bool looped, bool exclusive, string folder)
        {
            Channel = channel;
            Volume = muted ? 0f : 1f;
            Looped = looped;
            Exclusive = exclusive;
            this.folder = folder ?? AppEnvironment.ContentRoot;
            banks.Add(this);
        }

        /// <summary>The sound in the named file, loaded once; null (silence) when it can't be.</summary>
        public SoundEffect Get(string name)
        {
            if (name == null)
                return null;
            if (sounds.TryGetValue(name, out SoundEffect sound))
                return sound;
            string path = Path.Combine(folder, name);
            if (File.Exists(path))
            {
                try
                {
                    sound = SoundEffect.FromFile(path);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex, path);
                }
            }
            else
                Logger.Warn("missing sound, silence used: " + path);
            sounds[name] = sound;
            return sound;
        }

        public void Release()
        {
            foreach (SoundEffect sound in sounds.Values)
                sound?.Dispose();
            sounds.Clear();
        }

        public static void ReleaseAll()
        {
            foreach (SoundBank bank in banks)
                bank.Release();
            banks.Clear();
        }
    }

    /// <summary>Numbered cues over a SoundBank: register by file name, then play, stop and set each one's volume.</summary>
    public class CueMixer
    {
        readonly SoundBank bank;
        readonly List<SoundEffectInstance[]> cues = new List<SoundEffectInstance[]>();
        readonly List<float> volumes = new List<float>();

        public CueMixer(DeviceProfile device, SoundBank bank)
        {
            this.bank = bank;
        }

        /// <summary>
        /// Adds the sound in the named file as a cue that can play instances times at once;
        /// returns its number (a missing file still gets one, and plays silence).
        /// </summary>
        public int Register(string name, int instances)
        {
            SoundEffect sound = bank.Get(name);
            SoundEffectInstance[] players = new SoundEffectInstance[Math.Max(1, instances)];
            for (int i = 0; i < players.Length && sound != null; i++)
            {
                players[i] = sound.CreateInstance();
                players[i].IsLooped = bank.Looped;
            }
            cues.Add(players);
            volumes.Add(1f);
            return cues.Count - 1;
        }
        public int A(string name, int instances) => Register(name, instances);

        public void SetVolume(int cue, float volume)
        {
            if (cue >= 0 && cue < cues.Count)
                volumes[cue] = volume;
        }
        public void A(int cue, float volume) => SetVolume(cue, volume);

        /// <summary>Starts the cue on a free player (play) or stops all its players.</summary>
        public void Play(int cue, bool play)
        {
            if (cue < 0 || cue >= cues.Count)
                return;
            if (!play)
            {
                foreach (SoundEffectInstance p in cues[cue])
                    p?.Stop();
                return;
            }
            if (bank.Exclusive)
                for (int i = 0; i < cues.Count; i++)
                    if (i != cue)
                        Play(i, false);
            foreach (SoundEffectInstance p in cues[cue])
            {
                if (p != null && p.State != SoundState.Playing)
                {
                    p.Volume = Math.Clamp(volumes[cue] * bank.Volume, 0f, 1f);
                    p.Play();
                    return;
                }
            }
        }
        public void A(int cue, bool play) => Play(cue, play);

        /// <summary>Stops and drops every cue.</summary>
        public void Clear()
        {
            foreach (SoundEffectInstance[] players in cues)
                foreach (SoundEffectInstance p in players)
                    p?.Dispose();
            cues.Clear();
            volumes.Clear();
        }
        public void A() => Clear();
    }
}
