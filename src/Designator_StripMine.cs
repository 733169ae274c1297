/*
 * Marks mining designations in a grid of single-tile lines across a dragged rectangle, leaving
 * solid blocks between the lines. CanDesignateCell decides for each cell whether it falls on a
 * grid line, using the spacing held in spacingIndex. DesignateMultiCell runs every dragged cell
 * through that check and designates the accepted ones. The right-click menu changes spacingIndex
 * and the label, and the next drag reads the new spacing.
 */
using System.Collections.Generic;
using RimWorld;
using UnityEngine;
using Verse;

namespace StripMine
{
    public class Designator_StripMine : Designator_Cells
    {
        /// <summary>
        /// Widths of the unmined blocks offered in the right-click menu; spacingIndex picks one of
        /// them.
        /// </summary>
        private static readonly int[] Spacings = new int[] { 3, 5, 7, 9 };
        private int spacingIndex;

        /// <summary>
        /// Period of the grid is one line cell plus the block width, so spacing 5 gives 6.
        /// </summary>
        private int Repeat => Spacings[spacingIndex] + 1;

        public override bool DragDrawMeasurements => true;

        protected override DesignationDef Designation => DesignationDefOf.Mine;

        public override DrawStyleCategoryDef DrawStyleCategory => DrawStyleCategoryDefOf.Mine;

        public Designator_StripMine()
        {
            // Index 1 selects spacing 5, which matches the initial label.
            spacingIndex = 1;
            defaultLabel = "Strip Mine (5x5)";
            defaultDesc = "Drag a rectangle to designate mining in a strip-mine grid pattern.\n\n" +
                "Creates single-tile-wide mining lines with unmined blocks between them, " +
                "ideal for discovering ore veins efficiently.\n\n" +
                "Right-click to change grid spacing.\n\n" +
                "Can designate tiles deep inside mountains.";
            icon = ContentFinder<Texture2D>.Get("UI/Designators/Mine");
            useMouseIcon = true;
            soundDragSustain = SoundDefOf.Designate_DragStandard;
            soundDragChanged = SoundDefOf.Designate_DragStandard_Changed;
            soundSucceeded = SoundDefOf.Designate_Mine;
        }

        public override AcceptanceReport CanDesignateCell(IntVec3 c)
        {
            if (!c.InBounds(Map))
                return false;

            // Cells already marked for mining are rejected without a message, so dragging over
            // them shows no error.
            if (Map.designationManager.DesignationAt(c, DesignationDefOf.Mine) != null)
                return AcceptanceReport.WasRejected;

            int n = Repeat;
            // A cell is on a line when its x or z is a multiple of Repeat. With Repeat 6, (12,7)
            // passes through x, while (7,8) is skipped, leaving 5x5 solid blocks.
            if (c.x % n != 0 && c.z % n != 0)
                return false;

            // Fogged cells are accepted before the mineable check, so what lies under fog is never
            // tested.
            if (c.Fogged(Map))
                return true;

            if (c.GetFirstMineable(Map) == null)
                return "MessageMustDesignateMineable".Translate();

            return AcceptanceReport.WasAccepted;
        }

        public override void DesignateSingleCell(IntVec3 loc)
        {
            Map.designationManager.AddDesignation(new Designation(loc, DesignationDefOf.Mine));
            // Removes any wall-smoothing designation on the same cell.
            Map.designationManager.TryRemoveDesignation(loc, DesignationDefOf.SmoothWall);
        }

        public override void DesignateMultiCell(IEnumerable<IntVec3> cells)
        {
            bool anyDesignated = false;
            foreach (IntVec3 cell in cells)
            {
                // Each cell is checked again here, since the drag passes in the whole rectangle.
                if (CanDesignateCell(cell).Accepted)
                {
                    DesignateSingleCell(cell);
                    anyDesignated = true;
                }
            }

            if (anyDesignated)
                FinalizeDesignationSucceeded();
            else
                FinalizeDesignationFailed();
        }

        public override void SelectedUpdate()
        {
            GenUI.RenderMouseoverBracket();
        }

        public override IEnumerable<FloatMenuOption> RightClickFloatMenuOptions
        {
            get
            {
                for (int i = 0; i < Spacings.Length; i++)
                {
                    // Copying i gives each menu delegate its own index. All delegates capturing
                    // the shared loop variable would see its final value.
                    int index = i;
                    string label = Spacings[index] + "x" + Spacings[index];
                    if (index == spacingIndex)
                        label += " (selected)";

                    yield return new FloatMenuOption(label, delegate
                    {
                        spacingIndex = index;
                        defaultLabel = "Strip Mine (" + Spacings[index] + "x" + Spacings[index] + ")";
                    });
                }
            }
        }
    }
}
