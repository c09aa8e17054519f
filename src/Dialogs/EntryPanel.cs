/*
 * Shows documentation in one of two modes chosen by the flag that SetLoaded sets before
 * BuildLayout runs. In landing mode the sections resource is parsed once into titled sections, and
 * each section gets a button, laid out two per row, that opens the section in a popup. In the
 * other mode the full document text is loaded once, cached and shown in a single styled text item.
 * UpdateLayout resizes the last section button, and ResetState clears all cached state so the next
 * build reloads and reparses the resources.
 */
using System;
using System.Collections.Generic;
using App.Display;
using App.Layouts;
using App.Layouts2;
using App.Packing;
using CardGame;
using Engine;
using Layouts;
using StringResources;
using TextBox = CardGame.TextBox;
using LayoutBuilder = CardGame.LayoutBuilder;

namespace Dialogs
{
    /// <summary>Show the documentation text.</summary>
    public class EntryPanel : PanelBase
    {
        //////////////
        // CONTROLS //
        //////////////

        private ImageItem textItem;             // Documentation text display.
        
        /// <summary>
        /// Set while building the landing page and read by UpdateLayout. It stays null in text
        /// mode, so UpdateLayout then does nothing.
        /// </summary>
        private TextBox lastButton;             // The last section button.

        /// <summary>
        /// Filled on first use by GetDocumentText. DeclareSections and ResetState set it back to
        /// null so it is read again.
        /// </summary>
        private String documentText;            // The documentation text.

        /// <summary>
        /// Null until DeclareSections runs. If the resource is missing it stays an empty list and
        /// is not retried until ResetState.
        /// </summary>
        private List<Section> sections;         // The documentation text split into sections.



        /////////////
        // CONTEXT //
        /////////////

        /// <summary>Show landing page (the documentation contents).</summary>
        private Boolean showLanding;                



        ///////////////////
        // CON-DE-STRUCT //
        ///////////////////

        /// <summary>Show the documentation text.</summary>
        public EntryPanel(TableController App, FlowController GD, ActionArgs LayoutCache) : base(App, GD, LayoutCache)
        {



        }


        
        /// <summary>Show landing page (the documentation contents).</summary>
        internal void SetLoaded(Boolean pLO) => showLanding = pLO;



        ///////////////////////////
        // OVERRIDDEN PROPERTIES //
        ///////////////////////////

        /// <summary>Number of buttons on the page.</summary>
        internal override int GetRowCount() => 2;



        //////////////////////////
        // OVERRIDDEN FUNCTIONS //
        //////////////////////////

        internal override Boolean BuildLayout(LayoutBuilder pRoot)
        {
            // Dynamic section by page context.

            if (showLanding == true)
                {
                // Show landing page.

                DeclareSections();

                // One width per layout index. The table width is twice the chosen entry plus 20,
                // so 250 gives 520.
                float[] DocWidths = new float[] { 250, 250, 250, 280, 250 };

                var DocTable = pRoot.A(0, 0, 1, 3, LayoutBuilder.A(DocWidths[(int)bYG.A(DeviceProfile.Layout.Unset)] * 2 + 20));

                DocTable.A(StringTable.ayT(), null, false, new Engine.Margin(0F, 0F));

                DocTable.E(); DocTable.b(6F); DocTable.A(0, 0, StringTable.bWa().ToUpper(), StringTable.Mq(), StringTable.GetString334(), StringTable.BiJ(), default(Font.Palette?));

                // Halves and rounds up, so 5 sections give 2 rows, then 3 rows, and the last row
                // holds one button.
                Int32 Rows = ListUtil.B(sections) / 2;
                if (Rows * 2 < ListUtil.B(sections)) Rows++;

                var SectionRows = DocTable.A(0, 1, 2, Rows);
                SectionRows.b(5F);
                // Every row gets the same height, 25 plus a value taken from SectionRows.
                for (int i = 0; i < Rows; i++) SectionRows.B(i, 25F + SectionRows.aLa.COk);

                var Widths = LayoutBuilder.A(DocWidths[(int)bYG.A(DeviceProfile.Layout.Unset)]);
                lastButton = null;

                // x alternates 0, 1, 0, 1, so section i lands in column i modulo 2 on row i / 2.
                int x = 0;
                for (int i = 0; i < ListUtil.B(sections); i++)
                    {
                    // Copied so each lambda captures its own index. The loop variable is shared
                    // across iterations and would end at the count.
                    int Index = i;
                    // Overwritten on each pass, so after the loop it holds the final section's
                    // button, which UpdateLayout adjusts.
                    lastButton = SectionRows.A(x, i / 2, sections[i].Title, () => ShowSection(Index), StringTable.Lv(), StringTable.GetString334(), StringTable.BbN(), default(Engine.ColourRGBA?), false, false, Widths)?.bQs;
                    lastButton?.q();
                    x++;
                    if (x == 2) x = 0;
                    }

                var evDocBack = DocTable.A(0, 2, StringTable.bWB(), StringTable.Mq(), StringTable.GetString334(), StringTable.aKW(), default(Font.Palette?))?.bQs;
                evDocBack?.n(0.6F);
                evDocBack?.N(evDocBack.F(true) * 0.8F);


                pRoot.b(0);
                pRoot.B(0);
                A(true).Z();
                }
            else
                {
                // Show the documentation text.

                pRoot.b(0, 1);

                textItem = pRoot.A(0, 0, null, StringTable.Lv(), StringTable.GetString334(), StringTable.GetString335(), default(Engine.ColourRGBA?))?.bQs as ImageItem;
                textItem.A(1, Colour.SlateGray, 1, 1.2F);
                textItem.A(2, Colour.BlueA2, 1, 0.9F);
                textItem.A(Colour.Black, 0.8F);
                textItem.A(Font.Palette.Byg);

                // The text is loaded lazily and then reused on later builds.
                textItem.A(GetDocumentText());
                }


            // Static elements.
            WindowMetrics.A(bYG, pRoot, 1, new TextBox.ChangedHandler(H), 0, StringTable.wG());

            // Both branches report success.
            return true;
            }

