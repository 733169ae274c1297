/*
 * Checks Designator_StripMine on the stub map. Each test starts from a 13 by 13 map that is
 * entirely rock. Tests drive a whole-map drag, the right-click menu, single-cell checks and
 * creation from the patch XML. Outcomes are read from the Succeeded flag and the stub designation
 * manager.
 */
using System.Linq;
using System.Xml.Linq;
using RimWorld;
using StripMine;
using Verse;
using Xunit;

public class StripMineTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own designator and map.
    /// </summary>
    private readonly Designator_StripMine designator = new() { Map = new() { Size = new(13, 1, 13) } };

    public StripMineTests() => designator.Map.rock.UnionWith(Cells(13));

    private static IntVec3[] Cells(int size) =>
        (from x in Enumerable.Range(0, size) from z in Enumerable.Range(0, size) select new IntVec3(x, 0, z)).ToArray();

    private bool Marked(IntVec3 c, DesignationDef def) => designator.Map.designationManager.DesignationAt(c, def) != null;

    private void AssertDragMarksLines(int period)
    {
        designator.DesignateMultiCell(Cells(13));
        Assert.True(designator.Succeeded);
        // A cell should be marked exactly when it lies on a line repeated every period cells; with
        // period 6 on 13 cells that is x or z in 0, 6 or 12, and with period 8 only 0 and 8.
        Assert.All(Cells(13), c => Assert.Equal(c.x % period == 0 || c.z % period == 0, Marked(c, DesignationDefOf.Mine)));
    }

    [Fact]
    public void DragMarksLinesOfDefaultSpacing() => AssertDragMarksLines(6);

    [Fact]
    public void MenuChangesLabelAndSpacing()
    {
        var options = designator.RightClickFloatMenuOptions.ToList();
        Assert.Equal(new[] { "3x3", "5x5 (selected)", "7x7", "9x9" }, options.Select(o => o.Label));
        options[2].action();
        Assert.Equal("Strip Mine (7x7)", designator.defaultLabel);
        AssertDragMarksLines(8);
    }

    [Fact]
    public void CellRules()
    {
        Map map = designator.Map;
        AcceptanceReport At(int x, int z) => designator.CanDesignateCell(new(x, 0, z));
        Assert.Equal(AcceptanceReport.WasRejected, At(-1, 0));
        map.designationManager.AddDesignation(new(new(0, 0, 0), DesignationDefOf.Mine));
        Assert.Equal(AcceptanceReport.WasRejected, At(0, 0));

        map.rock.Clear();
        designator.DesignateMultiCell(Cells(13));
        Assert.False(designator.Succeeded);
        Assert.Equal("MessageMustDesignateMineable", At(6, 2).Reason);
        map.fogged.UnionWith(Cells(2));
        Assert.True(At(0, 1).Accepted);
        // (0, 1) lies on the x = 0 line and is accepted while fogged even with no rock, whereas
        // (1, 1), fogged too but on no line, is refused.
        Assert.False(At(1, 1).Accepted);

        IntVec3 wall = new(0, 0, 3);
        map.designationManager.AddDesignation(new(wall, DesignationDefOf.SmoothWall));
        // Designating a cell that carries a SmoothWall designation should leave only the Mine
        // designation there.
        designator.DesignateSingleCell(wall);
        Assert.True(Marked(wall, DesignationDefOf.Mine));
        Assert.False(Marked(wall, DesignationDefOf.SmoothWall));
    }

    [Fact]
    public void PatchRegistersDesignatorThatGameCanCreate()
    {
        // The relative path climbs four folders from the test run directory to the Patches folder.
        string name = XDocument.Load("../../../../Patches/StripMine.xml").Descendants("li").Single().Value;
        var designator = (Designator)System.Activator.CreateInstance(typeof(Designator_StripMine).Assembly.GetType(name));
        Assert.Equal("Strip Mine (5x5)", designator.defaultLabel);
    }
}
