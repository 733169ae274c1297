// Does the game's part: a map ('#' rock, '?' fogged rock, '.' open ground; line n is z = n), the
// designator that the patch names, its menu and a drag.
using System.Xml.Linq;
using RimWorld;
using Verse;

string[] rows = File.ReadAllLines(args[0]);
IEnumerable<IntVec3> Rect(int[] r) =>
    from z in Enumerable.Range(r[1], r[3] - r[1] + 1) from x in Enumerable.Range(r[0], r[2] - r[0] + 1) select new IntVec3(x, 0, z);
var cells = Rect([0, 0, rows[0].Length - 1, rows.Length - 1]);
Map map = new() { Size = new(rows[0].Length, 1, rows.Length) };
map.rock.UnionWith(cells.Where(c => rows[c.z][c.x] != '.'));
map.fogged.UnionWith(cells.Where(c => rows[c.z][c.x] == '?'));

string name = XDocument.Load("Patches/StripMine.xml").Descendants("li").Single().Value;
var designator = (Designator)Activator.CreateInstance(Type.GetType(name + ", StripMine"));
designator.Map = map;
foreach (FloatMenuOption option in designator.RightClickFloatMenuOptions.ToList())
{
    Console.WriteLine(option.Label);
    if (args.Length > 5 && option.Label.StartsWith(args[5]))
        option.action();
}

designator.DesignateMultiCell(Rect(args[1..5].Select(int.Parse).ToArray()));
Console.WriteLine($"{designator.defaultLabel} succeeded: {designator.Succeeded}");
foreach (IntVec3 c in cells)
    Console.Write((map.designationManager.DesignationAt(c, DesignationDefOf.Mine) != null ? 'M' : rows[c.z][c.x])
        + (c.x == map.Size.x - 1 ? "\n" : ""));
