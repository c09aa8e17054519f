/*
 * Holds the texture-coordinate tables and image layers for a set of sprite sheets and draws single
 * sprites from them. The constructor creates most layer objects and precomputes the region tables
 * as fractions of a sheet. Load then fills the layers from files named prefix + suffix +
 * extension, and any failure releases everything through Unload. Each Draw method picks a region
 * by index, sets it with the target bounds on one layer and draws it in white; it does nothing
 * when the layer is not ready or the index is out of range. ConfigureCredentials replaces the
 * static prefix and extension, so it must run before Load to take effect.
 */
using System;
using System.Linq;
using Layouts;
using App.Display;
using App.Packing;
using StringResources;
using Engine;

namespace App.Chat
{
    public class SpriteAtlas
    {
        #region Folders/Files

        /// <summary>
        /// Shared by all instances and read on every Load; ConfigureCredentials may replace both.
        /// </summary>
        private static string atlasPrefix = StringTable.GetAtlasPrefix();
        private static string atlasExtension = StringTable.GetAtlasExtension();

        #endregion
        
        private DeviceProfile device;
        private bool loaded = false;
        /// <summary>
        /// tileLayer and panelLayer are created in Load, the rest in the constructor;
        /// optionalLayerA and optionalLayerB stay null unless their constructor flags are set.
        /// </summary>
        internal ActionCooldown tileLayer, tileBatch, panelLayer, panelBatch, counterLayer, counterBatch, timerLayer, badgeLayer, iconLayer, buttonLayer, barLayer, cursorLayer, frameLayer, frameBatch, optionalLayerA, overlayBatch, optionalLayerB;