        internal override void UpdateLayout()
        {
            if (lastButton == null) return;

            // True only for an odd count. For example, 5 / 2 * 2 is 4, not 5, so the lone last
            // button gets a width from its own table.
            if (ListUtil.B(sections) / 2 * 2 != ListUtil.B(sections))
                {
                float[] DocBackWidths = new float[] { 100, 150, 150, 160, 120 };
                lastButton.e(DocBackWidths[(int)bYG.A(DeviceProfile.Layout.Unset)]);
                lastButton.Cs();
                }
        }
            
        internal override void OnLeave()
        {
            // Not needed.
        }



        ///////////
        // TEXTS //
        ///////////

        /// <summary>Documentation text.</summary>
        private String GetDocumentText()
            {
            // The resource is read only while the cache is null.
            if (documentText == null) documentText = ResourceBinder.c(AudioAssets.ResolvedAssetPath9);

            return documentText;
            }



        ///////////////
        // CONTEXTS  //
        ///////////////

        /// <summary>Declare the main documentation sections.</summary>
        private void DeclareSections()
            {
            // Parsing happens once. Later landing builds reuse the list until ResetState clears
            // it.
            if (sections != null) return;

            sections = new List<Section>();

            var Sections = ResourceBinder.c(AudioAssets.ResolvedAssetPath10);
            if (Sections == null) return;

            var Lines = Sections.Split('\n');

            if (CardListUtil.A(Lines)) return;

            // Clears the cached text so it is read again next time it is needed.
            documentText = null; // Clear so it is regenerated when needed.

            Section Section = null;
            foreach (var Line in Lines)
                {
                // A line starting with the marker closes the current section and opens a new one.
                // Its title is the line with the marker replaced. Lines before the first marker
                // belong to no section and are only logged.
                if (Line.StartsWith(StringTable.bvT()))
                    {
                    if (Section != null) { sections.Add(Section); Section = null; }
                    Section = new Section() { Title = Line.Replace(StringTable.bvT(), StringTable.GetString17()), Lines = new List<string>() };
                    }
                else if (Section != null) Section.Lines.Add(Line);
                else Logger.g(StringTable.bWb() + Line);
                }

            // The final section has no following marker, so it is added here.
            if (Section != null) sections.Add(Section);
            }

        
        /// <summary>Display a section of documentation in a popup.</summary>
        private void ShowSection(int pIndex)
            {
            // Returns without a popup when ListUtil.A reports false for this index.
            if (ListUtil.A(sections, pIndex) == false) return;

            var Section = sections[pIndex];

            var Text = StringTable.GetString17();
            // Each line is followed by the StringTable.ty() value. Trailing '\n' characters are
            // then trimmed from the end.
            foreach (var Line in Section.Lines) Text += Line + StringTable.ty();
            Text = Text.TrimEnd('\n');

            bYh.A(Section.Title, null, Text, StringTable.ayW(), 400, 300);
            bYh.aL().A(Font.Palette.Byg);
            }



        /////////////
        // DISCARD //
        /////////////

        internal override void ResetState()
        {
            // Clearing these makes the next build read the resources again and rebuild the
            // controls.
            textItem = null;
            lastButton = null;
            documentText = null;
            sections = null;
            }

        /// <summary>
        /// Holds a title and its body lines, in resource order.
        /// </summary>
        private class Section
            {
            public String Title;
            public List<String> Lines;
            }
        }
    }
