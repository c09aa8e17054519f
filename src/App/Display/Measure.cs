using System;
using System.Collections.Generic;
using System.IO;
using App.Packing;
using Engine;
using Layouts;
using Microsoft.Xna.Framework;

namespace App.Display
{
    /// <summary>
    /// A frame animation drawn over an area. Its file is plain text, one frame a line: the image
    /// file (beside the list), then optionally the seconds it shows (default 0.1). An image named
    /// {keyword} is asked of the keyword mapper (SetKeywordMapper) when the images load. Load reads the frame list,
    /// LoadImages the images (a missing image is blank, as ActionCooldown gives it); a missing
    /// list leaves no frames, so nothing is drawn.
    /// </summary>
    public class Measure
    {
        /// <summary>The text for keyword in the animation file; null when there is none.</summary>
        public delegate string InputMapper(string file, string keyword);

        static InputMapper keywordMapper;

        readonly DeviceProfile device;
        readonly List<string> images = new List<string>();
        readonly List<float> seconds = new List<float>();
        readonly List<ActionCooldown> textures = new List<ActionCooldown>();
        string file;
        string folder;
        bool looped;
        int frame;
        double shown;
        float alpha = 1f;
        Dimension area;

        public Measure(DeviceProfile device)
        {
            this.device = device;
        }

        public static void SetKeywordMapper(InputMapper mapper) => keywordMapper = mapper;
        public static void A(InputMapper mapper) => SetKeywordMapper(mapper);
        public static bool HasKeywordMapper() => keywordMapper != null;
        public static bool A() => HasKeywordMapper();

        /// <summary>
        /// Reads the frame list at path (under folder; null: the program's folder). Looped
        /// animations start again after the last frame, others stay on it. False when there are no frames.
        /// </summary>
        public bool Load(string folder, string path, bool logMissing = false, bool looped = true)
        {
            Clear();
            file = path;
            this.looped = looped;
            string full = Path.Combine(folder ?? AppContext.BaseDirectory, path ?? string.Empty);
            this.folder = Path.GetDirectoryName(full);
            if (path == null || !File.Exists(full))
            {
                if (logMissing)
                    Logger.Warn("missing animation: " + path);
                return false;
            }
            foreach (string line in File.ReadAllLines(full))
            {
                string[] parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                    continue;
                images.Add(parts[0]);
                seconds.Add(parts.Length > 1 && float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float s) ? s : 0.1f);
                textures.Add(null);
            }
            return images.Count > 0;
        }
        public bool A(string folder, string path, bool logMissing = false, bool looped = true) => Load(folder, path, logMissing, looped);

        /// <summary>The number of frames.</summary>
        public int GetFrameCount() => images.Count;
        public int D() => GetFrameCount();
        /// <summary>The number of frames whose image is loaded.</summary>
        public int GetLoadedCount() => textures.FindAll(t => t != null).Count;
        public int c() => GetLoadedCount();

        /// <summary>Loads the image of frame index (-1: of every frame); false when one can't be loaded.</summary>
        public bool LoadImages(int index)
        {
            bool ok = images.Count > 0;
            for (int i = 0; i < images.Count; i++)
            {
                if ((index >= 0 && i != index) || textures[i] != null)
                    continue;
                string name = images[i];
                if (name.Length > 2 && name[0] == '{' && name[name.Length - 1] == '}')
                    name = keywordMapper?.Invoke(file, name.Substring(1, name.Length - 2));
                ActionCooldown texture = new ActionCooldown(device);
                if (name != null && texture.Load(Path.Combine(folder, name), true, ActionCooldown.SoundPriority.Premultiplied))
                    textures[i] = texture;
                else
                    ok = false;
            }
            return ok;
        }
        public bool d(int index) => LoadImages(index);

        /// <summary>Releases the image of frame index (-1: of every frame); the frames stay.</summary>
        public void ReleaseImages(int index = -1)
        {
            for (int i = 0; i < textures.Count; i++)
            {
                if (index >= 0 && i != index)
                    continue;
                textures[i]?.Release();
                textures[i] = null;
            }
        }
        public void E(int index = -1) => ReleaseImages(index);

        /// <summary>Releases the images and forgets the frames.</summary>
        public void Clear()
        {
            ReleaseImages();
            images.Clear();
            seconds.Clear();
            textures.Clear();
            frame = 0;
            shown = 0;
        }
        public void F() => Clear();

        /// <summary>Where the animation is drawn, in canvas units.</summary>
        public void SetArea(in Dimension area) => this.area = area;
        public void a(in Dimension area) => SetArea(in area);
        /// <summary>The opacity it is drawn with; null: opaque.</summary>
        public void SetAlpha(float? alpha) => this.alpha = alpha ?? 1f;
        public void A(float? alpha) => SetAlpha(alpha);

        /// <summary>Moves the animation on by the frame's time times rate; restart goes back to the first frame.</summary>
        public void Advance(float rate, bool restart)
        {
            if (restart)
            {
                frame = 0;
                shown = 0;
            }
            if (images.Count == 0)
                return;
            shown += device.Yv * rate;
            while (shown >= seconds[frame] && seconds[frame] > 0f && (looped || frame < images.Count - 1))
            {
                shown -= seconds[frame];
                frame = (frame + 1) % images.Count;
            }
        }
        public void A(float rate, bool restart) => Advance(rate, restart);

        /// <summary>Draws the current frame over the area.</summary>
        public void Draw()
        {
            if (frame < textures.Count && textures[frame] != null)
                device.Yo?.DrawTexture(textures[frame].GetTexture(), in area, new TexCoords(0f, 0f, 1f, 1f), Color.White * alpha);
        }
        public void e() => Draw();
    }
}