        /// <summary>
        /// Each region is a TexCoords read back as TU1, TV1, TU2, TV2; a Flipped table has TU1 and
        /// TU2 swapped, so its sprite draws mirrored left to right.
        /// </summary>
        internal TexCoords[] tileRegions, panelRegions, plainRegions, plainRegionsFlipped, rawRegions, rawRegionsFlipped, counterRegions, counterRegionsFlipped, timerRegions, badgeRegions, iconRegions, iconRegionsFlipped, thumbRegions, buttonRegions, buttonRegionsFlipped, cardRegions, cardRegionsFlipped, barRegions, barRegionsFlipped, cursorRegions, cursorRegion, frameRegions, frameRegionsFlipped, bannerRegions, bannerRegionsFlipped, logoRegions, logoRegionsFlipped, footerRegions, footerRegionsFlipped, optionalRegionsA, optionalRegionsB, cornerRegions;
        internal TexCoords sheetRegion, sheetRegionFlipped;

        
        /// <summary>
        /// Creates no textures, only layer objects and region tables, so Load or EnsureLoaded must
        /// succeed before any Draw call shows anything.
        /// </summary>
        public SpriteAtlas(DeviceProfile profile, bool RequiresAlpha = true, bool RequiresNormals = true)
        {
            device = profile; tileBatch = new ActionCooldown(device); panelBatch = new ActionCooldown(device); counterLayer = new ActionCooldown(device); counterBatch = new ActionCooldown(device); timerLayer = new ActionCooldown(device); badgeLayer = new ActionCooldown(device); iconLayer = new ActionCooldown(device); buttonLayer = new ActionCooldown(device); barLayer = new ActionCooldown(device); cursorLayer = new ActionCooldown(device); frameLayer = new ActionCooldown(device); frameBatch = new ActionCooldown(device);
            // The if covers only optionalLayerA; overlayBatch is created whatever RequiresAlpha
            // is.
            if(RequiresAlpha) optionalLayerA = new ActionCooldown(device); overlayBatch = new ActionCooldown(device);
            if(RequiresNormals) optionalLayerB = new ActionCooldown(device);

            //Build Texture Coordinates
            tileRegions = BuildRegions(64, 8, 8, 0.125f, 0.125f, 0.0f, 0.0f, true);
            // Five cells from a 2-by-3 grid with cell (0,1) skipped, taken row by row as (0,0),
            // (1,0), (1,1), (0,2), (1,2); each cell is 0.5 wide and 0.25 tall.
            panelRegions = BuildRegions(5, 2, 3, 0.5f, 0.25f, 0.0f, 0.0f, false, new IVector2d[] { new IVector2d(0, 1) });
            plainRegions = BuildRegions(4, 4, 1, 0.25f, 1.0f, 0.000f, 0.000f, false);
            plainRegionsFlipped = BuildRegions(4, 4, 1, 0.25f, 1.0f, 0.000f, 0.000f, true);
            rawRegions = BuildRegions(4, 4, 1, 0.25f, 1.0f, 0.000f, 0.000f, false);
            rawRegionsFlipped = BuildRegions(4, 4, 1, 0.25f, 1.0f, 0.000f, 0.000f, true);
            // 11 cells per row over 8 rows gives 88 cells, and the loop stops once the first 77
            // are filled.
            counterRegions = BuildRegions(77, 11, 8, 0.08984375f, 0.125f, 0.0f, 0.0f, false, null, 0f, 0f);
            counterRegionsFlipped = BuildRegions(77, 11, 8, 0.08984375f, 0.125f, 0.0f, 0.0f, true, null, 0f, 0f);
            timerRegions = BuildRegions(15, 4, 4, 0.25f, 0.25f, 0.01f, 0.01f, false);
            badgeRegions = BuildRegions(12, 3, 4, 0.3125f, 0.25f, 0.01f, 0.01f, false);
            iconRegions = BuildRegions(8, 2, 4, 0.5f, 0.1875f, 0.03515625f, 0.0f, false);
            iconRegionsFlipped = BuildRegions(8, 2, 4, 0.5f, 0.1875f, 0.03515625f, 0.0f, true);

            // Pixel values are scaled by the 512-by-1024 sheet: (80, 16, 191, 95) becomes
            // (0.15625, 0.015625, 0.373046875, 0.0927734375).
            sheetRegion = PixelRegion(80, 16, (int)(0.5f + 2 * 95.5f), (int)(0.5f + 2 * (47.5f)), 512, 1024);
            sheetRegionFlipped = Mirror(sheetRegion);
            thumbRegions = new TexCoords[1] { PixelRegion(16, 16, 1 * 64, 1 * 64, 512, 1024) };
            // buttonRegions is replaced by BuildRegions on the next line, but buttonRegionsFlipped
            // keeps this length of five and is filled by mirroring, so it must match the five
            // regions built there.
            buttonRegions = new TexCoords[5]; buttonRegionsFlipped = new TexCoords[5];
            // One column of five rows shifted by (80/512, 96/1024): row 0 spans U 80/512 to
            // 191/512 and V 96/1024 to 175/1024, the same V range as cardRegions.
            buttonRegions = BuildRegions(5, 1, 5, (111 / 512.0f), 79f / 1024, 0, 0, false, null, (80 / 512f), 96f / 1024);
            for (int i = 0; i < 5; i++) buttonRegionsFlipped[i] = Mirror(buttonRegions[i]);

            cardRegions = new TexCoords[5];
            cardRegionsFlipped = new TexCoords[5];
            // All five card entries hold the same region.
            for(int i = 0; i < 5; i++) cardRegions[i] = PixelRegion(208, 96, (319), (175), 512, 1024);

            // reverse U coords for flip
            for(int i = 0; i < 5; i++) cardRegionsFlipped[i] = Mirror(cardRegions[i]);

            barRegions = BuildRegions(3, 3, 1, 0.3359375f, 0.609375f, 0.0f, 0.0f, false);
            barRegionsFlipped = BuildRegions(3, 3, 1, 0.3359375f, 0.609375f, 0.0f, 0.0f, true);
            cursorRegions = BuildRegions(6, 3, 2, 5f/16, 0.5f, 0f, 0.046875f, false);

            // A single region on a 128-by-128 sheet, separate from the six-entry cursorRegions
            // table that DrawCursor uses.
            cursorRegion = new TexCoords[1] { PixelRegion(9, 86, 56, 17 + 88, 128, 128) };

            bannerRegions = new TexCoords[1]; bannerRegionsFlipped = new TexCoords[1];
            bannerRegions[0] = PixelRegion(1, 0, 62, 19, 128, 128);
            bannerRegionsFlipped[0] = Mirror(bannerRegions[0]);

            logoRegions = new TexCoords[1]; logoRegionsFlipped = new TexCoords[1];
            logoRegions[0] = PixelRegion(1, 21, 62, 21 + 37, 128, 128);
            logoRegionsFlipped[0] = Mirror(logoRegions[0]);

            footerRegions = new TexCoords[1]; footerRegionsFlipped = new TexCoords[1];
            footerRegions[0] = PixelRegion(1, 60, 62, 60 + 26, 128, 128);
            footerRegionsFlipped[0] = Mirror(footerRegions[0]);

            frameRegions = BuildRegions(16, 4, 4, 0.25f, 0.25f, 0.0078125f, 0.0f, false);
            frameRegionsFlipped = BuildRegions(16, 4, 4, 0.25f, 0.25f, 0.0078125f, 0.0f, true);

            if (RequiresAlpha)
            {
                // Built only when RequiresAlpha is set; the A table is mirrored and the B table is
                // not.
                optionalRegionsA = BuildRegions(2, 1, 2, 1f, 0.5f, 0.015625f, 0.0078125f, true);
                optionalRegionsB = BuildRegions(2, 1, 2, 1f, 0.5f, 0.015625f, 0.0078125f, false);
            }

            // Given directly as fractions rather than through the helpers; 512f/1024f is 0.5.
            cornerRegions = new TexCoords[]
            {
                new TexCoords(0, 0, 512f/1024f, 512f/1024f),
                new TexCoords(0, 512f/1024, 512f/1024, 0.69f),
                new TexCoords(0.02f, 0.3f, 0.054f, 0.4f),
                new TexCoords(0, 0.67f, 512f/1024, 0.68f),
            };
        }
        
        /// <summary>
        /// Walks the grid row by row, y over ColumnImages rows and x over RowImages cells per row,
        /// skipping cells in toIgnore and stopping once TotalImages entries are filled. Each cell
        /// spans x*width to (x+1)*width and y*height to (y+1)*height, inset by offsetX and offsetY
        /// on both sides, then shifted by toOffsetX and toOffsetY; flipped swaps the two U values.
        /// For example, tile index 9 is cell (1,1) at width 0.125, giving U 0.125 to 0.25, stored
        /// flipped as 0.25 to 0.125.
        /// </summary>
        private TexCoords[] BuildRegions(int TotalImages, int RowImages, int ColumnImages, float width, float height, float offsetX, float offsetY, bool flipped, IVector2d[] toIgnore = null, float toOffsetX = 0, float toOffsetY = 0)
        {
            TexCoords[] output = new TexCoords[TotalImages];
            int OP1 = 0;

            for (int y = 0; y < ColumnImages; y++)
            {
                for (int x = 0; x < RowImages; x++)
                {
                    // toIgnore entries are given as (x, y), that is column then row.
                    if (toIgnore != null && toIgnore.Contains(new IVector2d(x, y))) continue;
                    if (OP1 < TotalImages)
                    {
                        if (!flipped) output[OP1] = new TexCoords(x * width + offsetX + toOffsetX, y * height + offsetY + toOffsetY, (x + 1) * width - offsetX + toOffsetX, (y + 1) * height - offsetY + toOffsetY);
                        else            output[OP1] = new TexCoords((x + 1) * width - offsetX + toOffsetX, y * height + offsetY + toOffsetY, x * width + offsetX + toOffsetX, (y + 1) * height - offsetY + toOffsetY);
                        OP1 += 1;
                        if (OP1 == TotalImages) break;
                    }
                }
                if (OP1 == TotalImages) break;
            }

            // Too few usable cells leaves the trailing entries at their default value and logs the
            // shortfall; the array is still returned.
            if (OP1 != TotalImages) Logger.Warn(string.Format(StringTable.GetRegionCountMismatch(), OP1, TotalImages));
            return output;
        }
        /// <summary>
        /// All four values are divided by the sheet size, so the third and fourth arguments are
        /// used as the far corner (TU2, TV2) as given.
        /// </summary>
        private TexCoords PixelRegion(int X, int Y, int Width, int Height, int totalX = 512, int totalY = 512) => new TexCoords((float)X/(float)totalX, (float)Y/(float)totalY, (float)Width/(float)totalX, (float)Height/(float)totalY);
        /// <summary>
        /// Swaps the two U values and keeps V, mirroring the region left to right.
        /// </summary>
        private TexCoords Mirror(TexCoords inA) => new TexCoords(inA.TU2, inA.TV1, inA.TU1, inA.TV2);

        public bool Load()
        {
            bool res = true;

            Logger.LoadTimer timer = new Logger.LoadTimer();

            // Cleared first so that a failed or partial Load leaves the atlas reporting not
            // loaded.
            loaded = false;
            // Returns before any layer is touched, so nothing needs releasing on this path.
            if (!ResourceBinder.Exists(atlasPrefix, true)) return false;
            
            string Main = atlasPrefix + StringTable.GetTileBatchSuffix() + atlasExtension;
            // Every layer follows this pattern: a failed load calls Unload, which releases all
            // layers, including those loaded earlier in this call, and Load returns false.
            if(!tileBatch.Load(Main, true, ActionCooldown.SoundPriority.Default)) { Unload(); return false; }
            // Only the first four layers record a timer mark; the rest load without one.
            timer.Mark(StringTable.GetTileBatchLoaded());

            string Main_E = atlasPrefix + StringTable.GetPanelBatchSuffix() + atlasExtension;
            if (!panelBatch.Load(Main_E, true, ActionCooldown.SoundPriority.Default)) { Unload(); return false; }
            timer.Mark(StringTable.GetPanelBatchLoaded());

            string Semi1 = atlasPrefix + StringTable.GetCounterLayerSuffix() + atlasExtension;
            if (!counterLayer.Load(Semi1, true, ActionCooldown.SoundPriority.Default)) { Unload(); return false; }
            timer.Mark(StringTable.GetCounterLayerLoaded());

            string Semi3 = atlasPrefix + StringTable.GetCounterBatchSuffix() + atlasExtension;
            if (!counterBatch.Load(Semi3, true, ActionCooldown.SoundPriority.Default)) { Unload(); return false; }
            timer.Mark(StringTable.GetCounterBatchLoaded());

            string Semi4 = atlasPrefix + StringTable.GetTimerLayerSuffix() + atlasExtension;
            if (!timerLayer.Load(Semi4, true, ActionCooldown.SoundPriority.Default)) { Unload(); return false; }

            string Semi4B = atlasPrefix + StringTable.GetBadgeLayerSuffix() + atlasExtension;
            if (!badgeLayer.Load(Semi4B, true, ActionCooldown.SoundPriority.Default)) { Unload(); return false; }

            string Semi8 = atlasPrefix + StringTable.GetIconLayerSuffix() + atlasExtension;
            if (!iconLayer.Load(Semi8, true, ActionCooldown.SoundPriority.Default)) { Unload(); return false; }

            string Semi8B = atlasPrefix + StringTable.GetButtonLayerSuffix() + atlasExtension;
            if (!buttonLayer.Load(Semi8B, true, ActionCooldown.SoundPriority.Default)) { Unload(); return false; }

            string Semi16 = atlasPrefix + StringTable.GetBarLayerSuffix() + atlasExtension;
            if (!barLayer.Load(Semi16, true, ActionCooldown.SoundPriority.Default)) { Unload(); return false; }

            string Semi16B = atlasPrefix + StringTable.GetCursorLayerSuffix() + atlasExtension;
            if (!cursorLayer.Load(Semi16B, true, ActionCooldown.SoundPriority.Default)) { Unload(); return false; }

            string Semi32 = atlasPrefix + StringTable.GetFrameLayerSuffix() + atlasExtension;
            if (!frameLayer.Load(Semi32, true, ActionCooldown.SoundPriority.Default)) { Unload(); return false; }

            string Semi32B = atlasPrefix + StringTable.GetFrameBatchSuffix() + atlasExtension;
            if (!frameBatch.Load(Semi32B, true, ActionCooldown.SoundPriority.Default)) { Unload(); return false; }

            // tileLayer and panelLayer are built anew on each Load because Unload sets them to
            // null, while the constructor-built layers are reused.
            tileLayer = new ActionCooldown(this.device);
            string Global128 = atlasPrefix + StringTable.GetTileLayerSuffix() + atlasExtension;
            if (!tileLayer.Load(Global128, true, ActionCooldown.SoundPriority.Default)) { Unload(); return false; }

            panelLayer = new ActionCooldown(this.device);
            string Global128B = atlasPrefix + StringTable.GetPanelLayerSuffix() + atlasExtension;
            if (!panelLayer.Load(Global128B, true, ActionCooldown.SoundPriority.Default)) { Unload();return false; }

            //Alpha Channel
            if (optionalLayerA != null)
            {
                string Alpha = atlasPrefix + StringTable.GetOptionalLayerASuffix() + atlasExtension;
                if (!optionalLayerA.Load(Alpha, true, ActionCooldown.SoundPriority.Default)) { Unload();return false; }
            }

            //Diffuse
            if (overlayBatch != null)
            {
                int width = 32;
                int height = 32;
                // overlayBatch is not read from a file; it gets a 32-by-32 blank texture filled
                // with white.
                overlayBatch.CreateBlank(ref width, ref height, true, ColourConverter.ToXna(Colour.White));
            }

            string Normals;

            //Normals
            if (optionalLayerB != null)
            {
                // Loaded only when the constructor was asked for normals.
                Normals = atlasPrefix + StringTable.GetOptionalLayerBSuffix() + atlasExtension;
                if (!optionalLayerB.Load(Normals, true, ActionCooldown.SoundPriority.Default)) { Unload(); return false; }
            }
            
            // Set only after every required layer has loaded; EnsureLoaded and IsLoaded read it.
            loaded = true;
            res = true;
            timer.Finish();

            return res;
        }
        
	    public void Unload()
        {
            // Also called by Load on failure; it releases every layer whether or not it was loaded
            // in this call, and ?. skips those still null.
            tileBatch?.Release(); panelBatch?.Release(); counterLayer?.Release(); counterBatch?.Release(); timerLayer?.Release(); badgeLayer?.Release(); iconLayer?.Release(); buttonLayer?.Release(); barLayer?.Release(); cursorLayer?.Release(); frameLayer?.Release(); frameBatch?.Release();
	        panelLayer?.Release();panelLayer = null;
	        // Setting these two to null makes the next Load create fresh objects for them.
	        tileLayer?.Release();tileLayer = null;
            optionalLayerA?.Release(); overlayBatch.Release(); optionalLayerB?.Release();
            loaded = false;    
	    }

        public bool EnsureLoaded()
        {
            // Loads lazily: after a success further calls do nothing, while after a failure each
            // call retries the full Load.
            if (loaded) return true;
	        return Load();
        }

        public bool IsLoaded() { return loaded; }

        public void DrawCounter(int i, Dimension d0)
        {
            // ?. combined with != true treats a null layer and a not-ready one alike, so nothing
            // is drawn.
            if (counterBatch?.IsReady() != true) return;
            // The index is 1-based: i from 1 to 77 maps to counterRegions[i - 1], and 0 or
            // anything past the table is ignored.
            if (i > 0 && i <= counterRegions.Length) { counterBatch.SetRegion(counterRegions[i - 1], false); counterBatch.SetBounds(d0); counterBatch.Draw(Colour.White); }
        }

        public void DrawTimer(int i, Dimension d0)
        {
            if (timerLayer?.IsReady() != true) return;
            // Timer and badge indices are 1-based, like the counter index.
            if (i > 0 && i <= timerRegions.Length) { timerLayer.SetRegion(timerRegions[i - 1], false); timerLayer.SetBounds(d0); timerLayer.Draw(Colour.White); }
        }

        public void DrawBadge(int i, Dimension d0)
        {
            if (badgeLayer?.IsReady() != true) return;
            if (i > 0 && i <= badgeRegions.Length) { badgeLayer.SetRegion(badgeRegions[i - 1], false); badgeLayer.SetBounds(d0); badgeLayer.Draw(Colour.White); }
        }

        public void DrawPanel(int i, Dimension d0)
        {
            if (panelLayer?.IsReady() != true) return;
            // Panel, button, icon, bar and cursor indices are 0-based, unlike the counter, timer,
            // badge and frame indices.
            if (i >= 0 && i < panelRegions.Length) { panelLayer.SetRegion(panelRegions[i], false); panelLayer.SetBounds(d0); panelLayer.Draw(Colour.White); }
        }

        public void DrawButton(int i, Dimension d0)
        {
            if (buttonLayer?.IsReady() != true) return;
            if (i >= 0 && i < buttonRegions.Length) { buttonLayer.SetRegion(buttonRegions[i], false); buttonLayer.SetBounds(d0); buttonLayer.Draw(Colour.White); }
        }

        public void DrawIcon(int i, Dimension d0)
        {
            if (iconLayer?.IsReady() != true) return;
            if (i >= 0 && i < iconRegions.Length) { iconLayer.SetRegion(iconRegions[i], false); iconLayer.SetBounds(d0); iconLayer.Draw(Colour.White); }
        }

        public void DrawBar(int i, Dimension d0)
        {
            if (barLayer?.IsReady() != true) return;
            if (i >= 0 && i < barRegions.Length) { barLayer.SetRegion(barRegions[i], false); barLayer.SetBounds(d0); barLayer.Draw(Colour.White); }
        }

        public void DrawCursor(int i, Dimension d0)
        {
            if (cursorLayer?.IsReady() != true) return;
            if (i >= 0 && i < cursorRegions.Length) { cursorLayer.SetRegion(cursorRegions[i], false); cursorLayer.SetBounds(d0); cursorLayer.Draw(Colour.White); }
        }

        public void DrawFrame(int i, Dimension d0)
        {
            if (frameBatch?.IsReady() != true) return;
            // Frame indices are 1-based; the region is drawn twice, first as stored at d0.X and
            // then mirrored at d0.COE, both with d0.COG and d0.H.
            if (i > 0 && i <= frameRegions.Length)
            {
                frameBatch.SetRegion(frameRegions[i - 1], false); frameBatch.SetBounds(new Dimension(d0.X, d0.Y, d0.COG, d0.H)); frameBatch.Draw(Colour.White);
                frameBatch.SetRegion(frameRegionsFlipped[i - 1], false); frameBatch.SetBounds(new Dimension(d0.COE, d0.Y, d0.COG, d0.H)); frameBatch.Draw(Colour.White);
            }
        }

        public void DrawTile(int draftIndex, bool upT, bool downT, Dimension dB)
        {
            if (tileBatch?.IsReady() != true) return;
            // Index 0 is never drawn, and the index is used directly rather than minus one; when
            // downT is set, indices below 32 draw nothing.
            if (draftIndex >= 1 && draftIndex < tileRegions.Length) { if(downT && draftIndex < 32) return;
                // tileRegions is stored flipped, so swapping TU1 and TU2 back gives the unflipped
                // region for the first draw at dB.X; the second draw uses the stored flipped
                // region at dB.COE.
                tileBatch.SetRegion(new TexCoords(tileRegions[draftIndex].TU2, tileRegions[draftIndex].TV1, tileRegions[draftIndex].TU1, tileRegions[draftIndex].TV2), false);
                tileBatch.SetBounds(new Dimension(dB.X, dB.Y, dB.COG, dB.H));
                tileBatch.Draw( Colour.White );
                tileBatch.SetRegion(tileRegions[draftIndex], false);
                tileBatch.SetBounds(new Dimension(dB.COE, dB.Y, dB.COG, dB.H));
                tileBatch.Draw( Colour.White );
            }
        }

        #region Flags
        /// <summary>
        /// Static, so it changes the file names for every instance's later Load; with reverse set,
        /// the arguments are ignored and alternate values from StringTable are used.
        /// </summary>
        public static void ConfigureCredentials(string prefix, string extension, bool reverse)
        {
            if (reverse) { atlasPrefix = StringTable.GetAlternatePrefix(); atlasExtension = StringTable.GetString246(); }
            else { atlasPrefix = prefix; atlasExtension = extension; }
        }
        #endregion
    }
}
